/*
 * Dialog for choosing and ordering chart toolbar buttons. The caller sets ButtonConfig before
 * showing it. Load copies ButtonConfig into m_SelList, OK clears it and refills it from m_SelList,
 * and Cancel leaves it unchanged. m_AvList holds the catalogue m_AllList minus the selected
 * buttons, but Separator always stays. Each edit changes m_SelList, recomputes m_AvList and
 * rebuilds both views from the lists, so view row indexes always equal list indexes.
 */
namespace Evteria.TrendChart {
	using System.Collections;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using Xceed.Chart;

	/// <summary>
	/// Chart toolbar config dialog window
	/// </summary>
	internal class frmChartToolbarConfig : Form {

		/// <summary>
		/// InitializeComponent must run first because prvInitAllList writes image keys into
		/// imageList. The lists must exist before prvInitAllList clears m_AllList.
		/// </summary>
		public frmChartToolbarConfig() {
			this.InitializeComponent();
			this.m_AvList = new ArrayList();
			this.m_SelList = new ArrayList();
			this.m_AllList = new ArrayList();
			this.prvInitAllList(); 
		}

		/// <summary>
		/// Each read builds a new array from prvDefaultButtons, so callers can change it without
		/// affecting the defaults.
		/// </summary>
		internal	static ChartToolbarButtonsArray		DefaultButtons
		{
			get
			{
				ChartToolbarButtonsArray l_Array = new ChartToolbarButtonsArray( null );

				foreach( ChartToolbarButtons l_Button in prvDefaultButtons() )
					l_Array.Add( l_Button );

				return l_Array;
			}
		}

		/// <summary>
		/// Order matters: the loop below names image i after catalogue entry i, so this list must
		/// follow the order of the images in the strip.
		/// </summary>
		private void prvInitAllList() {
			this.m_AllList.Clear();
			this.m_AllList.Add( ChartToolbarButtons.Add );
            this.m_AllList.Add(ChartToolbarButtons.Copy);
            this.m_AllList.Add(ChartToolbarButtons.Close);			
            this.m_AllList.Add(ChartToolbarButtons.Delete);
			this.m_AllList.Add( ChartToolbarButtons.Clear );
			this.m_AllList.Add( ChartToolbarButtons.ImportExportText );
			this.m_AllList.Add( ChartToolbarButtons.ImportText );
			this.m_AllList.Add( ChartToolbarButtons.ExportText );

			this.m_AllList.Add( ChartToolbarButtons.ImportExportCustom );
			this.m_AllList.Add( ChartToolbarButtons.ImportCustom );
			this.m_AllList.Add( ChartToolbarButtons.ExportCustom );
			
            this.m_AllList.Add( ChartToolbarButtons.ImportExportDb );
			this.m_AllList.Add( ChartToolbarButtons.ImportContainerDb );
			this.m_AllList.Add( ChartToolbarButtons.ImportRawDb );
			this.m_AllList.Add( ChartToolbarButtons.ExportContainerDb );
			this.m_AllList.Add( ChartToolbarButtons.ExportRawDb );
			
			this.m_AllList.Add( ChartToolbarButtons.ImportExportTrnFile );
            this.m_AllList.Add(ChartToolbarButtons.ImportTrnFile);
            this.m_AllList.Add(ChartToolbarButtons.ExportTrnFile);
			this.m_AllList.Add( ChartToolbarButtons.New );
			
			this.m_AllList.Add( ChartToolbarButtons.Open );
			this.m_AllList.Add( ChartToolbarButtons.Save );
			this.m_AllList.Add( ChartToolbarButtons.SaveAs );
			this.m_AllList.Add( ChartToolbarButtons.SaveImage );
			
			this.m_AllList.Add( ChartToolbarButtons.Print );
			this.m_AllList.Add( ChartToolbarButtons.PrintPreview );
			this.m_AllList.Add( ChartToolbarButtons.PageSetup );
			this.m_AllList.Add( ChartToolbarButtons.PrintSetup );
			
			this.m_AllList.Add( ChartToolbarButtons.ShowWizard );
			this.m_AllList.Add( ChartToolbarButtons.ShowProperties );
			this.m_AllList.Add( ChartToolbarButtons.ShowEditors );
			
            this.m_AllList.Add(ChartToolbarButtons.Separator);

			int l_Index = 0;
			foreach( ChartToolbarButtons l_Button in this.m_AllList )
			{
				// Entries past the image count get no key, so IndexOfKey later returns -1 for them
				// and their rows show no image.
				if( l_Index < this.imageList.Images.Count )
					this.imageList.Images.SetKeyName( l_Index , l_Button.ToString() );
				++l_Index;
			}
		}

