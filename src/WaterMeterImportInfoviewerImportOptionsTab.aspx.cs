/*
 * Code-behind for the import options user control. Page_Load runs no code, so its file, process
 * and exception option controls get no setup here.
 */
namespace Welririx.MeterManagement.Water
{
    using System;
    using Welririx.Core;
    using Welririx.Core.Business;
    using Welririx.UI.Web;
    using Welririx.UI.Web.Controls;
    

    
    public partial class WaterMeterImportInfoviewerImportOptionsTab : System.Web.UI.UserControl
    {        
        protected void Page_Load(object sender, EventArgs e)
        {        
                    
        }
    }
}
