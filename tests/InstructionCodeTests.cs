/*
 * Checks the instruction code lookup and its maintenance screen against sample codes, through Host
 * command lines. The popup lists codes in grdInstruction, which Listed reads. btnAdd or a click on
 * a grid row opens ManageInstructionCodeApplet, whose save returns to the popup and searches
 * again. Load reads a code straight from storage to confirm what a save or delete left behind, and
 * SaveDisabled looks for a command that greys out Save.
 */
using System;
using System.Linq;
using Welririx.Core;
using Welririx.UI.Web.Controls;
using Xunit;

namespace Welririx.MeterManagement.Water.Tests
{
	public class InstructionCodeTests
	{
		private static string Listed(Host p_Host)
		{
			return string.Join(",", p_Host.Driver.Control<Grid>("grdInstruction").State.Rows.Select(r => r["Code"]));
		}

		private static InstructionCode Load(string p_Code)
		{
			InstructionCode code = new InstructionCode { Code = p_Code };
			code.LoadByKey().Assert();
			return code;
		}

		private static bool SaveDisabled(Host p_Host)
		{
			// True only if some command disables btnSave; a command that enables it does not
			// count.
			return p_Host.Driver.Commands.OfType<CmdSetInternalButtonDisabled>().Any(c => c.ButtonName == "btnSave" && c.Disabled);
		}

		[Fact]
		public void LookupPrefillsAndSearchesAtOnceOnlyWhenGivenACode()
		{
			using (Host host = new Host())
			{
				// The arguments are the code prefix and the effective-only flag; with a code
				// given, the list is filled without clicking btnSearch.
				string screen = host.Run("open InstructionCodePopupApplet R true");
				Assert.True(host.Driver.LastResult.IsSuccess, screen);
				Assert.Equal("R", host.Driver.Control<EditBox>("SearchEdit_ebInstructionCode").Text);
				Assert.True(host.Driver.Control<CheckBox>("SearchCheck_ckEffectiveOnly").Checked);
				Assert.Equal("RD01", Listed(host));

				host.Run("open InstructionCodePopupApplet D false");
				Assert.False(host.Driver.Control<CheckBox>("SearchCheck_ckEffectiveOnly").Checked);
				Assert.Equal("DOG", Listed(host));

				// With no code, the list stays empty until btnSearch is clicked.
				host.Run("open InstructionCodePopupApplet null true");
				Assert.Equal("", Listed(host));
				host.Run("click btnSearch");
				Assert.Equal("DOG,KEY,RD01", Listed(host));
			}
		}

		[Theory]
		[InlineData("", "", true, "KEY,RD01,TODAY")]
		[InlineData("", "", false, "DOG,KEY,LATER,PAST,RD01,TODAY")]
		[InlineData("D", "", false, "DOG")]
		[InlineData("", "Be", false, "DOG")]
		public void SearchFiltersByEffectiveDatesAndPrefixes(string p_Code, string p_Description, bool p_EffectiveOnly, string p_Expected)
		{
			using (Host host = new Host())
			{
				DateTime today = DateTime.Today;
				// TODAY expires today, LATER starts tomorrow and PAST expired yesterday, so with
				// effective-only set TODAY is the only one of the three listed, next to the sample
				// KEY and RD01.
				new InstructionCode { Code = "TODAY", Description = "t", EffectiveDate = today, ExpireDate = today }.Add().Assert();
				new InstructionCode { Code = "LATER", Description = "l", EffectiveDate = today.AddDays(1) }.Add().Assert();
				new InstructionCode { Code = "PAST", Description = "p", EffectiveDate = today.AddYears(-1), ExpireDate = today.AddDays(-1) }.Add().Assert();
				host.Run("open InstructionCodePopupApplet null false");
				host.Run("set SearchEdit_ebInstructionCode " + p_Code);
				// Quoted, so an empty description still reaches the field as an empty value.
				host.Run("set SearchEdit_ebDescription \"" + p_Description + "\"");
				host.Run("set SearchCheck_ckEffectiveOnly " + (p_EffectiveOnly ? "true" : "false"));
				string screen = host.Run("click btnSearch");
				Assert.True(host.Driver.LastResult.IsSuccess, screen);
				Assert.Equal(p_Expected, Listed(host));
			}
		}

