using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.MeterManagement.WaterExport;
using Welririx.UI.Web.Controls;
using Xunit;

namespace Welririx.MeterManagement.Water.Tests
{
	public class CreateScheduleTests
	{
		private const string m_Date = "2031-01-15 06:00";

		/// <summary>The stored setup that new schedules start from (the setup screen makes it).</summary>
		private static void CreateSetup(bool p_Force)
		{
			new ReadingImportSetup
			{
				ImportType = ImportType.Water, IsShowFileOpenDialog = true, IsForceExportSelection = p_Force, IsResolveServiceRequest = true,
				IsRejectPriorMeterRead = true, ImportDirectoryPath = @"C:\MeterImport", ImportFileTemplate = "HandheldReader.xml",
				SenderCode = "SETUPS", ReceiverCode = "SETUPR"
			}.CreateReadingImportSetup().Assert();
		}

		/// <summary>Opens the screen for export schedule 2, looks at both tabs and gives the routes tab a schedule date.</summary>
		private static Host OpenExportBased(bool p_Force = false)
		{
			Host host = new Host();
			CreateSetup(p_Force);
			host.Run("open WaterMeterImportCreateScheduleApplet 2 0 CycleImportType.Auto");
			host.Run("click tpageImportOptions");
			host.Run("click tpageRoutes");
			host.Run("set ebSchduleDate \"" + m_Date + "\"");
			return host;
		}

		private static int LastScheduleKey()
		{
			return Converter.CastToInt(Database.Command("SELECT MAX(ReadingImportScheduleKey) FROM ReadingImportSchedule").ExecuteScalar());
		}

		private static ReadingImportSchedule LoadSchedule(int p_Key)
		{
			ReadingImportSchedule schedule = new ReadingImportSchedule { ReadingImportScheduleKey = p_Key };
			schedule.LoadByKey().Assert();
			return schedule;
		}

		private static string Message(Host p_Host)
		{
			return string.Join(" | ", p_Host.Driver.Commands.OfType<CmdShowMessageBox>().Select(b => b.Message)
				.Concat(p_Host.Driver.Commands.OfType<CmdSetValidationMsg>().Select(m => m.ControlId + ": " + m.Message)));
		}

		private static List<string> GridRows(Host p_Host)
		{
			return p_Host.Driver.Control<Grid>("gdRoute").State.Rows.Select(r => string.Join(" ", r["gcRouteId"], r["gcExportFileName"], r["gcImportFileName"],
				r["gcStatus"], r["gcCycleImportType"], r["gcDirectoryPath"], p_Host.Driver.Control<Grid>("gdRoute").State.IsSelected(r["gcRouteKey"]))).ToList();
		}

