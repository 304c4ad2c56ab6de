using System;
using System.Drawing;
using System.Windows.Forms;

namespace Evteria.SdCardExplorer
{
    /// <summary>
    /// Shows the number of files and folders, their total size and where they lie on the card.
    /// </summary>
    internal class frmFilesProperties : Form
    {
        private Label lblValues = new Label();

        public int NumOfFiles { get; set; }
        public int NumOfFoldres { get; set; }
        /// <summary>
        /// The total size in bytes. It hides Form.Size, which the form sets through ClientSize.
        /// </summary>
        public new long Size { get; set; }
        public string FilesLocation { get; set; }

        public frmFilesProperties()
        {
            this.Text = "Properties";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new System.Drawing.Size(360, 130);

            Button btnOK = new Button();
            btnOK.Text = "OK";
            btnOK.DialogResult = DialogResult.OK;
            btnOK.SetBounds(275, 95, 75, 25);
            this.AcceptButton = btnOK;
            this.CancelButton = btnOK;
            lblValues.SetBounds(10, 10, 340, 80);
            this.Controls.AddRange(new Control[] { lblValues, btnOK });
        }

        protected override void OnLoad(EventArgs e)
        {
            lblValues.Text = "Location:\t" + FilesLocation + "\r\n" +
                "Contains:\t" + NumOfFiles + " Files, " + NumOfFoldres + " Folders\r\n" +
                "Size:\t\t" + ExplorerPresenter.FileSizeAsString((uint)Math.Min(Size, uint.MaxValue)) + " (" + Size.ToString("###,###,##0") + " bytes)";
            base.OnLoad(e);
        }
    }
}
