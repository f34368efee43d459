/*
 * Checks the meter reading import setup screen: its defaults, its directory picker, the checks on
 * sender and receiver codes, and what a save stores. Save fills both codes, clicks btnSave and
 * asserts only that the command ran. Stored reads the saved setups for one import type straight
 * from storage. Tests reopen the applet after saving to see the stored values come back into the
 * controls.
 */
using System.Linq;
using Welririx.UI.Web.Controls;
using Xunit;

namespace Welririx.MeterManagement.Water.Tests
{
	public class SetupTests
	{
		private static ReadingImportSetupCollection Stored(ImportType p_ImportType)
		{
			ReadingImportSetupCollection setups = new ReadingImportSetupCollection();
			// Fails the test only when the read itself fails; an empty collection still passes.
			Assert.True(setups.GetReadingImportSetup(p_ImportType).IsSuccess);
			return setups;
		}

		private static void Save(Host p_Host, string p_Sender, string p_Receiver)
		{
			p_Host.Run("set ebSenderCode " + p_Sender);
			p_Host.Run("set ebReceiverCode " + p_Receiver);
			string screen = p_Host.Run("click btnSave");
			Assert.True(p_Host.Driver.LastResult.IsSuccess, screen);
		}

		[Fact]
		public void SavesTheSetupAndShowsItWhenReopened()
		{
			using (Host host = new Host())
			{
				string screen = host.Run("open WaterMeterImportSetupApplet");
				Assert.True(host.Driver.LastResult.IsSuccess, screen);
				Assert.Contains("[Meter Reading Import Setup]", screen);
				Assert.True(host.Driver.Control<CheckBox>("chkRejectPriorMeterRead").Checked);
				Assert.Equal("", host.Driver.Control<EditBox>("ebImportDirectoryPath").Text);
				DropDownBox template = host.Driver.Control<DropDownBox>("ddImportFileTemplate");
				Assert.Equal(new[] { "StandardMeterReading.xml", "HandheldReader.xml" }, template.Items.Select(i => i.Value));
				Assert.Equal("", template.SelectedValue);
				// No template is preselected although two are listed, and focus goes to the
				// template box.
				Assert.Contains(host.Driver.Commands.OfType<CmdSetFocus>(), c => c.ControlId == template.ClientID);

				host.Run("click btnImportDirectoryPath");
				Assert.Contains("opened Welririx.Core.DataOutput.DirectoryFolderPathSearchApplet with null", host.Driver.Events);
				// The path returned from the picker fills the directory box.
				host.Run("return /data/imports");
				host.Run("set ddImportFileTemplate HandheldReader.xml");
				host.Run("set chkRejectPriorMeterRead false");
				Save(host, "SEND01", "RECV02");
				// A successful save closes the applet and shows a confirmation.
				Assert.Null(host.Driver.Current);
				Assert.Contains(host.Driver.Commands.OfType<CmdShowMessageBox>(), b => b.Message == "The meter reading import setup has been saved.");

				host.Run("open WaterMeterImportSetupApplet");
				Assert.Equal("/data/imports", host.Driver.Control<EditBox>("ebImportDirectoryPath").Text);
				Assert.Equal("HandheldReader.xml", host.Driver.Control<DropDownBox>("ddImportFileTemplate").SelectedValue);
				Assert.Equal("SEND01", host.Driver.Control<EditBox>("ebSenderCode").Text);
				Assert.Equal("RECV02", host.Driver.Control<EditBox>("ebReceiverCode").Text);
				Assert.False(host.Driver.Control<CheckBox>("chkRejectPriorMeterRead").Checked);
				// This box is never touched, so its checked default is what got stored.
				Assert.True(host.Driver.Control<CheckBox>("chkRejectNonExportedRoute").Checked);
			}
		}

		[Fact]
		public void AUserWithoutTheRightGetsNoScreen()
		{
			using (Host host = new Host("8427,8428"))
			{
				host.Run("open WaterMeterImportSetupApplet");
				// With only rights 8427 and 8428 the applet does not open.
				Assert.Null(host.Driver.Current);
			}
		}

		[Theory]
		[InlineData("AB-1", "R2", "ebSenderCode", "The sender code may hold only letters and digits.")]
		[InlineData("AB1", "R 2", "ebReceiverCode", "The receiver code may hold only letters and digits.")]
		public void ACodeWithOtherThanLettersAndDigitsIsShownOnItsFieldAndNothingIsSaved(string p_Sender, string p_Receiver, string p_Field, string p_Message)
		{
			using (Host host = new Host())
			{
				host.Run("open WaterMeterImportSetupApplet");
				Save(host, p_Sender, p_Receiver);
				CmdSetValidationMsg message = host.Driver.Commands.OfType<CmdSetValidationMsg>().Single();
				// Single expects exactly one validation message, placed on the field found by
				// client ID.
				Assert.Equal(host.Driver.Control<EditBox>(p_Field).ClientID, message.ControlId);
				Assert.Equal(p_Message, message.Message);
				Assert.NotNull(host.Driver.Current);
				// The applet stays open, and no setup is stored under the Bill import type.
				Assert.Equal(0, Stored(ImportType.Bill).Count);
			}
		}

		[Fact]
		public void TheFirstSaveCreatesTheSetupAndLaterOnesModifyItForEveryImportTypeName()
		{
			using (Host host = new Host())
			{
				host.Run("open WaterMeterImportSetupApplet");
				Save(host, "S1", "R1");
				host.Run("open WaterMeterImportSetupApplet");
				Save(host, "S2", "R2");
				// Each of the three names reads back one row with key 2 and the second save's
				// codes, so the second save changed the row instead of adding one.
				foreach (ImportType name in new[] { ImportType.Water, ImportType.Actual, ImportType.CycleMetersImport })
				{
					ReadingImportSetupCollection setups = Stored(name);
					Assert.Equal(1, setups.Count);
					ReadingImportSetup setup = (ReadingImportSetup)setups[0];
					Assert.Equal(2, setup.ReadingImportSetupKey);
					Assert.Equal("S2", setup.SenderCode);
					Assert.Equal("R2", setup.ReceiverCode);
				}
			}
		}
	}
}
