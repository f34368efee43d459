/*
 * Code-behind for the TaskManagerReadyToBillReadings control, which declares gaBlank and
 * lblMessage and attaches an empty Page_Load handler during OnInit.
 */
using System;
using Welririx.UI.Web.Controls;

namespace Welririx.MeterManagement.Water
{


    public class TaskManagerReadyToBillReadings : System.Web.UI.UserControl
    {

        protected global::Welririx.UI.Web.Controls.GroupArea gaBlank;

        protected global::Welririx.UI.Web.Controls.Label lblMessage;

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        override protected void OnInit(EventArgs e)
        {
            // The handler is wired before base.OnInit runs, so it is attached well before the Load
            // event is raised.
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        ///		Wires up the load handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new EventHandler(this.Page_Load);
        }
    }
}
