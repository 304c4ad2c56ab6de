/*
 * Callback signatures for message boxes, help topics, main-form signals and error reporting.
 */
using System.Windows.Forms;

namespace VelmeVan
{
	public delegate DialogResult ShowMessageBox(string pMessage, MessageBoxButtons pMsgBottons, MessageBoxIcon pMsgIcon);
	public delegate void ShowHelpTopic(Form pForm, enHelpFileMapIndex pTopicIndex);
	public delegate void MessageToMainForm(enMainFormMsgCode pMsgCode);

	public delegate void RaiseError(Error er);
	/// <summary>
	/// Handlers may set pAbort, and the caller sees the new value through the reference.
	/// </summary>
	public delegate void RaiseErrorWithAbort(Error err, ref bool pAbort);
}
