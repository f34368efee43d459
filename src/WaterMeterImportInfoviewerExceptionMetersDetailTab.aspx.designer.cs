namespace Welririx.MeterManagement.Water
{
    public partial class WaterMeterImportInfoviewerExceptionMetersDetailTab
    {
        protected global::Welririx.UI.Web.Controls.GroupArea gaExceptionMeters;
        protected global::Welririx.UI.Web.Controls.Grid gdExceptionMeters;
        protected global::Welririx.UI.Web.Controls.GridColumn gcReadingImportMeterDetailKey;
        protected global::Welririx.UI.Web.Controls.GridColumn gcRouteAddressIndexNo;
        protected global::Welririx.UI.Web.Controls.GridColumn gcAccountKey;
        protected global::Welririx.UI.Web.Controls.GridColumn gcAssetKey;
        protected global::Welririx.UI.Web.Controls.GridColumn gcMeterID;
        protected global::Welririx.UI.Web.Controls.GridColumn gcAccountNo;
        protected global::Welririx.UI.Web.Controls.GridColumn gcAddress;
        protected global::Welririx.UI.Web.Controls.GridColumn gcPosition;
        protected global::Welririx.UI.Web.Controls.GridColumn gcRouteID;
        protected global::Welririx.UI.Web.Controls.GridColumn gcSequenceNo;
        protected global::Welririx.UI.Web.Controls.GridColumn gcExceptionType;
        protected global::Welririx.UI.Web.Controls.GridColumn gcUnitType;
        protected global::Welririx.UI.Web.Controls.GridColumn gcErrDesc;
    }
}
