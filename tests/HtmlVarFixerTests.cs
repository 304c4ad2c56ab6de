/*
 * Tests the HTML placeholder fixer and the SD card tools around it. Compile runs the real
 * presenter against a small view: it writes the source page to disk, raises FixRequest for
 * ViewParamsPresenter to handle, keeps any message box text and returns the output page. The other
 * tests check the view's Go button, the comment sign settings, clsFormatter's folder tree and
 * drive list, the about box and the write rate calculations.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using HtmlVarFixer;
using SolveLor;
using Tools;
using Xunit;

namespace Tests
{
	public class HtmlVarFixerTests : IDisposable
	{
		private readonly string m_Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "hvf-" + Guid.NewGuid())).FullName;

		public void Dispose()
		{
			Directory.Delete(m_Dir, true);
		}

		/// <summary>Stands where ViewVarFixerParams stands for the presenter; Compile raises FixRequest.</summary>
		private class View : IViewParams
		{
			public event EventHandler Loading, OnGetDestFilePath, OnGetSourceFilePath, OnToggleDestOpen, FixRequest, Exit;
			/// <summary>
			/// Stays null when no message box was shown, which the success test checks.
			/// </summary>
			public string Msg;
			public void SetViewedObject(VarFixerParams pObject) { }
			public DialogResult ShowMsgBox(string pMsg, string pTitle, MessageBoxButtons pBtns, MessageBoxIcon pIcon) { Msg = pMsg; return DialogResult.OK; }
			public Cursor ICursor { set { } }
			public bool EnableGUI { set { } }
			public void Compile() { FixRequest(this, EventArgs.Empty); }
		}

		private string Compile(string pSource, out string pMsg)
		{
			VarFixerParams p = new VarFixerParams();
			p.SourceFilePath = Path.Combine(m_Dir, "in.htm");
			p.DestFilePath = Path.Combine(m_Dir, "out.htm");
			File.WriteAllText(p.SourceFilePath, pSource);
			View v = new View();
			// The presenter object is not kept; raising FixRequest through v.Compile is what runs
			// the fix.
			new ViewParamsPresenter(v, p);
			v.Compile();
			pMsg = v.Msg;
			return File.ReadAllText(p.DestFilePath);
		}

		/// <summary>Block 2 starts with a placeholder and has one across its end; more cross later edges inside and after a script.</summary>
		private static string MakePage()
		{
			StringBuilder sb = new StringBuilder("<html><body>\n");
			// [V0] begins exactly at offset 512, the start of the second block.
			sb.Append('.', 512 - sb.Length).Append("[V0]");
			// [Pressure_Value] has 16 characters starting at 1015, so it spans 1015 to 1030,
			// across the 1024 edge.
			sb.Append('.', 1015 - sb.Length).Append("[Pressure_Value]\n<script>\n");
			// Script lines run to about 3400 characters, so later 512 edges fall inside the
			// script, and the paragraph lines put more edges after it.
			for (int i = 0; sb.Length < 3400; i++) sb.Append("var v" + i + " = [Script_Var_" + i + "];  // fill the line\n");
			sb.Append("</script>\n");
			for (int i = 0; sb.Length < 3600; i++) sb.Append("<p>Value: [Html_Var_" + i + "] and text</p>\n");
			return sb.Append("</body></html>\n").ToString();
		}

		[Fact]
		public void Compile_PadsEveryPlaceholderIntoOneBlock()
		{
			string src = MakePage();
			string msg;
			string res = Compile(src, out msg);
			Assert.Null(msg);
			// At each multiple of 512, the last '[' before the edge must not come after the last
			// ']', so no edge splits a placeholder.
			for (int k = 512; k < res.Length; k += 512)
			{
				Assert.True(res.LastIndexOf('[', k - 1) <= res.LastIndexOf(']', k - 1), "placeholder across " + k);
			}
			Assert.Equal(src, Regex.Replace(res, @"<!-- *-->|/\*  *\*/", ""));
			Match script = Regex.Match(res, "<script>.*</script>", RegexOptions.Singleline);
			Assert.Contains("/*  ", script.Value);
			Assert.DoesNotContain("<!--", script.Value);
			Assert.Contains("<!--", res.Substring(0, script.Index));
			// Bytes outside ASCII come out as they went in.
			Assert.Equal("<p>Caf\u00e9 [V1]</p>", Compile("<p>Caf\u00e9 [V1]</p>", out msg));
		}

		/// <summary>Overlong, and with no end sign in its block: a lone start sign in the block's middle, and one at its start.</summary>
		[Theory]
		[InlineData("<p>[This_Placeholder_Is_Longer_Than_35_Chars]</p>")]
		[InlineData("<p>Press [ to go back.</p>")]
		[InlineData("a[b")]
		public void Compile_OverlongPlaceholderGivesTheError(string pStart)
		{
			string msg = null;
			// The compile runs on a background thread so that a hang fails after 10 seconds
			// instead of stopping the run.
			Thread compile = new Thread(() => Compile(pStart + new string('.', 600) + "[V0]", out msg)) { IsBackground = true };
			compile.Start();
			Assert.True(compile.Join(10000), "Compile does not end");
			Assert.Equal("File Error: found Variable with length greater than 35\nOperation aborted", msg);
		}

		[Fact]
		public void CompileButton_IsOffUntilSourceExistsAndDestinationIsSet()
		{
			using (Form f = new Form())
			{
				ViewVarFixerParams v = new ViewVarFixerParams();
				f.Controls.Add(v);
				f.Show();
				Button go = (Button)v.Controls.Find("btnGo", true)[0];
				Assert.False(go.Enabled);
				VarFixerParams p = new VarFixerParams();
				p.SourceFilePath = Path.Combine(m_Dir, "in.htm");
				p.DestFilePath = Path.Combine(m_Dir, "out.htm");
				v.SetViewedObject(p);
				// The source file does not exist yet, so the button stays off; after the file is
				// written, SetViewedObject is called again so the view checks once more.
				Assert.False(go.Enabled);
				File.WriteAllText(p.SourceFilePath, "x");
				v.SetViewedObject(p);
				Assert.True(go.Enabled);
			}
		}

		[Fact]
		public void ScriptCommentSigns_AreKeptApartFromHtmlCommentSigns()
		{
			VarFixerSettings s = new VarFixerSettings();
			s.ScriptCommentStartSign = "/** ";
			s.ScriptCommentEndSign = "**/";
			// Setting the script comment signs leaves the HTML comment signs at their defaults.
			Assert.Equal("<!--", s.CommentStartSign);
			Assert.Equal("-->", s.CommentEndSign);
			Assert.Equal("/** ", s.ScriptCommentStartSign);
			Assert.Equal("**/", s.ScriptCommentEndSign);
		}

		[Fact]
		public void Formatter_CreatesTheSdFolderTree()
		{
			clsFormatter.prvCreateFolders(m_Dir);
			// Paths are made relative to the temp folder, with backslashes, to match the entries
			// of SD_FolderPaths.
			string[] made = Directory.GetDirectories(m_Dir, "*", SearchOption.AllDirectories).Select(d => d.Substring(m_Dir.Length + 1).Replace('/', '\\')).ToArray();
			Assert.Equal(clsFormatter.SD_FolderPaths.OrderBy(x => x), made.OrderBy(x => x));
			Assert.True(Directory.Exists(Path.Combine(m_Dir, "TRENDS", "TRENDS4")));
		}

		[Fact]
		public void Formatter_ListsOnlyRemovableDrivesWithFiles()
		{
			// Only drives that are returned are checked, so a machine with no removable drive
			// passes with nothing checked.
			foreach (string d in clsFormatter.GetAttachedPelbenorDrives())
			{
				Assert.Equal(DriveType.Removable, new DriveInfo(d).DriveType);
				Assert.NotEmpty(Directory.GetFiles(d, "*", SearchOption.AllDirectories));
			}
		}

		[Fact]
		public void AboutControl_ShowsTheAssemblyAttributes()
		{
			using (aboutControl a = new aboutControl())
			{
				Assert.Equal("About SD Card Suite", a.Text);
				Assert.Equal("SD Card Suite", a.Controls.Find("labelProductName", true)[0].Text);
				Assert.Equal("Version 1.0.0.0", a.Controls.Find("labelVersion", true)[0].Text);
			}
		}

		[Fact]
		public void WriteRate_OfItemTableAndTrend()
		{
			clsCalcItem item = new clsCalcItem(1000);
			item.Interval = 3;
			// 1000 bytes every 3 seconds is 333.3 bytes per second, given as 334.
			Assert.Equal(334, item.SizeBytePerSec);
			clsCalcTable table = new clsCalcTable();
			table.Size = 1000;
			table.Interval = 3;
			table.IsFixed = true;
			// A fixed table adds no per-second rate; its size counts once as FixedSize.
			Assert.Equal(0, table.SizeBytePerSec);
			Assert.Equal(1000, table.FixedSize);
			clsCalcTrend trend = new clsCalcTrend();
			trend.NumOfCurves = 2;
			trend.Interval = 0.5F;
			Assert.Equal(9, trend.SizeBytePerSec);
		}
	}
}
