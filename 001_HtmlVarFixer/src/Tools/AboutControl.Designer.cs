using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Tools
{
  partial class aboutControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelProductName = new Label();
            this.labelVersion = new Label();
            this.labelCopyright = new Label();
            this.labelCompanyName = new Label();
            this.SuspendLayout();
            // 
            // labelProductName
            // 
            this.labelProductName.BackColor = Color.Transparent;
            this.labelProductName.ForeColor = SystemColors.ControlText;
            this.labelProductName.Location = new Point(6, 13);
            this.labelProductName.Margin = new Padding(6, 0, 3, 0);
            this.labelProductName.MaximumSize = new Size(306, 17);
            this.labelProductName.Name = "labelProductName";
            this.labelProductName.Size = new Size(306, 17);
            this.labelProductName.TabIndex = 40;
            this.labelProductName.Text = "Product Name";
            this.labelProductName.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelVersion
            // 
            this.labelVersion.BackColor = Color.Transparent;
            this.labelVersion.ForeColor = SystemColors.ControlText;
            this.labelVersion.Location = new Point(6, 40);
            this.labelVersion.Margin = new Padding(6, 0, 3, 0);
            this.labelVersion.MaximumSize = new Size(306, 17);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Size = new Size(306, 17);
            this.labelVersion.TabIndex = 39;
            this.labelVersion.Text = "Version";
            this.labelVersion.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelCopyright
            // 
            this.labelCopyright.BackColor = Color.Transparent;
            this.labelCopyright.ForeColor = SystemColors.ControlText;
            this.labelCopyright.Location = new Point(6, 67);
            this.labelCopyright.Margin = new Padding(6, 0, 3, 0);
            this.labelCopyright.MaximumSize = new Size(306, 17);
            this.labelCopyright.Name = "labelCopyright";
            this.labelCopyright.Size = new Size(306, 17);
            this.labelCopyright.TabIndex = 41;
            this.labelCopyright.Text = "Copyright";
            this.labelCopyright.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelCompanyName
            // 
            this.labelCompanyName.BackColor = Color.Transparent;
            this.labelCompanyName.ForeColor = SystemColors.ControlText;
            this.labelCompanyName.Location = new Point(6, 94);
            this.labelCompanyName.Margin = new Padding(6, 0, 3, 0);
            this.labelCompanyName.MaximumSize = new Size(306, 17);
            this.labelCompanyName.Name = "labelCompanyName";
            this.labelCompanyName.Size = new Size(306, 17);
            this.labelCompanyName.TabIndex = 42;
            this.labelCompanyName.Text = "Company Name";
            this.labelCompanyName.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // aboutControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.labelProductName);
            this.Controls.Add(this.labelVersion);
            this.Controls.Add(this.labelCopyright);
            this.Controls.Add(this.labelCompanyName);
            this.Name = "aboutControl";
            this.Size = new Size(392, 174);
            this.ResumeLayout(false);
        }

        #endregion

        private Label labelProductName;
        private Label labelVersion;
        private Label labelCopyright;
        private Label labelCompanyName;
    }
}
