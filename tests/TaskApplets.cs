using Welririx.UI.Web.Controls;
using Xunit;

namespace Welririx.MeterManagement.Water.Tests
{
	public class ReadyToBillTaskTests
	{
		[Fact]
		public void OpensItsViewAndKeepsTaskConfigEmpty()
		{
			using (Host host = new Host())
			{
				string screen = host.Run("open TaskManagerReadyToBillApplet 5 task \"\"");
				Assert.True(host.Driver.LastResult.IsSuccess, screen);
				Assert.NotNull(host.Driver.Control<GroupArea>("gaBlank"));
				Assert.NotNull(host.Driver.Control<Label>("lblMessage"));
				TaskManagerReadyToBillApplet applet = (TaskManagerReadyToBillApplet)host.Driver.Current;
				applet.TaskConfig = "<anything/>";
				Assert.Equal("", applet.TaskConfig);
			}
		}
	}
}
