namespace Welririx.MeterManagement.Water
{
    public partial class WaterMeterImportInfoviewerRoutesTab
    {
        protected global::Welririx.UI.Web.Controls.GroupArea GroupRoute;
        protected global::Welririx.UI.Web.Controls.GroupArea gaSummarySection;
        protected global::Welririx.UI.Web.Controls.Label lblCurrentStatus;
        protected global::Welririx.UI.Web.Controls.Label lblStatus;
        protected global::Welririx.UI.Web.Controls.Label lblScheduleRun;
        protected global::Welririx.UI.Web.Controls.EditBox ebScheduleStartDateTime;
        protected global::Welririx.UI.Web.Controls.Button btnOk;
        protected global::Welririx.UI.Web.Controls.Button btnDelete;
        protected global::Welririx.UI.Web.Controls.CheckBox chkConcatenateRoutesToOneFile;
        protected global::Welririx.UI.Web.Controls.Grid gdRoute;
        protected global::Welririx.UI.Web.Controls.GridColumn gcRouteKey;
        protected global::Welririx.UI.Web.Controls.GridColumn gcRouteId;
        protected global::Welririx.UI.Web.Controls.GridColumn gcExportFileName;
        protected global::Welririx.UI.Web.Controls.GridColumn gcImportFileName;
        protected global::Welririx.UI.Web.Controls.GridColumn Status;
        protected global::Welririx.UI.Web.Controls.GridColumn gcSelectImportFile;
        protected global::Welririx.UI.Web.Controls.UserControlContainer uccReadingImportRoutes;
    }
}