		/// <summary>
		/// The view's row index is valid for m_AvList because UpdateAvListView fills the view from
		/// that list in the same order. The button is added at the end of the selection, and every
		/// button except Separator then leaves the available list.
		/// </summary>
		private void Add_Click( object sender, EventArgs e ) {
            if (this.AvailableView.SelectedIndices.Count != 0)
            {
                ChartToolbarButtons choisedBtn = (ChartToolbarButtons)this.m_AvList[this.AvailableView.SelectedIndices[0]];
                this.m_SelList.Add(choisedBtn);
                this.UpdateAvList();
                this.UpdateAvListView();
                this.UpdateSelListView();
            }
		}

		private void AvailableView_SelectedIndexChanged( object sender, EventArgs e ) {
		}

		/// <summary>
		/// Fills the caller's ButtonConfig object in place. The OK DialogResult on this button
		/// closes the form.
		/// </summary>
		private void ButtonOK_Click( object sender, EventArgs e ) {
			this.ButtonConfig.Clear();
			foreach( ChartToolbarButtons l_Button in this.m_SelList )
            {
                this.ButtonConfig.Add(l_Button);
			}
		}

		/// <summary>
		/// A Details view with hidden headers still needs one column to show items, and width minus
		/// 4 keeps that column inside the border. ButtonConfig must be set before Load, because
		/// foreach over null throws.
		/// </summary>
		private void frmChartToolbarConfig_Load( object sender, EventArgs e ) {
			ColumnHeader l_ColHeader = new ColumnHeader();
			l_ColHeader.Width = this.AvailableView.Width - 4;

			this.AvailableView.Columns.Add( l_ColHeader );

			l_ColHeader = new ColumnHeader();
			l_ColHeader.Width = this.SelectedView.Width - 4;

			this.SelectedView.Columns.Add( l_ColHeader );

			this.m_SelList.Clear();
			foreach( ChartToolbarButtons l_Button in this.ButtonConfig )
				this.m_SelList.Add( l_Button );

			this.UpdateAvList();
			this.UpdateAvListView();
			this.UpdateSelListView();
		}

		/// <summary>
		/// The removed button goes back to the available list at its catalogue position, not at the
		/// end, because UpdateAvList walks m_AllList.
		/// </summary>
		private void Delete_Click( object sender, EventArgs e ) {
			if( this.SelectedView.SelectedIndices.Count != 0 ) {
				this.m_SelList.RemoveAt( this.SelectedView.SelectedIndices[0] );

				this.UpdateAvList();
				this.UpdateAvListView();
				this.UpdateSelListView();
			}
		}

