/*
 * Checks the task manager applets: the ready-to-bill view and the meter import task, whose
 * condition travels as XML in TaskConfig. NewHost stores an Actual import setup with a template
 * and directory, and a new run starts from it. Xml and Condition turn a
 * WaterMeterImportTaskCondition into that XML and back with one shared serializer. Opening with a
 * saved condition shows that condition in the controls. Opening with a schedule key and an empty
 * condition shows the schedule's own options and lists its cycles and routes.
 */
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Welririx.Core;
using Welririx.UI.Web.Controls;
using Xunit;

namespace Welririx.MeterManagement.Water.Tests
{
	/// <summary>One class, so that the tests, which share the database, do not run in parallel.</summary>
	public class TaskAppletTests
	{
		[Fact]
		public void ReadyToBillOpensItsViewAndKeepsTaskConfigEmpty()
		{
			using (Host host = new Host())
			{
				// The last argument is the saved condition, empty here.
				string screen = host.Run("open TaskManagerReadyToBillApplet 5 task \"\"");
				Assert.True(host.Driver.LastResult.IsSuccess, screen);
				Assert.NotNull(host.Driver.Control<GroupArea>("gaBlank"));
				Assert.NotNull(host.Driver.Control<Label>("lblMessage"));
				TaskManagerReadyToBillApplet applet = (TaskManagerReadyToBillApplet)host.Driver.Current;
				applet.TaskConfig = "<anything/>";
				// The setter ignores what it is given: TaskConfig reads back empty.
				Assert.Equal("", applet.TaskConfig);
			}
		}

		private static readonly XmlSerializer s_Serializer = new XmlSerializer(typeof(WaterMeterImportTaskCondition));

		private static Host NewHost()
		{
			Host host = new Host();
			new ReadingImportSetup { ImportType = ImportType.Actual, ImportFileTemplate = "StandardMeterReading.xml", ImportDirectoryPath = "C:\\Setup\\" }
				.CreateReadingImportSetup().Assert();
			return host;
		}

		private static string Xml(WaterMeterImportTaskCondition p_Condition)
		{
			StringWriter writer = new StringWriter();
			s_Serializer.Serialize(writer, p_Condition);
			return writer.ToString();
		}

		private static WaterMeterImportTaskCondition Condition(Host p_Host)
		{
			// Parses whatever the current applet gives in TaskConfig; the cast fails the test if
			// the current applet is not a MeterImportTaskApplet.
			return (WaterMeterImportTaskCondition)s_Serializer.Deserialize(new StringReader(((MeterImportTaskApplet)p_Host.Driver.Current).TaskConfig));
		}

		[Fact]
		public void MeterImportNewRunGivesTheConditionFromTheControls()
		{
			using (Host host = NewHost())
			{
				string screen = host.Run("open MeterImportTaskApplet 5 task \"\"");
				Assert.True(host.Driver.LastResult.IsSuccess, screen);
				Assert.True(host.Driver.Control<CheckBox>("chkCycleBased").Checked);
				DropDownBox template = host.Driver.Control<DropDownBox>("ddImportFileTemplate");
				Assert.Equal(new[] { "StandardMeterReading.xml", "HandheldReader.xml" }, template.Items.Select(i => i.Value));
				// A new run takes the template from the stored setup, and gaBlank stays empty
				// because no schedule is listed.
				Assert.Equal("StandardMeterReading.xml", template.SelectedValue);
				Assert.Empty(host.Driver.Control<GroupArea>("gaBlank").Controls);

				host.Run("set ddImportFileTemplate");
				host.Run("call OnValidate");
				Assert.Contains(host.Driver.Commands.OfType<CmdSetValidationMsg>(), c => c.Message == "Invalid File Template selected");
				// The missing template is reported, and the condition carries a null template.
				Assert.Null(Condition(host).ImportFileTemplate);

				host.Run("set ddImportFileTemplate HandheldReader.xml");
				host.Run("set chkCycleBased false");
				host.Run("set chkResolveServiceRequest true");
				host.Run("click btImportDirectoryPath");
				// The picker opens at the setup's directory, and the path it returns replaces that
				// directory in the box.
				Assert.Contains("opened Welririx.Core.DataOutput.DirectoryFolderPathSearchApplet with \"C:\\Setup\\\"", host.Driver.Events);
				host.Run("return D:\\Readings\\");
				Assert.Equal("D:\\Readings\\", host.Driver.Control<EditBox>("ebImportDirectoryPath").Text);
				screen = host.Run("call GetCondition 0");
				Assert.True(host.Driver.LastResult.IsSuccess, screen);
				// Building the condition raises no commands; every field comes from the controls,
				// and a new run gives schedule key 0 and a false processing flag.
				Assert.Empty(host.Driver.Commands);
				WaterMeterImportTaskCondition condition = Condition(host);
				Assert.Equal("HandheldReader.xml", condition.ImportFileTemplate);
				Assert.Equal("D:\\Readings\\", condition.ImportDirectoryPath);
				Assert.True(condition.ResolveServiceRequest);
				Assert.False(condition.RejectPriorMeterRead);
				Assert.False(condition.IsCycleBased);
				Assert.False(condition.IsProcessing);
				Assert.Equal(0, condition.ReadingImportScheduleKey);
			}
		}

