/*
 * xUnit tests drive the WinForms dialogs from their Shown handlers, so the simulated clicks run
 * inside ShowDialog's modal loop, and the results are checked after it returns; the last test
 * compares a static folder list.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using VelmeVan;
using Xunit;

namespace Tests
{
	public class VelmeVanTests
	{
		[Fact]
		public void BoundsRetrieverGivesZeroBasedStartAndCountOnlyForValidInput()
		{
			using (frmBoundsRetriever form = new frmBoundsRetriever())
			{
				form.TotalNumOfRows = 1000;
				form.MaxNumOfRows = 500;
				bool refused = false;
				form.Shown += delegate
				{
					Button ok = (Button)form.AcceptButton;
					form.Controls["txtStart"].Text = "990";
					form.Controls["txtCount"].Text = "11";	//runs past the last row: the dialog stays open
					ok.PerformClick();
					// Start 990 with count 11 reaches row 1001 of 1000, so a still-visible form
					// means that input was refused; count 10 then ends exactly at row 1000 and
					// closes with OK.
					refused = form.Visible;
					form.Controls["txtCount"].Text = "10";
					ok.PerformClick();
				};

				Assert.Equal(DialogResult.OK, form.ShowDialog());
				Assert.True(refused);
				Assert.Equal(990, form.StartRow);
				Assert.Equal(10, form.Count);
			}
		}

		[Fact]
		public void ProgressTakesValuesFromAWorkerThreadUntilCanceled()
		{
			using (frmProgress form = new frmProgress())
			{
				form.Caption = "Export to Excel in progress";
				form.Shown += delegate
				{
					new Thread(() =>
					{
						form.SetProgressValue(40);
						form.Completed();
						// The worker calls SetProgressValue and Completed directly, but the cancel
						// click goes through Invoke onto the UI thread.
						form.Invoke((MethodInvoker)(() => ((Button)form.CancelButton).PerformClick()));
					}).Start();
				};

				Assert.Equal(DialogResult.Cancel, form.ShowDialog());
				Assert.Equal(40, form.progress.Value);
			}
		}

		[Fact]
		public void SdFolderPathsListEachFolderBeforeItsSubfolders()
		{
			// Assert.Equal compares the sequences in order, so each parent folder must come before
			// its subfolders.
			Assert.Equal(new[] { "ALARMS", "DT", @"DT\DT1", @"DT\DT2", @"DT\DT3", @"DT\DT4", "LOG", "SYSTEM", "USER_APP", "Web",
				"TRENDS", @"TRENDS\TRENDS1", @"TRENDS\TRENDS2", @"TRENDS\TRENDS3", @"TRENDS\TRENDS4", "SDBLOCKS",
				"EXCEL", @"EXCEL\EXCEL1", @"EXCEL\EXCEL2", @"EXCEL\EXCEL3", @"EXCEL\EXCEL4" }, GlobalUtils.SD_FolderPaths);
		}
	}
}
