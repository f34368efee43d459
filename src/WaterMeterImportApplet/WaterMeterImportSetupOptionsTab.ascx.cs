/*
 * Code-behind for the import options tab that the setup applet loads with SwapView; its Page_Load
 * is empty, and the applet fills its controls.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace WaterMeterImportApplet
{
    public class WaterMeterImportSetupOptionsTab : System.Web.UI.UserControl
    {
        #region Event Management
        protected void Page_Load(object sender, EventArgs e)
        {

        }
        #endregion
    }
}
