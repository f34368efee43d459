/*
 * Holds the inputs of a user control for import options as protected fields, which ASP.NET fills
 * by matching each field name to a server control ID.
 */
using System;
using Welririx.UI.Web.Controls;

namespace Welririx.MeterManagement.Water
{
    public class WaterMeterImportCreateScheduleOptionTab : System.Web.UI.UserControl
    {
        protected GroupArea gaFile;
        protected EditBox ebImportDirectoryPath;
        protected DropDownBox ddImportFileTemplate;
        protected EditBox ebSenderCode;
        protected EditBox ebReceiverCode;
        protected GroupArea gaProcessOptions;
        protected CheckBox chkResolveServiceRequest;
        protected CheckBox chkDoNotFlagMeters;
        protected GroupArea gaExceptionMeters;
        protected CheckBox chkRejectMeters;
        
        /// <summary>
        /// The body is empty, so loading changes none of these fields.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
