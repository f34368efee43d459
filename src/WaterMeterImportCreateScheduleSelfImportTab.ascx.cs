/*
 * Holds the file-pick and scheduling controls of a self-import user control as protected fields,
 * which ASP.NET binds by ID; Page_Load adds no behaviour.
 */
using System;
using Welririx.UI.Web.Controls;

namespace Welririx.MeterManagement.Water
{
    public class WaterMeterImportCreateScheduleSelfImportTab : System.Web.UI.UserControl
    {
        protected GroupArea gaRoutesSection;
        protected Label lblImportFileName;
        protected Button btImportFile;
        protected Label lblFileName;
        protected EditBox ebSchduleDate;
        protected Button btSchedule;
      
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
