/*
 * Progress dialog with a bar, a note and a Cancel button, driven by a caller that sets Caption,
 * Note and the bar value while work runs. SetProgressValue may be called from any thread because
 * it re-dispatches itself onto the form's UI thread. Cancel and Completed only record flags inside
 * the form.
 */
namespace VelmeVan
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    public class frmProgress : Form
    {
        // Fields
        private bool _bCanceled;
        private bool _bCompleted;
        private Button btnCancel;
        private Label lblNote;
        public ProgressBar progress;
        private IContainer components;

        // Methods
        public frmProgress()
        {
            this.InitializeComponent();
            this._bCanceled = false;
            this._bCompleted = false;
            this.DisableCancel = false;
        }

        /// <summary>
        /// Records the request; the button's DialogResult of Cancel also closes the form when it is
        /// shown modally.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this._bCanceled = true;
        }

        public void Completed()
        {
            this._bCompleted = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void frmProgress_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void InitializeComponent()
        {
            this.btnCancel = new Button();
            this.progress = new ProgressBar();
            this.lblNote = new Label();
            base.SuspendLayout();
            this.btnCancel.Cursor = Cursors.AppStarting;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(0x14b, 0x68);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(0x4b, 0x19);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            this.progress.Location = new System.Drawing.Point(12, 0x68);
            this.progress.Name = "progress";
            this.progress.Size = new System.Drawing.Size(0x134, 13);
            this.progress.TabIndex = 1;
            this.lblNote.AutoSize = true;
            this.lblNote.Location = new System.Drawing.Point(12, 0x1f);
            this.lblNote.MaximumSize = new System.Drawing.Size(390, 0);
            this.lblNote.Name = "lblNote";
            this.lblNote.Size = new System.Drawing.Size(0, 13);
            this.lblNote.TabIndex = 2;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.btnCancel;
            base.ClientSize = new System.Drawing.Size(0x19f, 0x8b);
            base.Controls.Add(this.lblNote);
            base.Controls.Add(this.progress);
            base.Controls.Add(this.btnCancel);
            base.Cursor = Cursors.WaitCursor;
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.KeyPreview = true;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmProgress";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            base.FormClosing += new FormClosingEventHandler(this.frmProgress_FormClosing);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// From a non-UI thread, Invoke runs this same method on the UI thread and waits for it to
        /// finish; the value must lie within the bar's Minimum..Maximum or the setter throws.
        /// </summary>
        public void SetProgressValue(int pValue)
        {
            if (this.progress.InvokeRequired)
            {
                SetProgressBarValue method = new SetProgressBarValue(this.SetProgressValue);
                this.Invoke(method, new object[] { pValue });
            }
            else
            {
                this.progress.Value = pValue;
                // Refresh repaints at once rather than waiting for the message loop.
                this.progress.Refresh();
            }
        }

        // Properties
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams createParams = base.CreateParams;
                // Adds a window-class style bit to those supplied by the base Form.
                createParams.ClassStyle |= 0x200;
                return createParams;
            }
        }

        public string Caption
        {
            set
            {
                this.Text = value;
            }
        }

        public bool DisableCancel
        {
            set
            {
                // Inverted: true disables the button; the constructor passes false, so Cancel
                // starts enabled.
                this.btnCancel.Enabled = !value;
            }
        }

        public string Note
        {
            set
            {
                // lblNote auto-sizes with a 390-pixel maximum width, so long notes wrap onto more
                // lines.
                this.lblNote.Text = value;
            }
        }

        // Nested Types
        private delegate void SetProgressBarValue(int pValue);
    }
}
