using System;
using System.Drawing;
using System.Windows.Forms;

namespace Evteria.SdCardExplorer
{
    /// <summary>
    /// Asks what to do with a file that already exists in the local folder a download goes to.
    /// The answer is read from Result after the dialog closes; closing it any other way answers
    /// Cancel.
    /// </summary>
    internal class frmConfirmFileReplace : Form
    {
        public enum ConfirmReplaceButtons { None, Cancel, Skip, SkipAll, Resume, ResumeAll, Overwrite, OverwriteAll };

        /// <summary>
        /// The buttons in the order of their bits in enabledButtons: 1 Overwrite, 2 Overwrite All,
        /// 4 Resume, 8 Resume All, 16 Skip, 32 Skip All, 64 Cancel.
        /// </summary>
        private static readonly ConfirmReplaceButtons[] BUTTONS = { ConfirmReplaceButtons.Overwrite, ConfirmReplaceButtons.OverwriteAll, ConfirmReplaceButtons.Resume, ConfirmReplaceButtons.ResumeAll, ConfirmReplaceButtons.Skip, ConfirmReplaceButtons.SkipAll, ConfirmReplaceButtons.Cancel };
        private static readonly string[] CAPTIONS = { "&Overwrite", "Overwrite &All", "&Resume", "R&esume All", "&Skip", "S&kip All", "Cancel" };

        private Label lblQuestion = new Label();
        private Label lblExisting = new Label();
        private Label lblNew = new Label();
        private PictureBox picExisting = new PictureBox();
        private PictureBox picNew = new PictureBox();
        private Button[] buttons = new Button[BUTTONS.Length];

        public string FileName { get; set; }
        public long SizeExisting { get; set; }
        public string DateExisting { get; set; }
        public long SizeNew { get; set; }
        public string DateNew { get; set; }
        public int enabledButtons { get; set; }
        public Image FileIcon { get; set; }
        public ConfirmReplaceButtons Result { get; private set; }

        public frmConfirmFileReplace()
        {
            this.Text = "Confirm File Replace";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(640, 190);
            this.Result = ConfirmReplaceButtons.Cancel;
            this.enabledButtons = 127;

            lblQuestion.SetBounds(10, 10, 620, 35);
            picExisting.SetBounds(20, 50, 32, 32);
            lblExisting.SetBounds(60, 50, 570, 40);
            picNew.SetBounds(20, 100, 32, 32);
            lblNew.SetBounds(60, 100, 570, 40);
            this.Controls.AddRange(new Control[] { lblQuestion, picExisting, lblExisting, picNew, lblNew });

            for (int i = 0; i < BUTTONS.Length; i++)
            {
                ConfirmReplaceButtons answer = BUTTONS[i];
                buttons[i] = new Button();
                buttons[i].Text = CAPTIONS[i];
                buttons[i].SetBounds(10 + i * 89, 150, 85, 25);
                buttons[i].Click += delegate { this.Result = answer; this.Close(); };
                this.Controls.Add(buttons[i]);
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            lblQuestion.Text = "This folder already contains a file named '" + FileName + "'.\r\nWould you like to replace the existing file";
            lblExisting.Text = SizeExisting.ToString("###,###,##0") + " bytes\r\nmodified: " + DateExisting;
            lblNew.Text = "with this one?\r\n" + SizeNew.ToString("###,###,##0") + " bytes, modified: " + DateNew;
            picExisting.Image = FileIcon;
            picNew.Image = FileIcon;
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].Enabled = (enabledButtons & (1 << i)) != 0;
            }
            base.OnLoad(e);
        }
    }
}
