namespace Welririx.MeterManagement.Water
{
    public partial class WaterMeterImportInfoviewerRerunRoutesHistory
    {
        protected global::Welririx.UI.Web.Controls.GroupArea gaRoutesSection;
        protected global::Welririx.UI.Web.Controls.CheckBox chkConcatenateRoutesToOneFile;
        protected global::Welririx.UI.Web.Controls.Grid gdRerunRoute;
        protected global::Welririx.UI.Web.Controls.GridColumn gcRouteKey;
        protected global::Welririx.UI.Web.Controls.GridColumn gcRouteId;
        protected global::Welririx.UI.Web.Controls.GridColumn gcExportFileName;
        protected global::Welririx.UI.Web.Controls.GridColumn gcImportFileName;
        protected global::Welririx.UI.Web.Controls.GridColumn Status;
        protected global::Welririx.UI.Web.Controls.GridColumn gcSelectImportFile;
        protected global::Welririx.UI.Web.Controls.Label lblSelect;
        protected global::Welririx.UI.Web.Controls.Label lblClear;
    }
}
