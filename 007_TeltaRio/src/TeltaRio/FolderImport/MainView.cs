namespace TeltaRio.FolderImport
{
  using System;
  using System.Drawing;
  using System.Windows.Forms;

  /// <summary>
  /// First page of the import wizard: import from an SD card or from a local folder.
  /// </summary>
  public class MainView : UserControl
  {
    /// <summary>
    /// Where the files come from.
    /// </summary>
    public enum ImportType
    {
      SD_Card,
      Local_Folder
    }

    private Label lblTitle;
    private RadioButton rbSdCard;
    private RadioButton rbLocalFolder;
    private Button btnNext;

    /// <summary>
    /// Raised by Next; the sender is the chosen ImportType (boxed).
    /// </summary>
    public event EventHandler OnOptionClick;

    /// <summary>
    /// Initializes a new instance of the <see cref="MainView" /> class.
    /// </summary>
    public MainView()
    {
      this.lblTitle = new Label();
      this.rbSdCard = new RadioButton();
      this.rbLocalFolder = new RadioButton();
      this.btnNext = new Button();
      this.SuspendLayout();

      this.lblTitle.AutoSize = true;
      this.lblTitle.Font = new Font("Times New Roman", 15F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(177)));
      this.lblTitle.Location = new Point(3, 0);
      this.lblTitle.Text = "Please select the import source";

      this.rbSdCard.AutoSize = true;
      this.rbSdCard.Checked = true;
      this.rbSdCard.Location = new Point(22, 60);
      this.rbSdCard.Text = "Import from SD Card (backup, convert and import)";

      this.rbLocalFolder.AutoSize = true;
      this.rbLocalFolder.Location = new Point(22, 90);
      this.rbLocalFolder.Text = "Import from a local folder (convert and import)";

      this.btnNext.Location = new Point(526, 245);
      this.btnNext.Size = new Size(75, 23);
      this.btnNext.Text = "Next >>";
      this.btnNext.UseVisualStyleBackColor = true;
      this.btnNext.Click += new EventHandler(this.btnNext_Click);

      this.Controls.Add(this.lblTitle);
      this.Controls.Add(this.rbSdCard);
      this.Controls.Add(this.rbLocalFolder);
      this.Controls.Add(this.btnNext);
      this.Name = "MainView";
      this.Size = new Size(624, 280);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private void btnNext_Click(object sender, EventArgs e)
    {
      if (this.OnOptionClick != null)
      {
        this.OnOptionClick(this.rbSdCard.Checked ? ImportType.SD_Card : ImportType.Local_Folder, e);
      }
    }
  }
}