		[Fact]
		public void AddSavesANewCodeClosesAndSearchesAgain()
		{
			using (Host host = new Host())
			{
				host.Run("open InstructionCodePopupApplet");
				host.Run("click btnAdd");
				Assert.IsType<ManageInstructionCodeApplet>(host.Driver.Current);
				Assert.False(SaveDisabled(host));
				host.Run("set ebCode NEW1");
				host.Run("set ebDescription \"New code\"");
				host.Run("set ebEffectiveDate " + DateTime.Today.ToString("yyyy-MM-dd"));
				string screen = host.Run("click btnSave");
				Assert.True(host.Driver.LastResult.IsSuccess, screen);
				Assert.IsType<InstructionCodePopupApplet>(host.Driver.Current);
				// The popup searched again on closing, so NEW1 appears among the listed codes
				// without a click on btnSearch.
				Assert.Equal("KEY,NEW1,RD01", Listed(host));
				Assert.Equal("New code", Load("NEW1").Description);
			}
		}

		[Fact]
		public void AddOfAnExistingCodeShowsDuplicateRecordAndStaysOpen()
		{
			using (Host host = new Host())
			{
				host.Run("open InstructionCodePopupApplet");
				host.Run("click btnAdd");
				host.Run("set ebCode KEY");
				host.Run("set ebDescription Other");
				host.Run("set ebEffectiveDate 2024-01-01");
				string screen = host.Run("click btnSave");
				Assert.IsType<ManageInstructionCodeApplet>(host.Driver.Current);
				// The duplicate is reported in a message box, the editor stays open, and KEY keeps
				// its stored description.
				Assert.Contains("-- message box [Instruction Code] An instruction code with this code already exists.", screen);
				Assert.Equal("Key held at the district office", Load("KEY").Description);
			}
		}

		[Theory]
		[InlineData("ebDescription")]
		[InlineData("ebEffectiveDate")]
		public void AddWithAnEmptyRequiredFieldIsRefused(string p_Empty)
		{
			using (Host host = new Host())
			{
				host.Run("open InstructionCodePopupApplet");
				host.Run("click btnAdd");
				host.Run("set ebCode NEW2");
				host.Run("set ebDescription Something");
				host.Run("set ebEffectiveDate 2024-01-01");
				// Every field is filled first and then one is cleared, so only that field can
				// cause the refusal.
				host.Run("set " + p_Empty + " \"\"");
				host.Run("click btnSave");
				Assert.IsType<ManageInstructionCodeApplet>(host.Driver.Current);
				// Matched on the control name, not on a client ID.
				Assert.Contains(host.Driver.Commands.OfType<CmdSetValidationMsg>(), c => c.ControlId == p_Empty);
				Assert.True(new InstructionCode { Code = "NEW2" }.LoadByKey().IsNoDataFound);
			}
		}

		[Fact]
		public void EditLoadsTheCodeLocksItAndUpdatesTheDescription()
		{
			using (Host host = new Host())
			{
				host.Run("open InstructionCodePopupApplet");
				host.Run("click grdInstruction RD01");
				Assert.Equal("Read meter at the rear of the property", host.Driver.Control<EditBox>("ebDescription").Text);
				// When an existing code is opened, the editor shows it disabled, so only the other
				// fields can change.
				Assert.False(host.Driver.Control<EditBox>("ebCode").Enabled);
				Assert.False(SaveDisabled(host));
				host.Run("set ebDescription \"Read at the rear door\"");
				string screen = host.Run("click btnSave");
				Assert.True(host.Driver.LastResult.IsSuccess, screen);
				Assert.Contains("| RD01 | Read at the rear door |", screen);
				Assert.Equal("Read at the rear door", Load("RD01").Description);
				// Only the description changes; the stored effective date is kept.
				Assert.Equal(new DateTime(2020, 1, 1), Load("RD01").EffectiveDate);
			}
		}

		[Theory]
		[InlineData("click btnAdd", "8428")]
		[InlineData("click grdInstruction RD01", "8427")]
		public void SaveIsDisabledWithoutTheRight(string p_Open, string p_OtherRight)
		{
			// Host takes granted right numbers as a comma list; each case grants 42594 plus the
			// right given in p_OtherRight, and Save must still come up disabled.
			using (Host host = new Host("42594," + p_OtherRight))
			{
				host.Run("open InstructionCodePopupApplet");
				host.Run(p_Open);
				Assert.IsType<ManageInstructionCodeApplet>(host.Driver.Current);
				Assert.True(SaveDisabled(host));
			}
		}

		[Fact]
		public void DeleteRemovesTheMarkedCodeAndSearchesAgain()
		{
			using (Host host = new Host())
			{
				host.Run("open InstructionCodePopupApplet");
				// The row is only marked here; btnDelete then removes KEY and searches again.
				host.Run("delete grdInstruction KEY");
				string screen = host.Run("click btnDelete");
				Assert.True(host.Driver.LastResult.IsSuccess, screen);
				Assert.Equal("RD01", Listed(host));
				Assert.True(new InstructionCode { Code = "KEY" }.LoadByKey().IsNoDataFound);
			}
		}
	}
}
