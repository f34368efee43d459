/*
 * Code-behind for the exception meters detail user control. Page_Load runs no code, so its grid
 * and columns get no setup here.
 */
namespace Welririx.MeterManagement.Water
{
    using System;
    using Welririx.Core;
    using Welririx.Core.Business;
    using Welririx.UI.Web;
    using Welririx.UI.Web.Controls;
    using Welririx.Billing;
    

    public partial class WaterMeterImportInfoviewerExceptionMetersDetailTab : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