		[Fact]
		public void ExportBasedSchedulesTheRoutesAndReadsBackWhole()
		{
			using (Host host = OpenExportBased())
			{
				Assert.Equal(new[]
				{
					@"RT100 MR_RT100.txt RMMTRREADWTRUTIL2_RT100.txt Ready Auto C:\MeterImport True",
					@"RT200 MR_RT200.txt RMMTRREADWTRUTIL2_RT200.txt Ready Auto C:\MeterImport True",
					@"RT300 MR_RT300.txt RMMTRREADWTRUTIL2_RT300.txt Ready Auto C:\MeterImport True"
				}, GridRows(host));
				Assert.Equal("MTRREAD", host.Driver.Control<EditBox>("ebSenderCode").Text);
				Assert.Equal("WTRUTIL", host.Driver.Control<EditBox>("ebReceiverCode").Text);
				Assert.Equal(@"C:\MeterImport", host.Driver.Control<EditBox>("ebImportDirectoryPath").Text);
				Assert.True(host.Driver.Control<CheckBox>("chkCycleBased").Checked);
				Assert.False(host.Driver.Control<CheckBox>("chkCycleBased").Enabled);
				Assert.True(host.Driver.Control<CheckBox>("chkRejectMeters").Checked);
				Assert.False(host.Driver.Control<CheckBox>("chkDoNotFlagMeters").Checked);
				host.Run("set chkResolveServiceRequest false");
				host.Run("click gcSelectImportFile 4");
				Assert.Contains("opened Welririx.Core.DataInput.DirectoryFileSearchApplet with \"C:\\MeterImport\", \"True\", \"RELATIVEPATH\"", host.Driver.Events);
				host.Run(@"return other.txt C:\Other\other.txt");
				host.Run("click btnImportDirectoryPath");
				Assert.Contains("opened Welririx.Core.DataOutput.DirectoryFolderPathSearchApplet with \"C:\\MeterImport\"", host.Driver.Events);
				host.Run(@"return D:\Other");
				host.Run("select gdRoute 2,4");

				string screen = host.Run("click btSchedule");
				Assert.True(host.Driver.LastResult.IsSuccess, screen);
				Assert.Equal("The meter reading import has been scheduled.", Message(host));
				Assert.Contains("closed Welririx.MeterManagement.Water.WaterMeterImportCreateScheduleApplet handing back \"Save\"", host.Driver.Events);

				ReadingImportSchedule schedule = LoadSchedule(LastScheduleKey());
				Assert.Equal(4, schedule.ReadingImportScheduleKey);
				Assert.Equal(2, schedule.ReadingExportSchedule.ReadingExportScheduleKey);
				Assert.Equal(new object[] { false, true, "MTRREAD", "WTRUTIL", 1, @"D:\Other\", "StandardMeterReading.xml", false, true, "operator" },
					new object[] { schedule.IsSelfImport, schedule.IsCycleBased, schedule.SenderCode, schedule.ReceiverCode, schedule.ImportRunNumber,
						schedule.ImportDirectoryPath, schedule.ImportFileTemplate, schedule.IsResolveServiceRequest, schedule.IsRejectPriorMeterRead, schedule.AddedBy });
				Assert.Equal(new[]
				{
					@"2 2 Auto RMMTRREADWTRUTIL2_RT100.txt C:\MeterImport\ False",
					@"3 3 Auto RMMTRREADWTRUTIL2_RT200.txt C:\MeterImport\ True",
					@"4 4 Manual other.txt C:\Other\ False"
				}, schedule.ReadingImportRoutes.Cast<IReadingImportRoute>().Select(r => string.Join(" ", r.ReadingExportRoute.ReadingExportRouteKey,
					r.Route.RouteKey, r.CycleImportType, r.ImportFileName, r.DirectoryPath, r.IsExcludeFromImport)));
				Assert.Equal(new DateTime(2031, 1, 15, 6, 0, 0), schedule.Schedule.TimeSchedule.StartingDate);
				Assert.Equal(2, schedule.Schedule.Server.ServerKey);
				Assert.Equal("Water Meter Reading Import", schedule.Schedule.Task.TaskName);
				Assert.Equal("Welririx.MeterManagement.Water.MeterImportTaskApplet", schedule.Schedule.Task.Moniker);
			}
		}

		[Fact]
		public void EditingAScheduleExcludesTheUnselectedRoutesAndKeepsEachRoutesType()
		{
			using (Host host = new Host())
			{
				Database.Command("UPDATE ReadingImportRoute SET CycleImportType = 2 WHERE ReadingImportRouteKey = 5").ExecuteNonQuery();
				CreateSetup(false);
				host.Run("open WaterMeterImportCreateScheduleApplet 2 3 CycleImportType.Auto");
				host.Run("click tpageImportOptions");
				host.Run("click tpageRoutes");
				host.Run("set ebSchduleDate \"" + m_Date + "\"");
				host.Run("click lblClear");
				host.Run("select gdRoute 2,3");
				string screen = host.Run("click btSchedule");
				Assert.True(host.Driver.LastResult.IsSuccess, screen);
				Assert.Equal(new[] { "2 Manual False", "3 Auto False", "4 Auto True" }, LoadSchedule(3).ReadingImportRoutes.Cast<IReadingImportRoute>()
					.Select(r => string.Join(" ", r.Route.RouteKey, r.CycleImportType, r.IsExcludeFromImport)));
			}
		}

		[Fact]
		public void SelfImportSchedulesTheChosenFileAndNeedsOne()
		{
			using (Host host = new Host())
			{
				CreateSetup(false);
				host.Run("open WaterMeterImportCreateScheduleApplet");
				host.Run("click tpageRoutes");
				host.Run("set ebSchduleDate \"" + m_Date + "\"");
				host.Run("click btSchedule");
				Assert.Equal("Select the file to import.", Message(host));
				Assert.Equal(3, LastScheduleKey());

				host.Run("click btImportFile");
				host.Run(@"return self.txt C:\MeterImport\self.txt");
				Assert.Equal("File Name : self.txt", host.Driver.Control<Label>("lblFileName").Text);
				string screen = host.Run("click btSchedule");
				Assert.True(host.Driver.LastResult.IsSuccess, screen);
				Assert.Equal("The self meter reading import has been scheduled.", Message(host));

				ReadingImportSchedule schedule = LoadSchedule(LastScheduleKey());
				Assert.True(schedule.IsSelfImport);
				Assert.Equal(new object[] { 1, "SETUPS", "SETUPR", 0, "HandheldReader.xml" }, new object[] { schedule.ReadingExportSchedule.ReadingExportScheduleKey,
					schedule.SenderCode, schedule.ReceiverCode, schedule.ImportRunNumber, schedule.ImportFileTemplate });
				IReadingImportRoute route = schedule.ReadingImportRoutes.Cast<IReadingImportRoute>().Single();
				Assert.Equal(@"1 1 Manual self.txt C:\MeterImport\", string.Join(" ", route.ReadingExportRoute.ReadingExportRouteKey, route.Route.RouteKey,
					route.CycleImportType, route.ImportFileName, route.DirectoryPath));
			}
		}

		[Fact]
		public void WithoutTheRightNothingOpens()
		{
			using (Host host = new Host("8427"))
			{
				CreateSetup(false);
				host.Run("open WaterMeterImportCreateScheduleApplet 2 0 CycleImportType.Auto");
				Assert.Null(host.Driver.Current);
			}
		}

