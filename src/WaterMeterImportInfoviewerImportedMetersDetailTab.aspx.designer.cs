namespace Welririx.MeterManagement.Water
{
    public partial class WaterMeterImportInfoviewerImportedMetersDetailTab
    {
        protected global::Welririx.UI.Web.Controls.GroupArea gaImportedMeters;
        protected global::Welririx.UI.Web.Controls.Grid gdImportedMeters;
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
        protected global::Welririx.UI.Web.Controls.GridColumn gcUnitType;
    }
}
