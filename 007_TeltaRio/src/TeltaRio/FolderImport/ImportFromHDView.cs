namespace TeltaRio.FolderImport
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Diagnostics;
  using System.Drawing;
  using System.Windows.Forms;

  /// <summary>
  /// User control for importing a local folder: a folder of SD files is converted (no backup), a
  /// folder of .usd files is added as it is.
  /// </summary>
  public class ImportFromHDView : UserControl
  {
    private BackgroundWorker backgroundWorker;
    private SdFolderConverter sdFolderConverter;
    private bool inProgress;
    private string destinationPath = string.Empty;
    private string dateTimeString = string.Empty;
    private string sourcePath = string.Empty;
    private string alias = string.Empty;

    // ----------------- designer components -----------------
    private Label lblTitle;
    private Label lblFolder;
    private TextBox txtFolder;
    private Button btnBrowse;
    private Label lblAlias;
    private TextBox txtAlias;
    private Button btnNext;
    private Button btnCancel;

    // ----------------- events -----------------

    /// <summary>
    /// Progress event for progressbar update
    /// </summary>
    internal event SdFolderConverter.ProgressStatusChangedDelegate OnProgressChange;

    /// <summary>
    /// On finish event.
    /// </summary>
    public event EventHandler OnFinish;

    /// <summary>
    /// On convert start event.
    /// </summary>
    public event EventHandler OnConvertStart;

    /// <summary>
    /// On convert end event.
    /// </summary>
    public event EventHandler OnConvertEnd;

    /// <summary>
    /// When path should be added to the tree view; the sender is the list {path, alias}.
    /// </summary>
    public event EventHandler OnPathNeedToBeAddedToTree;

    /// <summary>
    /// Initializes a new instance of the <see cref="ImportFromHDView" /> class.
    /// </summary>
    public ImportFromHDView()
    {
      InitializeComponent();
    }

    private void txtFolder_TextChanged(object sender, EventArgs e)
    {
      this.btnNext.Enabled = this.btnNext.Text == "Finish" || this.txtFolder.Text.Trim() != string.Empty;
    }

    private void btnBrowse_Click(object sender, EventArgs e)
    {
      using (FolderBrowserDialog dlg = new FolderBrowserDialog())
      {
        dlg.SelectedPath = this.txtFolder.Text;
        if (dlg.ShowDialog(this) == DialogResult.OK)
        {
          this.txtFolder.Text = dlg.SelectedPath;
        }
      }
    }

    /// <summary>
    /// Next button click event: converts and imports, or, once done, closes the view.
    /// </summary>
    private void btnNext_Click(object sender, EventArgs e)
    {
      if (this.btnNext.Text == "Finish")
      {
        if (this.OnFinish != null)
        {
          this.OnFinish(null, null);
        }

        return;
      }

      this.convertAndImport();
    }

    /// <summary>
    /// Cancel button click event: closes the view, or during a run sets Abort on the converter.
    /// </summary>
    private void btnCancel_Click(object sender, EventArgs e)
    {
      if (!this.inProgress)
      {
        if (this.OnFinish != null)
        {
          this.OnFinish(null, null);
        }
      }
      else
      {
        this.sdFolderConverter.Abort = true;
      }
    }

    /// <summary>
    /// Convert the local folder and import it, on a background thread.
    /// </summary>
    private void convertAndImport()
    {
      this.destinationPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) +
                               @"\Evteria\SD\";
      this.dateTimeString = DateTime.Now.ToString("yyyy-MM-dd ") + DateTime.Now.ToLongTimeString().Replace(':', '_');
      this.sourcePath = this.txtFolder.Text.Trim();
      this.alias = this.txtAlias.Text;
      this.sdFolderConverter = new SdFolderConverter(
          false,
          false,
          this.sourcePath,
          this.destinationPath,
          this.dateTimeString,
          MainView.ImportType.Local_Folder);
      this.sdFolderConverter.OnProgressChange +=
          new SdFolderConverter.ProgressStatusChangedDelegate(this.sdFolderConverter_OnProgressChange);
      this.inProgress = true;

      this.backgroundWorker = new BackgroundWorker();
      this.backgroundWorker.DoWork += new DoWorkEventHandler(this.bgw_DoWork);
      this.backgroundWorker.RunWorkerCompleted +=
          new RunWorkerCompletedEventHandler(this.bgw_RunWorkerCompleted);
      this.backgroundWorker.RunWorkerAsync();

      this.Cursor = Cursors.WaitCursor;
      this.btnNext.Enabled = false;
      this.btnBrowse.Enabled = false;
      this.txtFolder.Enabled = false;
      this.txtAlias.Enabled = false;

      if (this.OnConvertStart != null)
      {
        this.OnConvertStart(null, null);
      }
    }

    /// <summary>
    /// BackgroundWorker_DoWork event: converts, adds the result to the tree and reports errors.
    /// </summary>
    private void bgw_DoWork(object sender, DoWorkEventArgs e)
    {
      try
      {
        // [0] the path added to the tree (the folder itself when it holds only .usd files), [1]
        // the Excel folder, then (log path, message) pairs.
        List<string> convertResult = this.sdFolderConverter.Convert();
        if (convertResult.Count > 0 && !this.sdFolderConverter.Abort)
        {
          if (this.OnPathNeedToBeAddedToTree != null)
          {
            List<string> input = new List<string>();
            input.Add(convertResult[0]);
            input.Add(this.alias);
            this.OnPathNeedToBeAddedToTree(input, null);
          }

          if (convertResult.Count > 1)
          {
            Process.Start(new ProcessStartInfo
            {
              FileName = "explorer.exe",
              Arguments = convertResult[1],
            });
          }

          for (int i = 2; i + 1 < convertResult.Count; i += 2)
          {
            string message = convertResult[i + 1];
            Process.Start(new ProcessStartInfo
            {
              FileName = "explorer.exe",
              Arguments = convertResult[i],
            });
            this.UpdateUI(new MethodInvoker(() =>
              {
                MessageBox.Show(this, message, "SD Card Manager", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
              }));
          }
        }
      }
      catch (Exception ex)
      {
        this.UpdateUI(new MethodInvoker(() =>
          {
            MessageBox.Show(this, ex.Message, "SD Card Manager", MessageBoxButtons.OK, MessageBoxIcon.Error);
          }));
      }
    }

    /// <summary>
    /// On progress change fire event to the main view.
    /// </summary>
    private void sdFolderConverter_OnProgressChange(RequestProgress requestProgress)
    {
      if (this.OnProgressChange != null)
      {
        this.OnProgressChange(requestProgress);
      }
    }

    /// <summary>
    /// Background completed event: Next becomes Finish.
    /// </summary>
    private void bgw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      this.inProgress = false;
      this.btnNext.Text = "Finish";
      this.btnNext.Enabled = true;
      this.btnCancel.Enabled = false;
      this.Cursor = Cursors.Default;

      if (this.OnConvertEnd != null)
      {
        this.OnConvertEnd(null, null);
      }
    }

    /// <summary>
    /// Used to update UI components, marshalling the call to the UI thread when needed.
    /// </summary>
    protected void UpdateUI(MethodInvoker uiDelegate)
    {
      if (this.InvokeRequired)
      {
        this.Invoke(uiDelegate);
      }
      else
      {
        uiDelegate();
      }
    }

    /// <summary>
    /// Required method for Designer support.
    /// </summary>
    private void InitializeComponent()
    {
      this.lblTitle = new Label();
      this.lblFolder = new Label();
      this.txtFolder = new TextBox();
      this.btnBrowse = new Button();
      this.lblAlias = new Label();
      this.txtAlias = new TextBox();
      this.btnNext = new Button();
      this.btnCancel = new Button();
      this.SuspendLayout();

      // lblTitle
      this.lblTitle.AutoSize = true;
      this.lblTitle.Font = new Font("Times New Roman", 15F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(177)));
      this.lblTitle.Location = new Point(3, 0);
      this.lblTitle.Name = "lblTitle";
      this.lblTitle.Text = "Please select the folder to import";

      // lblFolder
      this.lblFolder.AutoSize = true;
      this.lblFolder.Location = new Point(19, 48);
      this.lblFolder.Name = "lblFolder";
      this.lblFolder.Text = "Source Folder: ";

      // txtFolder
      this.txtFolder.Location = new Point(130, 45);
      this.txtFolder.Name = "txtFolder";
      this.txtFolder.Size = new Size(373, 20);
      this.txtFolder.TabIndex = 1;
      this.txtFolder.TextChanged += new EventHandler(this.txtFolder_TextChanged);

      // btnBrowse
      this.btnBrowse.Location = new Point(509, 43);
      this.btnBrowse.Name = "btnBrowse";
      this.btnBrowse.Size = new Size(75, 23);
      this.btnBrowse.TabIndex = 2;
      this.btnBrowse.Text = "Browse...";
      this.btnBrowse.UseVisualStyleBackColor = true;
      this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);

      // lblAlias
      this.lblAlias.AutoSize = true;
      this.lblAlias.Location = new Point(19, 179);
      this.lblAlias.Name = "lblAlias";
      this.lblAlias.Text = "Target Folder Alias: ";

      // txtAlias
      this.txtAlias.Location = new Point(130, 176);
      this.txtAlias.MaxLength = 259;
      this.txtAlias.Name = "txtAlias";
      this.txtAlias.Size = new Size(454, 20);
      this.txtAlias.TabIndex = 3;

      // btnNext
      this.btnNext.Enabled = false;
      this.btnNext.Location = new Point(445, 245);
      this.btnNext.Name = "btnNext";
      this.btnNext.Size = new Size(75, 23);
      this.btnNext.TabIndex = 4;
      this.btnNext.Text = "Next >>";
      this.btnNext.UseVisualStyleBackColor = true;
      this.btnNext.Click += new EventHandler(this.btnNext_Click);

      // btnCancel
      this.btnCancel.Location = new Point(526, 245);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new Size(75, 23);
      this.btnCancel.TabIndex = 5;
      this.btnCancel.Text = "Cancel";
      this.btnCancel.UseVisualStyleBackColor = true;
      this.btnCancel.Click += new EventHandler(this.btnCancel_Click);

      // ImportFromHDView
      this.Controls.Add(this.lblTitle);
      this.Controls.Add(this.lblFolder);
      this.Controls.Add(this.txtFolder);
      this.Controls.Add(this.btnBrowse);
      this.Controls.Add(this.lblAlias);
      this.Controls.Add(this.txtAlias);
      this.Controls.Add(this.btnNext);
      this.Controls.Add(this.btnCancel);
      this.Name = "ImportFromHDView";
      this.Size = new Size(624, 280);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
