/*
 * Configures a scheduled water meter reading import task. The applet keeps a
 * WaterMeterImportTaskCondition in applet state and fills the import-template dropdown from the
 * reading import setup. When an existing task is edited, it also renders that task's last import
 * schedule, with its cycles and routes. InitViewEx must run first: it saves the condition and task
 * key to state and can deserialize a supplied XML config through the TaskConfig setter.
 * InitialLoad later reads those state values, and GetCondition, OnValidate and the TaskConfig
 * getter read the condition back. SetDefaultValues registers the ReadingImportSetup component in
 * CompList, and the other methods look it up by that same ID.
 */
using Welririx.Billing;
using Welririx.Core;
using Welririx.Core.BatchProcessing;
using Welririx.Core.Business;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Web.UI;
using System.Xml.Serialization;

namespace Welririx.MeterManagement.Water
{
   public class MeterImportTaskApplet : ContainedVisualApplet, ITaskApplet
    {
        #region Declarations
        /// <summary>
        /// The ascx file name, which both PageUrl and TaskConfigPageName return.
        /// </summary>
        private string m_METERIMPORTTASKCONDITIONAscx = "MeterImportTaskRun.ascx";
        
                // State Values
        private const string m_SVTASKKEY = "TaskKey";
        /// <summary>
        /// State key for the condition object. SetTaskCondition and the TaskConfig setter write it,
        /// GetImportRunStateValue reads it, and CleanUpStateSettings clears it.
        /// </summary>
        private const string m_SVMETERIMPORTTASKCONDITION = "METERIMPORTTASKCONDITION";

        // Applet Monikers
        private const string m_WATERMETERIMPORTINFOVIEWERAPPLETMoniker = "Welririx.MeterManagement.Water.WaterMeterImportInfoviewerApplet";
        /// <summary>
        /// Child applet opened by OnClickExportDirectoryPath; its close callback writes the chosen
        /// folder into ebImportDirectoryPath.
        /// </summary>
        private const string m_EXPORTDIRECTORYSEARCHMoniker = "Welririx.Core.DataOutput.DirectoryFolderPathSearchApplet";

        // Config XML
        private const string m_NODETEMPLATE = "ImportTemplate";

        // Control Names
        private const string m_IMPORTFILETEMPLATEDropDown = "ddImportFileTemplate";

        // Components
        private WaterMeterImportTaskCondition m_WaterMeterImportTaskConditionConfig = new WaterMeterImportTaskCondition();

        // App Result Codes
        #region AppletResultCodes
        struct AppletResultCodes
        {
            #region Constants
            /// <summary>
            /// Codes passed to the Result constructors: NULLComponent marks missing components or a
            /// missing state value, and NOTFOUNDControl marks a dropdown that PopulateControl
            /// cannot find.
            /// </summary>
            public const long NULLComponent = 0;
            public const long NOTFOUNDControl = 1;
            public static long FAILLoad = 3;
            #endregion
        }
        #endregion

        /// <summary>
        /// CompList ID under which SetDefaultValues stores the setup component so that later calls
        /// can fetch it with GetByID.
        /// </summary>
        private const string m_READINGIMPORTSETUP = "ReadingImportSetup";
        /// <summary>
        /// Monikers passed to NewComponent for a single setup and for the setup collection that
        /// LoadReadingImportSetup queries.
        /// </summary>
        private const string m_READINGIMPORTSETUPMoniker = "Welririx.MeterManagement.Water.ReadingImportSetup";
        private const string m_READINGIMPORTSETUPSMoniker = "Welririx.MeterManagement.Water.ReadingImportSetupCollection";
        #endregion

        #region Overrides
        /// <summary>
        /// The location of the applet's ascx file.
        /// </summary>
        protected override string PageUrl
        {
            get
            {
                return PagePath + "/" + m_METERIMPORTTASKCONDITIONAscx;
            }
        }

        protected override void CleanUpStateSettings()
        {
            // The task key and condition are cleared with the base state, so the next opening of
            // the applet does not pick up a previous task's values.
            base.CleanUpStateSettings();
            this.ClearStateValue(m_SVTASKKEY);
            this.ClearStateValue(m_SVMETERIMPORTTASKCONDITION);
        }
        #endregion

