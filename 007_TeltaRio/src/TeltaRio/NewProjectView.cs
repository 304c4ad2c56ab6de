/*
 * Shows a modal dialog that asks for a new project's name and location. OK is enabled only while
 * both trimmed values are non-empty. The location is pre-filled from a saved user setting, or the
 * Personal folder when that setting is empty. Clicking OK writes the location back to the setting
 * before the dialog closes, and the caller reads ProjectName and ProjectLocation afterwards.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TeltaRio
{
    /// <summary>
    /// Asks for the new project's name and the folder it goes in. OK is on once both are given;
    /// the folder is remembered as the next starting location.
    /// </summary>
    public class NewProjectView : Form
    {
        private TextBox txtName = new TextBox();
        private TextBox txtLocation = new TextBox();
        private Button btnBrowse = new Button();
        private Button btnOK = new Button();
        private Button btnCancel = new Button();

        public NewProjectView()
        {
            Label lblName = new Label() { Text = "Name:", Location = new Point(12, 15), AutoSize = true };
            Label lblLocation = new Label() { Text = "Location:", Location = new Point(12, 45), AutoSize = true };
            txtName.SetBounds(80, 12, 300, 20);
            txtLocation.SetBounds(80, 42, 300, 20);
            btnBrowse.SetBounds(386, 40, 75, 23);
            btnBrowse.Text = "Browse...";
            btnOK.SetBounds(305, 80, 75, 23);
            btnOK.Text = "OK";
            btnOK.DialogResult = DialogResult.OK;
            btnCancel.SetBounds(386, 80, 75, 23);
            btnCancel.Text = "Cancel";
            btnCancel.DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { lblName, txtName, lblLocation, txtLocation, btnBrowse, btnOK, btnCancel });

            Text = "New SD Card Project";
            ClientSize = new Size(473, 115);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            AcceptButton = btnOK;
            CancelButton = btnCancel;

            // An empty saved value falls back to the user's Personal folder on the next line.
            txtLocation.Text = TeltaRio.Properties.Settings.Default.InitialPathForNewProject;
            if (txtLocation.Text.Length == 0)
                txtLocation.Text = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            txtName.TextChanged += delegate { prvSetOkState(); };
            txtLocation.TextChanged += delegate { prvSetOkState(); };
            btnBrowse.Click += btnBrowse_Click;
            btnOK.Click += btnOK_Click;
            // The TextChanged handlers are attached only after the location is pre-filled, so this
            // call sets OK's starting state, which is off until a name is typed.
            prvSetOkState();
        }

        public string ProjectName
        {
            // Trimmed, so a name of only spaces counts as empty when OK's state is set.
            get { return txtName.Text.Trim(); }
            set { txtName.Text = value; }
        }

        public string ProjectLocation
        {
            get { return txtLocation.Text.Trim(); }
            set { txtLocation.Text = value; }
        }

        private void prvSetOkState()
        {
            // For example, a name of "  " with any location leaves OK disabled.
            btnOK.Enabled = ProjectName.Length > 0 && ProjectLocation.Length > 0;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                // Browsing starts at the current location, and only OK replaces it; the new text
                // raises TextChanged, which rechecks OK.
                dialog.SelectedPath = ProjectLocation;
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    ProjectLocation = dialog.SelectedPath;
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Runs before the form closes through btnOK's DialogResult, so only a confirmed dialog
            // saves the trimmed location for the next new project; Cancel saves nothing.
            TeltaRio.Properties.Settings.Default.InitialPathForNewProject = ProjectLocation;
            TeltaRio.Properties.Settings.Default.Save();
        }
    }
}
