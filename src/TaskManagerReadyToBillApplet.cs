/*
 * Task applet for ready-to-bill readings that carries no configuration of its own. TaskConfig
 * always returns an empty string and ignores assignments. InitViewEx ignores p_sConfig and only
 * calls the base, and InitialLoad does nothing but return success.
 */
using System.Text;
using Welririx.Core;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using Welririx.UI.Web;
using Welririx.Core.BatchProcessing;

namespace Welririx.MeterManagement.Water
{
    public class TaskManagerReadyToBillApplet : ContainedVisualApplet, ITaskApplet
    {
        #region Declarations

        private string m_TASKMANAGERReadyToBillAscx = "TaskManagerReadyToBillReadings.ascx";

        #endregion

        #region Overrides
        /// <summary>
        /// The location of the applet's ascx file.
        /// </summary>
        protected override string PageUrl
        {
            get
            {
                return PagePath + "/" + m_TASKMANAGERReadyToBillAscx;
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Because the getter builds nothing and the setter discards its value, a task using this
        /// applet stores an empty config.
        /// </summary>
        public string TaskConfig
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                return sb.ToString();
            }

            set
            {
            }
        }

        #endregion
        #region Public Properties
        public string TaskConfigPageName
        {
            get
            {
                return m_TASKMANAGERReadyToBillAscx;
            }
        }
        #endregion

        #region Public Methods
        public Result InitViewEx(object p_Key, string p_Id, string p_sConfig)
        {
            Result Results = Result.Success;

            Results += base.InitViewEx(p_Key, p_Id);
            return Results;
        }

        #endregion

        #region Events


        /// <summary>
        /// This is the main initialization for the applet
        /// </summary>
        protected override Result InitialLoad()
        {
            Result Results = Result.Success;

            return Results;
        }

        #endregion
    }
}
