/*
 * Holds a fixed folder tree that is flattened into backslash-separated relative paths, plus
 * wrappers for the standard open, save and colour dialogs and two in-place swap helpers.
 * SD_Folders builds a new uFolder tree on every read, and SD_FolderPaths walks each root with
 * uFolder.AllPaths, so each call returns a fresh array and no state is shared between calls. The
 * file dialog helpers change their ref file name only when the user confirms, while the colour
 * helper always writes back its custom colour slots.
 */
namespace VelmeVan
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;

    public class GlobalUtils
    {
        internal static uFolder[] SD_Folders
        {
            get
            {
                // Roots are added in this order and SD_FolderPaths keeps that order; DT, TRENDS
                // and EXCEL each get four numbered children, and the variable item is reused for
                // each parent.
                List<uFolder> folder = new List<uFolder> { new uFolder("ALARMS") };
                uFolder item = new uFolder("DT");
                item.AddFolder(new uFolder("DT1"));
                item.AddFolder(new uFolder("DT2"));
                item.AddFolder(new uFolder("DT3"));
                item.AddFolder(new uFolder("DT4"));
                folder.Add(item);
                folder.Add(new uFolder("LOG"));
                folder.Add(new uFolder("SYSTEM"));
                folder.Add(new uFolder("USER_APP"));
                folder.Add(new uFolder("Web"));
                item = new uFolder("TRENDS");
                item.AddFolder(new uFolder("TRENDS1"));
                item.AddFolder(new uFolder("TRENDS2"));
                item.AddFolder(new uFolder("TRENDS3"));
                item.AddFolder(new uFolder("TRENDS4"));
                folder.Add(item);
                folder.Add(new uFolder("SDBLOCKS"));
                item = new uFolder("EXCEL");
                item.AddFolder(new uFolder("EXCEL1"));
                item.AddFolder(new uFolder("EXCEL2"));
                item.AddFolder(new uFolder("EXCEL3"));
                item.AddFolder(new uFolder("EXCEL4"));
                folder.Add(item);
                return folder.ToArray();
            }
        }

        public static string[] SD_FolderPaths
        {
            get
            {
                List<string> list = new List<string>();
                // Each root contributes itself and then its descendants depth-first, e.g.
                // "ALARMS", "DT", "DT\DT1" … "DT\DT4", "LOG", giving 21 paths in all (9 roots and
                // 12 children).
                foreach (uFolder folder in SD_Folders)
                {
                    list.AddRange(folder.AllPaths());
                }
                return list.ToArray();
            }
        }

        public static bool BrowseForFileToOpen(string pTitle, string pFilter, string pInitDir, ref string pFileName)
        {
            bool flag = false;
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Title = pTitle;
                dialog.Filter = pFilter;
                dialog.InitialDirectory = pInitDir;
                // pFileName changes only when the user confirms; on cancel the caller's value is
                // kept and false is returned.
                if (DialogResult.OK == dialog.ShowDialog())
                {
                    pFileName = dialog.FileName;
                    flag = true;
                }
            }
            // Runs after the dialog is disposed, so messages queued while it was open are
            // processed before control returns to the caller.
            Application.DoEvents();
            return flag;
        }

        public static bool BrowseForFileToSave(string pTitle, string pFilter, string pInitDir, ref string pFileName)
        {
            bool flag = false;
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Title = pTitle;
                dialog.Filter = pFilter;
                dialog.InitialDirectory = pInitDir;
                // Asks before replacing an existing file, while CheckFileExists set to false lets
                // the user type a name that does not exist yet.
                dialog.OverwritePrompt = true;
                dialog.CheckFileExists = false;
                if (DialogResult.OK == dialog.ShowDialog())
                {
                    pFileName = dialog.FileName;
                    flag = true;
                }
            }
            Application.DoEvents();
            return flag;
        }

        public static void GetColorFromUser(ref int[] pCustomColors, ref Color pColor)
        {
            using (ColorDialog dialog = new ColorDialog())
            {
                dialog.AllowFullOpen = true;
                dialog.AnyColor = true;
                dialog.FullOpen = true;
                dialog.Color = pColor;
                dialog.CustomColors = pCustomColors;
                // Only a confirmed choice replaces pColor; the custom colour slots are read back
                // after the dialog closes whether or not the user confirmed.
                if (DialogResult.OK == dialog.ShowDialog())
                {
                    pColor = dialog.Color;
                }
                pCustomColors = dialog.CustomColors;
            }
        }

        /// <summary>
        /// XOR swap without a temporary: a=5, b=3 gives a=6, then b=5, then a=3. If both refs name
        /// the same variable, the first step zeroes it and the result is 0.
        /// </summary>
        public static void Swap(ref int a, ref int b)
        {
            a ^= b;
            b ^= a;
            a ^= b;
        }

        /// <summary>
        /// Same XOR swap for bytes; the casts are needed because ^ on two bytes yields an int.
        /// </summary>
        public static void Swap(ref byte a, ref byte b)
        {
            a = (byte)(a ^ b);
            b = (byte)(b ^ a);
            a = (byte)(a ^ b);
        }

        // Nested Types
        internal class uFolder
        {
            // Fields
            private string m_Name;
            /// <summary>
            /// Children are kept in insertion order, which AllPaths reproduces.
            /// </summary>
            private List<uFolder> m_subFolders;

            // Methods
            internal uFolder(string pName)
            {
                this.m_Name = pName;
                this.m_subFolders = new List<uFolder>();
            }

            /// <summary>
            /// List.Contains uses Equals, which uFolder does not override, so only adding the very
            /// same instance twice throws; a different object with the same name is accepted.
            /// </summary>
            internal void AddFolder(uFolder pFolderName)
            {
                if (this.m_subFolders.Contains(pFolderName))
                {
                    throw new Exception("Folder with specified name already exist");
                }
                this.m_subFolders.Add(pFolderName);
            }

            /// <summary>
            /// The root's own name is emitted with no prefix, and each child is expanded with this
            /// name as its parent path.
            /// </summary>
            internal string[] AllPaths()
            {
                List<string> list = new List<string>();
                list.Add(this.m_Name);
                foreach (uFolder folder in this.m_subFolders)
                {
                    list.AddRange(folder.AllPaths(this.m_Name));
                }
                return list.ToArray();
            }

            /// <summary>
            /// Builds parent\name for this node and passes that whole path down, so depth
            /// accumulates: TRENDS then TRENDS1 yields "TRENDS\TRENDS1".
            /// </summary>
            private string[] AllPaths(string pFather)
            {
                List<string> list = new List<string>();
                list.Add(pFather + @"\" + this.m_Name);
                foreach (uFolder folder in this.m_subFolders)
                {
                    list.AddRange(folder.AllPaths(pFather + @"\" + this.m_Name));
                }
                return list.ToArray();
            }

            /// <summary>
            /// Clears bottom-up, with every descendant emptying its own list before this node drops
            /// its children; names are kept.
            /// </summary>
            internal void Reset()
            {
                foreach (uFolder folder in this.m_subFolders)
                {
                    folder.Reset();
                }
                this.m_subFolders.Clear();
            }
        }
    }
}