		[Theory]
		[InlineData(false, "RMMTRREADWTRUTIL2_RT200.txt", "Auto", 1)]
		[InlineData(false, "RT200.txt", "Manual", 1)]
		[InlineData(true, "RMMTRREADWTRUTIL2_WTRUTIL2.txt", "Auto", 3)]
		[InlineData(true, "RT200.txt", "Manual", 3)]
		public void AChosenFileSetsItsRowOrEveryRowOfAConcatenatedExport(bool p_Concatenated, string p_File, string p_Type, int p_Rows)
		{
			using (Host host = new Host())
			{
				Database.Command("UPDATE ReadingExportSchedule SET IsConcatRoutesToOneFile = @p0", p_Concatenated).ExecuteNonQuery();
				CreateSetup(false);
				host.Run("open WaterMeterImportCreateScheduleApplet 2 0 CycleImportType.Auto");
				host.Run("click tpageRoutes");
				host.Run("click gcSelectImportFile 3");
				host.Run(@"return " + p_File + @" C:\In\" + p_File);
				Assert.Equal(p_Rows, GridRows(host).Count(r => r.Contains(" " + p_File + " Ready " + p_Type + @" C:\In ")));
				Assert.Contains(GridRows(host), r => r.StartsWith("RT200 ") && r.Contains(p_File));
			}
		}

		[Theory]
		[InlineData(ExportType.MeterReading, "X_R12.txt", "RMABCD57_R12.txt")]
		[InlineData(ExportType.MeterReading, "NOUNDERSCORE.txt", "RMABCD57")]
		[InlineData(ExportType.Disconnect, "X_R12.txt", "ABCD57_R12.txt")]
		public void ImportMeterOutputFileBuildsTheExpectedName(ExportType p_Type, string p_Export, string p_Expected)
		{
			ReadingExportSchedule export = new ReadingExportSchedule { ReadingExportScheduleKey = 57, ReceiverCode = "AB", SenderCode = "CD", ExportType = p_Type };
			Assert.Equal(p_Expected, new WaterMeterImportCreateScheduleApplet().ImportMeterOutputFile(export, p_Export));
		}

		[Theory]
		[InlineData(true, "click lblClear;click lblSelect", "The meter reading import has been scheduled.", 0)]
		[InlineData(true, "select gdRoute 2,3", "Every exported route must be selected and have an import file.", -1)]
		[InlineData(false, "select gdRoute 2,3", "The meter reading import has been scheduled.", 1)]
		[InlineData(false, "click lblClear", "Select at least one route to import.", -1)]
		public void PartialImportIsAllowedOnlyWhenTheSetupDoesNotForceAllRoutes(bool p_Force, string p_Commands, string p_Message, int p_Excluded)
		{
			using (Host host = OpenExportBased(p_Force))
			{
				foreach (string command in p_Commands.Split(';')) host.Run(command);
				host.Run("click btSchedule");
				Assert.Equal(p_Message, Message(host));
				if (p_Excluded < 0) Assert.Equal(3, LastScheduleKey());
				else Assert.Equal(p_Excluded, LoadSchedule(4).ReadingImportRoutes.Cast<IReadingImportRoute>().Count(r => r.IsExcludeFromImport));
			}
		}

		[Theory]
		[InlineData("ebSenderCode", "", "MTRREAD", "ebSenderCode: Sender Code is Required")]
		[InlineData("ebReceiverCode", "", "WTRUTIL", "ebReceiverCode: Receiver Code is Required")]
		[InlineData("ebImportDirectoryPath", "", @"C:\MeterImport", "ebImportDirectoryPath: Import Directory Path is Required")]
		[InlineData("ebSenderCode", "MTR READ", "MTRREAD", "ebSenderCode: The sender code may hold only letters and digits.")]
		[InlineData("ebReceiverCode", "WTR-UTIL", "WTRUTIL", "ebReceiverCode: The receiver code may hold only letters and digits.")]
		[InlineData("ddImportFileTemplate", "", "HandheldReader.xml", "ddImportFileTemplate: Invalid File Template selected")]
		[InlineData("ebSchduleDate", "2020-01-01 06:00", m_Date, "ebSchduleDate: Enter a schedule date from today on.")]
		[InlineData("ebSchduleDate", "", m_Date, "ebSchduleDate: Schedule Date is required")]
		public void AWrongValueStopsTheSaveAndARetrySavesEachRouteOnce(string p_Control, string p_Wrong, string p_Right, string p_Message)
		{
			using (Host host = OpenExportBased())
			{
				host.Run("set " + p_Control + " \"" + p_Wrong + "\"");
				host.Run("click btSchedule");
				Assert.EndsWith(p_Message, Message(host));
				Assert.Equal(3, LastScheduleKey());
				Assert.Equal(p_Control == "ebSchduleDate" ? "tpageRoutes" : "tpageImportOptions", host.Driver.Control<TabPane>("tpCreateSchedule").Current.ID);

				host.Run("set " + p_Control + " \"" + p_Right + "\"");
				string screen = host.Run("click btSchedule");
				Assert.True(host.Driver.LastResult.IsSuccess, screen);
				Assert.Equal(3, LoadSchedule(4).ReadingImportRoutes.Cast<object>().Count());
			}
		}
	}
}
