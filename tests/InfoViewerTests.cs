/*
 * Drives the import info viewer through Host command lines and checks both what it shows and what
 * it writes to the sample database. Each test builds a fresh host with NewHost and runs scripted
 * clicks and edits through Run, which stops at the first unsuccessful line. It then reads controls
 * through Text, Cell and Selected, and stored rows through Scalar. Sql changes sample rows before
 * the viewer opens, so a theory can vary one activity or route per case.
 */
using System;
using System.Linq;
using Mono.Data.Sqlite;
using Welririx.Core.Data;
using Welririx.UI.Web.Controls;
using Xunit;

namespace Welririx.MeterManagement.Water.Tests
{
	/// <summary>The import viewer on the sample data: schedule 3 never ran, schedule 2 ran (activities 2 and 3).</summary>
	public class InfoViewerTests
	{
		/// <summary>
		/// ID of the rerun routes tab, clicked after tabRoutes to reach the rerun route grid and
		/// btnRerun.
		/// </summary>
		private const string m_RERUNROUTESTAB = "WaterMeterImportInfoviewerRerunRoutesTab_tabRoutes";
		/// <summary>
		/// Thirty days ahead at 07:30, so it passes the check that refuses past dates; the space
		/// inside it is why the command lines wrap it in quotes.
		/// </summary>
		private static readonly string s_Date = DateTime.Today.AddDays(30).ToString("yyyy-MM-dd") + " 07:30";

		/// <summary>A host whose database has the setup the viewer needs.</summary>
		private static Host NewHost(bool p_Force = false)
		{
			Host host = new Host();
			// p_Force only reaches IsForceExportSelection, and every test here calls NewHost
			// without it.
			new ReadingImportSetup { ImportType = ImportType.CycleMetersImport, IsShowFileOpenDialog = true, IsForceExportSelection = p_Force }
				.CreateReadingImportSetup().Assert();
			return host;
		}

		private static object Scalar(string p_Sql, params object[] p_Values)
		{
			// SQLite returns integers as long, which is why the tests compare counts and flags
			// with 1L and 0L.
			using (SqliteCommand command = Database.Command(p_Sql, p_Values)) return command.ExecuteScalar();
		}

		private static void Sql(string p_Sql, params object[] p_Values)
		{
			// Values bind in order to @p0, @p1 and so on, as the UPDATE statements in the theories
			// use them.
			using (SqliteCommand command = Database.Command(p_Sql, p_Values)) command.ExecuteNonQuery();
		}

		private static string Text(Host p_Host, string p_Label) { return p_Host.Driver.Control<Label>(p_Label).Text; }

		private static string Cell(Host p_Host, string p_Grid, int p_Key, string p_Column)
		{
			GridState state = p_Host.Driver.Control<Grid>(p_Grid).State;
			// The key is the row's first cell, and Single fails the test when no row or several
			// rows have it; Convert.ToString turns a null cell into "", which the blank import
			// file checks rely on.
			return Convert.ToString(state.Rows.Single(r => Convert.ToInt32(r[0]) == p_Key)[p_Column]);
		}

		private static string Selected(Host p_Host, string p_Grid)
		{
			return string.Join(",", p_Host.Driver.Control<Grid>(p_Grid).State.SelectedRows.Select(r => r.Key));
		}

		private static void Run(Host p_Host, params string[] p_Lines)
		{
			foreach (string line in p_Lines)
			{
				// The rendered screen goes into the failure message with the line, so a failing
				// step shows what the viewer displayed.
				string screen = p_Host.Run(line);
				Assert.True(p_Host.Driver.LastResult.IsSuccess, line + "\n" + screen);
			}
		}

