/*
 * Code-behind for the rerun history user control. Page_Load runs no code, so its history grid gets
 * no setup here.
 */
namespace Welririx.MeterManagement.Water
{
    using System;
    using Welririx.Core;
    using Welririx.Core.Business;
    using Welririx.UI.Web;
    using Welririx.UI.Web.Controls;
    

    public partial class WaterMeterImportInfoviewerRerunHistoryTab : System.Web.UI.UserControl
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
