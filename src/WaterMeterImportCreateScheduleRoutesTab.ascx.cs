/*
 * Exposes a user control for scheduling routes: a date box, a schedule button, a check box and a
 * route grid, all held as protected fields that ASP.NET binds by ID.
 */
using System;
using Welririx.UI.Web.Controls;


namespace Welririx.MeterManagement.Water
{
    public class WaterMeterImportCreateScheduleRoutesTab : System.Web.UI.UserControl
    {
        protected GroupArea gaRoutesSection;
        protected EditBox ebSchduleDate;
        protected Button btSchedule;
        protected CheckBox chkConcatenateRoutesToOneFile;
        protected Grid gdRoute;
        /// <summary>
        /// Keeping each grid column as its own field lets code reach that column directly.
        /// </summary>
        protected GridColumn gcImportExportRouteKey;
        protected GridColumn gcRouteKey;
        protected GridColumn gcRouteId;
        protected GridColumn gcExportFileName;
        protected GridColumn gcImportFileName;
        protected GridColumn gcStatus;
        protected GridColumn gcSelectImportFile;
        protected GridColumn gcIsExcludeFromImport;
        protected GridColumn gcCycleImportType;
        
        /// <summary>
        /// Nothing runs here, so the grid gets no rows on load.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
