/*
 * An InfoViewerPage holding its form, a tab pane with three tab pages, a navigation bar and the
 * previous, next and close buttons as fields that ASP.NET binds by ID.
 */
using System;
using Welririx.UI.Web.Controls;

namespace Welririx.MeterManagement.Water
{
    public class WaterMeterImportInfoViewer : InfoViewerPage
    {        
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected GroupArea gaCycleReadingImport;
        protected TabPane tpCycleMeterImport;
        protected TabPage tabRoutes;
        protected TabPage tabImportOptions;
        protected TabPage tabExceptions;
        protected NavigationBar nbReadingImportRoutes;
        protected Button btnPrevious;
        protected Button btnNext;
        protected Button btnClose;
        
        /// <summary>
        /// The handler is empty, so this class adds nothing at load time.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