		[Fact]
		public void ViewShowsScheduledRoutesThenTheRunsSummaryHistoryRouteDetailsAndOptions()
		{
			using (Host host = NewHost())
			{
				// Schedule 3 has not run, so all three routes start selected and show Ready.
				Run(host, "open WaterMeterImportInfoviewerApplet 3", "click tabRoutes");
				Assert.Equal("2,3,4", Selected(host, "gdRoute"));
				Assert.Equal("MR_RT200.txt", Cell(host, "gdRoute", 3, "gcExportFileName"));
				Assert.Equal("RMMTRREADWTRUTIL2_RT200.txt", Cell(host, "gdRoute", 3, "gcImportFileName"));
				Assert.Equal("Ready", Cell(host, "gdRoute", 3, "gcStatus"));

				Run(host, "click btnNext 2", "click " + m_RERUNROUTESTAB);
				Assert.StartsWith("Complete<br/><b>Processed on:</b>", Text(host, "lblCurrentStatusValue"));
				Assert.Equal("1", Text(host, "lblRunCounterValue"));
				Assert.Equal("1", Text(host, "lblRerunCounterValue"));
				Assert.Equal("2", Text(host, "lblImportedMetersValue"));
				Assert.Equal("1", Text(host, "lblExceptionMetersValue"));
				Assert.Equal("5", Cell(host, "gdRoute", 3, "gcReadingImportRouteDetailKey"));
				Assert.True(host.Driver.Control<Button>("btnRerun").Visible);

				// Row 2 of the history is selected and clicked before gdRerunRoute is read for
				// that run's routes.
				Run(host, "click tbpReRunHistory", "select gdImportProcessHistory 2", "click gdImportProcessHistory");
				Assert.Equal("2", string.Join(",", host.Driver.Control<Grid>("gdImportProcessHistory").State.Rows.Select(r => r[0])));
				// A finished run shows single-digit hours, unlike the "00 hr" form of a running
				// one.
				Assert.Equal("0 hr 3 min 36 sec", Convert.ToString(host.Driver.Control<Grid>("gdImportProcessHistory").State.Rows.Single()["gcRunDuration"]));
				Assert.Equal("Failed", Cell(host, "gdRerunRoute", 3, "gcStatus"));
				Assert.Equal("", Cell(host, "gdRerunRoute", 3, "gcImportFileName"));

				Run(host, "click tabImportOptions");
				Assert.Equal(2, host.Driver.Control<DropDownBox>("ddImportFileTemplate").Items.Count);
				string sender = host.Driver.Control<EditBox>("ebSenderCode").ClientID;
				Assert.Contains(host.Driver.Commands.OfType<CmdSetControlAttribute>(), c => c.ControlId == sender && Equals(c.Value, false));
			}
		}

		[Fact]
		public void RescheduleChecksTheDateThenSavesStartAndRoutes()
		{
			using (Host host = NewHost())
			{
				// A past date is refused with a message box, and the applet stays open.
				Run(host, "open WaterMeterImportInfoviewerApplet 3", "click tabRoutes", "set ebScheduleStartDateTime 2020-01-01", "click btnOk");
				Assert.Equal("The schedule date cannot be before today.", host.Driver.Commands.OfType<CmdShowMessageBox>().Single().Message);

				Run(host, "set ebScheduleStartDateTime \"" + s_Date + "\"", "unselect gdRoute", "click btnOk");
				// Single expects only this step's message box in Commands, not the earlier one.
				Assert.Equal("Select at least one route.", host.Driver.Commands.OfType<CmdShowMessageBox>().Single().Message);
				// Neither refusal changes the stored start of schedule 3.
				Assert.Equal(new DateTime(2030, 1, 15, 6, 0, 0), Convert.ToDateTime(Scalar("SELECT StartingDate FROM Schedule WHERE ScheduleKey = 3")));

				Run(host, "select gdRoute 2,3", "click btnOk");
				Assert.Contains("closed Welririx.MeterManagement.Water.WaterMeterImportInfoviewerApplet handing back \"Save\"", host.Driver.Events);
				// The route left out of the selection is stored with IsExcludeFromImport set to 1.
				Assert.Equal(1L, Scalar("SELECT IsExcludeFromImport FROM ReadingImportRoute WHERE ReadingImportRouteKey = 7"));

				Run(host, "open WaterMeterImportInfoviewerApplet 3", "click tabRoutes");
				Assert.Equal(DateTime.Parse(s_Date), DateTime.Parse(host.Driver.Control<EditBox>("ebScheduleStartDateTime").Text));
				Assert.Equal("2,3", Selected(host, "gdRoute"));
			}
		}

		[Fact]
		public void RescheduleWithAnEmptyDateStartsNow()
		{
			using (Host host = NewHost())
			{
				// The window runs from a second before the click to the moment of the check, so a
				// start time stamped while saving falls inside it.
				DateTime before = DateTime.Now.AddSeconds(-1);
				Run(host, "open WaterMeterImportInfoviewerApplet 3", "click tabRoutes", "set ebScheduleStartDateTime \"\"", "click btnOk");
				Assert.Contains("closed Welririx.MeterManagement.Water.WaterMeterImportInfoviewerApplet handing back \"Save\"", host.Driver.Events);
				Assert.InRange(Convert.ToDateTime(Scalar("SELECT StartingDate FROM Schedule WHERE ScheduleKey = 3")), before, DateTime.Now);
			}
		}

		[Fact]
		public void RerunSavesTheSelectedRoutesAndShowsThePendingRun()
		{
			using (Host host = NewHost())
			{
				// Schedule 2 has run, so the rerun tab and btnRerun are used instead of btnOk.
				Run(host, "open WaterMeterImportInfoviewerApplet 2", "click tabRoutes", "click " + m_RERUNROUTESTAB,
					"set ebScheduleStartDateTime \"" + s_Date + "\"", "select gdRoute 3,4", "click btnRerun");
				Assert.Contains("closed Welririx.MeterManagement.Water.WaterMeterImportInfoviewerApplet handing back \"Save\"", host.Driver.Events);
				Assert.Equal(0L, Scalar("SELECT IsExcludeFromImport FROM ReadingImportRoute WHERE ReadingImportRouteKey = 4"));

				Run(host, "open WaterMeterImportInfoviewerApplet 2", "click tabRoutes");
				// Once a rerun is saved, the schedule reads as Scheduled for the chosen date, the
				// imported count is blank, and only rescheduling is offered.
				Assert.StartsWith("Scheduled<br/><b>Scheduled on:</b>" + DateTime.Parse(s_Date).ToShortDateString(), Text(host, "lblCurrentStatusValue"));
				Assert.Equal("", Text(host, "lblImportedMetersValue"));
				Assert.True(host.Driver.Control<Button>("btnReschedule").Visible);
				Assert.False(host.Driver.Control<Button>("btnRerun").Visible);
			}
		}

