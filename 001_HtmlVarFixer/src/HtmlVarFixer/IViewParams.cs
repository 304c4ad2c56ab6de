/*
 * Declares the view contract a presenter drives: the view raises six user events, shows a
 * VarFixerParams object and message boxes, and lets the presenter set its cursor and whether its
 * GUI takes input.
 */
using System;
using System.Windows.Forms;

namespace HtmlVarFixer
{
    /// <summary>
    /// What the presenter needs of its view.
    /// </summary>
    interface IViewParams
    {
        event EventHandler Loading;
        event EventHandler OnGetDestFilePath;
        event EventHandler OnGetSourceFilePath;
        event EventHandler OnToggleDestOpen;
        event EventHandler FixRequest;
        event EventHandler Exit;

        void SetViewedObject(VarFixerParams pObject);
        DialogResult ShowMsgBox(string pMsg, string pTitle, MessageBoxButtons pBtns, MessageBoxIcon pIcon);
        Cursor ICursor { set; }
        bool EnableGUI { set; }
    }
}