		private bool IsButtonSelected( ChartToolbarButtons button ) {
			foreach( ChartToolbarButtons l_Button in this.m_SelList ) {
				if( l_Button == button ) {
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Needs a selected row that is not the last one, and SelectedView_SelectedIndexChanged
		/// disables this button on the last row. Example: [Add, Copy, Separator] with Copy on row 1
		/// becomes [Add, Separator, Copy]. Row 2 is then selected again, because rebuilding the
		/// view cleared the selection.
		/// </summary>
		private void MoveDownButton_Click( object sender, EventArgs e ) {
			if( this.SelectedView.SelectedIndices.Count != 0 ) {
				int l_Index = this.SelectedView.SelectedIndices[0];

				ChartToolbarButtons l_Temp = ( ChartToolbarButtons )this.m_SelList[ l_Index ];

				this.m_SelList[ l_Index ] = this.m_SelList[ l_Index + 1 ];
				this.m_SelList[ l_Index + 1 ] = l_Temp;

				this.UpdateSelListView();
				this.SelectedView.Items[l_Index + 1].Selected = true;
				this.SelectedView.EnsureVisible( l_Index + 1 );
			}
		}

		/// <summary>
		/// Works like MoveDownButton_Click. The up button is disabled on row 0, so l_Index - 1 is
		/// never negative.
		/// </summary>
		private void MoveUpButton_Click( object sender, EventArgs e ) {
			if( this.SelectedView.SelectedIndices.Count != 0 ) {
				int l_Index = this.SelectedView.SelectedIndices[0];

				ChartToolbarButtons l_Temp = ( ChartToolbarButtons )this.m_SelList[ l_Index ];

				this.m_SelList[ l_Index ] = this.m_SelList[ l_Index - 1 ];
				this.m_SelList[ l_Index - 1 ] = l_Temp;

				this.UpdateSelListView();
				this.SelectedView.Items[ l_Index - 1 ].Selected = true;
				this.SelectedView.EnsureVisible( l_Index - 1 );
			}
		}

		/// <summary>
		/// Changes only m_SelList; ButtonConfig changes only if OK is pressed afterwards.
		/// </summary>
		private void ResetDefaultsButton_Click( object sender, EventArgs e ) {
			this.m_SelList.Clear();
			this.m_SelList.AddRange( prvDefaultButtons() );

			this.UpdateAvList();
			this.UpdateAvListView();
			this.UpdateSelListView();
		}

		/// <summary>
		/// Returns a new list on each call, so changing the result never affects the defaults. It
		/// has 15 entries, four of them Separator.
		/// </summary>
		private static ArrayList prvDefaultButtons() {
			return new ArrayList
			{
				ChartToolbarButtons.Add,
                ChartToolbarButtons.Copy,
				ChartToolbarButtons.Separator,
				ChartToolbarButtons.ImportText,
				ChartToolbarButtons.ExportText,
				ChartToolbarButtons.Separator,
				ChartToolbarButtons.Open,
				ChartToolbarButtons.Save,
				ChartToolbarButtons.SaveAs,
				ChartToolbarButtons.Separator,
				ChartToolbarButtons.Print,
				ChartToolbarButtons.PrintPreview,
				ChartToolbarButtons.PrintSetup,
				ChartToolbarButtons.Separator,
				ChartToolbarButtons.ShowEditors
			};
		}

		/// <summary>
		/// Also called directly with null arguments after each rebuild. With no selection, or one
		/// row or none, both move buttons are off. Otherwise up is off on the first row and down is
		/// off on the last.
		/// </summary>
		private void SelectedView_SelectedIndexChanged( object sender, EventArgs e ) {
			if( this.SelectedView.SelectedIndices.Count == 0
			 || this.SelectedView.Items.Count <= 1 ) {
				this.MoveUpButton.Enabled = false;
				this.MoveDownButton.Enabled = false;
				return;
			}

			if( this.SelectedView.SelectedIndices[0] == 0 )
				this.MoveUpButton.Enabled = false;
			else
				this.MoveUpButton.Enabled = true;

			if( this.SelectedView.SelectedIndices[0] == this.SelectedView.Items.Count - 1 )
				this.MoveDownButton.Enabled = false;
			else
				this.MoveDownButton.Enabled = true;
		}

		/// <summary>
		/// Separator is kept even when selected, so it can be added any number of times and appears
		/// once in the available list.
		/// </summary>
		private void UpdateAvList() {
			this.m_AvList.Clear();
			foreach( ChartToolbarButtons l_Button in this.m_AllList ) {
				if( this.IsButtonSelected( l_Button ) == false 
				 || l_Button == ChartToolbarButtons.Separator )
					this.m_AvList.Add( l_Button );
			}
		}

		private void UpdateAvListView()
		{
			this.AvailableView.Items.Clear();
			foreach (ChartToolbarButtons l_Button in this.m_AvList) {
				this.AvailableView.Items.Add(
					new ListViewItem( l_Button.ToString(),
					this.imageList.Images.IndexOfKey( l_Button.ToString() ) ) );
			}
		}

		private	void UpdateSelListView()
		{
			this.SelectedView.Items.Clear();
			foreach( ChartToolbarButtons l_Button in this.m_SelList ) {
				this.SelectedView.Items.Add(
					new ListViewItem( l_Button.ToString(),
					this.imageList.Images.IndexOfKey( l_Button.ToString() ) ) );
			}

			// Items.Clear removed the selection, so this turns both move buttons off until a row
			// is selected again.
			this.SelectedView_SelectedIndexChanged( null , null );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing && components != null ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmChartToolbarConfig));
            this.SelectedView = new System.Windows.Forms.ListView();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.AvailableView = new System.Windows.Forms.ListView();
            this.ButtonOK = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.Add = new System.Windows.Forms.Button();
            this.Delete = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.MoveUpButton = new System.Windows.Forms.Button();
            this.MoveDownButton = new System.Windows.Forms.Button();
            this.ResetDefaultsButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // SelectedView
            // 
            this.SelectedView.FullRowSelect = true;
            this.SelectedView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.SelectedView.HideSelection = false;
            this.SelectedView.Location = new System.Drawing.Point(232, 29);
            this.SelectedView.MultiSelect = false;
            this.SelectedView.Name = "SelectedView";
            this.SelectedView.Size = new System.Drawing.Size(185, 179);
            this.SelectedView.SmallImageList = this.imageList;
            this.SelectedView.TabIndex = 6;
            this.SelectedView.UseCompatibleStateImageBehavior = false;
            this.SelectedView.View = System.Windows.Forms.View.Details;
            this.SelectedView.SelectedIndexChanged += new System.EventHandler(this.SelectedView_SelectedIndexChanged);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Magenta;
            this.imageList.Images.SetKeyName(0, "");
            this.imageList.Images.SetKeyName(1, "");
            this.imageList.Images.SetKeyName(2, "");
            this.imageList.Images.SetKeyName(3, "");
            this.imageList.Images.SetKeyName(4, "");
            this.imageList.Images.SetKeyName(5, "");
            this.imageList.Images.SetKeyName(6, "");
            this.imageList.Images.SetKeyName(7, "");
            this.imageList.Images.SetKeyName(8, "");
            this.imageList.Images.SetKeyName(9, "");
            this.imageList.Images.SetKeyName(10, "");
            this.imageList.Images.SetKeyName(11, "");
            this.imageList.Images.SetKeyName(12, "");
            this.imageList.Images.SetKeyName(13, "");
            this.imageList.Images.SetKeyName(14, "");
            this.imageList.Images.SetKeyName(15, "");
            this.imageList.Images.SetKeyName(16, "");
            this.imageList.Images.SetKeyName(17, "");
            this.imageList.Images.SetKeyName(18, "");
            this.imageList.Images.SetKeyName(19, "");
            this.imageList.Images.SetKeyName(20, "");
            this.imageList.Images.SetKeyName(21, "");
            this.imageList.Images.SetKeyName(22, "");
            this.imageList.Images.SetKeyName(23, "");
            this.imageList.Images.SetKeyName(24, "");
            this.imageList.Images.SetKeyName(25, "");
            this.imageList.Images.SetKeyName(26, "");
            this.imageList.Images.SetKeyName(27, "");
            this.imageList.Images.SetKeyName(28, "");
            this.imageList.Images.SetKeyName(29, "");
            this.imageList.Images.SetKeyName(30, "");
            // 
            // AvailableView
            // 
            this.AvailableView.FullRowSelect = true;
            this.AvailableView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.AvailableView.HideSelection = false;
            this.AvailableView.Location = new System.Drawing.Point(9, 29);
            this.AvailableView.MultiSelect = false;
            this.AvailableView.Name = "AvailableView";
            this.AvailableView.Size = new System.Drawing.Size(185, 206);
            this.AvailableView.SmallImageList = this.imageList;
            this.AvailableView.TabIndex = 1;
            this.AvailableView.UseCompatibleStateImageBehavior = false;
            this.AvailableView.View = System.Windows.Forms.View.Details;
            this.AvailableView.SelectedIndexChanged += new System.EventHandler(this.AvailableView_SelectedIndexChanged);
            // 
            // ButtonOK
            // 
            this.ButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.ButtonOK.Location = new System.Drawing.Point(279, 258);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new System.Drawing.Size(66, 23);
            this.ButtonOK.TabIndex = 0;
            this.ButtonOK.Text = "OK";
            this.ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
            // 
            // button2
            // 
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Location = new System.Drawing.Point(353, 258);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(66, 23);
            this.button2.TabIndex = 1;
            this.button2.Text = "Cancel";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(9, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 14);
            this.label1.TabIndex = 0;
            this.label1.Text = "Available Buttons:";
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(232, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 19);
            this.label2.TabIndex = 4;
            this.label2.Text = "Selected Buttons:";
            // 
            // Add
            // 
            this.Add.Location = new System.Drawing.Point(198, 30);
            this.Add.Name = "Add";
            this.Add.Size = new System.Drawing.Size(30, 23);
            this.Add.TabIndex = 2;
            this.Add.Text = ">>";
            this.Add.Click += new System.EventHandler(this.Add_Click);
            // 
            // Delete
            // 
            this.Delete.Location = new System.Drawing.Point(198, 59);
            this.Delete.Name = "Delete";
            this.Delete.Size = new System.Drawing.Size(30, 23);
            this.Delete.TabIndex = 3;
            this.Delete.Text = "<<";
            this.Delete.Click += new System.EventHandler(this.Delete_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point(8, 244);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(411, 4);
            this.groupBox1.TabIndex = 10;
            this.groupBox1.TabStop = false;
            // 
            // MoveUpButton
            // 
            this.MoveUpButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("MoveUpButton.BackgroundImage")));
            this.MoveUpButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.MoveUpButton.ForeColor = System.Drawing.Color.Black;
            this.MoveUpButton.Location = new System.Drawing.Point(362, 212);
            this.MoveUpButton.Margin = new System.Windows.Forms.Padding(0);
            this.MoveUpButton.Name = "MoveUpButton";
            this.MoveUpButton.Size = new System.Drawing.Size(26, 23);
            this.MoveUpButton.TabIndex = 8;
            this.MoveUpButton.Click += new System.EventHandler(this.MoveUpButton_Click);
            // 
            // MoveDownButton
            // 
            this.MoveDownButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("MoveDownButton.BackgroundImage")));
            this.MoveDownButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.MoveDownButton.Location = new System.Drawing.Point(392, 212);
            this.MoveDownButton.Name = "MoveDownButton";
            this.MoveDownButton.Size = new System.Drawing.Size(26, 23);
            this.MoveDownButton.TabIndex = 9;
            this.MoveDownButton.Click += new System.EventHandler(this.MoveDownButton_Click);
            // 
            // ResetDefaultsButton
            // 
            this.ResetDefaultsButton.Location = new System.Drawing.Point(232, 212);
            this.ResetDefaultsButton.Name = "ResetDefaultsButton";
            this.ResetDefaultsButton.Size = new System.Drawing.Size(96, 23);
            this.ResetDefaultsButton.TabIndex = 7;
            this.ResetDefaultsButton.Text = "Reset Defaults";
            this.ResetDefaultsButton.Click += new System.EventHandler(this.ResetDefaultsButton_Click);
            // 
            // frmChartToolbarConfig
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(426, 288);
            this.Controls.Add(this.ResetDefaultsButton);
            this.Controls.Add(this.MoveDownButton);
            this.Controls.Add(this.MoveUpButton);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.Delete);
            this.Controls.Add(this.Add);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.ButtonOK);
            this.Controls.Add(this.AvailableView);
            this.Controls.Add(this.SelectedView);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmChartToolbarConfig";
            this.ShowInTaskbar = false;
            this.Text = "Chart Toolbar Configuration";
            this.Load += new System.EventHandler(this.frmChartToolbarConfig_Load);
            this.ResumeLayout(false);

		}
        #endregion
        #endregion

        private System.Windows.Forms.Button Add;
        private System.Windows.Forms.ListView AvailableView;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button ButtonOK;
        private System.Windows.Forms.Button Delete;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        /// <summary>
        /// Full button catalogue, in the order of the image strip.
        /// </summary>
        public ArrayList			m_AllList;
		/// <summary>
		/// Buttons that can still be added; UpdateAvList rebuilds it after each change.
		/// </summary>
		public ArrayList			m_AvList;
		/// <summary>
		/// Set by the caller before showing; read at Load and overwritten on OK.
		/// </summary>
		public	ChartToolbarButtonsArray		ButtonConfig;
		/// <summary>
		/// Working ordered selection; its indexes match the SelectedView rows.
		/// </summary>
		public ArrayList			m_SelList;
        private System.Windows.Forms.Button MoveDownButton;
        private System.Windows.Forms.Button MoveUpButton;
        private System.Windows.Forms.Button ResetDefaultsButton;
        private System.Windows.Forms.ListView SelectedView;
        private System.ComponentModel.IContainer components;
	}
}
