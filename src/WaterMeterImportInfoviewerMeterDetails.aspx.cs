/*
 * Page class for the meter details window, built on InfoViewerPage. Page_Load runs no code, so its
 * tab pane and buttons get no setup here.
 */
namespace Welririx.MeterManagement.Water
{
    using System;
    using Welririx.Core;
    using Welririx.Core.Business;
    using Welririx.UI.Web;
    using Welririx.UI.Web.Controls;
    

    public partial class WaterMeterImportInfoviewerMeterDetails : InfoViewerPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
