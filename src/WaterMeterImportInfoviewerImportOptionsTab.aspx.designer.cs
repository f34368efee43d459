namespace Welririx.MeterManagement.Water
{
    public partial class WaterMeterImportInfoviewerImportOptionsTab
    {
        protected global::Welririx.UI.Web.Controls.GroupArea gaFile;
        protected global::Welririx.UI.Web.Controls.EditBox ebImportDirectoryPath;
        protected global::Welririx.UI.Web.Controls.DropDownBox ddImportFileTemplate;
        protected global::Welririx.UI.Web.Controls.EditBox ebSenderCode;
        protected global::Welririx.UI.Web.Controls.EditBox ebReceiverCode;
        protected global::Welririx.UI.Web.Controls.GroupArea gaProcessOptions;
        protected global::Welririx.UI.Web.Controls.CheckBox chkResolveServiceRequest;
        protected global::Welririx.UI.Web.Controls.CheckBox chkDoNotFlagMeters;
        protected global::Welririx.UI.Web.Controls.GroupArea gaExceptionMeters;
        protected global::Welririx.UI.Web.Controls.CheckBox chkRejectMeters;
    }
}