		[Fact]
		public void MeterImportTaskConfigGivesBackTheSavedCondition()
		{
			using (Host host = NewHost())
			{
				string xml = Xml(new WaterMeterImportTaskCondition { ImportDirectoryPath = "D:\\Saved\\", ImportFileTemplate = "HandheldReader.xml",
					ResolveServiceRequest = true, IsProcessing = true, ReadingImportScheduleKey = 3 });
				Result result = host.Driver.Open("MeterImportTaskApplet", 5, "task", xml);
				Assert.True(result.IsSuccess, result.ToString());
				// The saved XML comes back as the same string.
				Assert.Equal(xml, ((MeterImportTaskApplet)host.Driver.Current).TaskConfig);
			}
		}

		[Fact]
		public void MeterImportEditRunShowsTheSavedConditionElseTheSchedulesOptionsAndListsIt()
		{
			using (Host host = NewHost())
			{
				// The extra 3 is the schedule key; with an empty condition, the controls show
				// schedule 3's template, directory and reject flag.
				string screen = host.Run("open MeterImportTaskApplet 5 task \"\" 3");
				Assert.True(host.Driver.LastResult.IsSuccess, screen);
				Assert.Equal("StandardMeterReading.xml", host.Driver.Control<DropDownBox>("ddImportFileTemplate").SelectedValue);
				Assert.Equal("C:\\MeterImport\\", host.Driver.Control<EditBox>("ebImportDirectoryPath").Text);
				Assert.True(host.Driver.Control<CheckBox>("chkRejectPriorMeterRead").Checked);
				string[] labels = host.Driver.Control<GroupArea>("gaBlank").Controls.Cast<System.Web.UI.Control>()
					.SelectMany(t => t.Controls.OfType<Label>()).Select(l => l.Text.Trim()).ToArray();
				// The schedule number comes first, then a cycle and route pair for each of the
				// schedule's routes.
				Assert.Equal(new[] { "Import Schedule #", "3", "Cycle: CYC01", "Route: RT100", "Cycle: CYC01", "Route: RT200", "Cycle: CYC02", "Route: RT300" }, labels);

				// Clicking the schedule number label opens the info viewer on schedule 3.
				host.Run("click 1lblScheduleKey^3");
				WaterMeterImportInfoviewerApplet viewer = (WaterMeterImportInfoviewerApplet)host.Driver.Current;
				Assert.Equal(3, ((IReadingImportSchedule)viewer.CompList.GetByID("ReadingImportSchedule")).ReadingImportScheduleKey);
				host.Run("close");
				host.Run("close");

				string xml = Xml(new WaterMeterImportTaskCondition { ImportDirectoryPath = "D:\\Saved\\", ImportFileTemplate = "HandheldReader.xml" });
				Result result = host.Driver.Open("MeterImportTaskApplet", 5, "task", xml, 3);
				Assert.True(result.IsSuccess, result.ToString());
				Assert.Equal("HandheldReader.xml", host.Driver.Control<DropDownBox>("ddImportFileTemplate").SelectedValue);
				Assert.Equal("D:\\Saved\\", host.Driver.Control<EditBox>("ebImportDirectoryPath").Text);
				// The saved condition takes the place of the schedule's options, so the reject
				// flag, left unset in the condition, shows unchecked.
				Assert.False(host.Driver.Control<CheckBox>("chkRejectPriorMeterRead").Checked);
			}
		}
	}
}
