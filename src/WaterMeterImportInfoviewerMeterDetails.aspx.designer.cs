namespace Welririx.MeterManagement.Water
{
    public partial class WaterMeterImportInfoviewerMeterDetails
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::Welririx.UI.Web.Controls.TabPane tpMeterDetails;
        protected global::Welririx.UI.Web.Controls.TabPage tbpImportedMeters;
        protected global::Welririx.UI.Web.Controls.TabPage tbpExceptionMeters;
        protected global::Welririx.UI.Web.Controls.NavigationBar nbImportedMeterAndRoutes;
        protected global::Welririx.UI.Web.Controls.Button btnPrevious;
        protected global::Welririx.UI.Web.Controls.Button btnNext;
        protected global::Welririx.UI.Web.Controls.Button btnSpacer;
        protected global::Welririx.UI.Web.Controls.Button btnClose;
    }
}
