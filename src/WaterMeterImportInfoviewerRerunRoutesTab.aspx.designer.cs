namespace Welririx.MeterManagement.Water
{
    public partial class WaterMeterImportInfoviewerRerunRoutesTab
    {
        protected global::Welririx.UI.Web.Controls.GroupArea GroupRoute;
        protected global::Welririx.UI.Web.Controls.GroupArea gaSummarySection;
        protected global::Welririx.UI.Web.Controls.Label lblCurrentStatus;
        protected global::Welririx.UI.Web.Controls.Label lblCurrentStatusValue;
        protected global::Welririx.UI.Web.Controls.EditBox ebScheduleStartDateTime;
        protected global::Welririx.UI.Web.Controls.Button btnRerun;
        protected global::Welririx.UI.Web.Controls.Button btnReschedule;
        protected global::Welririx.UI.Web.Controls.Label lblRerunCounter;
        protected global::Welririx.UI.Web.Controls.Label lblRunCounterValue;
        protected global::Welririx.UI.Web.Controls.Label lblRerunCounterValue;
        protected global::Welririx.UI.Web.Controls.Label lblImportedMeters;
        protected global::Welririx.UI.Web.Controls.Label lblImportedMetersValue;
        protected global::Welririx.UI.Web.Controls.Label lblExceptionMeters;
        protected global::Welririx.UI.Web.Controls.Label lblExceptionMetersValue;
        protected global::Welririx.UI.Web.Controls.Label lblRunDuration;
        protected global::Welririx.UI.Web.Controls.CheckBox chkIsRerun;
        protected global::Welririx.UI.Web.Controls.GroupArea gaRoutes;
        protected global::Welririx.UI.Web.Controls.TabPane tpRerunRoutes;
        protected global::Welririx.UI.Web.Controls.TabPage tabRoutes;
    }
}
