/*
 * Opens the meter details of an import activity or route and checks which tab and meters it shows,
 * and what it opens on a click. The arguments give a key, a meter status that picks the starting
 * tab, and whether the key is an activity or a route. Column reads one grid column as a comma
 * list. Clicks on an account number or a reading key must open the matching applet, and unknown
 * values must open nothing.
 */
using System.Linq;
using Welririx.UI.Web.Controls;
using Xunit;

namespace Welririx.MeterManagement.Water.Tests
{
	public class MeterDetailsTests
	{
		private static string Column(Host p_Host, string p_Grid, string p_Column)
		{
			Grid grid = p_Host.Driver.Control<Grid>(p_Grid);
			// Gives null when the grid is not on the screen, so a missing grid fails as a mismatch
			// instead of throwing.
			return grid == null ? null : string.Join(",", grid.State.Rows.Select(r => r[p_Column]));
		}

		[Fact]
		public void ListsBothTabsPagesAndOpensAccountAndReading()
		{
			using (Host host = new Host())
			{
				string screen = host.Run("open WaterMeterImportInfoviewerMeterDetailsApplet 2 MeterStatus.Imported MeterDetailFor.Activity");
				Assert.True(host.Driver.LastResult.IsSuccess, screen);
				Assert.Equal("M-10001,M-10002,M-10003", Column(host, "gdImportedMeters", "gcMeterID"));

				screen = host.Run("click tbpExceptionMeters");
				Assert.True(host.Driver.LastResult.IsSuccess, screen);
				Assert.Equal("M-10004", Column(host, "gdExceptionMeters", "gcMeterID"));

				// Paging the exception grid keeps its tab current and shows the meter on the next
				// page.
				screen = host.Run("click btnNext 3");
				Assert.True(host.Driver.LastResult.IsSuccess, screen);
				Assert.Equal("tbpExceptionMeters", host.Driver.Control<TabPane>("tpMeterDetails").Current.ID);
				Assert.Equal("Meter M-29999 is not on route RT200", Column(host, "gdExceptionMeters", "gcErrDesc"));

				host.Run("click gcAccountNo 1000056789");
				// Single expects this click's event to be the only one listed; account 1000056789
				// opens the viewer with "6".
				Assert.Equal("opened Welririx.Billing.AccountInformationViewerApplet with \"6\"", host.Driver.Events.Single());
				host.Run("return");
				// Returning from the account viewer comes before this click, which passes "0" and
				// the reading key 5006.
				host.Run("click gcReadingKey 5006");
				Assert.Equal("opened Welririx.AssetManagement.ManageWMTRReadingApplet with \"0\", \"5006\"", host.Driver.Events.Single());
			}
		}

		[Theory]
		[InlineData("3 MeterStatus.Imported MeterDetailFor.Activity", "tbpImportedMeters", "gdImportedMeters", "M-20001,M-20002")]
		[InlineData("3 MeterStatus.Exception MeterDetailFor.Activity", "tbpExceptionMeters", "gdExceptionMeters", "M-29999")]
		[InlineData("5 MeterStatus.Imported MeterDetailFor.Route", "tbpImportedMeters", "gdImportedMeters", "M-20001,M-20002")]
		[InlineData("5 MeterStatus.Exception MeterDetailFor.Route", "tbpExceptionMeters", "gdExceptionMeters", "M-29999")]
		public void OpensOnTheTabOfTheStatusForActivityOrRoute(string p_Args, string p_Tab, string p_Grid, string p_Meters)
		{
			using (Host host = new Host())
			{
				string screen = host.Run("open WaterMeterImportInfoviewerMeterDetailsApplet " + p_Args);
				Assert.True(host.Driver.LastResult.IsSuccess, screen);
				Assert.Equal(p_Tab, host.Driver.Control<TabPane>("tpMeterDetails").Current.ID);
				Assert.Equal(p_Meters, Column(host, p_Grid, "gcMeterID"));
			}
		}

		[Theory]
		[InlineData("call OnAccountPop 1999999999")]
		[InlineData("call OnClickMeterReading 1")]
		public void OpensNothingForAnUnknownAccountOrALowKey(string p_Command)
		{
			using (Host host = new Host())
			{
				host.Run("open WaterMeterImportInfoviewerMeterDetailsApplet 1 MeterStatus.Imported MeterDetailFor.Activity");
				// Activity 1 yields no applet; a working one is then opened so the calls have a
				// target.
				Assert.Null(host.Driver.Current);
				host.Run("open WaterMeterImportInfoviewerMeterDetailsApplet 2 MeterStatus.Imported MeterDetailFor.Activity");
				string screen = host.Run(p_Command);
				Assert.True(host.Driver.LastResult.IsSuccess, screen);
				Assert.Empty(host.Driver.Events);
				// No event is raised and OpenExternal stays null.
				Assert.Null(host.Driver.OpenExternal);
			}
		}
	}
}
