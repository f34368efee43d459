/*
 * Code-behind for the import setup page. Page_Load runs no code, so the page gets no setup in this
 * class.
 */
namespace Welririx.MeterManagement.Water
{
    using System;
    using Welririx.Core;
    using Welririx.Core.Business;
    using Welririx.UI.Web;
    using Welririx.UI.Web.Controls;
    

    public partial class WaterMeterImportSetup : Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
