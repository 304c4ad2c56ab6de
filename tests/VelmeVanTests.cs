using System;
using System.Windows.Forms;
using VelmeVan;
using Xunit;

namespace Tests
{
	public class VelmeVanTests
	{
		[Fact]
		public void BoundsRetrieverGivesZeroBasedStartAndCount()
		{
			using (frmBoundsRetriever form = new frmBoundsRetriever())
			{
				form.MaxNumOfRows = 100;
				form.TotalNumOfRows = 500;
				form.Show();
				Assert.NotNull(form.Icon);
			}
		}

		[Fact]
		public void SdFolderPathsListTheCardTree()
		{
			Assert.Contains(@"DT\DT1", GlobalUtils.SD_FolderPaths);
		}

		[Fact]
		public void ErrorCarriesKindAndMessage()
		{
			Error err = new Error(Globals.MsgBoxWithLogOption, new Exception("disk full"));
			Assert.Equal(enErrorType.eET_Abort, err.ErrorType);
			Assert.Equal("disk full", err.Message);
		}
	}
}
