namespace TeltaRio.FolderImport
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Diagnostics;
  using System.Drawing;
  using System.IO;
  using System.Text;
  using System.Windows.Forms;
  using LantaBex;

  /// <summary>
  /// User control for importing files from SD.
  /// </summary>
  public class ImportFromSDView : UserControl
  {
    private BackgroundWorker backgroundWorker;
    private SdFolderConverter sdFolderConverter;
    private bool inProgress;
    private bool allowNextButtonToBeEnabled = true;
    private string destinationPath = string.Empty;
    private string dateTimeString = string.Empty;
    private string driveRootDirectory = string.Empty;

    // settings parameters
    private bool deleteFiles;
    private bool openDestPath;

    // ----------------- designer components -----------------
    private IContainer components;
    private Label lblTitle;
    private Button btnNext;
    private Button btnCancel;
    private Label lbDrive;
    private Label lblFreeSpaceDisp;
    private Label label5;
    private Label lblDriveSizeDisp;
    private Label lblDriveSize;
    private Label lblFileSystemDisp;
    private Label lblFileSystem;
    private Label lblDriveName;
    private ComboBox cmbDrives;
    private Label lbllDriveNameDisp;
    private Timer timer1;
    private CheckBox chkDeleteFilesOnSD;

    /// <summary>
    /// Open destination folder when completed checkbox.
    /// </summary>
    public CheckBox chkOpenDstFolder;

    private TextBox txtAlias;
    private Label lblAlias;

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
    /// When path should be added to the tree view, for search purpose.
    /// </summary>
    public event EventHandler OnPathNeedToBeAddedToTree;

    /// <summary>
    /// Initializes a new instance of the <see cref="ImportFromSDView" /> class.
    /// </summary>
    public ImportFromSDView()
    {
      InitializeComponent();
      // Both settings start false, so the checkboxes start unchecked and no CheckedChanged is
      // raised here.
      this.chkDeleteFilesOnSD.Checked = deleteFiles;
      this.chkOpenDstFolder.Checked = openDestPath;
    }

    /// <summary>
    /// Drives validation timer event.
    /// </summary>
    /// <param name="sender">the object which send the event.</param>
    /// <param name="e">if the sender needs to send objects through the event</param>
    private void timer1_Tick(object sender, EventArgs e)
    {
      bool isPrevDriveExists = false;
      DriveInfo[] driveInfo = DriveInfo.GetDrives();
      StringBuilder sbCurDrives = new StringBuilder();
      StringBuilder sbNewDrives = new StringBuilder();

      string prevSelectedDrive = string.Empty;
      if (this.cmbDrives.Items.Count > 0)
      {
        prevSelectedDrive = this.cmbDrives.Text;
        // This runs every 500 ms, so Next is gated by allowNextButtonToBeEnabled rather than
        // enabled outright; otherwise it would be re-enabled during a run.
        this.btnNext.Enabled = this.allowNextButtonToBeEnabled;
      }
      else
      {
        this.btnNext.Enabled = false;
        this.lbllDriveNameDisp.Text = string.Empty;
        this.lblFileSystemDisp.Text = string.Empty;
        this.lblDriveSizeDisp.Text = string.Empty;
        this.lblFreeSpaceDisp.Text = string.Empty;
      }

      for (int i = 0; i < this.cmbDrives.Items.Count; i++)
      {
        sbCurDrives.Append(this.cmbDrives.Items[i].ToString());
      }

      // Roots are concatenated with no separator and compared in order with the combo's items. The
      // list is rebuilt only when they differ, so an unchanged drive set keeps the user's
      // selection and avoids re-reading drive info on every tick.
      foreach (DriveInfo drive in driveInfo)
      {
        // Only removable drives are listed, and A:\ is always skipped.
        if (drive.DriveType == DriveType.Removable &&
            drive.RootDirectory.ToString().ToUpper() != @"A:\")
        {
          sbNewDrives.Append(drive.RootDirectory);
        }
      }

      // Exit if no changes to the control state.
      if (sbCurDrives.ToString() == sbNewDrives.ToString())
      {
        sbCurDrives = null;
        sbNewDrives = null;
        return;
      }

      // Clearing empties Text. Setting SelectedIndex below raises SelectedIndexChanged, which
      // refreshes the labels and driveRootDirectory.
      this.cmbDrives.Items.Clear();
      // add new drives if any.
      foreach (DriveInfo drive in driveInfo)
      {
        if (drive.DriveType == DriveType.Removable &&
            drive.RootDirectory.ToString().ToUpper() != @"A:\")
        {
          this.cmbDrives.Items.Add(drive.RootDirectory);
          if (drive.RootDirectory.ToString() == prevSelectedDrive)
          {
            isPrevDriveExists = true;
            this.cmbDrives.SelectedIndex = this.cmbDrives.Items.Count - 1;
          }
        }
      }

      // If previous selected drive is not exists, select first drive.
      if (!isPrevDriveExists && this.cmbDrives.Items.Count > 0)
      {
        // When the previously chosen drive is gone, the first remaining drive is selected instead.
        // With none left, the next tick clears the labels and disables Next.
        this.cmbDrives.SelectedIndex = 0;
      }

      sbCurDrives = null;
      sbNewDrives = null;
    }

    /// <summary>
    /// Import source location drive select event.
    /// </summary>
    /// <param name="sender">the object which send the event.</param>
    /// <param name="e">if the sender needs to send objects through the event</param>
    private void CmbDrives_Click(object sender, EventArgs e)
    {
      this.prvUpdateDriveInfo();
    }

    /// <summary>
    /// Import source location drive changed event.
    /// </summary>
    /// <param name="sender">the object which send the event.</param>
    /// <param name="e">if the sender needs to send objects through the event</param>
    private void CmbDrives_DropDownClosed(object sender, EventArgs e)
    {
      this.prvUpdateDriveInfo();
    }

    /// <summary>
    /// Update view with the selected drive info.
    /// </summary>
    /// <param name="sender">the object which send the event.</param>
    /// <param name="e">if the sender needs to send objects through the event</param>
    private void CmbDrives_SelectedIndexChanged(object sender, EventArgs e)
    {
      this.prvUpdateDriveInfo();
    }

    /// <summary>
    /// Updates the drive information.
    /// </summary>
    private void prvUpdateDriveInfo()
    {
      // The worker reads its source from driveRootDirectory, so the value is captured here on the
      // UI thread whenever the selection changes.
      this.driveRootDirectory = cmbDrives.Text;
      if (this.cmbDrives.Text == string.Empty)
      {
        this.btnNext.Enabled = false;
        return;
      }

      this.btnNext.Enabled = this.allowNextButtonToBeEnabled;
      DriveInfo driveInfo = new DriveInfo(cmbDrives.Text);

      // Labels are cleared first so values from the previously selected drive never remain when a
      // read below fails.
      lbllDriveNameDisp.Text = string.Empty;
      lblFileSystemDisp.Text = string.Empty;
      lblDriveSizeDisp.Text = string.Empty;
      lblFreeSpaceDisp.Text = string.Empty;

      // Each property is read separately because DriveInfo throws when the drive is not ready; a
      // failure leaves only that label empty.
      try
      {
        lbllDriveNameDisp.Text = driveInfo.VolumeLabel;
      }
      catch
      {
        // nothing to do; fail silently
      }

      try
      {
        lblFileSystemDisp.Text = driveInfo.DriveFormat;
      }
      catch
      {
        // nothing to do; fail silently
      }

      try
      {
        lblDriveSizeDisp.Text = this.prvNumToSize(driveInfo.TotalSize);
      }
      catch
      {
        // nothing to do; fail silently
      }

      try
      {
        lblFreeSpaceDisp.Text = this.prvNumToSize(driveInfo.TotalFreeSpace);
      }
      catch
      {
        // nothing to do; fail silently
      }
    }

    /// <summary>
    /// Convert size in number to the format size.
    /// </summary>
    /// <param name="pSize">number of bytes</param>
    /// <returns>number of bytes in char format(KB, MB...)</returns>
    private string prvNumToSize(long pSize)
    {
      StringBuilder sb = new StringBuilder();
      // Units are binary (1 KB = 1024 bytes), rounded to two places with decimal.Round's default
      // to-even midpoint rule and formatted in the current culture. For example, 1536 gives "1.5
      // KB" and 5,000,000 gives "4.77 MB". Below 1024 the whole byte count is shown, e.g. "512
      // Bytes".
      decimal num = pSize;
      if (num < 1024)
      {
        sb.Append(num.ToString());
        sb.Append(" Bytes");
        return sb.ToString();
      }
      else if (num < 1048576)
      {
        decimal res = num / 1024;
        res = decimal.Round(res, 2);
        sb.Append(res.ToString());
        sb.Append(" KB");
        return sb.ToString();
      }
      else if (num < 1073741824)
      {
        decimal res = num / 1048576;
        res = decimal.Round(res, 2);
        sb.Append(res.ToString());
        sb.Append(" MB");
        return sb.ToString();
      }
      else if (num < 1099511627776)
      {
        decimal res = num / 1073741824;
        res = decimal.Round(res, 2);
        sb.Append(res.ToString());
        sb.Append(" GB");
        return sb.ToString();
      }
      else
      {
        decimal res = num / 1099511627776;
        res = decimal.Round(res, 2);
        sb.Append(res.ToString());
        sb.Append(" TB");
        return sb.ToString();
      }
    }

    /// <summary>
    /// Next button click event
    /// </summary>
    /// <param name="sender">the object which send the event</param>
    /// <param name="e">if the sender needs to send objects through the event</param>
    private void btnNext_Click(object sender, EventArgs e)
    {
      // The same button becomes Finish after a run, so this literal must match the text set in
      // bgw_RunWorkerCompleted.
      if (this.btnNext.Text == "Finish")
      {
        // notify to close view
        if (this.OnFinish != null)
        {
          this.OnFinish(null, null);
        }

        return;
      }

      // delete files ?
      if (this.chkDeleteFilesOnSD.Checked)
      {
        // Wiping needs explicit confirmation; answering No starts nothing and leaves the page as
        // it was.
        if (MessageBox.Show(
            "You are about to delete the content of the selected drive" + Environment.NewLine +
            "Are you sure you want to continue?",
            "SD Card Manager",
            MessageBoxButtons.YesNo,
            MessageBoxIcon.Exclamation) == DialogResult.Yes)
        {
          this.convertAndImport();
        }
      }
      else
      {
        this.convertAndImport();
      }
    }

    /// <summary>
    /// Cancel button click event
    /// </summary>
    /// <param name="sender">the object invoked the event</param>
    /// <param name="e">if the sender needs to send objects through the event</param>
    private void btnCancel_Click(object sender, EventArgs e)
    {
      // Outside a run, Cancel closes the view. During a run it only sets Abort on the converter,
      // and the run ends when the converter and the worker act on it.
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
    /// Backup from memory card, convert and import to dataObject
    /// </summary>
    private void convertAndImport()
    {
      // Backup memory card.
      this.destinationPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal) +
                               @"\Evteria\SD\";
      // This is computed once per run so the backup folder name stays the same for the whole job.
      this.dateTimeString = this.prvGetFolderNamePostfix();
      // Run backup on background thread.
      this.backgroundWorker = new BackgroundWorker();
      this.backgroundWorker.DoWork += new DoWorkEventHandler(this.bgw_DoWork);
      this.backgroundWorker.RunWorkerCompleted +=
          new RunWorkerCompletedEventHandler(this.bgw_RunWorkerCompleted);
      this.backgroundWorker.WorkerSupportsCancellation = true;
      // The worker is started before the controls are locked below. This works because
      // RunWorkerCompleted is posted back to this UI thread and cannot run until this method
      // returns, so its re-enabling always comes after the lockout.
      this.backgroundWorker.RunWorkerAsync();

      this.Cursor = Cursors.WaitCursor;
      // Clearing this flag keeps timer1_Tick from turning Next back on while the job runs.
      this.allowNextButtonToBeEnabled = false;
      this.btnNext.Enabled = false;
      this.cmbDrives.Enabled = false;
      this.chkDeleteFilesOnSD.Enabled = false;
      this.chkOpenDstFolder.Enabled = false;

      if (this.OnConvertStart != null)
      {
        this.OnConvertStart(null, null);
      }
    }

    /// <summary>
    /// Get folder name with date and time postfix
    /// </summary>
    /// <returns>folder name with date and time postfix</returns>
    private string prvGetFolderNamePostfix()
    {
      // Zero padding keeps the folder names sorting in date order.
      string fDate = DateTime.Now.Year.ToString().PadLeft(4, '0') + "-" +
                     DateTime.Now.Month.ToString().PadLeft(2, '0') + "-" +
                     DateTime.Now.Day.ToString().PadLeft(2, '0');

      // The long time format follows the user's culture. ':' is replaced because Windows file
      // names cannot contain it, while other characters, such as an AM/PM suffix, are kept.
      string fTime = DateTime.Now.ToLongTimeString().Replace(':', '_');
      return fDate + " " + fTime;
    }

    /// <summary>
    /// BackgroundWorker_DoWork event.
    /// </summary>
    /// <param name="sender">the object which send the event.</param>
    /// <param name="e">if the sender needs to send objects through the event</param>
    private void bgw_DoWork(object sender, DoWorkEventArgs e)
    {
      try
      {
        // Settings come from fields set on the UI thread rather than from the controls, and those
        // controls are disabled for the run so the values cannot change midway.
        this.sdFolderConverter = new SdFolderConverter(
            this.openDestPath,
            this.deleteFiles,
            this.driveRootDirectory,
            this.destinationPath,
            this.dateTimeString,
            MainView.ImportType.SD_Card);

        this.inProgress = true;
        this.sdFolderConverter.OnProgressChange +=
            new SdFolderConverter.ProgressStatusChangedDelegate(this.sdFolderConverter_OnProgressChange);

        // A negative Backup result skips conversion, but the worker still completes and the page
        // still switches to Finish.
        if (this.sdFolderConverter.Backup() >= 0)
        {
          // Convert.
          List<string> convertResult = this.sdFolderConverter.Convert();
          // As used here, convertResult holds: [0] the path added to the tree, [1] a folder to
          // open (empty means none), [2] a folder to show on error, and [3] an error message.
          // Nothing is reported when the list is empty or Abort was set.
          if (convertResult.Count > 0 && !this.sdFolderConverter.Abort)
          {
            // Add the destination files path to the tree view search.
            if (this.OnPathNeedToBeAddedToTree != null)
            {
              List<string> input = new List<string>();
              input.Add(convertResult[0]);
              string alias = string.Empty;
              this.UpdateUI(new MethodInvoker(() => { alias = this.txtAlias.Text; }));
              input.Add(alias);
              // This is raised on the worker thread. The sender is a list of the converted path
              // and the alias text, so handlers that touch controls must marshal to the UI thread.
              this.OnPathNeedToBeAddedToTree(input, null);
            }

            // Open destination folder ?
            if (convertResult.Count > 1 && convertResult[1] != string.Empty)
            {
              Process.Start(new ProcessStartInfo
              {
                FileName = "explorer.exe",
                Arguments = convertResult[1],
              });
            }

            // Error message.
            if (convertResult.Count > 3 && convertResult[2] != string.Empty && convertResult[3] != string.Empty)
            {
              Process.Start(new ProcessStartInfo
              {
                FileName = "explorer.exe",
                Arguments = convertResult[2],
              });

              // update the UI components
              MethodInvoker uiDelegate = new MethodInvoker(() =>
                {
                  MessageBox.Show(
                  this,
                  convertResult[3],
                  "SD Card Manager",
                  MessageBoxButtons.OK,
                  MessageBoxIcon.Exclamation);
                });
              this.UpdateUI(uiDelegate);
            }
          }
        }
      }
      catch (Exception ex)
      {
        // update the UI components
        MethodInvoker uiDelegate = new MethodInvoker(() =>
          {
            MessageBox.Show(
            this,
            ex.Message,
            "SD Card Manager",
            MessageBoxButtons.OK,
            MessageBoxIcon.Error);
          });
        // Invoke blocks the worker until the message box is closed, so the Finish state is applied
        // only after the user dismisses the error. Exceptions are consumed here, so the completed
        // handler never sees them in e.Error.
        this.UpdateUI(uiDelegate);
      }
    }

    /// <summary>
    /// On progress change fire event to the main view.
    /// </summary>
    /// <param name="requestProgress">request progress parameter.</param>
    private void sdFolderConverter_OnProgressChange(RequestProgress requestProgress)
    {
      if (this.OnProgressChange != null)
      {
        this.OnProgressChange(requestProgress);
      }
    }

    /// <summary>
    /// Background completed event.
    /// </summary>
    /// <param name="sender">the object which send the event</param>
    /// <param name="e">if the sender needs to send objects through the event</param>
    private void bgw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      // update the UI components
      MethodInvoker uiDelegate = new MethodInvoker(() =>
        {
          // update the state of the components
          this.allowNextButtonToBeEnabled = true;
          // This runs whether the job succeeded, failed or was aborted. Cancel is disabled and
          // Next becomes Finish, so the next click raises OnFinish.
          this.btnNext.Enabled = true;
          this.cmbDrives.Enabled = true;
          this.chkDeleteFilesOnSD.Enabled = true;
          this.chkOpenDstFolder.Enabled = true;
          this.btnCancel.Enabled = false;
          this.btnNext.Text = "Finish";
          this.Cursor = Cursors.Default;

          // notify convert process was ended
          if (this.OnConvertEnd != null)
          {
            this.OnConvertEnd(null, null);
          }
        });

      this.UpdateUI(uiDelegate);
    }

    /// <summary>
    /// Used to update UI components, marshalling the call to the UI thread when needed.
    /// </summary>
    /// <param name="uiDelegate">delegate parameter for the UI update</param>
    protected void UpdateUI(MethodInvoker uiDelegate)
    {
      // Invoke is synchronous, so a worker-thread caller waits until the delegate has finished.
      if (this.InvokeRequired)
      {
        // marshal the method to the UI thread
        this.Invoke(uiDelegate);
      }
      else
      {
        // run the method on the UI thread
        uiDelegate();
      }
    }

    /// <summary>
    /// Open destination folder checkbox check change event.
    /// </summary>
    /// <param name="sender">the object which send the event.</param>
    /// <param name="e">if the sender needs to send objects through the event</param>
    private void chkOpenDstFolder_CheckedChanged(object sender, EventArgs e)
    {
      // The worker reads this field instead of the checkbox, so it must mirror the control.
      this.openDestPath = this.chkOpenDstFolder.Checked;
    }

    /// <summary>
    /// Delete files checkbox check change event.
    /// </summary>
    /// <param name="sender">the object which send the event.</param>
    /// <param name="e">if the sender needs to send objects through the event</param>
    private void chkDeleteFilesOnSD_CheckedChanged(object sender, EventArgs e)
    {
      // The worker reads this field instead of the checkbox, so it must mirror the control.
      this.deleteFiles = this.chkDeleteFilesOnSD.Checked;
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
      {
        this.components.Dispose();
      }

      base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new Container();
      this.lblTitle = new Label();
      this.btnNext = new Button();
      this.btnCancel = new Button();
      this.lbDrive = new Label();
      this.lblFreeSpaceDisp = new Label();
      this.label5 = new Label();
      this.lblDriveSizeDisp = new Label();
      this.lblDriveSize = new Label();
      this.lblFileSystemDisp = new Label();
      this.lblFileSystem = new Label();
      this.lblDriveName = new Label();
      this.cmbDrives = new ComboBox();
      this.lbllDriveNameDisp = new Label();
      this.timer1 = new Timer(this.components);
      this.chkDeleteFilesOnSD = new CheckBox();
      this.chkOpenDstFolder = new CheckBox();
      this.txtAlias = new TextBox();
      this.lblAlias = new Label();
      this.SuspendLayout();

      // lblTitle
      this.lblTitle.AutoSize = true;
      this.lblTitle.Font = new Font("Times New Roman", 15F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(177)));
      this.lblTitle.Location = new Point(3, 0);
      this.lblTitle.Name = "lblTitle";
      this.lblTitle.Size = new Size(238, 22);
      this.lblTitle.TabIndex = 2;
      this.lblTitle.Text = "Please select SD Card Drive";

      // btnNext
      this.btnNext.Enabled = false;
      this.btnNext.Location = new Point(445, 245);
      this.btnNext.Name = "btnNext";
      this.btnNext.Size = new Size(75, 23);
      this.btnNext.TabIndex = 9;
      this.btnNext.Text = "Next >>";
      this.btnNext.UseVisualStyleBackColor = true;
      this.btnNext.Click += new EventHandler(this.btnNext_Click);

      // btnCancel
      this.btnCancel.Location = new Point(526, 245);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new Size(75, 23);
      this.btnCancel.TabIndex = 8;
      this.btnCancel.Text = "Cancel";
      this.btnCancel.UseVisualStyleBackColor = true;
      this.btnCancel.Click += new EventHandler(this.btnCancel_Click);

      // lbDrive
      this.lbDrive.AutoSize = true;
      this.lbDrive.Location = new Point(19, 45);
      this.lbDrive.Name = "lbDrive";
      this.lbDrive.Size = new Size(38, 13);
      this.lbDrive.TabIndex = 10;
      this.lbDrive.Text = "Drive: ";

      // lblFreeSpaceDisp
      this.lblFreeSpaceDisp.BackColor = Color.FromArgb(221, 221, 221);
      this.lblFreeSpaceDisp.BorderStyle = BorderStyle.Fixed3D;
      this.lblFreeSpaceDisp.Location = new Point(115, 142);
      this.lblFreeSpaceDisp.Name = "lblFreeSpaceDisp";
      this.lblFreeSpaceDisp.Size = new Size(113, 20);
      this.lblFreeSpaceDisp.TabIndex = 19;

      // label5
      this.label5.AutoSize = true;
      this.label5.Location = new Point(19, 143);
      this.label5.Name = "label5";
      this.label5.Size = new Size(65, 13);
      this.label5.TabIndex = 18;
      this.label5.Text = "Free Space:";

      // lblDriveSizeDisp
      this.lblDriveSizeDisp.BackColor = Color.FromArgb(221, 221, 221);
      this.lblDriveSizeDisp.BorderStyle = BorderStyle.Fixed3D;
      this.lblDriveSizeDisp.Location = new Point(115, 118);
      this.lblDriveSizeDisp.Name = "lblDriveSizeDisp";
      this.lblDriveSizeDisp.Size = new Size(113, 20);
      this.lblDriveSizeDisp.TabIndex = 17;

      // lblDriveSize
      this.lblDriveSize.AutoSize = true;
      this.lblDriveSize.Location = new Point(19, 119);
      this.lblDriveSize.Name = "lblDriveSize";
      this.lblDriveSize.Size = new Size(57, 13);
      this.lblDriveSize.TabIndex = 16;
      this.lblDriveSize.Text = "Total Size:";

      // lblFileSystemDisp
      this.lblFileSystemDisp.BackColor = Color.FromArgb(221, 221, 221);
      this.lblFileSystemDisp.BorderStyle = BorderStyle.Fixed3D;
      this.lblFileSystemDisp.Location = new Point(115, 94);
      this.lblFileSystemDisp.Name = "lblFileSystemDisp";
      this.lblFileSystemDisp.Size = new Size(113, 20);
      this.lblFileSystemDisp.TabIndex = 15;

      // lblFileSystem
      this.lblFileSystem.AutoSize = true;
      this.lblFileSystem.Location = new Point(19, 94);
      this.lblFileSystem.Name = "lblFileSystem";
      this.lblFileSystem.Size = new Size(63, 13);
      this.lblFileSystem.TabIndex = 14;
      this.lblFileSystem.Text = "File System:";

      // lblDriveName
      this.lblDriveName.AutoSize = true;
      this.lblDriveName.Location = new Point(19, 70);
      this.lblDriveName.Name = "lblDriveName";
      this.lblDriveName.Size = new Size(38, 13);
      this.lblDriveName.TabIndex = 12;
      this.lblDriveName.Text = "Name:";

      // cmbDrives
      this.cmbDrives.DropDownStyle = ComboBoxStyle.DropDownList;
      this.cmbDrives.FormattingEnabled = true;
      this.cmbDrives.Location = new Point(115, 45);
      this.cmbDrives.Name = "cmbDrives";
      this.cmbDrives.Size = new Size(113, 21);
      this.cmbDrives.TabIndex = 11;
      this.cmbDrives.SelectedIndexChanged += new EventHandler(this.CmbDrives_SelectedIndexChanged);
      this.cmbDrives.DropDownClosed += new EventHandler(this.CmbDrives_DropDownClosed);
      this.cmbDrives.Click += new EventHandler(this.CmbDrives_Click);

      // lbllDriveNameDisp
      this.lbllDriveNameDisp.BackColor = Color.FromArgb(221, 221, 221);
      this.lbllDriveNameDisp.BorderStyle = BorderStyle.Fixed3D;
      this.lbllDriveNameDisp.Location = new Point(115, 70);
      this.lbllDriveNameDisp.Name = "lbllDriveNameDisp";
      this.lbllDriveNameDisp.Size = new Size(113, 20);
      this.lbllDriveNameDisp.TabIndex = 20;

      // timer1
      this.timer1.Enabled = true;
      this.timer1.Interval = 500;
      this.timer1.Tick += new EventHandler(this.timer1_Tick);

      // chkDeleteFilesOnSD
      this.chkDeleteFilesOnSD.AutoSize = true;
      this.chkDeleteFilesOnSD.ForeColor = Color.Red;
      this.chkDeleteFilesOnSD.Location = new Point(22, 202);
      this.chkDeleteFilesOnSD.Name = "chkDeleteFilesOnSD";
      this.chkDeleteFilesOnSD.Size = new Size(171, 17);
      this.chkDeleteFilesOnSD.TabIndex = 21;
      this.chkDeleteFilesOnSD.Text = "Delete source files on SD Card";
      this.chkDeleteFilesOnSD.UseVisualStyleBackColor = true;
      this.chkDeleteFilesOnSD.CheckedChanged += new EventHandler(this.chkDeleteFilesOnSD_CheckedChanged);

      // chkOpenDstFolder
      this.chkOpenDstFolder.AutoSize = true;
      this.chkOpenDstFolder.Location = new Point(368, 41);
      this.chkOpenDstFolder.Name = "chkOpenDstFolder";
      this.chkOpenDstFolder.Size = new Size(216, 17);
      this.chkOpenDstFolder.TabIndex = 22;
      this.chkOpenDstFolder.Text = "Open destination folder when completed";
      this.chkOpenDstFolder.UseVisualStyleBackColor = true;
      this.chkOpenDstFolder.Visible = false;
      this.chkOpenDstFolder.CheckedChanged += new EventHandler(this.chkOpenDstFolder_CheckedChanged);

      // txtAlias
      this.txtAlias.Location = new Point(115, 176);
      this.txtAlias.MaxLength = 259;
      this.txtAlias.Name = "txtAlias";
      this.txtAlias.Size = new Size(469, 20);
      this.txtAlias.TabIndex = 27;

      // lblAlias
      this.lblAlias.AutoSize = true;
      this.lblAlias.Location = new Point(19, 179);
      this.lblAlias.Name = "lblAlias";
      this.lblAlias.Size = new Size(101, 13);
      this.lblAlias.TabIndex = 26;
      this.lblAlias.Text = "Target Folder Alias: ";

      // ImportFromSDView
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this.txtAlias);
      this.Controls.Add(this.lblAlias);
      this.Controls.Add(this.chkOpenDstFolder);
      this.Controls.Add(this.chkDeleteFilesOnSD);
      this.Controls.Add(this.lbllDriveNameDisp);
      this.Controls.Add(this.lblFreeSpaceDisp);
      this.Controls.Add(this.label5);
      this.Controls.Add(this.lblDriveSizeDisp);
      this.Controls.Add(this.lblDriveSize);
      this.Controls.Add(this.lblFileSystemDisp);
      this.Controls.Add(this.lblFileSystem);
      this.Controls.Add(this.lblDriveName);
      this.Controls.Add(this.cmbDrives);
      this.Controls.Add(this.lbDrive);
      this.Controls.Add(this.btnNext);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.lblTitle);
      this.DoubleBuffered = true;
      this.Name = "ImportFromSDView";
      this.Size = new Size(624, 280);
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
