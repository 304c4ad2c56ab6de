/*
 * Modal dialog that asks for a start row and a row count and checks them against a maximum count
 * and a total row count before an OK close may succeed. The caller sets MaxNumOfRows and
 * TotalNumOfRows, shows the form, then reads StartRow and Count, which hold -1 until an OK close
 * has parsed the matching field. All checks run in the FormClosing handler, which cancels the
 * close and marks the offending text box when one fails.
 */
namespace VelmeVan
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class frmBoundsRetriever : Form
    {
        // Fields
        private const int UNDEFINED = -1;
        private int _start;
        private int _count;
        private int _maxNumOfRows;
        private int _totalNumOfRows;
        private bool _OK;
        private IContainer components;
        private Button btnCancel;
        private Button btnOK;
        private Label label1;
        private Label lblNumOfRows;
        private TextBox txtStart;
        private TextBox txtCount;
        private Label lblTotalNumOfRows;
        private ErrorProvider errorProvider1;

        // Methods
        public frmBoundsRetriever()
        {
            this.InitializeComponent();
            this._maxNumOfRows = UNDEFINED;
            this._start = UNDEFINED;
            this._count = UNDEFINED;
            this._OK = false;
        }

        /// <summary>
        /// Accepts only non-empty text that int.TryParse reads; pIncludeZero decides whether 0
        /// passes, so "0" is valid for the start row but not for the count, and negatives always
        /// fail.
        /// </summary>
        private bool prvIsTextValid(string pText, bool pIncludeZero)
        {
            bool valid = false;
            int number;
            if (!string.IsNullOrEmpty(pText) && int.TryParse(pText, out number))
            {
                if (pIncludeZero)
                {
                    if (number >= 0)
                    {
                        valid = true;
                    }
                }
                else if (number > 0)
                {
                    valid = true;
                }
            }
            return valid;
        }

        private void frmBoundsRetriever_FormClosing(object sender, FormClosingEventArgs e)
        {
            bool valid = false;
            // Checks OK's DialogResult rather than the click flag: Mono raises FormClosing from the
            // DialogResult setter, before the button's Click handler has run.
            if (this.DialogResult == DialogResult.OK)
            {
                this._OK = false;
                // Start row must be 0 or more; on failure the close is cancelled, the error icon
                // moves to txtStart and focus returns there.
                if (!this.prvIsTextValid(this.txtStart.Text, true))
                {
                    this.errorProvider1.Clear();
                    // A single space makes ErrorProvider show its icon, since an empty message
                    // clears the error; Clear first removes any icon left on the other box.
                    this.errorProvider1.SetError(this.txtStart, " ");
                    this.txtStart.Focus();
                    e.Cancel = true;
                    return;
                }
                this._start = int.Parse(this.txtStart.Text);
                // Count must be 1..MaxNumOfRows and end within the total: with total 1000, max
                // 500, start 900 and count 200, 200<=500 passes but 900+200=1100>1000 fails. If
                // MaxNumOfRows or TotalNumOfRows was never set to a positive value, the bounds
                // stay -1 and 0, so no count passes.
                valid = this.prvIsTextValid(this.txtCount.Text, false);
                if (valid)
                {
                    this._count = int.Parse(this.txtCount.Text);
                    valid = this._count <= this._maxNumOfRows;
                }
                if (valid)
                {
                    valid = this._count + this._start <= this._totalNumOfRows;
                }
                if (!valid)
                {
                    this.errorProvider1.Clear();
                    this.errorProvider1.SetError(this.txtCount, " ");
                    this.txtCount.Focus();
                    e.Cancel = true;
                }
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            this._OK = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmBoundsRetriever));
            this.btnCancel = new Button();
            this.btnOK = new Button();
            this.label1 = new Label();
            this.lblNumOfRows = new Label();
            this.txtStart = new TextBox();
            this.txtCount = new TextBox();
            this.lblTotalNumOfRows = new Label();
            this.errorProvider1 = new ErrorProvider(this.components);
            ((ISupportInitialize)this.errorProvider1).BeginInit();
            base.SuspendLayout();
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(288, 90);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(72, 25);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(211, 90);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(72, 25);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 14);
            this.label1.Name = "label1";
            this.label1.Size = new Size(57, 13);
            this.label1.TabIndex = 7;
            this.label1.Text = "Start Row:";
            this.lblNumOfRows.AutoSize = true;
            this.lblNumOfRows.Location = new Point(12, 48);
            this.lblNumOfRows.Name = "lblNumOfRows";
            this.lblNumOfRows.Size = new Size(89, 13);
            this.lblNumOfRows.TabIndex = 8;
            this.lblNumOfRows.Text = "Number of Rows:";
            this.txtStart.CausesValidation = false;
            this.txtStart.Location = new Point(99, 11);
            this.txtStart.MaxLength = 12;
            this.txtStart.Name = "txtStart";
            this.txtStart.Size = new Size(58, 20);
            this.txtStart.TabIndex = 0;
            this.txtCount.CausesValidation = false;
            this.txtCount.Location = new Point(99, 45);
            this.txtCount.MaxLength = 5;
            this.txtCount.Name = "txtCount";
            this.txtCount.Size = new Size(58, 20);
            this.txtCount.TabIndex = 1;
            this.lblTotalNumOfRows.AutoSize = true;
            this.lblTotalNumOfRows.Location = new Point(176, 48);
            this.lblTotalNumOfRows.Name = "lblTotalNumOfRows";
            this.lblTotalNumOfRows.Size = new Size(0, 13);
            this.lblTotalNumOfRows.TabIndex = 11;
            this.errorProvider1.ContainerControl = this;
            base.AcceptButton = this.btnOK;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.btnCancel;
            base.ClientSize = new Size(365, 120);
            base.Controls.Add(this.lblTotalNumOfRows);
            base.Controls.Add(this.txtCount);
            base.Controls.Add(this.txtStart);
            base.Controls.Add(this.lblNumOfRows);
            base.Controls.Add(this.label1);
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.btnOK);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.Icon = (Icon)resources.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmBoundsRetriever";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Limit the Data for Export";
            base.FormClosing += new FormClosingEventHandler(this.frmBoundsRetriever_FormClosing);
            ((ISupportInitialize)this.errorProvider1).EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        // Properties
        public int StartRow
        {
            // Stays -1 until an OK close has parsed a valid start row.
            get
            {
                return this._start;
            }
        }

        public int Count
        {
            // Stays -1 until an OK close parses the count text; the value has passed every check
            // only when the dialog result is OK.
            get
            {
                return this._count;
            }
        }

        public int MaxNumOfRows
        {
            set
            {
                // Non-positive values are ignored. Each accepted call appends another "(Max. …)"
                // line to the label, and the format adds the current culture's group separators,
                // e.g. 12345 shows as 12,345.
                if (value > 0)
                {
                    this._maxNumOfRows = value;
                    this.lblNumOfRows.Text = this.lblNumOfRows.Text + "\n(Max. " + this._maxNumOfRows.ToString("###,###,###,###") + ")";
                    // Limits typing to the number of digits in the maximum, e.g. 500 allows three
                    // characters.
                    this.txtCount.MaxLength = this._maxNumOfRows.ToString().Length;
                }
            }
        }

        public int TotalNumOfRows
        {
            set
            {
                // Ignored unless positive; the closing check requires start plus count to stay
                // within this total.
                if (value > 0)
                {
                    this._totalNumOfRows = value;
                    this.lblTotalNumOfRows.Text = "(Total number of rows is: " + this._totalNumOfRows.ToString("###,###,###,###") + ")";
                }
            }
        }
    }
}
