/*
 * Code-behind for the MeterImportTaskRun control, which declares the gaBlank group area and a
 * message label and has an empty load handler.
 */
using System;

namespace Welririx.MeterManagement.Water {
    
    
    public class MeterImportTaskRun : System.Web.UI.UserControl {
        
        protected global::Welririx.UI.Web.Controls.GroupArea gaBlank;
        
        protected global::Welririx.UI.Web.Controls.Label lblMessage;
        
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }
    }
}
