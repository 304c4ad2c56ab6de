/*
 * Windows Forms user control that shows the source and destination paths, the open-afterwards
 * checkbox and the Compile button, and turns clicks into IViewParams events. It creates its own
 * ViewParamsPresenter in the constructor, so the presenter's handlers are attached before Load
 * fires and the Loading event reaches them. The presenter writes back through SetViewedObject,
 * ICursor, EnableGUI and ShowMsgBox; the control keeps no copy of the parameters.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace HtmlVarFixer
{
    class ViewVarFixerParams : UserControl, IViewParams
    {
        #region Constructors

        public ViewVarFixerParams()
        {
            InitializeComponent();
            m_CursorSetCount = 0;
            // InitializeComponent must run first, since the presenter's later calls to
            // SetViewedObject use the labels, checkbox and button it creates.
            m_Presenter = new ViewParamsPresenter(this, new VarFixerParams());

        }

        #endregion

        #region Public Events

        public event EventHandler Exit;
        public event EventHandler OnGetSourceFilePath;
        public event EventHandler OnGetDestFilePath;
        public event EventHandler OnToggleDestOpen;
        #endregion

        #region Public Properties & Methods

        public event EventHandler Loading;
        public event System.EventHandler FixRequest;

        public void SetViewedObject(VarFixerParams pObject)
        {
            lblDstFilePath.Text = pObject.DestFilePath;
            lblSrcFilePath.Text = pObject.SourceFilePath;
            chkOpenDst.Checked = pObject.OpenDstFile;
            // Compile stays disabled until the source file exists and a destination is chosen.
            btnGo.Enabled = pObject.IsValid;
        }


        /// <summary>
        /// Counts nested requests: each WaitCursor adds one and shows the wait cursor only on the
        /// first, each Default removes one and restores the cursor only at zero. With two waits and
        /// one default the count is 1 and the wait cursor stays; other cursor values are ignored.
        /// </summary>
        public Cursor ICursor
        {
            set
            {
                if (value == Cursors.WaitCursor)
                {
                    m_CursorSetCount++;
                    if (m_CursorSetCount == 1)
                    {
                        Cursor.Current = value;
                    }
                }
                else
                {
                    // A Default with the count already at zero is ignored, so the count never goes
                    // negative.
                    if (value == Cursors.Default && m_CursorSetCount > 0)
                    {
                        m_CursorSetCount--;
                        if (m_CursorSetCount == 0)
                        {
                            Cursor.Current = value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Disabling the user control also disables every child control on it.
        /// </summary>
        public bool EnableGUI { set { this.Enabled = value; } }

        public DialogResult ShowMsgBox(string pMsg, string pTitle, MessageBoxButtons pBtns, MessageBoxIcon pIcon)
        {
            // The parent control is passed as owner of the message box.
            return MessageBox.Show(this.Parent, pMsg, pTitle, pBtns, pIcon);

        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Clicking a path label does the same as its "..." button.
        /// </summary>
        private void lblDstFilePath_Click(object sender, EventArgs e)
        {
            prvRaiseGetDstFilePathEvent(sender, e);
        }

        private void lblSrcFilePath_Click(object sender, EventArgs e)
        {
            prvRaiseGetSrcFilePathEvent(sender, e);
        }

        private void btnBrowseForSrcFile_Click(object sender, EventArgs e)
        {
            prvRaiseGetSrcFilePathEvent(sender, e);
        }

        private void btnBrowseForDstFile_Click(object sender, EventArgs e)
        {
            prvRaiseGetDstFilePathEvent(sender, e);
        }
        /// <summary>
        /// Fires both for user clicks and for changes SetViewedObject makes; the presenter tells
        /// the two apart.
        /// </summary>
        private void chkOpenDst_CheckedChanged(object sender, EventArgs e)
        {
            prvRaiseToggleOpenDstEvent(sender, e);
        }

        private void ViewVarFixer_Load(object sender, EventArgs e)
        {
            prvRaiseLoadingEvent(sender, e);
        }
        /// <summary>
        /// Each raise helper does nothing when no handler is attached.
        /// </summary>
        private void prvRaiseLoadingEvent(object sender, EventArgs e)
        {
            if (Loading != null)
            {
                Loading(sender, e);
            }
        }

        private void prvRaiseGetSrcFilePathEvent(object sender, EventArgs e)
        {
            if (OnGetSourceFilePath != null)
            {
                OnGetSourceFilePath(sender, e);
            }
        }

        private void prvRaiseGetDstFilePathEvent(object sender, EventArgs e)
        {
            if (OnGetDestFilePath != null)
            {
                OnGetDestFilePath(sender, e);
            }
        }

        private void prvRaiseToggleOpenDstEvent(object sender, EventArgs e)
        {
            if (OnToggleDestOpen != null)
            {
                OnToggleDestOpen(sender, e);
            }
        }

        private void btnGo_Click(object sender, EventArgs e)
        {
            if (FixRequest != null)
            {
                FixRequest(sender, e);
            }
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            if (Exit != null)
            {
                Exit(sender, e);
            }
        }
        #endregion

        #region Private & Protected Members

        private ViewParamsPresenter m_Presenter;
        private int m_CursorSetCount;
        #endregion

        #region "VS templated code"
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds the two group boxes with their path label and browse button, the checkbox and the
        /// Compile button, and wires their events to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            this.grpSrcSelection = new System.Windows.Forms.GroupBox();
            this.lblSrcFilePath = new System.Windows.Forms.Label();
            this.btnBrowseForSrcFile = new System.Windows.Forms.Button();
            this.grpDstSelection = new System.Windows.Forms.GroupBox();
            this.lblDstFilePath = new System.Windows.Forms.Label();
            this.btnBrowseForDstFile = new System.Windows.Forms.Button();
            this.chkOpenDst = new System.Windows.Forms.CheckBox();
            this.btnGo = new System.Windows.Forms.Button();
            this.grpSrcSelection.SuspendLayout();
            this.grpDstSelection.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpSrcSelection
            // 
            this.grpSrcSelection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpSrcSelection.Controls.Add(this.lblSrcFilePath);
            this.grpSrcSelection.Controls.Add(this.btnBrowseForSrcFile);
            this.grpSrcSelection.Location = new System.Drawing.Point(20, 22);
            this.grpSrcSelection.Name = "grpSrcSelection";
            this.grpSrcSelection.Size = new System.Drawing.Size(522, 48);
            this.grpSrcSelection.TabIndex = 0;
            this.grpSrcSelection.TabStop = false;
            this.grpSrcSelection.Text = "Source file selection";
            // 
            // lblSrcFilePath
            // 
            this.lblSrcFilePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblSrcFilePath.AutoEllipsis = true;
            this.lblSrcFilePath.BackColor = System.Drawing.Color.White;
            this.lblSrcFilePath.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblSrcFilePath.Location = new System.Drawing.Point(6, 18);
            this.lblSrcFilePath.Name = "lblSrcFilePath";
            this.lblSrcFilePath.Size = new System.Drawing.Size(476, 20);
            this.lblSrcFilePath.TabIndex = 3;
            this.lblSrcFilePath.Text = "label1";
            this.lblSrcFilePath.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblSrcFilePath.Click += new System.EventHandler(this.lblSrcFilePath_Click);
            // 
            // btnBrowseForSrcFile
            // 
            this.btnBrowseForSrcFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowseForSrcFile.Location = new System.Drawing.Point(488, 14);
            this.btnBrowseForSrcFile.Name = "btnBrowseForSrcFile";
            this.btnBrowseForSrcFile.Size = new System.Drawing.Size(28, 28);
            this.btnBrowseForSrcFile.TabIndex = 0;
            this.btnBrowseForSrcFile.Text = "...";
            this.btnBrowseForSrcFile.UseVisualStyleBackColor = true;
            this.btnBrowseForSrcFile.Click += new System.EventHandler(this.btnBrowseForSrcFile_Click);
            // 
            // grpDstSelection
            // 
            this.grpDstSelection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grpDstSelection.Controls.Add(this.lblDstFilePath);
            this.grpDstSelection.Controls.Add(this.btnBrowseForDstFile);
            this.grpDstSelection.Location = new System.Drawing.Point(20, 91);
            this.grpDstSelection.Name = "grpDstSelection";
            this.grpDstSelection.Size = new System.Drawing.Size(522, 48);
            this.grpDstSelection.TabIndex = 1;
            this.grpDstSelection.TabStop = false;
            this.grpDstSelection.Text = "Destination file selection";
            // 
            // lblDstFilePath
            // 
            this.lblDstFilePath.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblDstFilePath.AutoEllipsis = true;
            this.lblDstFilePath.BackColor = System.Drawing.Color.White;
            this.lblDstFilePath.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblDstFilePath.Location = new System.Drawing.Point(6, 19);
            this.lblDstFilePath.Name = "lblDstFilePath";
            this.lblDstFilePath.Size = new System.Drawing.Size(476, 20);
            this.lblDstFilePath.TabIndex = 2;
            this.lblDstFilePath.Text = "label1";
            this.lblDstFilePath.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblDstFilePath.Click += new System.EventHandler(this.lblDstFilePath_Click);
            // 
            // btnBrowseForDstFile
            // 
            this.btnBrowseForDstFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnBrowseForDstFile.Location = new System.Drawing.Point(488, 14);
            this.btnBrowseForDstFile.Name = "btnBrowseForDstFile";
            this.btnBrowseForDstFile.Size = new System.Drawing.Size(28, 28);
            this.btnBrowseForDstFile.TabIndex = 1;
            this.btnBrowseForDstFile.Text = "...";
            this.btnBrowseForDstFile.UseVisualStyleBackColor = true;
            this.btnBrowseForDstFile.Click += new System.EventHandler(this.btnBrowseForDstFile_Click);
            // 
            // chkOpenDst
            // 
            this.chkOpenDst.AutoSize = true;
            this.chkOpenDst.Location = new System.Drawing.Point(20, 174);
            this.chkOpenDst.Name = "chkOpenDst";
            this.chkOpenDst.Size = new System.Drawing.Size(122, 17);
            this.chkOpenDst.TabIndex = 2;
            this.chkOpenDst.Text = "Open destination file";
            this.chkOpenDst.UseVisualStyleBackColor = true;
            this.chkOpenDst.CheckedChanged += new System.EventHandler(this.chkOpenDst_CheckedChanged);
            // 
            // btnGo
            // 
            this.btnGo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnGo.Location = new System.Drawing.Point(467, 220);
            this.btnGo.Name = "btnGo";
            this.btnGo.Size = new System.Drawing.Size(75, 23);
            this.btnGo.TabIndex = 4;
            this.btnGo.Text = "Compile";
            this.btnGo.UseVisualStyleBackColor = true;
            this.btnGo.Click += new System.EventHandler(this.btnGo_Click);
            // 
            // ViewVarFixerParams
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnGo);
            this.Controls.Add(this.chkOpenDst);
            this.Controls.Add(this.grpDstSelection);
            this.Controls.Add(this.grpSrcSelection);
            this.MinimumSize = new System.Drawing.Size(562, 258);
            this.Name = "ViewVarFixerParams";
            this.Size = new System.Drawing.Size(562, 258);
            this.Load += new System.EventHandler(this.ViewVarFixer_Load);
            this.grpSrcSelection.ResumeLayout(false);
            this.grpDstSelection.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region Private Fields

        /// <summary>
        /// Released by Dispose when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox grpSrcSelection;
        private System.Windows.Forms.GroupBox grpDstSelection;
        private System.Windows.Forms.CheckBox chkOpenDst;
        private System.Windows.Forms.Button btnBrowseForSrcFile;
        private System.Windows.Forms.Button btnBrowseForDstFile;
        private System.Windows.Forms.Label lblDstFilePath;
        private System.Windows.Forms.Label lblSrcFilePath;
        private System.Windows.Forms.Button btnGo;
        #endregion
    }
}