		[Fact]
		public void DeleteAsksAndOnYesDeletesScheduleRoutesAndBatchSchedule()
		{
			using (Host host = NewHost())
			{
				// Answering No leaves the applet open and the schedule row in place.
				Run(host, "open WaterMeterImportInfoviewerApplet 3", "click tabRoutes", "click btnDelete", "answer No");
				Assert.NotNull(host.Driver.Current);
				Assert.Equal(1L, Scalar("SELECT COUNT(*) FROM ReadingImportSchedule WHERE ReadingImportScheduleKey = 3"));

				Run(host, "click btnDelete", "answer Yes");
				Assert.Contains("closed Welririx.MeterManagement.Water.WaterMeterImportInfoviewerApplet handing back \"Delete\"", host.Driver.Events);
				Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM ReadingImportSchedule WHERE ReadingImportScheduleKey = 3"));
				Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM ReadingImportRoute WHERE ReadingImportScheduleKey = 3"));
				Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM Schedule WHERE ScheduleKey = 3"));
			}
		}

		/// <summary>The latest activity (3, started 09:00:04) decides the status lines and the duration.</summary>
		[Theory]
		[InlineData("2024-06-04 09:01:30", 3, "Complete<br/><b>Processed on:</b>", "0 hr 1 min 26 sec")]
		[InlineData("2024-06-04 10:59:59", 4, "Failed<br/><b>Processed on:</b>", "1 hr 59 min 55 sec")]
		[InlineData(null, 2, "Running<br/><b>Process Started on:</b>", "00 hr 00 min 00 sec")]
		public void SummaryShowsTheLatestRunsStatusAndDuration(string p_Stop, int p_Status, string p_StatusLine, string p_Duration)
		{
			using (Host host = NewHost())
			{
				// Activity 3 started at 09:00:04, so a stop at 09:01:30 gives 1 min 26 sec and one
				// at 10:59:59 gives 1 hr 59 min 55 sec; a null stop with status 2 shows zero in
				// the two-digit form.
				Sql("UPDATE ReadingImportActivity SET StopDateTime = @p0, Status = @p1 WHERE ReadingImportActivityKey = 3", p_Stop, p_Status);
				Run(host, "open WaterMeterImportInfoviewerApplet 2", "click tabRoutes");
				Assert.StartsWith(p_StatusLine, Text(host, "lblCurrentStatusValue"));
				Assert.Equal("Run Duration: " + p_Duration, Text(host, "lblRunDuration"));
				// The rerun button is hidden only while the latest activity has status 2.
				Assert.Equal(p_Status != 2, host.Driver.Control<Button>("btnRerun").Visible);
			}
		}

		/// <summary>Route 5 (RT100) of schedule 3, whose export file is MR_RT100.txt, or MR_WTRUTIL2.txt when concatenated.</summary>
		[Theory]
		[InlineData(0, 0, "", "^MR_.*MTRREADWTRUTIL2_RT100\\.txt$")]
		[InlineData(1, 0, "", "^(?!MR_).*MTRREADWTRUTIL2_WTRUTIL2\\.txt$")]
		[InlineData(0, 1, "", "^$")]
		[InlineData(0, 0, "Not Found", "^$")]
		[InlineData(0, 0, "RT100_IN.txt", "^RT100_IN\\.txt$")]
		public void ImportFileColumnFollowsTheFileNameRules(int p_Concatenated, int p_SelfImport, string p_Stored, string p_Pattern)
		{
			using (Host host = NewHost())
			{
				// No WHERE clause, so the concatenation flag changes on every export schedule.
				Sql("UPDATE ReadingExportSchedule SET IsConcatRoutesToOneFile = @p0", p_Concatenated);
				Sql("UPDATE ReadingImportSchedule SET IsSelfImport = @p0 WHERE ReadingImportScheduleKey = 3", p_SelfImport);
				Sql("UPDATE ReadingImportRoute SET ImportFileName = @p0 WHERE ReadingImportRouteKey = 5", p_Stored);
				Run(host, "open WaterMeterImportInfoviewerApplet 3", "click tabRoutes");
				// Grid key 2 is route 5's row. Without concatenation the name has the MR_ prefix
				// and ends in RT100; with it there is no MR_ and the name ends in WTRUTIL2; self
				// import or a stored "Not Found" leaves it empty; any other stored name is shown
				// as it is.
				Assert.Matches(p_Pattern, Cell(host, "gdRoute", 2, "gcImportFileName"));
			}
		}
	}
}
