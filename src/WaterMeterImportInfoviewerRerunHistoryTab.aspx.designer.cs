namespace Welririx.MeterManagement.Water
{
    public partial class WaterMeterImportInfoviewerRerunHistoryTab
    {
        protected global::Welririx.UI.Web.Controls.GroupArea gaRerunHistory;
        protected global::Welririx.UI.Web.Controls.GroupArea gaImportProcessHistory;
        protected global::Welririx.UI.Web.Controls.Grid gdImportProcessHistory;
        protected global::Welririx.UI.Web.Controls.GridColumn gcReadingImportActivityKey;
        protected global::Welririx.UI.Web.Controls.GridColumn gcStartDateTime;
        protected global::Welririx.UI.Web.Controls.GridColumn gcStopDateTime;
        protected global::Welririx.UI.Web.Controls.GridColumn gcRunDuration;
        protected global::Welririx.UI.Web.Controls.GridColumn gcImportFileName;
        protected global::Welririx.UI.Web.Controls.GridColumn gcActivityStatus;
        protected global::Welririx.UI.Web.Controls.GridColumn gcRerunNumber;
        protected global::Welririx.UI.Web.Controls.GridColumn gcNoOfImportedMeters;
        protected global::Welririx.UI.Web.Controls.GridColumn gcNoOfExcepMeters;
        protected global::Welririx.UI.Web.Controls.GridColumn gcAddedBy;
        protected global::Welririx.UI.Web.Controls.UserControlContainer uccReadingImportRerunRoutes;
    }
}
