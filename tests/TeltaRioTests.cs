/*
 * Opens MainView on project files saved by SdDataProject and checks its tools: starting with a
 * given or the most recent project, making, opening and reopening projects, the nine-entry recents
 * list and its menu, help, about and exit. It also checks the project tree that SolutionExplorer
 * builds from added folders. Start builds and shows a window and records it in m_Forms, so Dispose
 * disposes each one before it deletes the test folder. Answer runs a tool while a timer looks for
 * the modal form it opens and hands that form to a callback once. Item also searches drop-down
 * items, which reaches the application-menu entries.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Evteria_SD_Card_Suite.Panes;
using TeltaRio;
using Tools;
using Xunit;

namespace Tests
{
	/// <summary>The SD Card Manager's window jobs, through MainView's tools as the program joins them.</summary>
	[Collection("Forms")]
	public class TeltaRioTests : IDisposable
	{
		/// <summary>
		/// xUnit builds one instance per test, so each test gets its own folder.
		/// </summary>
		readonly string m_Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "tlr-" + Guid.NewGuid())).FullName;
		/// <summary>
		/// Windows opened by Start, disposed at the end so no form outlives its test.
		/// </summary>
		readonly List<Form> m_Forms = new List<Form>();

		public void Dispose()
		{
			m_Forms.ForEach(f => f.Dispose());
			Directory.Delete(m_Dir, true);
		}

		[Fact]
		public void StartOpensTheGivenProjectElseTheMostRecentOne()
		{
			string recent = MakeProject("Recent"), given = MakeProject("Given");
			// RecentsManager's list outlives any window, so the recent project is added first to
			// be the fallback.
			RecentsManager.AddRecent(recent);

			// A non-empty path wins over the recents, and opening it moves it to the top of the
			// list.
			Assert.Equal("Given - SD Card Manager", Start(given).Text);
			Assert.Equal(given, RecentsManager.GetRecents()[0]);

			// Re-adding moves recent back to the top, so starting with an empty path opens it.
			RecentsManager.AddRecent(recent);
			MainView view = Start("");
			Assert.Equal("Recent - SD Card Manager", view.Text);
			Assert.Equal("Recent", Tree(view).Nodes[0].Text);
		}

		[Fact]
		public void NewProjectMakesItsFolderAndFileAndShowsIt()
		{
			MainView view = Start(MakeProject("Old"));
			string location = Path.Combine(m_Dir, "made");

			// The new-project dialog is filled in and accepted while the toolNew click waits in
			// its modal loop.
			Answer<NewProjectView>(f => { f.ProjectName = "Plant"; f.ProjectLocation = location; ((Button)f.AcceptButton).PerformClick(); },
				() => Item(view, "toolNew").PerformClick());

			string file = Path.Combine(location, "Plant.sddp");
			Assert.Empty(SdDataProject.Load(file).Folders);
			Assert.Equal("Plant - SD Card Manager", view.Text);
			Assert.Equal(file, RecentsManager.GetRecents()[0].Replace('\\', '/'));	//MainView joins with a backslash
			Assert.Equal("Plant", Tree(view).Nodes[0].Text);
			// Import becomes available once a project is loaded.
			Assert.True(Item(view, "toolImportSdFolder").Enabled);
		}

		[Fact]
		public void OpenProjectFromTheDialogRemembersItsFolder()
		{
			string file = MakeProject("Picked", Path.Combine(m_Dir, "picked"));
			MainView view = Start(MakeProject("Old"));

			// Any modal form other than the window is taken as the open-file dialog.
			Answer(f => f.GetType().Name != "MainView", f =>
			{
				Control name = Controls(f).OfType<ComboBox>().First(c => c.Visible && c.Enabled && c.DropDownStyle == ComboBoxStyle.DropDown);
				name.Text = file;
				Controls(f).OfType<Button>().First(b => b.Text.Replace("&", "") == "Open").PerformClick();
			}, () => Item(view, "toolOpen").PerformClick());

			Assert.Equal("Picked - SD Card Manager", view.Text);
			Assert.True(Item(view, "toolImportSdFolder").Enabled);
			// The chosen file's folder is kept in settings as the dialog's start folder.
			Assert.Equal(Path.GetDirectoryName(file), TeltaRio.Properties.Settings.Default.InitialPathForOpenFile);
		}

		[Fact]
		public void BadRecentProjectWarnsAndCanBeDroppedFromRecents()
		{
			string bad = Path.Combine(m_Dir, "Bad.sddp");
			// Text that SdDataProject cannot load.
			File.WriteAllText(bad, "not a project");
			RecentsManager.AddRecent(bad);
			string caption = null;

			// The warning box is answered Yes, which drops the path from the recents.
			Answer(f => f.GetType().Name != "MainView", f => { caption = f.Text; f.DialogResult = DialogResult.Yes; }, () => Start(bad));

			Assert.Equal("SD Card Manager", caption);
			Assert.False(RecentsManager.PathExistInRecents(bad));
		}

		[Fact]
		public void RecentProjectOpensFromTheApplicationMenu()
		{
			string first = MakeProject("First"), second = MakeProject("Second");
			MainView view = Start(first);
			RecentsManager.AddRecent(second);

			// After second is added, first is the second entry; its menu text is the &2 mnemonic,
			// three spaces and the file name.
			Assert.Equal("&2   First.sddp", Item(view, "Recent2").Text);
			Item(view, "Recent2").PerformClick();

			Assert.Equal("First - SD Card Manager", view.Text);
			// Reopening first puts it back on top, ahead of second.
			Assert.Equal(new[] { first, second }, RecentsManager.GetRecents().Take(2));
		}

		[Fact]
		public void RecentsKeepTheNineLatestProjectsLatestFirst()
		{
			MainView view = Start(MakeProject("Shown"));
			string[] paths = Enumerable.Range(0, 10).Select(i => Path.Combine(m_Dir, "p" + i + ".sddp")).ToArray();
			foreach (string path in paths)
				RecentsManager.AddRecent(path);
			// Ten additions leave p9 down to p1, since p0 drops off as the oldest; re-adding p3
			// moves it to the front with no duplicate, giving 3, 9, 8, 7, 6, 5, 4, 2, 1.
			RecentsManager.AddRecent(paths[3]);

			List<string> recents = RecentsManager.GetRecents();
			Assert.Equal(new[] { 3, 9, 8, 7, 6, 5, 4, 2, 1 }.Select(i => paths[i]), recents);
			// The open window's Recent1 to Recent9 items follow the list, with each path as the
			// tooltip.
			Assert.Equal(recents, Enumerable.Range(1, 9).Select(i => Item(view, "Recent" + i).ToolTipText));
			RecentsManager.RemoveRecent(paths[9]);
			// With eight entries left, the ninth item is hidden.
			Assert.False(Item(view, "Recent9").Available);
		}

		[Fact]
		public void HelpHandsTheSuiteHelpFileToTheViewer()
		{
			string viewer = Path.Combine(m_Dir, "viewer.sh"), opened = Path.Combine(m_Dir, "opened.txt");
			// A shell script that writes its first argument to opened.txt acts as the viewer named
			// by MONO_HELP_VIEWER.
			File.WriteAllText(viewer, "#!/bin/sh\necho \"$1\" > " + opened + "\n");
			// chmod makes the script executable, and WaitForExit makes sure it is before the
			// click.
			System.Diagnostics.Process.Start("chmod", "+x " + viewer).WaitForExit();
			string before = Environment.GetEnvironmentVariable("MONO_HELP_VIEWER");
			Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", viewer);
			MainView view = Start(MakeProject("Shown"));

			try
			{
				Item(view, "toolHelp").PerformClick();
			}
			finally
			{
				// Restored in finally, so the old value comes back even if the click throws.
				Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", before);
			}

			// The viewer runs in its own process, so the test waits up to 50 × 100 ms for it to
			// write the path.
			for (int i = 0; i < 50 && !(File.Exists(opened) && new FileInfo(opened).Length > 0); i++)
				System.Threading.Thread.Sleep(100);
			// The viewer must get the help file in the startup folder; backslashes are turned into
			// slashes for the comparison.
			Assert.Equal(Path.Combine(Application.StartupPath, "SDCardSuite.chm"), File.ReadAllText(opened).Trim().Replace('\\', '/'));
			// The help file must also be deployed next to the assembly that holds MainView.
			Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(new Uri(typeof(MainView).Assembly.CodeBase).LocalPath), "SDCardSuite.chm")));
		}

		[Fact]
		public void AboutShowsTheAboutPanel()
		{
			MainView view = Start(MakeProject("Shown"));
			bool shown = false;

			// The dialog must hold an aboutControl, and accepting it closes it so the click
			// returns.
			Answer<AboutView>(f => { shown = Controls(f).OfType<aboutControl>().Any(); ((Button)f.AcceptButton).PerformClick(); },
				() => Item(view, "toolAbout").PerformClick());

			Assert.True(shown);
		}

		[Fact]
		public void ExitClosesTheWindow()
		{
			MainView view = Start(MakeProject("Shown"));

			Item(view, "toolExit").PerformClick();

			// Exit closes and disposes the window.
			Assert.True(view.IsDisposed);
		}

		[Fact]
		public void ProjectTreeListsImportedFoldersAndSavesAnAddedOne()
		{
			string file = MakeProject("Tree"), card = Path.Combine(m_Dir, "card");
			Directory.CreateDirectory(Path.Combine(card, "LOG"));
			// Empty files are enough, since the tree lists them by name.
			File.WriteAllText(Path.Combine(card, "alarms.usd"), "");
			File.WriteAllText(Path.Combine(card, "LOG", "log.usd"), "");
			SolutionExplorer explorer = new SolutionExplorer();
			explorer.Load(SdDataProject.Load(file), file);

			explorer.AddPath(card, "Card 1");
			// A folder that does not exist is still added and saved.
			explorer.AddPath(Path.Combine(m_Dir, "gone"), "Card 2");

			// AddPath saves the project, so reloading the file shows both aliases.
			Assert.Equal(new[] { "Card 1", "Card 2" }, SdDataProject.Load(file).Folders.Select(f => f.Alias));
			TreeNode root = Tree(explorer).Nodes[0];
			// A missing folder keeps its alias with " (missing)" appended.
			Assert.Equal(new[] { "Card 1", "Card 2 (missing)" }, root.Nodes.Cast<TreeNode>().Select(n => n.Text));
			SurfaceTreeNode folder = (SurfaceTreeNode)root.Nodes[0];
			Assert.Equal(new[] { "LOG", "alarms.usd" }, folder.Nodes.Cast<TreeNode>().Select(n => n.Text));
			// A file directly in an added folder is a RootStorageFile; a file in a subfolder is a
			// StorageFile whose node name is its full path.
			Assert.Equal(Globals.SurfaceTreeNodeType.RootStorageFile, ((SurfaceTreeNode)folder.Nodes[1]).SurfaceTreeNodeType);
			SurfaceTreeNode log = (SurfaceTreeNode)folder.Nodes[0].Nodes[0];
			Assert.Equal(Path.Combine(card, "LOG", "log.usd"), log.Name);
			Assert.Equal(Globals.SurfaceTreeNodeType.StorageFile, log.SurfaceTreeNodeType);
			Assert.Equal(Globals.SurfaceTreeNodeType.MissingMainDirectory, ((SurfaceTreeNode)root.Nodes[1]).SurfaceTreeNodeType);
			explorer.Dispose();
		}

		[Fact]
		public void FolderAddedWithoutAliasShowsItsName()
		{
			string file = MakeProject("Tree"), card = Directory.CreateDirectory(Path.Combine(m_Dir, "card")).FullName;
			SolutionExplorer explorer = new SolutionExplorer();
			explorer.Load(SdDataProject.Load(file), file);

			explorer.AddPath(card + Path.DirectorySeparatorChar, "");	//as an import with an empty alias adds it

			// The trailing separator is dropped and the folder's own name is shown.
			Assert.Equal("card", Tree(explorer).Nodes[0].Nodes[0].Text);
			explorer.Dispose();
		}

		#region Helpers
		/// <summary>An empty project saved by SdDataProject, in the test folder or the one given.</summary>
		string MakeProject(string name, string folder = null)
		{
			folder = folder ?? m_Dir;
			Directory.CreateDirectory(folder);
			string file = Path.Combine(folder, name + ".sddp");
			new SdDataProject().Save(file);
			return file;
		}

		/// <summary>The window started as Program starts it, and shown (Load opens the project).</summary>
		MainView Start(string path)
		{
			// Show fires Load, and DoEvents lets it finish before the test reads the title or the
			// tree.
			MainView view = new MainView(path);
			m_Forms.Add(view);
			view.Show();
			Application.DoEvents();
			return view;
		}

		/// <summary>The ribbon or application-menu item of a tool key.</summary>
		static ToolStripItem Item(Form view, string key)
		{
			// All walks into drop-down items too, so the application menu's nested entries are
			// found.
			return Controls(view).OfType<ToolStrip>().SelectMany(s => All(s.Items)).First(i => i.Name == key);
		}

		static IEnumerable<ToolStripItem> All(ToolStripItemCollection items)
		{
			foreach (ToolStripItem item in items)
			{
				yield return item;
				// The item is yielded first, then the items of its drop-down, recursively.
				if (item is ToolStripDropDownItem)
					foreach (ToolStripItem child in All(((ToolStripDropDownItem)item).DropDownItems))
						yield return child;
			}
		}

		static IEnumerable<Control> Controls(Control parent)
		{
			foreach (Control child in parent.Controls)
			{
				yield return child;
				foreach (Control grandChild in Controls(child))
					yield return grandChild;
			}
		}

		static TreeView Tree(Control view)
		{
			return Controls(view).OfType<TreeView>().Single();
		}

		static void Answer<T>(Action<T> answer, Action act) where T : Form
		{
			// Matches by form type and casts before answering.
			Answer(f => f is T, f => answer((T)f), act);
		}

		/// <summary>Runs act; the first open form that matches, shown modally meanwhile, gets the answer.</summary>
		static void Answer(Func<Form, bool> match, Action<Form> answer, Action act)
		{
			using (Timer timer = new Timer() { Interval = 100 })
			{
				timer.Tick += delegate
				{
					// MainView is shown without ShowDialog, so only dialogs pass the Modal check.
					Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Modal && match(f));
					if (form != null)
					{
						// Stopped before answering, so the answer runs once even if it starts
						// another modal loop that keeps the timer ticking.
						timer.Stop();
						answer(form);
					}
				};
				timer.Start();
				// act returns only after the dialog it opened has been answered and closed.
				act();
			}
		}
		#endregion
	}
}
