/*
 * Code-behind for a page that declares a head, a form, and a tab pane inside a group area, with a
 * routes tab page and an import-options tab page; Page_Load does nothing.
 */
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using System;
using System.Web.UI;

namespace Welririx.MeterManagement.Water
{
    public class WaterMeterImportCreateSchedule : Welririx.UI.Web.Controls.Page
    {
      protected System.Web.UI.HtmlControls.HtmlHead Head1;

      protected System.Web.UI.HtmlControls.HtmlForm form1;

      protected GroupArea gaTabPane;

      protected TabPane tpCreateSchedule;

      protected TabPage tpageRoutes;

      protected TabPage tpageImportOptions;

      protected void Page_Load(object sender, EventArgs e)
        {

        }
    }

}
