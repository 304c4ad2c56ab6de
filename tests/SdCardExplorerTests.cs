/*
 * Drives the SD Card Explorer window end to end on a card kept in a temporary folder. The
 * constructor fills that folder with files of set sizes, points SD.CardFolderVariable at it, puts
 * the communication settings file aside and opens MainView. Most tests connect through the ribbon,
 * call the presenter or the control's private handlers found by reflection, and compare card and
 * local files byte for byte. Card operations finish while window messages are pumped: run waits
 * for the presenter to hide its busy cursor, and pump spins the message loop until a condition
 * holds or 30 seconds pass.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Evteria.ComDriver;
using Evteria.SdCardExplorer;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinToolbars;
using NorlaTor;
using Xunit;
using CardFolder = Evteria.ComDriver.SD.Folder;
using CardFile = Evteria.ComDriver.SD.File;

namespace Tests
{
	/// <summary>Its windows pump messages while the card operations run, so it runs alone.</summary>
	[CollectionDefinition("SdCardExplorer", DisableParallelization = true)]
	public class SdCardExplorerCollection
	{
	}

	/// <summary>
	/// The SD Card Explorer (006 hosting the 010 control) on the stand-in controller, whose card is a
	/// temporary folder. Each test opens the program's window, connects through its ribbon and works
	/// through the control's presenter.
	/// </summary>
	[Collection("SdCardExplorer")]
	public class SdCardExplorerTests : IDisposable
	{
		/// <summary>
		/// Holds the card folder and the local folder every test uses.
		/// </summary>
		private readonly string m_Root = Path.Combine(Path.GetTempPath(), "sdx-" + Guid.NewGuid().ToString("N"));
		private readonly string m_SavedSettings;
		private readonly MainView m_View;
		private readonly SdCardExplorer m_Explorer;
		private readonly ExplorerPresenter m_Presenter;

		public SdCardExplorerTests()
		{
			// The sizes differ, so each file's seeded random contents differ too. Files holds 3000
			// + 700 = 3700 bytes in two subfolders.
			write(@"card/Files/Tables/recipes.udt", 3000);
			write(@"card/Files/Excel/shift.udt", 700);
			write(@"card/Log/machine.ulg", 1200);
			write(@"card/Other/Excel/report.csv", 40);
			Directory.CreateDirectory(local(""));
			// local("../card") resolves to the card folder beside local, since local returns a
			// full path.
			Environment.SetEnvironmentVariable(SD.CardFolderVariable, local("../card"));
			// The settings file is saved and removed so each test starts from the default
			// settings, which the serial text asserted after connecting shows.
			m_SavedSettings = File.Exists(CommunicationSettings.SettingsFile) ? File.ReadAllText(CommunicationSettings.SettingsFile) : null;
			File.Delete(CommunicationSettings.SettingsFile);

			m_View = new MainView();
			m_View.Show();
			// The control and its presenter are private fields, read by reflection.
			m_Explorer = (SdCardExplorer)field(m_View, "sdCardExplorer1");
			m_Presenter = (ExplorerPresenter)field(m_Explorer, "m_BrowserPresenter");
		}

		public void Dispose()
		{
			// Disconnects before disposing the window when a test leaves the card open.
			if (m_Explorer.Plc != null)
				m_Explorer.Plc.Disconnect();
			m_View.Dispose();
			// Puts back the settings found at start, or removes the file a test wrote.
			if (m_SavedSettings != null)
				File.WriteAllText(CommunicationSettings.SettingsFile, m_SavedSettings);
			else
				File.Delete(CommunicationSettings.SettingsFile);
			Directory.Delete(m_Root, true);
		}

		[Fact]
		public void SettingsChooseTheListenerAndTheStatusShowsIt()
		{
			using (CommunicationSettings settings = new CommunicationSettings())
			{
				settings.Show();
				// Choosing the listener and pressing OK writes the settings a new MainView reads.
				settings.Controls.OfType<RadioButton>().First(r => r.Text == "Ethernet (Listen)").Checked = true;
				settings.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
			}
			using (MainView view = new MainView())
			{
				SdCardExplorer explorer = (SdCardExplorer)field(view, "sdCardExplorer1");
				// The view is never shown, yet its status text and connect caption already follow
				// the saved listener settings.
				Assert.Equal("Ethernet (Listen, Port: 20256, Unit ID:1): Disconnected", explorer.ConnectionText);
				Assert.Equal("Listen", tools(view)["toolConnect"].SharedProps.Caption);
			}
		}

		[Fact]
		public void OpenListsTheCardAndCloseDetachesIt()
		{
			connect();
			Assert.Equal(new[] { "Files", "Log", "Other" }, root().Folders.Select(f => f.Name));
			// With no settings file, the channel is serial on COM1 at 115200 baud.
			Assert.Equal("Serial: COM1, 115200, (8, None, One), Unit ID:1, PLC Name: undefined", m_Explorer.ConnectionText);
			// The settings tool stays disabled while connected.
			Assert.False(tools(m_View)["toolComSettings"].SharedProps.Enabled);

			// Clicking connect again closes the connection; pump then waits until Plc is cleared.
			click(m_View, "toolConnect");
			pump(() => m_Explorer.Plc == null);
			Assert.Equal("Open", tools(m_View)["toolConnect"].SharedProps.Caption);
			Assert.True(tools(m_View)["toolComSettings"].SharedProps.Enabled);
		}

		[Fact]
		public void ListenGetsTheCallingPlcAndStopListeningEndsIt()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(CommunicationSettings.SettingsFile));
			// Writes the listener settings directly, with port 20300 and Unit ID 3, before the
			// tool is clicked.
			File.WriteAllLines(CommunicationSettings.SettingsFile, new[] { "Channel=EthernetListener", "LocalPort=20300", "UnitID=3", "PlcName=" });
			click(m_View, "toolConnect");
			// Waits until the calling controller is attached and the text names the listener.
			pump(() => m_Explorer.Plc != null && m_Explorer.ConnectionText.StartsWith("Listener"));
			Assert.Equal("Listener, Port: 20300, Unit ID:3, PLC Name: undefined", m_Explorer.ConnectionText);
			Assert.Equal("Stop Listening", tools(m_View)["toolConnect"].SharedProps.Caption);

			click(m_View, "toolConnect");
			pump(() => m_Explorer.Plc == null);
			// After stopping, the factory holds no channel for port 20300.
			Assert.Null(PLCFactory.GetChannel(20300));
		}

		[Fact]
		public void BrowsingAFolderListsItsFilesAndViewsSwitchTheList()
		{
			connect();
			TreeView tree = (TreeView)field(m_Explorer, "treeFolders");
			ListView list = (ListView)field(m_Explorer, "listFiles");
			tree.SelectedNode = tree.Nodes["Files"].Nodes["Tables"];
			// 3000 bytes show as "3 KB".
			Assert.Equal(new[] { "recipes.udt", "3 KB", "UDT File" }, list.Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Take(3).Select(s => s.Text));

			UltraToolbarsManager manager = (UltraToolbarsManager)field(m_Explorer, "ultraToolbarsManager1");
			ListTool views = (ListTool)manager.Tools["ViewsList"];
			// Calls the toolbar handler with the Icons item of ViewsList, as a click would, which
			// switches the list to large icons.
			call(m_Explorer, "ultraToolbarsManager1_ToolClick", manager, new ToolClickEventArgs(views, views.ListToolItems["Icons"]));
			Assert.Equal(View.LargeIcon, list.View);
		}

		[Fact]
		public void RefreshShowsAFileNewOnTheCard()
		{
			connect();
			TreeView tree = (TreeView)field(m_Explorer, "treeFolders");
			tree.SelectedNode = tree.Nodes["Log"];
			// The file appears on the card after the folder was listed, so only a reload can show
			// it.
			write(@"card/Log/second.ulg", 10);
			run(() => m_Presenter.ReloadFilesList());
			// Both the folder model and the list view show the new file, and the tree keeps Log
			// selected.
			Assert.Equal(new[] { "machine.ulg", "second.ulg" }, m_Presenter.GetSdFolderFromPath("Log").Files.Select(f => f.Name));
			Assert.Equal("Log", tree.SelectedNode.FullPath);
			Assert.Equal(new[] { "machine.ulg", "second.ulg" }, ((ListView)field(m_Explorer, "listFiles")).Items.Cast<ListViewItem>().Select(i => i.Text));
		}

		[Fact]
		public void DownloadCopiesFilesAndFoldersAndASecondOneAsksBeforeResuming()
		{
			connect();
			CardFolder files = m_Presenter.GetSdFolderFromPath("Files");
			// Downloads the two subfolders of Files into dl, with no loose files.
			run(() => m_Presenter.DownloadFilesAndFolders("Files", new List<CardFile>(), files.Folders, local("dl"), true, null));
			sameAsCard(@"Files/Tables/recipes.udt", @"dl/Tables/recipes.udt");
			sameAsCard(@"Files/Excel/shift.udt", @"dl/Excel/shift.udt");

			// Cuts the local recipes.udt to its first 1000 bytes so the second download finds a
			// partial copy.
			File.WriteAllBytes(local(@"dl/Tables/recipes.udt"), File.ReadAllBytes(local(@"../card/Files/Tables/recipes.udt")).Take(1000).ToArray());
			List<string> asked = new List<string>();
			// The prompt opens during the download, so a 50 ms WinForms timer, ticking while run
			// pumps messages, records the prompt's file name and buttons and presses Resume.
			using (System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer { Interval = 50 })
			{
				answer.Tick += delegate
				{
					frmConfirmFileReplace prompt = Application.OpenForms.OfType<frmConfirmFileReplace>().FirstOrDefault();
					if (prompt == null) return;
					asked.Add(prompt.FileName + " " + prompt.enabledButtons);
					prompt.Controls.OfType<Button>().First(b => b.Text == "&Resume").PerformClick();
				};
				answer.Start();
				run(() => m_Presenter.DownloadFilesAndFolders(@"Files\Tables", files.Folders[1].Files, new List<CardFolder>(), local(@"dl/Tables"), true, null));
			}
			// There is exactly one prompt, for recipes.udt, and resuming completes the file to the
			// card's bytes.
			Assert.Equal(new[] { "recipes.udt 127" }, asked);
			sameAsCard(@"Files/Tables/recipes.udt", @"dl/Tables/recipes.udt");
		}

		[Fact]
		public void ReadSelectedFolderReadsANestedFolderFromItsParent()
		{
			connect();
			TreeView tree = (TreeView)field(m_Explorer, "treeFolders");
			tree.SelectedNode = tree.Nodes["Files"].Nodes["Excel"];
			List<CardFolder> selected = new List<CardFolder> { m_Presenter.GetSdFolderFromPath(tree.SelectedNode.FullPath) };
			// The source path is the parent of the selected node joined to the home directory, and
			// the selected folder is passed as a folder to read, so it lands as dl/Excel.
			run(() => m_Presenter.DownloadFilesAndFolders(ExplorerPresenter.GetFullPathFromHomeDirAndPath(m_Explorer.HomeDirectory, tree.SelectedNode.Parent.FullPath), new List<CardFile>(), selected, local("dl"), true, null));
			sameAsCard(@"Files/Excel/shift.udt", @"dl/Excel/shift.udt");
		}

		[Fact]
		public void OpeningACardFileReadsItToTheTempFolderFirst()
		{
			connect();
			bool opened = false;
			CardFolder log = m_Presenter.GetSdFolderFromPath("Log");
			// The fifth argument is false here and a callback is given; pump then waits for the
			// callback, which run alone does not wait for.
			run(() => m_Presenter.DownloadFilesAndFolders("Log", log.Files, new List<CardFolder>(), local("temp"), false, delegate { opened = true; }));
			pump(() => opened);
			sameAsCard(@"Log/machine.ulg", @"temp/machine.ulg");
		}

		[Fact]
		public void BackupReadsTheWholeCard()
		{
			connect();
			bool completed = false;
			// An empty path with all root folders reads the whole card.
			run(() => m_Presenter.DownloadFilesAndFolders("", new List<CardFile>(), root().Folders, local("backup"), true, delegate { completed = true; }));
			pump(() => completed);
			foreach (string file in new[] { @"Files/Tables/recipes.udt", @"Files/Excel/shift.udt", @"Log/machine.ulg", @"Other/Excel/report.csv" })
				sameAsCard(file, "backup/" + file);
		}

		[Fact]
		public void AbortStopsALongReadAndKeepsItsMessage()
		{
			// A 2 MiB file keeps the read going long enough to abort it.
			write(@"card/Log/long.ulg", 2 * 1024 * 1024);
			connect();
			bool completed = false;
			UltraStatusBar status = (UltraStatusBar)field(m_Explorer, "ultraStatusBar1");
			// This call is not wrapped in run, so the test can act while the read goes on.
			m_Presenter.DownloadFilesAndFolders("Log", m_Presenter.GetSdFolderFromPath("Log").Files, new List<CardFolder>(), local("dl"), true, delegate { completed = true; });
			// Waits until the status names long.ulg, so the abort lands during that read.
			pump(() => status.Panels["ActionText"].Text == "Reading long.ulg");
			run(() => m_Presenter.Abort());
			Assert.Equal("Request aborted by user", status.Panels["ActionText"].Text);
			// The partial file stays, shorter than the card's.
			Assert.True(new FileInfo(local(@"dl/long.ulg")).Length < 2 * 1024 * 1024);
			// Leaves time for a late completion to arrive; the callback must not run after an
			// abort.
			Thread.Sleep(200);
			Assert.False(completed);
		}

		[Fact]
		public void UploadWritesAllowedFilesAndReportsTheRefusedOnes()
		{
			connect();
			write(@"local/up.csv", 500);
			write(@"local/up.exe", 50);
			// Only up.csv is written; up.exe is refused for its extension, as the status text
			// lists.
			run(() => m_Presenter.UploadFiles(new List<string> { local("up.csv"), local("up.exe") }, @"Other\Excel"));
			sameAsCard(@"Other/Excel/up.csv", "up.csv");
			Assert.False(File.Exists(local(@"../card/Other/Excel/up.exe")));
			UltraStatusBar status = (UltraStatusBar)field(m_Explorer, "ultraStatusBar1");
			Assert.Equal("1 file was written to SD Card. 1 file was ignored (allowed files extensions: CSV, TXT).", status.Panels["ActionText"].Text);
		}

		[Fact]
		public void DroppedFilesAreWrittenToTheSelectedFolder()
		{
			connect();
			write(@"local/dropped.udt", 300);
			TreeView tree = (TreeView)field(m_Explorer, "treeFolders");
			tree.SelectedNode = tree.Nodes["Files"].Nodes["Tables"];
			DataObject data = new DataObject(DataFormats.FileDrop, new[] { local("dropped.udt") });
			// Calls the drop handler with a FileDrop of one local file; the target folder comes
			// from the tree selection.
			run(() => call(m_Explorer, "listFiles_DragDrop", m_Explorer, new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.All)));
			sameAsCard(@"Files/Tables/dropped.udt", "dropped.udt");
		}

		[Fact]
		public void PastedFilesAreWrittenToTheSelectedFolder()
		{
			connect();
			write(@"local/pasted.txt", 120);
			TreeView tree = (TreeView)field(m_Explorer, "treeFolders");
			tree.SelectedNode = tree.Nodes["Other"].Nodes["Excel"];
			// The clipboard holds the file list that pasteFiles reads.
			Clipboard.SetData(DataFormats.FileDrop, new[] { local("pasted.txt") });
			run(() => call(m_Explorer, "pasteFiles"));
			sameAsCard(@"Other/Excel/pasted.txt", "pasted.txt");
		}

		[Fact]
		public void DeleteRemovesTheFilesAndEraseAllEmptiesTheCard()
		{
			connect();
			run(() => m_Presenter.DeleteFiles(new List<string> { @"Log\machine.ulg" }));
			Assert.False(File.Exists(local(@"../card/Log/machine.ulg")));
			Assert.Empty(m_Presenter.GetSdFolderFromPath("Log").Files);

			// An empty path with all root folders erases every file, but the folders remain, as
			// Files/Tables shows.
			run(() => m_Presenter.DeleteFilesAndFolders("", new List<CardFile>(), root().Folders));
			Assert.Empty(Directory.GetFiles(local("../card"), "*", SearchOption.AllDirectories));
			Assert.True(Directory.Exists(local(@"../card/Files/Tables")));
		}

		[Fact]
		public void PropertiesCountTheSelectedFolder()
		{
			connect();
			TreeView tree = (TreeView)field(m_Explorer, "treeFolders");
			tree.SelectedNode = tree.Nodes["Files"];
			// getSelectedFolderParams fills three by-reference arguments. Invoke writes them back
			// into this array, because args is passed as the params array itself.
			object[] args = { 0, 0, 0L };
			call(m_Explorer, "getSelectedFolderParams", args);
			// 3700 is the 3000 + 700 bytes under Files.
			Assert.Equal(new object[] { 2, 3, 3700L }, args);
		}

		[Fact]
		public void ExitClosesTheWindow()
		{
			click(m_View, "toolExit");
			// The window may end up closed or only hidden.
			Assert.True(m_View.IsDisposed || !m_View.Visible);
		}

		private CardFolder root()
		{
			return (CardFolder)field(m_Presenter, "m_Folder");
		}

		private void connect()
		{
			// Runs the click and waits for the card operation it starts to end; a set Plc shows
			// the connection opened.
			run(() => click(m_View, "toolConnect"));
			Assert.NotNull(m_Explorer.Plc);
		}

		/// <summary>Starts a card operation and pumps the window until it has finished.</summary>
		private void run(Action start)
		{
			int finished = 0;
			// The presenter raises OnBusyCursorVisibleChange with a boxed bool as sender, and each
			// false (cursor hidden) counts as an operation ended.
			EventHandler done = delegate(object sender, EventArgs e) { if (!(bool)sender) finished++; };
			// Subscribes before starting, so an operation that ends at once is not missed.
			m_Presenter.OnBusyCursorVisibleChange += done;
			start();
			pump(() => finished > 0);
			m_Presenter.OnBusyCursorVisibleChange -= done;
			// One more pass lets updates queued at the end reach the controls before the test
			// checks them.
			Application.DoEvents();
		}

		private static void pump(Func<bool> done)
		{
			// Pumps for at most 30 seconds, then asserts the condition, so a wait that never ends
			// fails the test instead of hanging it.
			DateTime until = DateTime.Now.AddSeconds(30);
			while (!done() && DateTime.Now < until)
			{
				Application.DoEvents();
				Thread.Sleep(5);
			}
			Assert.True(done());
		}

		private static ToolsCollection tools(MainView view)
		{
			return ((UltraToolbarsManager)field(view, "ultraToolbarsManager1")).Tools;
		}

		private static void click(MainView view, string key)
		{
			// Raises the ribbon tool's click through MainView's private ToolClick handler.
			call(view, "ultraToolbarsManager1_ToolClick", view, new ToolClickEventArgs(tools(view)[key]));
		}

		private static object field(object owner, string name)
		{
			// Looks up a non-public instance field on the object's runtime type.
			return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}

		private static void call(object owner, string name, params object[] args)
		{
			owner.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);
		}

		private string local(string path)
		{
			// All local paths are full paths under m_Root/local, and "../card" leads to the card
			// folder.
			return Path.GetFullPath(Path.Combine(m_Root, "local", path));
		}

		private void write(string path, int length)
		{
			string file = Path.Combine(m_Root, path);
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			byte[] data = new byte[length];
			// The Random is seeded with the length, so a file's bytes depend only on its size.
			new Random(length).NextBytes(data);
			File.WriteAllBytes(file, data);
		}

		private void sameAsCard(string cardFile, string localFile)
		{
			Assert.Equal(File.ReadAllBytes(local("../card/" + cardFile)), File.ReadAllBytes(local(localFile)));
		}
	}
}