        #region Public Properties
        public string TaskConfigPageName
        {
            get
            {
                return m_METERIMPORTTASKCONDITIONAscx;
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// The in-memory condition is saved to state first. A non-null p_sConfig then replaces it
        /// through the TaskConfig setter, which saves again. The config is skipped when
        /// SetTaskCondition fails, but base.InitViewEx still runs and its result is combined with
        /// the others.
        /// </summary>
        public Result InitViewEx(object p_Key, string p_Id, string p_sConfig, int taskKey)
        {
            Result Results = Result.Success;

            Results = SetTaskCondition();

            // InitialLoad treats a task key above 1 as editing an existing task.
            this.SaveStateValue(m_SVTASKKEY, taskKey);

            if (Results.IsSuccess && p_sConfig != null)
            {
                TaskConfig = Converter.CastToString(p_sConfig);
            }

            Results += base.InitViewEx(p_Key, p_Id);

            return Results;
        }

        /// <summary>
        /// This overload stores task key 1, so InitialLoad always takes the add-run branch, which
        /// only runs for keys of 1 or less.
        /// </summary>
        public Result InitViewEx(object p_Key, string p_Id, string p_sConfig)
        {
            Result Results = Result.Success;

            Results = SetTaskCondition();

            this.SaveStateValue(m_SVTASKKEY, 1);

            if (Results.IsSuccess && p_sConfig != null)
            {
                TaskConfig = Converter.CastToString(p_sConfig);
            }

            Results += base.InitViewEx(p_Key, p_Id);
            return Results;
        }

        public override Result OnValidate()
        {
            Result Results = Result.Success;

            // The result comes from GetControlValues. If no template is set, that call posts a
            // validation message and leaves the stored condition unchanged.
            Results = GetControlValues();

            return Results;
        }
        #endregion

        #region Events              

        /// <summary>
        /// This is the main initialization for the applet
        /// 
        /// Applet Design:
        /// 1.  Loads the current reading import setup
        /// 2.  Loads the configuration for the TaskCondition that was saved in the control state
        /// 3.  Configures the template options
        /// 
        /// Control Dependencies:
        /// </summary>
        protected override Result InitialLoad()
        {
            Result Results = Result.Success;

            // Set by InitViewEx: 1 for the overload without a task key, otherwise the caller's
            // key.
            int intTaskKey = Converter.CastToInt(this.GetStateValue(m_SVTASKKEY));

            // gaBlank is the group area where DynamicGUI builds the schedule and route labels at
            // run time.
            GroupArea gaBlank = FindControl("gaBlank") as GroupArea;
            Welririx.Billing.DynamicGUI dgBlank = new Welririx.Billing.DynamicGUI(gaBlank);

            // This fetches the setup registered by SetDefaultValues. LoadReadingImportSetup then
            // copies the stored Actual setup into the component held under that same ID.
            IReadingImportSetup objReadingImportSetup = CompList.GetByID(m_READINGIMPORTSETUP) as IReadingImportSetup;

            // load Reading Import Setup
            Results += LoadReadingImportSetup();

            IReadingImportScheduleCollection objReadingImportSchedules;

            // edit run
            if (intTaskKey > 1)
            {
                // Edit run: the task is loaded by key, and its first schedule supplies the key for
                // loading reading import schedules.
                ITask objTask = ServerApplication.NewComponent("Welririx.Core.BatchProcessing.Task",
                    CurrentUser) as ITask;
                objTask.TaskKey = intTaskKey;
                Results += objTask.LoadByKey();

                if (objTask.IsLoaded)
                {
                    // Existing children are cleared so the labels built below start from an empty
                    // group area.
                    gaBlank.Controls.Clear();
                    dgBlank.SetToDefaultParent();

                    objReadingImportSchedules =
                        ServerApplication.NewComponent<IReadingImportScheduleCollection>();
                    Results += objReadingImportSchedules.LoadReadingImportSchedule(
                        ((ISchedule)objTask.Schedule[0]).ScheduleKey);

                    // configuration is to run against specified import template
                    if (
                        m_WaterMeterImportTaskConditionConfig.ImportFileTemplate !=
                        null &&
                        m_WaterMeterImportTaskConditionConfig.ImportFileTemplate != NullDefault.StringDefault)
                    {
                        // A saved condition with a non-empty template takes precedence, and its
                        // options override the stored setup before the dropdown is filled.
                        objReadingImportSetup.IsRejectPriorMeterRead =
                            m_WaterMeterImportTaskConditionConfig.RejectPriorMeterRead;
                        objReadingImportSetup.IsResolveServiceRequest =
                            m_WaterMeterImportTaskConditionConfig.ResolveServiceRequest;
                        objReadingImportSetup.ImportDirectoryPath =
                            m_WaterMeterImportTaskConditionConfig.ImportDirectoryPath;
                        objReadingImportSetup.ImportFileTemplate =
                            m_WaterMeterImportTaskConditionConfig.ImportFileTemplate;
                        SetControlValueContaining("chkCycleBased",
                            m_WaterMeterImportTaskConditionConfig.IsCycleBased);
                        Results += PopulateTemplateOptions(objReadingImportSetup);
                    }
                    // configuration is to use schedule options
                    else if (objReadingImportSchedules.Count == 1)
                    {
                        IReadingImportSchedule objReadingImportSchedule =
                            (IReadingImportSchedule)objReadingImportSchedules[0];

                        objReadingImportSetup.IsRejectPriorMeterRead =
                            objReadingImportSchedule.IsRejectPriorMeterRead;
                        objReadingImportSetup.IsResolveServiceRequest =
                            objReadingImportSchedule.IsResolveServiceRequest;
                        objReadingImportSetup.ImportDirectoryPath =
                            objReadingImportSchedule.ImportDirectoryPath;
                        objReadingImportSetup.ImportFileTemplate =
                            objReadingImportSchedule.ImportFileTemplate;
                        SetControlValueContaining("chkCycleBased",
                            objReadingImportSchedule.IsCycleBased);
                        Results += PopulateTemplateOptions(objReadingImportSetup);
                    }

                    // load the actual schedule. (not context)
                    if (objReadingImportSchedules.Count > NullDefault.IntDefault)
                    {
                        int i = 0;

                        // Only the last loaded schedule is shown. For example, with three
                        // schedules index 2 is used. It is added to a new collection that drives
                        // the loop below, so the row prefix i starts at 1.
                        IReadingImportSchedule objReadingImportSchedule =
                            objReadingImportSchedules[objReadingImportSchedules.Count - 1]
                               as IReadingImportSchedule;

                        IReadingImportScheduleCollection objRIScheduleCollection =
                            ServerApplication.NewComponent<IReadingImportScheduleCollection>();

                        Results += objRIScheduleCollection.Add(objReadingImportSchedule);

                        foreach (IReadingImportSchedule objSchedule in
                            objRIScheduleCollection)
                        {
                            i++;

                            if (gaBlank != null)
                            {
                                int intKey = objSchedule.ReadingImportScheduleKey;

                                dgBlank.SetToDefaultParent();
                                // Control IDs are prefixed with i so that the rows of different
                                // schedules cannot collide.
                                Results += dgBlank.AddTextTemplate(i + "ttScheduled", "{0}{1}", 300, Welririx.Billing.DynamicGUI.ControlAlignment.Left, true);
                                dgBlank.SetParent(i + "ttScheduled");
                                Results += dgBlank.AddLabel(i + "lbl" + intKey, "Import Schedule #  ", "", false, Welririx.Billing.DynamicGUI.ControlAlignment.Left, false, 120);
                                // The "^" before the key lets OnClickSchedule split the clicked ID
                                // and recover the schedule key.
                                Results += dgBlank.AddLabel(i + "lblScheduleKey^" + intKey, Converter.CastToString(" " + intKey),
                                    "OnClickSchedule", false, Welririx.Billing.DynamicGUI.ControlAlignment.Right, false, 100);

                                int intj = NullDefault.IntDefault;

                                foreach (IReadingImportRoute objReadingImportRoute in
                                    objSchedule.ReadingImportRoutes)
                                {
                                    intj++;

                                    // Route ID and cycle code are part of the control IDs,
                                    // together with i and intj. For example, i=1, intj=2 and route
                                    // "R7" give the template ID "1ttRoute2R7", so each route row
                                    // is unique.
                                    string strReadingImportRouteKey =
                                        objReadingImportRoute.Route.RouteId;

                                    string strReadingImportCycle =
                                        objReadingImportRoute.Route.ReadingCycle.
                                        Code;

                                    dgBlank.SetToDefaultParent();
                                    Results += dgBlank.AddTextTemplate(
                                        i + "ttRoute" + intj + strReadingImportRouteKey, "{0}{1}", 500, false);
                                    dgBlank.SetParent(i + "ttRoute" +
                                        intj + strReadingImportRouteKey);
                                    Results += dgBlank.AddLabel(i + "lblCycle" +
                                        intj + strReadingImportRouteKey + strReadingImportCycle,
                                        "Cycle: " + strReadingImportCycle,
                                        NullDefault.StringDefault, false, Welririx.Billing.DynamicGUI.ControlAlignment.Left, false, 215);
                                    Results += dgBlank.AddLabel(i + "lblRoute" +
                                        intj + strReadingImportRouteKey,
                                        "   Route: " + strReadingImportRouteKey, NullDefault.StringDefault, false, Welririx.Billing.DynamicGUI.ControlAlignment.Right, false, 225);
                                }
                            }
                        }
                    }
                }
            }
            // Add run
            else
            {
                // Add run: cycle-based starts checked, the group area title is blanked, and the
                // dropdown reflects the stored setup.
                SetControlValueContaining("chkCycleBased", true);
                gaBlank.Title = "";
                Results += PopulateTemplateOptions(objReadingImportSetup);
            }

            return Results;
        }

        /// <summary>
        /// Opens the import info viewer for the schedule whose label was clicked.
        /// </summary>
        public Result OnClickSchedule()
        {
            Result Results = Result.Success;

            string strSource = VContext.SourceID;

            char[] trim = { '^' };
            string[] strArray = new string[1];
            strArray = strSource.Split(trim);
            // An ID with exactly one "^" is required. For example, "1lblScheduleKey^42" splits
            // into two parts and key 42 is passed to the viewer; any other shape is ignored and
            // the method returns success.
            if (strArray.Length == 2)
            {
                int intScheduleKey = Converter.CastToInt(strArray[1]);
                Results += CallChildApplet(m_WATERMETERIMPORTINFOVIEWERAPPLETMoniker, null, intScheduleKey);
            }

            return Results;
        }

        /// <summary>
        /// XML form of the condition. This is the value that InitViewEx accepts as p_sConfig.
        /// </summary>
        public string TaskConfig
        {
            get
            {
                XmlSerializer serializer = new XmlSerializer(typeof(WaterMeterImportTaskCondition));
                StringBuilder sb = new StringBuilder();
                StringWriter stringWriter = new StringWriter(sb);

               Result result = Result.Success;

                // The getter replaces the field with the state value. When state is missing, the
                // result is an error and the getter returns an empty string.
                result = GetImportRunStateValue(m_SVMETERIMPORTTASKCONDITION,
                    out m_WaterMeterImportTaskConditionConfig);

                if (result.IsSuccess && m_WaterMeterImportTaskConditionConfig != null)
                {
                    serializer.Serialize(stringWriter, m_WaterMeterImportTaskConditionConfig);
                }

                return sb.ToString();
            }
            set
            {
                XmlSerializer serializer = new XmlSerializer(typeof(WaterMeterImportTaskCondition));
                StringReader stringReader = null;

                // An empty string skips deserialization, so the current field value is saved back
                // to state unchanged.
                if (value.Length > 0)
                {
                    stringReader = new StringReader(value);
                    m_WaterMeterImportTaskConditionConfig =
                        (WaterMeterImportTaskCondition)serializer.Deserialize(stringReader);
                }

                SaveStateValue(m_SVMETERIMPORTTASKCONDITION, m_WaterMeterImportTaskConditionConfig);
            }
        }
        public Result OnClickExportDirectoryPath()
        {
            Result Results = Result.Success;

            Results += CallChildApplet(m_EXPORTDIRECTORYSEARCHMoniker, OnCloseExportDirectoryPath,
                GetControlValueContaining("ebImportDirectoryPath"));

            return Results;
        }

        /// <summary>
        /// Close callback for the directory search; only the first returned item is used, as the
        /// path.
        /// </summary>
        public Result OnCloseExportDirectoryPath(params object[] p_objFileInfo)
        {
            Result Results = Result.Success;

            if (p_objFileInfo != null && p_objFileInfo.Length > NullDefault.IntDefault)
            {
                Results += SetControlValueContaining("ebImportDirectoryPath", Converter.CastToString(p_objFileInfo[0]));
            }

            return Results;
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// The setup component must exist in CompList before InitialLoad, LoadReadingImportSetup
        /// and GetControlValues look it up. If creation fails, an error is added and nothing is
        /// registered.
        /// </summary>
        protected override Result SetDefaultValues()
        {
            Result Results = Result.Success;
            Results += base.SetDefaultValues();
            if (Results.IsSuccess)
            {
                IReadingImportSetup objReadingImportSetup =
                    NewComponent(m_READINGIMPORTSETUPMoniker, CurrentUser) as IReadingImportSetup;
                if (objReadingImportSetup != null)
                {
                    CompList.Add(objReadingImportSetup, m_READINGIMPORTSETUP);
                }
                else
                {
                    Results += new Result(this, AppletResultCodes.NULLComponent, ResultSeverity.Error,
                        "ReadingImportSetup is NULL in SetDefaultvalues()");
                }
            }

            return Results;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Reads the ImportTemplate config rows from the setup. The dropdown is only filled when
        /// that read succeeds.
        /// </summary>
        private Result PopulateTemplateOptions(IReadingImportSetup objReadingImportSetup)
        {
            Result Results = Result.Success;

            DataTable TemplateRow = null;

            Results += objReadingImportSetup.GetConfigItems(m_NODETEMPLATE, ref TemplateRow);

            if (Results.IsSuccess)
            {
                Results += PopulateControl(m_IMPORTFILETEMPLATEDropDown,
                    TemplateRow, objReadingImportSetup);
            }

            return Results;
        }

        /// <summary>
        /// Each row's "id" column becomes the item text and its "value" column the item value. The
        /// template dropdown then selects the setup's ImportFileTemplate. An empty table leaves the
        /// dropdown untouched and returns success. A missing control replaces the result with an
        /// error instead of adding to it.
        /// </summary>
        private Result PopulateControl(string p_sDropDownType,
            DataTable p_dtDropDownItems, IReadingImportSetup p_objReadingImportSetup)
        {
            Result Results = Result.Success;

            DropDownBox ddDropDown = FindControl(p_sDropDownType) as DropDownBox;

            if (ddDropDown != null)
            {
                if (p_dtDropDownItems.Rows.Count > 0)
                {
                    foreach (DataRow Row in p_dtDropDownItems.Rows)
                    {
                        string strDesc = Converter.CastToString(Row["id"]);
                        string strValue = Converter.CastToString(Row["value"]);

                        ddDropDown.AddItem(new DropDownItem(strDesc, strValue, ""));
                    }
                    if (p_sDropDownType == m_IMPORTFILETEMPLATEDropDown)
                    {
                        ddDropDown.SelectedValue = p_objReadingImportSetup.ImportFileTemplate;
                    }
                }
            }
            else
            {
                Results = new Result(this, AppletResultCodes.NOTFOUNDControl, ResultSeverity.Error,
                    "Control " + p_sDropDownType + " NOT FOUND in PopulateControl().");
            }

            return Results;
        }

        /// <summary>
        /// Copies the first Actual-type setup found into the registered component. If none is
        /// found, the component keeps its defaults and the result stays successful.
        /// </summary>
        private Result LoadReadingImportSetup()
        {
            Result Results = Result.Success;

            IReadingImportSetup objReadingImportSetup = CompList.GetByID(m_READINGIMPORTSETUP)
                as IReadingImportSetup;

            if (objReadingImportSetup != null)
            {
                IReadingImportSetupCollection objBillingImportSetups =
                    NewComponent(m_READINGIMPORTSETUPSMoniker, CurrentUser)
                      as IReadingImportSetupCollection;

                if (objBillingImportSetups != null)
                {
                    Results += objBillingImportSetups.GetReadingImportSetup(ImportType.Actual);
                    if (Results.IsSuccess && objBillingImportSetups.Count > 0)
                    {
                        Results += objReadingImportSetup.CopyFrom(objBillingImportSetups[0]);
                    }
                }
                else
                {
                    Results += new Result(this, AppletResultCodes.NULLComponent, ResultSeverity.Error,
                        "ReadingImportSetups is NULL in RenderCycleReadingImportSetupPage()");
                }
            }
            else
            {
                Results += new Result(this, AppletResultCodes.NULLComponent, ResultSeverity.Error,
                    "ReadingImportSetup is NULL in RenderCycleReadingImportSetupPage()");
            }

            return Results;
        }
        
        /// <summary>
        /// condition stays null unless GetControlValues succeeds, in which case it is the updated
        /// condition field.
        /// </summary>
        public Result GetCondition(int scheduleKey, out object condition)
        {
            Result Results = Result.Success;
            condition = null;
            Results += GetControlValues();
            if (Results.IsSuccess)
            {
                condition = m_WaterMeterImportTaskConditionConfig;
            }
            return Results;
        }

        /// <summary>
        /// Reloads the condition from state, then overwrites its import options with the registered
        /// setup's values. The overwrite only happens when the template check passes; otherwise the
        /// state copy is left as it was.
        /// </summary>
        private Result GetControlValues()
        {
            Result Results = Result.Success;

            Results = GetImportRunStateValue(m_SVMETERIMPORTTASKCONDITION,
                out m_WaterMeterImportTaskConditionConfig);

            if (Results.IsSuccess && m_WaterMeterImportTaskConditionConfig != null)
            {
                IReadingImportSetup objReadingImportSetup =
                    CompList.GetByID(m_READINGIMPORTSETUP) as IReadingImportSetup;

                bool bIsDDValid = NullDefault.BoolDefault;
                Results += ValidateDropDownBox(objReadingImportSetup, out bIsDDValid);

                if (Results.IsSuccess)
                {
                    if (bIsDDValid)
                    {
                        m_WaterMeterImportTaskConditionConfig.ImportDirectoryPath =
                            objReadingImportSetup.ImportDirectoryPath;
                        m_WaterMeterImportTaskConditionConfig.ImportFileTemplate =
                            objReadingImportSetup.ImportFileTemplate;
                        m_WaterMeterImportTaskConditionConfig.RejectPriorMeterRead =
                            objReadingImportSetup.IsRejectPriorMeterRead;
                        m_WaterMeterImportTaskConditionConfig.ResolveServiceRequest =
                            objReadingImportSetup.IsResolveServiceRequest;
                        // The run state is reset: the condition is marked as not processing, and
                        // the schedule key takes its default.
                        m_WaterMeterImportTaskConditionConfig.IsProcessing = false;
                        m_WaterMeterImportTaskConditionConfig.ReadingImportScheduleKey = NullDefault.IntDefault;
                        // The checkbox value is cast directly to bool.
                        m_WaterMeterImportTaskConditionConfig.IsCycleBased = (bool)GetControlValueContaining("chkCycleBased");
                    }
                }
            }

            return Results;
        }

        /// <summary>
        /// Always assigns the out value. When state is missing, it gives a fresh default condition
        /// together with an error. A state value of another type makes the cast throw.
        /// </summary>
        private Result GetImportRunStateValue(string p_sValueType,
            out WaterMeterImportTaskCondition p_objStateValue)
        {
            Result Results = Result.Success;
            WaterMeterImportTaskCondition objStateValue = new WaterMeterImportTaskCondition();

            object objState = this.GetStateValue(p_sValueType);

            if (objState != null)
            {
                objStateValue = (WaterMeterImportTaskCondition)objState;
            }
            else
            {
                Results += new Result(this, AppletResultCodes.NULLComponent, ResultSeverity.Error,
                    "StateValue NOT FOUND in GetImportRunRunStateValue.");
            }

            p_objStateValue = objStateValue;

            return Results;
        }

        /// <summary>
        /// Saves the current field to state; the field starts as a new instance and InitViewEx
        /// calls this before any config is applied.
        /// </summary>
        private Result SetTaskCondition()
        {
            Result Results = Result.Success;

            if (m_WaterMeterImportTaskConditionConfig != null)
            {
                this.SaveStateValue(m_SVMETERIMPORTTASKCONDITION, m_WaterMeterImportTaskConditionConfig);
            }
            else
            {
                Results += new Result(this, AppletResultCodes.NULLComponent, ResultSeverity.Error,
                    "DirectDebitRunConfig is NULL in SetDirectDebitTaskCondition().");
            }

            return Results;
        }

        /// <summary>
        /// Checks the setup's ImportFileTemplate rather than reading the dropdown. When it equals
        /// the default string, a validation message is attached to the dropdown and p_bIsValid is
        /// false.
        /// </summary>
        private Result ValidateDropDownBox(IReadingImportSetup p_objReadingImportSetup, out bool p_bIsValid)
        {
            Result Results = Result.Success;

            bool bIsValid = true;

            if (p_objReadingImportSetup.ImportFileTemplate == NullDefault.StringDefault)
            {
                Results += Page.AddCommand(new CmdSetValidationMsg(GetDecoratedName(m_IMPORTFILETEMPLATEDropDown), "Invalid File Template selected"));
                bIsValid = false;
            }

            p_bIsValid = bIsValid;

            return Results;
        }

        #endregion
    }
}
