/*
 * Writes trend .usd files in the pipe-separated text layout that TrendHelper and SampleHelper
 * read, and tests reading them and filling a table from them. It also drives CustomChartControl on
 * a real form: paging, play, keys, tick boxes, menus, display options, toolbar set-up, print and
 * export. WithChart shows the control in a modal form and runs the test from the form's Shown
 * event, so the control has a handle and a message loop. Pump, timers and reflection on private
 * fields, handlers and mouse methods then act as a user would. Tests in the Forms collection do
 * not run in parallel with each other.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Windows.Forms;
using ClosedXML.Excel;
using Evteria.TrendChart;
using Evteria.TrendChart.DAL;
using Evteria.TrendChart.Logic;
using PelbenorExports;
using TeltaRio;
using VelmeVan;
using Xceed.Chart;
using Xceed.Chart.Core;
using Xunit;

namespace Tests
{
	[Collection("Forms")]
	public class TrendChartTests
	{
		/// <summary>
		/// Every trend written here starts at this time; it is stored in the summary line as whole
		/// seconds and read back as StartTime.
		/// </summary>
		private static readonly DateTime Start = new DateTime(2026, 12, 13, 8, 0, 0);

		/// <summary>
		/// A trend .usd in the text layout TrendHelper and SampleHelper read: trend 3 unless told, three curves with one
		/// decimal digit, blocks of 100 samples, an offset table and a summary line with no newline after it.
		/// Curve c holds the value i + c/10 at sample i.
		/// </summary>
		private static string WriteTrend(int samples, int sampleTime, int reportedSamples = 0, int trendNumber = 3)
		{
			// A unique name in the temp folder; callers either leave the file there or move it
			// into a project folder.
			string path = Path.Combine(Path.GetTempPath(), "trend_" + Guid.NewGuid().ToString("N") + ".usd");
			// The header line carries the trend number, the sample time and a curve count of 3.
			// The sample time is in tenths of a second: 5 gives 0.5 s between samples, as the
			// expected times show.
			StringBuilder text = new StringBuilder("1|" + trendNumber + "|V570|" + sampleTime + "|3~\n");
			// All three curve lines carry the same settings and differ only by name.
			foreach (string name in new[] { "Temp", "Pressure", "Level" })
				text.Append("1|1|3|100|1000|0|" + name + "~\n");
			List<int> offsets = new List<int>();
			// One block for every 100 samples: 350 samples give blocks starting at 0, 100, 200 and
			// 300, and the last one holds 50.
			for (int first = 0; first < samples; first += 100)
			{
				// The offset is the character count so far, which equals the byte offset because
				// the file is written as ASCII.
				offsets.Add(text.Length);
				text.Append("Block\n");
				for (int c = 0; c < 3; c++)
				{
					// Writing i * 10 + c with one decimal digit gives the value i + c/10, so
					// sample 95 of curve 1 reads 95.1.
					for (int i = first; i < Math.Min(first + 100, samples); i++)
						text.Append(i * 10 + c).Append('|');
					text.Append('\n');
				}
			}
			// The summary line points to this offset, where the block table starts.
			int table = text.Length;
			text.Append("Blocks\n").Append(string.Join("|", offsets)).Append("|\n");
			// The summary gives the sample count (reportedSamples when set, to claim more than are
			// written), the block size 100, the samples in the last block and the table offset,
			// then Start in whole seconds after **. For 350 samples the last block holds (349 %
			// 100) + 1 = 50; for 300 it holds 100, not 0.
			text.Append((reportedSamples > 0 ? reportedSamples : samples) + "|100|" + ((samples - 1) % 100 + 1) + "|" + table + "|**" + (long)(Start - new DateTime(1900, 1, 1)).TotalSeconds);
			File.WriteAllText(path, text.ToString(), Encoding.ASCII);
			return path;
		}

		/// <summary>
		/// Reads a private instance field by name. A wrong name ends in a NullReferenceException
		/// and a wrong type in an InvalidCastException.
		/// </summary>
		private static T Field<T>(object o, string name)
		{
			return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		/// <summary>
		/// Invokes a private instance method, such as an event handler. An exception it throws
		/// comes back wrapped in a TargetInvocationException.
		/// </summary>
		private static void Call(object o, string name, params object[] args)
		{
			o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
		}

		/// <summary>
		/// Runs the message loop until done holds or 20 seconds pass, so timers, background work
		/// and posted calls get to run. It returns without failing on timeout, leaving the asserts
		/// after it to fail.
		/// </summary>
		private static void Pump(Func<bool> done)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (!done() && watch.ElapsedMilliseconds < 20000)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(10);
			}
		}

		/// <summary>Shows the trend in a chart control on a form, as 007 does on a first run, and runs job on it.</summary>
		private static void WithChart(string usd, Action<CustomChartControl, ChartControl> job, ExportTrendToExcelHandler export = null, List<enMainFormMsgCode> messages = null)
		{
			using (Form form = new Form { Width = 1100, Height = 800 })
			{
				// Every message code the control sends to its host is added to messages when a
				// list is given.
				CustomChartControl control = new CustomChartControl(export, code => messages?.Add(code), null, null) { Dock = DockStyle.Fill, Title = "trend" };
				form.Controls.Add(control);
				// An exception inside the Shown handler would surface within ShowDialog's loop.
				// Capturing it and rethrowing after the form closes fails the test with the
				// original stack trace.
				ExceptionDispatchInfo error = null;
				// Shown fires once the form and the control have handles and are visible, which
				// the chart and the grid need before the trend is drawn.
				form.Shown += delegate
				{
					try
					{
						control.ShowTrendFromFile(usd);
						job(control, Field<ChartControl>(control, "userChartControl"));
					}
					catch (Exception e) { error = ExceptionDispatchInfo.Capture(e); }
					// Closing from the handler ends ShowDialog even after a failure, so the test
					// never waits on an open form.
					form.Close();
				};
				form.ShowDialog();
				if (error != null)
					error.Throw();
			}
		}

		/// <summary>
		/// The X values are OLE Automation dates, so this gives the time of the first point on the
		/// current page.
		/// </summary>
		private static DateTime FirstTime(ChartControl chart)
		{
			return DateTime.FromOADate(chart.Charts[0].Series[0].XValues[0]);
		}

		[Fact]
		public void TrendHelperReadsHeaderCurvesAndSamplesAcrossBlocks()
		{
			// 350 samples at sample time 5, or 0.5 s each, spread across blocks of 100.
			string usd = WriteTrend(350, 5);
			Trend trend = new TrendHelper().GetTrendFromFile(usd);

			Assert.Equal(3, trend.TrendNumber);
			Assert.Equal(new[] { "Temp", "Pressure", "Level" }, trend.Curves.Select(c => c.CurveName));
			Assert.Equal(350, trend.TotalNumberOfSamples);
			// 350 samples need four blocks of 100.
			Assert.Equal(4, trend.DataBlockLocations.Count);
			Assert.Equal(Start, trend.StartTime);
			// 350 samples of 0.5 s each span 175 seconds.
			Assert.Equal(Start.AddSeconds(175), trend.EndTime);

			// Samples 95 to 104 cross the block border at 100, so the read has to move from the
			// first block to the second.
			List<Sample> samples = new SampleHelper().GetSamples(95, trend, trend.Curves[1], 10);
			Assert.Equal(Enumerable.Range(95, 10).Select(i => i + 0.1), samples.Select(s => Math.Round(s.Value, 1)));
			Assert.Equal(Start.AddSeconds(95 * 0.5), samples[0].DateTime);
			// Asking for 100 samples from 340 yields only the 10 that exist, 340 to 349.
			Assert.Equal(10, new SampleHelper().GetSamples(340, trend, trend.Curves[0], 100).Count);
		}

		[Fact]
		public void LongTrendTimesDoNotOverflow()
		{
			// 1,000,000 samples at 3 s: 3e9 ms, past int's range.
			Trend trend = new TrendHelper().GetTrendFromFile(WriteTrend(100, 30, 1000000));
			// Only 100 samples are written, but the summary claims 1,000,000, and EndTime follows
			// the claimed count.
			Assert.Equal(Start.AddSeconds(3000000), trend.EndTime);
		}

		[Fact]
		public void ConverterFillsATableSilentlyFromAllSamples()
		{
			// The whole file is read into the curves first, so FillGridSilently works on samples
			// already in memory.
			Trend trend = new TrendHelper().GetTrendFilledWithSamplesFromFile(WriteTrend(250, 5));
			bool exceeded;
			DataTable table = new GridFiller().FillGridSilently(trend.Curves, out exceeded);

			Assert.False(exceeded);
			Assert.Equal(new[] { "Temp values", "Pressure values", "Level values", "Sample Time" }, table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
			Assert.Equal(250, table.Rows.Count);
			// Row 249 holds sample 249, and column 2 is the Level curve (curve 2), so its value is
			// 249 + 0.2.
			Assert.Equal(249.2, (double)table.Rows[249][2], 6);
			// Row 1 is the second sample, 0.5 s after Start.
			Assert.Equal(Start.AddSeconds(0.5), (DateTime)table.Rows[1][3]);
		}

		[Fact]
		public void ShowTrendGroupsCurvesByTrendAndDrawsPageOne()
		{
			WithChart(WriteTrend(350, 5), (control, chart) =>
			{
				// One grid row for each of the three curves, all under a single group for trend 3.
				Assert.Equal(3, control.GridControl.DataRows.Count);
				Assert.Equal("Trend 3 - ( 350 samples ) ", control.GridControl.Groups.Single().Title);
				Assert.Equal(new[] { "Trend 3 - Temp", "Trend 3 - Pressure", "Trend 3 - Level" }, chart.Charts[0].Series.Select(s => s.Name));
				// The default page holds 100 samples, so 350 samples make 4 pages.
				Assert.All(chart.Charts[0].Series, s => Assert.Equal(100, s.Values.Count));
				Assert.Equal(Start, FirstTime(chart));
				Assert.Equal("1", control.CurrentPageText);
				Assert.Equal(4, control.TotalPageNumber);
			});
		}

		[Fact]
		public void PagingMovesByButtonTypedPageAndPageSize()
		{
			WithChart(WriteTrend(350, 5), (control, chart) =>
			{
				// The next page starts at sample 100, which is 50 seconds in.
				Field<ToolStripButton>(control, "moveNextButton").PerformClick();
				Assert.Equal(Start.AddSeconds(50), FirstTime(chart));

				control.CurrentPageText = "4";	// the last page
				// The handler acts on Enter. Page 4 starts at sample 300 (150 s) and holds the
				// last 50 samples.
				Call(control, "tbCurrentPage_KeyDown", null, new KeyEventArgs(Keys.Enter));
				Assert.Equal("4", control.CurrentPageText);
				Assert.Equal(Start.AddSeconds(150), FirstTime(chart));
				Assert.Equal(50, chart.Charts[0].Series[0].Values.Count);

				Field<ToolStripComboBox>(control, "cbSamplePageSize").SelectedItem = "50";
				// Changing the page size to 50 gives 350 / 50 = 7 pages and keeps page 4, which
				// now starts at sample 150, 75 seconds in.
				Assert.Equal(7, control.TotalPageNumber);
				Assert.Equal(Start.AddSeconds(75), FirstTime(chart));
			});
		}

		[Fact]
		public void PlayRunsToTheLastPageStopsAndTellsTheHost()
		{
			List<enMainFormMsgCode> messages = new List<enMainFormMsgCode>();
			// Sample time 1 means 0.1 s per sample, so the times below are in tenths of a second.
			WithChart(WriteTrend(350, 1), (control, chart) =>
			{
				ToolStripButton play = Field<ToolStripButton>(control, "playButton");
				control.CurrentPageText = "3";
				// Starting from page 3 (samples 200 to 299), play only has to step to page 4
				// before it stops.
				Call(control, "tbCurrentPage_KeyDown", null, new KeyEventArgs(Keys.Enter));
				play.PerformClick();
				Assert.False(play.Enabled);
				// Play sends a start message and, on reaching the last page, a stop message.
				Pump(() => messages.Count == 2);
				// The last point of page 4 is sample 349, which is 34.9 s after Start.
				Assert.Equal(Start.AddSeconds(34.9), DateTime.FromOADate(chart.Charts[0].Series[0].XValues.Last()));

				Field<ToolStripButton>(control, "playBackwardButton").PerformClick();
				Field<ToolStripButton>(control, "stopButton").PerformClick();
				// Playing backward and then stopping adds a further start and stop message and
				// enables play again.
				Pump(() => play.Enabled && messages.Count >= 4);
				Assert.True(play.Enabled);

				// Once the stopped play has ended the grid follows again: a press selects the first curve, and unticking it selects the next one.
				Pump(() => !Field<Presenter>(control, "m_presenter").CheckWorkerBusy());
				MethodInfo down = typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance);
				// First a press on the first curve's name at x 50, then a press and release on its
				// tick box at x 4, both at y 56 in the first curve row.
				down.Invoke(control.GridControl, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 50, 56, 0) });
				MouseEventArgs tick = new MouseEventArgs(MouseButtons.Left, 1, 4, 56, 0);
				down.Invoke(control.GridControl, new object[] { tick });
				typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control.GridControl, new object[] { tick });
				Assert.Equal("Pressure", ((Xceed.Grid.DataRow)control.GridControl.SelectedRows[0]).Cells["Curve Name"].Value);
			}, null, messages);
			Assert.Equal(enMainFormMsgCode.eMFMC_TrendPlayStart, messages[0]);
			Assert.Equal(enMainFormMsgCode.eMFMC_TrendPlayStop, messages[1]);
			Assert.Equal(enMainFormMsgCode.eMFMC_TrendPlayStart, messages[2]);
			Assert.Equal(enMainFormMsgCode.eMFMC_TrendPlayStop, messages.Last());
		}

		/// <summary>Presses and releases key as the message loop hands keys on: to the focused control, which pre-processes each (the form's dialog keys) and gets it unless that took it.</summary>
		private static void Press(Form form, Keys key)
		{
			foreach (int msg in new[] { 0x100, 0x101 })	// WM_KEYDOWN, WM_KEYUP
			{
				// Follows ActiveControl down through nested containers to the innermost control
				// that has focus.
				Control focused = form;
				while (focused is ContainerControl && ((ContainerControl)focused).ActiveControl != null)
					focused = ((ContainerControl)focused).ActiveControl;
				Message m = Message.Create(focused.Handle, msg, (IntPtr)key, IntPtr.Zero);
				// PreProcessControlMessage gives the control's parents the chance to take the key
				// as a dialog key. The message reaches the control's window only when they did not
				// take it.
				if (focused.PreProcessControlMessage(ref m) != PreProcessControlState.MessageProcessed)
					focused.WindowTarget.OnMessage(ref m);
			}
		}

		[Fact]
		public void ArrowKeysOnTheChartPage()
		{
			WithChart(WriteTrend(350, 5), (control, chart) =>
			{
				// The chart must hold focus for the form to hand the arrow keys to it.
				chart.Focus();
				foreach (Keys key in new[] { Keys.Right, Keys.Right, Keys.Left })
					Press(chart.FindForm(), key);
				// Right, Right, Left moves to page 3 and back to page 2, which starts at sample
				// 100, 50 s in.
				Assert.Equal(Start.AddSeconds(50), FirstTime(chart));
			});
		}

		[Fact]
		public void CurvesAreChosenByTickBoxAndGroupHeaderMenu()
		{
			WithChart(WriteTrend(350, 5), (control, chart) =>
			{
				Xceed.Grid.GridControl grid = control.GridControl;
				MethodInfo down = typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance);
				MethodInfo up = typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance);
				// The tick box of the first curve: below the column header (20) and the group header (32).
				MouseEventArgs tick = new MouseEventArgs(MouseButtons.Left, 1, 4, 56, 0);
				// Releasing on the tick box unticks the first curve, which takes Temp off the
				// chart.
				down.Invoke(grid, new object[] { tick });
				up.Invoke(grid, new object[] { tick });
				Assert.Equal(new[] { "Trend 3 - Pressure", "Trend 3 - Level" }, chart.Charts[0].Series.Select(s => s.Name));

				// A right press at y 30 lands on the group header, between the column header and
				// the first curve row, before the grid's context menu is used.
				down.Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.Right, 1, 50, 30, 0) });
				ToolStripItemCollection menu = grid.ContextMenuStrip.Items;
				menu.Cast<ToolStripItem>().Single(i => i.Text == "Remove all curves").PerformClick();
				Assert.Empty(chart.Charts[0].Series);
				// With no curves there are no pages, so the page text reads 0.
				Assert.Equal("0", control.CurrentPageText);
				menu.Cast<ToolStripItem>().Single(i => i.Text == "Add all curves").PerformClick();
				Assert.Equal(3, chart.Charts[0].Series.Count);
			});
		}

		/// <summary>With trend 3 deleted from above trend 4, a tick box still takes out its own curve, and when that was the selected curve the next ticked one below it is selected.</summary>
		[Fact]
		public void TickBoxesKeepTheirCurvesAfterATrendAboveIsDeleted()
		{
			string trend3 = WriteTrend(350, 5);
			WithChart(trend3, (control, chart) =>
			{
				// Trend 4 is added below trend 3, and trend 3 is then removed, so trend 4's rows
				// move up into the place that trend 3's rows held.
				control.AddTrendFromFile(WriteTrend(350, 5, trendNumber: 4));
				control.RemoveTrendFromView(trend3);
				Xceed.Grid.GridControl grid = control.GridControl;
				MethodInfo down = typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance);
				MethodInfo up = typeof(Control).GetMethod("OnMouseUp", BindingFlags.NonPublic | BindingFlags.Instance);
				// A press on the first curve's name makes it the selected curve, and its tick box then takes it out.
				down.Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 50, 56, 0) });
				MouseEventArgs tick = new MouseEventArgs(MouseButtons.Left, 1, 4, 56, 0);
				down.Invoke(grid, new object[] { tick });
				up.Invoke(grid, new object[] { tick });

				// The tick box in the first row took out trend 4's Temp, not a curve of the
				// removed trend.
				Assert.Equal(new[] { "Trend 4 - Pressure", "Trend 4 - Level" }, chart.Charts[0].Series.Select(s => s.Name));
				// The presenter's selection moves to the next ticked curve below Temp.
				Assert.Equal("Pressure", Field<CurveInfo>(Field<object>(control, "m_presenter"), "m_selectedCurveInfo").CurveName);
			});
		}

		[Fact]
		public void DisplayOptionsSetLegendLabelsAxisFormatAndReset()
		{
			WithChart(WriteTrend(350, 5), (control, chart) =>
			{
				Field<ToolStripMenuItem>(control, "toolBtnShowLegend").PerformClick();
				// Each menu item toggles from the control's starting state: the legend starts
				// shown, so one click hides it.
				Assert.Equal(LegendMode.Hidden, chart.Legends[0].Mode);
				Field<ToolStripMenuItem>(control, "toolBtnShowLabels").PerformClick();
				Assert.All(chart.Charts[0].Series, s => Assert.Equal(DataLabelsMode.AllPoints, s.DataLabels.Mode));
				Field<ToolStripMenuItem>(control, "toolBtnDateTimeFormat").PerformClick();
				Assert.Equal("dd/MM/yyyy HH:mm:ss", chart.Charts[0].Axis(StandardAxis.PrimaryX).ValueFormatting.CustomFormat);

				// Zooming in first makes the reset's effect visible.
				chart.Charts[0].View.Zoom = 150f;
				Field<ToolStripMenuItem>(control, "toolBtnResetAxes").PerformClick();
				Assert.Equal(100f, chart.Charts[0].View.Zoom);
				// The reset returns the zoom and the axis format to their defaults but leaves the
				// data labels as they were set.
				Assert.Equal("HH:mm:ss", chart.Charts[0].Axis(StandardAxis.PrimaryX).ValueFormatting.CustomFormat);
				Assert.All(chart.Charts[0].Series, s => Assert.Equal(DataLabelsMode.AllPoints, s.DataLabels.Mode));
			});
		}

		[Fact]
		public void ToolbarButtonsStartAsDefaultsAndAreConfiguredAndSaved()
		{
			WithChart(WriteTrend(150, 5), (control, chart) =>
			{
				ChartToolbarControl toolbar = control.chartToolbarControl1;
				// A fresh control starts with the default buttons, which make 15 items on its
				// strip.
				Assert.Equal(frmChartToolbarConfig.DefaultButtons, toolbar.ButtonsConfig);
				Assert.Equal(15, toolbar.Items.Count);

				// OnEditButtons shows the configuration dialog modally. This timer keeps firing
				// inside the dialog's message loop, waits for the dialog to open, removes the
				// first listed button and confirms.
				Timer timer = new Timer { Interval = 50 };
				timer.Tick += delegate
				{
					frmChartToolbarConfig dialog = Application.OpenForms.OfType<frmChartToolbarConfig>().FirstOrDefault();
					if (dialog == null)
						return;
					timer.Stop();
					Field<ListView>(dialog, "SelectedView").Items[0].Selected = true;	// Add
					Field<Button>(dialog, "Delete").PerformClick();
					Field<Button>(dialog, "ButtonOK").PerformClick();
				};
				timer.Start();
				// Returns once the timer's OK click closes the dialog.
				control.OnEditButtons(null, EventArgs.Empty);

				Assert.DoesNotContain(ChartToolbarButtons.Add, toolbar.ButtonsConfig);
				Assert.Equal(14, toolbar.Items.Count);
				// The new button set is also saved to the chart library's settings.
				Assert.Equal(toolbar.ButtonsConfig.Cast<object>(), Evteria.TrendChart.Properties.Settings.Default.ChartCtrlButtons.Cast<object>());
			});
		}

		[Fact]
		public void PrintShowsAPreviewOfTheChart()
		{
			WithChart(WriteTrend(150, 5), (control, chart) =>
			{
				Form preview = null;
				// Print blocks while the preview is open, so a timer running in its message loop
				// finds the preview window by its title and closes it.
				Timer timer = new Timer { Interval = 50 };
				timer.Tick += delegate
				{
					preview = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Print Preview");
					if (preview != null)
					{
						timer.Stop();
						preview.Close();
					}
				};
				timer.Start();
				control.Print();
				Assert.NotNull(preview);
			});
		}

		private static IEnumerable<Control> Controls(Control parent)
		{
			// Depth-first over the whole control tree: each child comes first, then all of its
			// descendants.
			foreach (Control child in parent.Controls)
			{
				yield return child;
				foreach (Control grandChild in Controls(child))
					yield return grandChild;
			}
		}

		[Fact]
		public void ManagerChartsATrendFromItsTreeTurnsItsToolsOffWhilePlayingAndKeepsTheToolbar()
		{
			string card = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "trends_" + Guid.NewGuid().ToString("N"))).FullName;
			string usd = Path.Combine(card, "trend3.usd"), project = Path.Combine(card, "Plant.sddp");
			// The trend file is moved into a folder that a saved project lists under the alias
			// Card.
			File.Move(WriteTrend(350, 1), usd);
			SdDataProject sdp = new SdDataProject();
			sdp.Folders.Add(new SdDataFolder { Path = card, Alias = "Card" });
			sdp.Save(project);
			try
			{
				using (MainView view = new MainView(project))
				{
					view.Show();
					TreeView tree = Controls(view).OfType<TreeView>().Single();
					// The trend's node is found by its full file path as the key. Selecting it
					// makes the view chart the trend once the queued messages run.
					tree.SelectedNode = tree.Nodes.Find(usd, true).Single();
					Application.DoEvents();
					CustomChartControl control = Controls(view).OfType<CustomChartControl>().Single();
					Assert.Equal(3, Field<ChartControl>(control, "userChartControl").Charts[0].Series.Count);

					ToolStripItem toolNew = Controls(view).OfType<ToolStrip>().SelectMany(t => t.Items.Cast<ToolStripItem>()).First(i => i.Name == "toolNew");
					// While the trend plays, the view disables its own tools such as toolNew, and
					// it enables them again once play stops at the last page.
					Field<ToolStripButton>(control, "playButton").PerformClick();
					Assert.False(toolNew.Enabled);
					Pump(() => toolNew.Enabled);
					Assert.True(toolNew.Enabled);

					// Changing the buttons and then closing the view must save the set to the
					// application's settings.
					control.chartToolbarControl1.ButtonsConfig.Remove(ChartToolbarButtons.Add);
					view.Close();
				}
				Assert.DoesNotContain(ChartToolbarButtons.Add, TeltaRio.Properties.Settings.Default.ChartCtrlButtons.Cast<ChartToolbarButtons>());
			}
			finally
			{
				// The saved setting would carry over to later tests and runs, so it is reset and
				// saved even when the test fails.
				TeltaRio.Properties.Settings.Default.ChartCtrlButtons = null;
				TeltaRio.Properties.Settings.Default.Save();
			}
		}

		/// <summary>Runs job on the manager's window showing a project whose folder holds trend0.usd, trend1.usd, ... of the sample counts.</summary>
		private static void WithManager(Action<MainView, string> job, params int[] samples)
		{
			// A fresh folder for each run. Each trend is written with sample time 5 and moved in
			// under its index.
			string card = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "trends_" + Guid.NewGuid().ToString("N"))).FullName;
			for (int i = 0; i < samples.Length; i++)
				File.Move(WriteTrend(samples[i], 5), Path.Combine(card, "trend" + i + ".usd"));
			SdDataProject sdp = new SdDataProject();
			sdp.Folders.Add(new SdDataFolder { Path = card, Alias = "Card" });
			sdp.Save(Path.Combine(card, "Plant.sddp"));
			try
			{
				using (MainView view = new MainView(Path.Combine(card, "Plant.sddp")))
				{
					view.Show();
					job(view, card);
				}
			}
			finally
			{
				// Resets the toolbar setting that the view may have saved, then removes the folder
				// with the project and the trends.
				TeltaRio.Properties.Settings.Default.ChartCtrlButtons = null;
				TeltaRio.Properties.Settings.Default.Save();
				Directory.Delete(card, true);
			}
		}

		[Fact]
		public void ManagerDisposesTheChartsItTakesOut()
		{
			WithManager((view, card) =>
			{
				// Each selection replaces the chart, and the chart taken out must be disposed, not
				// just removed.
				TeltaRioTableTests.Select(view, Path.Combine(card, "trend0.usd"));
				CustomChartControl first = Controls(view).OfType<CustomChartControl>().Single();
				TeltaRioTableTests.Select(view, Path.Combine(card, "trend1.usd"));
				CustomChartControl second = Controls(view).OfType<CustomChartControl>().Single();
				Assert.True(first.IsDisposed);

				// Selecting the folder node takes the chart out altogether.
				TeltaRioTableTests.Select(view, card);
				Assert.True(second.IsDisposed);
			}, 150, 150);
		}

		[Fact]
		public void ManagerTrendExportThatFailsReportsAnError()
		{
			WithManager((view, card) =>
			{
				TeltaRioTableTests.Select(view, Path.Combine(card, "trend0.usd"));
				enExportReport result = enExportReport.eER_NoError;

				// Answer handles the save dialog and then the report dialog that the export opens.
				TeltaRioTableTests.Answer(() => result = Controls(view).OfType<CustomChartControl>().Single().ExportTrend2Excel(),
					f => TeltaRioTableTests.Save(f, "Select Destination Excel File", Path.Combine(card, "trend0.usd", "trend.xlsx")),	// its folder is a file
					f => TeltaRioTableTests.Report(f, "Export to Excel report"));

				Assert.Equal(enExportReport.eER_Error, result);
			}, 150);
		}

		[Fact]
		public void ExportSendsTheSelectedTrendWithAllSamplesToExcel()
		{
			string xlsx = Path.Combine(Path.GetTempPath(), "trend_" + Guid.NewGuid().ToString("N") + ".xlsx");
			enExportReport result = enExportReport.eER_Error;
			// This is the export handler passed to the control. It receives the selected trend
			// with all its samples, and its return value is what ExportTrend2Excel reports.
			WithChart(WriteTrend(350, 5), (control, chart) => result = control.ExportTrend2Excel(), trend =>
			{
				// As 007's callback: GridFiller builds the table, 003 writes the workbook.
				DataTable table = new GridFiller().FillGrid(trend.Curves, null);
				ExcelWriterLateBind.ExportDataTableToExcel(xlsx, table, 1, 1);
				return enExportReport.eER_NoError;
			});

			Assert.Equal(enExportReport.eER_NoError, result);
			using (XLWorkbook book = new XLWorkbook(xlsx))
			{
				IXLWorksheet sheet = book.Worksheet(1);
				Assert.Equal("Pressure values", sheet.Cell(1, 2).GetString());
				// A header row plus 350 samples ends at row 351.
				Assert.Equal(351, sheet.LastRowUsed().RowNumber());
				// Row 351 is sample 349, and column 2 is Pressure (curve 1), so the value is
				// 349.1.
				Assert.Equal(349.1, sheet.Cell(351, 2).GetDouble(), 6);
				// Sample 349 at 0.5 s each is 174.5 s after Start. Excel times are compared to
				// within a millisecond.
				Assert.Equal(Start.AddSeconds(174.5), sheet.Cell(351, 4).GetDateTime(), TimeSpan.FromMilliseconds(1));
			}
		}
	}
}
