/*
 * Shows one scheduled water meter reading import in a pop-up info viewer and lets the user pick
 * import files per route, then reschedule, rerun or delete the import. SetDefaultValues creates
 * the import schedule and import setup components and stores them in CompList. InitView hands them
 * the schedule key and opens the window, and InitialLoad loads both before any tab is drawn.
 * RenderRoutesTab picks a first-run layout or a rerun layout, depending on whether the schedule
 * has any import activity, and the routes grid is rebuilt from the schedule's import routes each
 * time. Edits made in the grid (file name, directory, cycle import type) are copied back onto
 * those routes in SetReadingImportRoutesToSchedule before ReScheduleImport saves them. Handlers
 * share the grid state and two applet state values, the current tab and the route whose file popup
 * is open.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;

using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Extensions;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

namespace Welririx.MeterManagement.Water
{
	/// <summary>
	/// Info viewer applet for one reading import schedule. Business objects live in CompList under
	/// the short IDs below rather than in fields, so every handler looks them up again and reports
	/// NULLComponent when a lookup fails. The rerun history handler is reached through a tab page's
	/// Method string, and several handlers are passed as EventDelegate callbacks of child applets
	/// and message boxes, so renaming them breaks that wiring.
	/// </summary>
	public class WaterMeterImportInfoviewerApplet: InfoViewerApplet
	{
		#region Variables

		/// <summary>
		/// Monikers handed to NewComponent: the setup and the schedule are created in
		/// SetDefaultValues, the setup collection in LoadReadingImportSetup, and the route detail
		/// collection in onActivitySelectShowImportRouteDetails.
		/// </summary>
		private const string m_READINGIMPORTSETUPMoniker = "Welririx.MeterManagement.Water.ReadingImportSetup";
		private const string m_READINGIMPORTSETUPSMoniker = "Welririx.MeterManagement.Water.ReadingImportSetupCollection";
		private const string m_READINGIMPORTSCHEDULEMoniker = "Welririx.MeterManagement.Water.ReadingImportSchedule";
		private const string m_READINGIMPORTROUTEDETAILSMoniker = "Welririx.MeterManagement.Water.ReadingImportRouteDetailCollection";
		/// <summary>
		/// IDs under which the schedule and setup sit in CompList; SetDefaultValues registers them
		/// under these names, and every later CompList.GetByID must use the same string.
		/// </summary>
		private const string m_READINGIMPORTSCHEDULE = "ReadingImportSchedule";
		private const string m_READINGIMPORTSETUP = "ReadingImportSetup";
		private const string m_READINGIMPORTROUTEDETAILS = "ReadingImportRouteDetailCollection";

		/// <summary>
		/// Monikers of child applets opened with CallChildApplet: the meter details viewer, the
		/// file search popup used for per-route import files, and the folder search popup used for
		/// the import directory edit box.
		/// </summary>
		private const string m_WATERMETERIMPORTINFOVIEWERMETERDETAILSAPPLETMoniker = "Welririx.MeterManagement.Water.WaterMeterImportInfoviewerMeterDetailsApplet";
		private const string m_WATERMETERIMPORTINFOVIEWERDIRECTORYSEARCHAPPLETMoniker = "Welririx.Core.DataInput.DirectoryFileSearchApplet";
		private const string m_EXPORTDIRECTORYSEARCHMoniker = "Welririx.Core.DataOutput.DirectoryFolderPathSearchApplet";

		/// <summary>
		/// Pages and user controls, each joined to PagePath. The aspx page is the pop-up itself
		/// (see PageUrl); the ascx controls are loaded into tab pages by FillTab or into user
		/// control containers by SwapView.
		/// </summary>
		private const string m_READINGIMPORTINFOVIEWERPage = "WaterMeterImportInfoViewer.aspx";
		private const string m_IMPORTROUTESPage = "WaterMeterImportInfoviewerRoutesTab.ascx";
		private const string m_IMPORTRERUNROUTESPage = "WaterMeterImportInfoviewerRerunRoutesTab.ascx";
		private const string m_IMPORTOPTIONSPage = "WaterMeterImportInfoviewerImportOptionsTab.ascx";
		private const string m_ROUTESTOSCHEDULEPage = "WaterMeterImportInfoviewerRoutesToSchedule.ascx";
		private const string m_RERUNHISTORYTabPage = "WaterMeterImportInfoviewerRerunHistoryTab.ascx";
		private const string m_RERUNROUTESHISTORYPage = "WaterMeterImportInfoviewerRerunRoutesHistory.ascx";

		/// <summary>
		/// Pop-up size in pixels, passed to OpenWindow when InitView opens the viewer.
		/// </summary>
		private const int m_INFOVIEWERWidth = 870;
		private const int m_INFOVIEWERHeight = 630;

		/// <summary>
		/// Configuration node read by GetConfigItems to fill the import file template drop-down.
		/// </summary>
		private const string m_NODETEMPLATE = "ImportTemplate";
	
		/// <summary>
		/// Applet state keys. CurrentTab records which tab was clicked last; RouteKey holds the
		/// route whose file popup is open, so OnCloseImportFilePopup knows which grid row to
		/// update. CleanUpStateSettings clears both.
		/// </summary>
		private const string m_SVCURRENTTAB = "CurrentTab";
		private const string m_SVROUTEKEY = "RouteKey";

		/// <summary>
		/// Control IDs, resolved through FindControl, GetControlValueContaining or
		/// GetDecoratedName, so they must match the IDs used in the aspx and ascx pages.
		/// </summary>
		private const string m_SENDERCODEEditBox = "ebSenderCode";
		private const string m_RECEIVERCODEEditBox = "ebReceiverCode";

		private const string m_ROUTESTabPage = "tabRoutes";
		private const string m_IMPORTOPTIONSTabPage = "tabImportOptions";

		private const string m_CYCLEMETERIMPORTTabPane = "tpCycleMeterImport";
		private const string m_RERUNROUTESTabPane = "tpRerunRoutes";

		private const string m_SCHEDULEDATETIMEEditBox = "ebScheduleStartDateTime";

		private const string m_RUNDURATIONLabel = "lblRunDuration";
		private const string m_EXCEPTIONMETERSLabel = "lblExceptionMeters";
		private const string m_EXCEPTIONMETERSValue = "lblExceptionMetersValue";
		private const string m_IMPORTEDMETERSLabel = "lblImportedMeters";
		private const string m_IMPORTEDMETERSValue = "lblImportedMetersValue";
		private const string m_CURRENTSTATUSVALUELabel = "lblCurrentStatusValue";
		private const string m_RUNCOUNTERLabel = "lblRunCounterValue";
		private const string m_RERUNCOUNTERLabel = "lblRerunCounterValue";

		private const string m_FILESECTIONGroupArea = "gaFile";
		private const string m_PROCESSOPTIONSGroupArea = "gaProcessOptions";
		private const string m_EXCEPTIONMETERSGroupArea = "gaExceptionMeters";

		private const string m_READINGIMPORTROUTESUserControlContainer = "uccReadingImportRoutes";
		private const string m_READINGIMPORTRERUNROUTESUserControlContainer = "uccReadingImportRerunRoutes";

		private const string m_ROUTESTOSCHEDULEGrid = "gdRoute";
		private const string m_RERUNROUTESHISTORYGrid = "gdRerunRoute";
		private const string m_IMPORTPROCESSHISTORYGrid = "gdImportProcessHistory";

		private const string m_DESELECTROUTESLabel = "lblClear";
		private const string m_SELECTROUTESLabel = "lblSelect";

		/// <summary>
		/// Grid column names. They serve as DataTable column names in CreateRoutesDataTable and as
		/// cell keys when reading GridState rows. Some also appear as literals in DataTable.Select
		/// filters (gcRouteKey, gcIsRerunAllowed, gcImportFileName), so renaming one means changing
		/// all of these places.
		/// </summary>
		private const string m_ROUTEKEYGridColumn = "gcRouteKey";
		private const string m_ROUTEIDGridColumn = "gcRouteId";
		private const string m_IMPORTFILENAMEGridColumn = "gcImportFileName";
        private const string m_EXPORTFILENAMEGridColumn = "gcExportFileName";
		private const string m_EXCLUDEDFROMIMPORTGridColumn = "gcIsExcludeFromImport";
		private const string m_ISRERUNALLOWEDGridColumn = "gcIsRerunAllowed";
		private const string m_SELECTIMPORTFILEGridColumn = "gcSelectImportFile";
		private const string m_CYCLEIMPORTTYPEGridColumn = "gcCycleImportType";
		private const string m_DIRECTORYPATHGridColumn = "gcDirectoryPath";
		private const string m_EXCEPTIONMETERSGridColumn = "gcExcepMeters";
		private const string m_IMPORTEDMETERSGridColumn = "gcImportedMeters";
		private const string m_READINGIMPORTROUTEDETAILKEYGridColumn = "gcReadingImportRouteDetailKey";

		private const string m_IMPORTFILETEMPLATEDropDownBox = "ddImportFileTemplate";

		private const string m_CONCATENATEROUTESTOONEFILECheckBox = "chkConcatenateRoutesToOneFile";
		private const string m_CONCATENATEROUTESTOONEFILERERUNCheckBox = "chkConcateRoutesToOneFileForRerunRoutes";

		/// <summary>
		/// Resource IDs of messages, loaded through LoadLocalString in DisplayMessage; TITLEOfPage
		/// is the title resource shared by all message boxes.
		/// </summary>
		private const string m_DELETEIMPORTSCHEDULE = "DELETEImportSchedule";
		private const string m_INVALIDSCHEDULEDATETIME = "INVALIDScheduleDateTime";
		private const string m_INVALIDSENDERCODE = "INVALIDSenderCode";
		private const string m_INVALIDRECEIVERCODE = "INVALIDReceiverCode";
		private const string m_NOTFOUNDImportFile = "NOTFOUNDImportFile";
		private const string m_NOTSELECTEDRoutes = "NOTSELECTEDRoutes";
		private const string m_ALREADYSCHEDULEDRoutes = "ALREADYSCHEDULEDRoutes";
		private const string m_NOTALLOWEDPartialImportSchedule = "NOTALLOWEDPartialImportSchedule";
		private const string m_NOTFOUNDIMPORTSETUP = "NOTFOUNDImportSetup";
		private const string m_PAGETITLE = "TITLEOfPage";
		#endregion Variables

		#region Properties

		/// <summary>
		/// Returns the url for rendering a part or all of the appearance of this applet.
		/// </summary>
		protected override string PageUrl
		{
			get
			{
				// PagePath joined with the aspx name, so a PagePath of Water gives
				// Water/WaterMeterImportInfoViewer.aspx; InitView passes this url to OpenWindow.
				return this.PagePath + "/" + m_READINGIMPORTINFOVIEWERPage;
			}
		}
		#endregion Properties

		/// <summary>
		/// Constructor for WaterMeterImportInfoviewerApplet.cs
		/// </summary>
		public WaterMeterImportInfoviewerApplet(): base()
		{
		}
		#region Protected Methods

		/// <summary>
		/// Removes the tab and route key saved by the tab and file popup handlers before the base
		/// clean-up runs, so a later OnCloseImportFilePopup cannot match a route key left over from
		/// an earlier popup.
		/// </summary>
		protected override void CleanUpStateSettings()
		{
			this.ClearStateValue(m_SVCURRENTTAB);
			this.ClearStateValue(m_SVROUTEKEY);
			base.CleanUpStateSettings();
		}

		/// <summary>
		/// Creates the import setup and import schedule components and registers them in CompList;
		/// InitView, InitialLoad and every handler depend on them. The schedule is created only
		/// when the base defaults and the setup both succeeded. A missing component adds a
		/// NULLComponent error, and that error stops the remaining steps.
		/// </summary>
		protected override Result SetDefaultValues()
		{
			//Initialize the return variable
			Result returnResult = Result.Success;

			//Load base information
			returnResult += base.SetDefaultValues();

			if(returnResult.IsSuccess)
			{
				// The as cast yields null both when NewComponent returns nothing and when it
				// returns an object of another type; both cases end in the NULLComponent branch.
				IReadingImportSetup iReadingImportSetup = NewComponent(m_READINGIMPORTSETUPMoniker, CurrentUser) as IReadingImportSetup;
				if(iReadingImportSetup != null)
				{
					// initialize objects of the comp list for later reference
					CompList.Add(iReadingImportSetup, m_READINGIMPORTSETUP);
				}
				else
				{
					returnResult += new Result(this,AppletResultCodes.NULLComponent, ResultSeverity.Error,
						"ReadingImportSetup component is NULL in" + " SetDefaultvalues().");
				}
				if(returnResult.IsSuccess)
				{
					// Create the object ReadingImportSchedule.
					IReadingImportSchedule iReadingImportSchedule = NewComponent(m_READINGIMPORTSCHEDULEMoniker, CurrentUser) as IReadingImportSchedule;
					if(iReadingImportSchedule != null)
					{
						// initialize objects of the comp list for later reference
						CompList.Add(iReadingImportSchedule, m_READINGIMPORTSCHEDULE);
					}
					else
					{
						returnResult += new Result(this,AppletResultCodes.NULLComponent, ResultSeverity.Error,
							"ReadingImportSchedule component is NULL in" + " SetDefaultvalues().");
					}
				}
			}
			return returnResult; 
		}

		/// <summary>
		/// Initializes the Infoviewer, performing any neccessary work, such as
		/// setting variables and loading data, etc. This is the method that
		/// should be overriden in subclasses, but it should always be called.
		/// </summary>
        public override Result InitView(object p_objReadingImportScheduleKey)
		{
			// Initialize the return variable.
			Result returnResult = Result.Success;

            // Without this access right nothing happens: the method returns Success without
            // binding a key or opening a window.
            if(CurrentUser.HasAccess(42594))
			{
				// A null key cannot identify a schedule, so it yields INVALIDKey instead of
				// opening an empty viewer.
				if(p_objReadingImportScheduleKey != null)
				{
					// The base call binds the key to the component stored under
					// ReadingImportSchedule; only after it succeeds is the key converted to int
					// and set on the component by hand.
					returnResult += base.InitInfoViewer(p_objReadingImportScheduleKey, m_READINGIMPORTSCHEDULE);
					if(returnResult.IsSuccess)
					{
						int intReadingImportScheduleKey = Converter.CastToInt(p_objReadingImportScheduleKey);

						// Set the readonlykey of sender code to the component manually,
						// as its readonly as well as a partial key..
						IReadingImportSchedule iReadingImportSchedule = CompList.GetByID(m_READINGIMPORTSCHEDULE) as IReadingImportSchedule;
						if(iReadingImportSchedule != null)
						{
							iReadingImportSchedule.ReadingImportScheduleKey = intReadingImportScheduleKey;
						}
						else
						{
							returnResult += new Result(this,AppletResultCodes.NULLComponent, ResultSeverity.Error,
								"Null object ReadingExportSchedule in" + " CompList in InitView().");
						}

						// The window opens last, so a failure in any earlier step leaves no pop-up
						// open; InitialLoad later calls LoadByKey on this same component.
						if(returnResult.IsSuccess)
						{
							// Opens the Applet as a pop-up window.
							returnResult += OpenWindow(PageUrl ,m_INFOVIEWERWidth ,m_INFOVIEWERHeight);
						}
					}
				}
				else
				{
					returnResult += new Result(this, AppletResultCodes.INVALIDKey, ResultSeverity.Error, 
						"Reading Import Schedule Key NOT FOUND in" + " InitView()."); 
				}
			}
			return returnResult;
		}

		/// <summary>
		/// Metod to load read only data for views
		/// </summary>
		protected override Result InitialLoad()
		{
			//Initialize the result
			Result returnResult = Result.Success;

			// Load base object.
			returnResult = base.InitialLoad();

			// Loading runs in order: the base load, then the schedule, then the setup. Each step
			// runs only if every earlier one succeeded, and the setup loader may close the viewer
			// when no setup exists.
			if(returnResult.IsSuccess)
			{
				returnResult += LoadReadingImportSchedule();
			}
			if(returnResult.IsSuccess)
			{
				returnResult += LoadReadingImportSetup();
			}
			
			return returnResult;
		}

		/// <summary>
		/// Navigation method for infoviewers. Called when the next button is
		/// clicked. Must be overriden to support navigation in Infoviewers.
		/// <param name="p_objReadingImportScheduleKey">Key of the reading import schedule</param>
		/// <param name="p_bWindowClosed">set to true if the window closed</param>
		/// </summary>
        public override Result InfoNextButtonClicked(object p_objReadingImportScheduleKey, bool p_bWindowClosed)
		{
			// Initialize the return variable.
			Result returnResult = Result.Success;

			// A null key skips the base navigation and yields INVALIDKey, and the tabs are then
			// not re-rendered.
			if(p_objReadingImportScheduleKey != null)
			{
				returnResult += base.InfoNextButtonClicked(p_objReadingImportScheduleKey, p_bWindowClosed);
			}
			else
			{
				returnResult += new Result(this,AppletResultCodes.INVALIDKey, ResultSeverity.Error,
					"Invalid ReadingImportScheduleKey in InfoNextButtonClicked().");
			}

			if(returnResult.IsSuccess)
			{
				Converter.CastToInt(p_objReadingImportScheduleKey);

				// Tabs are redrawn only when the key's string form differs from
				// NullDefault.StringDefault; the import options tab is rebuilt only if the routes
				// tab rendered without error.
				if(!Converter.CastToString(p_objReadingImportScheduleKey).Equals(NullDefault.StringDefault))
				{
					if(returnResult.IsSuccess)
					{
						// Called without keys, so each render method fills its default tab pane
						// rather than a tab named by an event.
						returnResult += RenderRoutesTab();
					}
					if(returnResult.IsSuccess)
					{
						returnResult += RenderImportOptionsTab();
					}			
				}
			}

			return returnResult;
		}

		/// <summary>
		/// Navigation method for infoviewers. Called when the previous button is
		/// clicked. Must be overriden to support navigation in Infoviewers.
		/// </summary>
		/// <param name="p_objReadingImportScheduleKey">Key of the reading import schedule</param>
		/// <param name="p_bWindowClosed">set to true if the window closed</param>
        public override Result InfoPreviousButtonClicked(object p_objReadingImportScheduleKey, bool p_bWindowClosed)
		{
			// Initialize the return variable.
			Result returnResult = Result.Success;

			// Same flow as InfoNextButtonClicked: a null key gives INVALIDKey; otherwise the base
			// navigation runs and both tabs are rebuilt from the schedule in CompList.
			if(p_objReadingImportScheduleKey != null)
			{
				returnResult += base.InfoPreviousButtonClicked(p_objReadingImportScheduleKey, p_bWindowClosed);
			}
			else
			{
				returnResult += new Result(this,AppletResultCodes.INVALIDKey, ResultSeverity.Error,
					"Invalid p_objReadingImportScheduleKey in" + " InfoPreviousButtonClicked().");
			}

			if(returnResult.IsSuccess)
			{
				Converter.CastToInt(p_objReadingImportScheduleKey);

				if(!Converter.CastToString(p_objReadingImportScheduleKey).Equals(NullDefault.StringDefault))
				{
					if(returnResult.IsSuccess)
					{
						returnResult += RenderRoutesTab();
					}
					if(returnResult.IsSuccess)
					{
						returnResult += RenderImportOptionsTab();
					}
				}
			}

			return returnResult;
		}

		#endregion Protected Methods

		#region Public Methods

		/// <summary>
		/// Records the import options tab as current in applet state, fills it using the tab's
		/// keys, then queues a client command that moves focus to the template drop-down. The focus
		/// command is queued whatever the render returned.
		/// </summary>
		public Result OnClickImportOptionsTab( params object[] p_objKeys )
		{
			Result returnResult = Result.Success;
			
			this.SaveStateValue(m_SVCURRENTTAB, m_IMPORTOPTIONSTabPage);

			returnResult += RenderImportOptionsTab(p_objKeys);

			returnResult += this.Page.AddCommand(new CmdSetFocus(GetDecoratedName(m_IMPORTFILETEMPLATEDropDownBox)));

			return returnResult;
		}

		/// <summary>
		/// Runs when the Rerun History tab is clicked; RenderImportSummarySection adds that tab. It
		/// fills the tab, swaps the rerun routes container to the history control, and lists the
		/// schedule's earlier import activities in the process history grid.
		/// </summary>
		public Result OnClickRerunHistoryTab( params object[] p_objKeys )
		{
			//Initialize the result
			Result returnResult = Result.Success;
	
			// With no keys, the tab and the container are left as they are, and only the grid is
			// filled.
			if(p_objKeys.Length > 0)
			{
				returnResult += base.FillTab(this.VContext.SourceID, Converter.CastToString(p_objKeys[0]), PagePath + "/" + m_RERUNHISTORYTabPage);
				returnResult += SwapView(GetDecoratedName(m_READINGIMPORTRERUNROUTESUserControlContainer), PagePath + "/" + m_RERUNROUTESHISTORYPage);
			}

			if(returnResult.IsSuccess)
			{
				// Get the ReadingImportSchedule object from the Complist
				IReadingImportSchedule objReadingImportSchedule = CompList.GetByID(m_READINGIMPORTSCHEDULE) as IReadingImportSchedule;
				if(objReadingImportSchedule != null)
				{
					// Column names here must match the process history grid;
					// SelectRerunActivityKeyForMetersDetail later reads gcReadingImportActivityKey
					// from the selected row to open meter details.
					DataTable gsdtRerunHistory = new DataTable();
					// Initialize the columns of the table
					gsdtRerunHistory.Columns.Add( new DataColumn("gcReadingImportActivityKey",typeof(int) ));
					gsdtRerunHistory.Columns.Add( new DataColumn("gcStartDateTime", typeof(DateTime) ));
					gsdtRerunHistory.Columns.Add( new DataColumn("gcStopDateTime",typeof(DateTime)));
					gsdtRerunHistory.Columns.Add( new DataColumn("gcRunDuration" ,typeof(string) ));
					gsdtRerunHistory.Columns.Add( new DataColumn("gcImportActFileName" ,typeof(string)));
					gsdtRerunHistory.Columns.Add( new DataColumn("gcActivityStatus",typeof(string) ));
					gsdtRerunHistory.Columns.Add( new DataColumn("gcRunNumber" ,typeof(int)));
					gsdtRerunHistory.Columns.Add( new DataColumn("gcRerunNumber" ,typeof(int)));
					gsdtRerunHistory.Columns.Add( new DataColumn("gcNoOfImportedMeters" ,typeof(int)));
					gsdtRerunHistory.Columns.Add( new DataColumn("gcNoOfExcepMeters",typeof(int)));
					gsdtRerunHistory.Columns.Add( new DataColumn("gcAddedBy" ,typeof(string)));

					// Adding rows to the Datatable.
					foreach(IReadingImportActivity objReadingImportActivity in objReadingImportSchedule.ReadingImportActivities)
					{
						// The latest activity is left out because the summary section shows it,
						// and any other activity with the same StartDateTime is dropped too. For
						// example, activities started at 08:00, 09:00 and 10:00, with 10:00 the
						// latest, give two rows.
						if(!objReadingImportActivity.StartDateTime.Equals(objReadingImportSchedule.LatestReadingImportActivity.StartDateTime))
						{
							// The duration is the tick difference of stop and start, formatted by
							// GetFormattedTime: a run from 10:00:00 to 11:02:05 shows as 1 hr 2
							// min 5 sec. Imported and exception counts are sums over the
							// activity's route details, from GetNoOfMeters.
							gsdtRerunHistory.Rows.Add(

								objReadingImportActivity.ReadingImportActivityKey,
								objReadingImportActivity.StartDateTime,
								objReadingImportActivity.StopDateTime,
								GetFormattedTime(new TimeSpan(objReadingImportActivity.StopDateTime.Ticks - objReadingImportActivity.StartDateTime.Ticks)),
							
								objReadingImportActivity.FileName,
								Converter.CastToString(objReadingImportActivity.Status),
								objReadingImportActivity.RunNumber,
								objReadingImportActivity.RerunNumber,
								GetNoOfMeters(WaterMeterImportEnums.MeterStatus.Imported, objReadingImportActivity),
								GetNoOfMeters(WaterMeterImportEnums.MeterStatus.Exception, objReadingImportActivity),
								objReadingImportActivity.AddedBy
								);
						}
					}
				
					{
						// The server-side Grid control receives the rows while rendering, whereas
						// the selection handlers read the posted GridState.
						Grid gdImportProcessHistory = FindControl(m_IMPORTPROCESSHISTORYGrid) as Grid;
						if(gdImportProcessHistory != null)
						{
							returnResult += gdImportProcessHistory.AddData(gsdtRerunHistory, false);
						}
						else
						{
							returnResult += new Result(this, AppletResultCodes.NOTFOUNDControl, ResultSeverity.Error, "Unable to find Grid Control named " 
								+ m_IMPORTPROCESSHISTORYGrid + " in OnClickRerunHistoryTab()."); 
						}
					}
				}
				else
				{
					returnResult += new Result(this,AppletResultCodes.NULLComponent, ResultSeverity.Error,
						"Null object ReadingExportSchedule in" + " Complist in OnClickRerunHistoryTab().");
				}
			}
			return returnResult;
		}

		/// <summary>
		/// Puts the routes-to-schedule control into the clicked tab, or into the rerun routes
		/// pane's routes page when called without keys, then fills its grid. A schedule starting at
		/// or after the latest activity's start is pending; it is shown in first-time mode unless
		/// it is flagged IsRerun. A schedule starting before the latest activity is shown in rerun
		/// mode.
		/// </summary>
		public Result OnClickRerunRoutesGridTab( params object[] p_objKeys )
		{
			//Initialize the result
			Result returnResult = Result.Success;
	
			if(p_objKeys.Length > 0)
			{
				returnResult += base.FillTab(this.VContext.SourceID, Converter.CastToString(p_objKeys[0]), PagePath + "/" + m_ROUTESTOSCHEDULEPage);
			}
			else
			{
				returnResult += base.FillTab(m_RERUNROUTESTabPane,
					m_ROUTESTabPage ,PagePath + "/" + m_ROUTESTOSCHEDULEPage);
			}
			if(returnResult.IsSuccess)
			{
				// Get the ReadingImportSchedule object from the Complist
				IReadingImportSchedule objReadingImportSchedule = CompList.GetByID(m_READINGIMPORTSCHEDULE) as IReadingImportSchedule;
				if(objReadingImportSchedule != null)
				{
					if(returnResult.IsSuccess)
					{
						// For example, a schedule start of 14:00 against a latest activity start
						// of 09:00 the same day is later, so the first branch applies. The second
						// test is the exact opposite of the first, so exactly one
						// PopulateRoutesToScheduleGrid call runs.
						if( objReadingImportSchedule.Schedule.TimeSchedule.StartingDate >= objReadingImportSchedule.LatestReadingImportActivity.StartDateTime  )
						{
							if(objReadingImportSchedule.IsRerun )
							{
								returnResult += PopulateRoutesToScheduleGrid(false);
							}
							else
							{
								returnResult += PopulateRoutesToScheduleGrid(true);
							}
						}
						if( objReadingImportSchedule.Schedule.TimeSchedule.StartingDate < objReadingImportSchedule.LatestReadingImportActivity.StartDateTime )
						{
							returnResult += PopulateRoutesToScheduleGrid(false);
						}
					}
				}
				else
				{
					returnResult += new Result(this,AppletResultCodes.NULLComponent, ResultSeverity.Error,
						"Null object ReadingImportSchedule in" + " CompList in OnClickRerunRoutesGridTab().");
				}
			}
			return returnResult;
		}

		/// <summary>
		/// Records the routes tab as current in applet state and lets RenderRoutesTab choose
		/// between the first-run layout and the rerun layout.
		/// </summary>
		public Result OnClickRoutesTab( params object[] p_objKeys )
		{
			Result returnResult = Result.Success;

			this.SaveStateValue(m_SVCURRENTTAB, m_ROUTESTabPage);

			returnResult += RenderRoutesTab(p_objKeys);

			return returnResult;
		}
	
		/// <summary>
		/// Runs when a row of the process history grid is selected. It loads that activity's route
		/// details into a new collection and replaces the rows of the rerun route history grid with
		/// them. With no row selected it returns Success and changes nothing.
		/// </summary>
		public Result onActivitySelectShowImportRouteDetails()
		{
			Result returnResult = Result.Success;
	 
			// Fecthing GridState Object
			GridState gsImportProcessHistory = GetControlValueContaining(m_IMPORTPROCESSHISTORYGrid) as GridState;
			if(gsImportProcessHistory != null)
			{
				if(gsImportProcessHistory.SelectedRows.Count > NullDefault.IntDefault)
				{
					object objRerunActKey =  gsImportProcessHistory.SelectedKey;
					if( objRerunActKey != null )
					{
						IReadingImportRouteDetailCollection objReadingImportRouteDetailCollection = NewComponent(m_READINGIMPORTROUTEDETAILSMoniker) as IReadingImportRouteDetailCollection;

						if(objReadingImportRouteDetailCollection != null)
						{
							// The selected row's key is the activity key, and the collection is
							// scoped to it before Load. IsLoaded, not only the Load result,
							// decides whether any rows are built.
							objReadingImportRouteDetailCollection.ReadingImportActivity = Converter.CastToInt(objRerunActKey);
							returnResult += objReadingImportRouteDetailCollection.Load();
							if(objReadingImportRouteDetailCollection.IsLoaded)
							{
								try
								{
									DataTable gsdtlastRerunDetail = CreateRoutesDataTable();

									foreach(IReadingImportRouteDetail objReadingImportRouteDetail in objReadingImportRouteDetailCollection)
									{
										// Values are positional and follow the column order of
										// CreateRoutesDataTable. An import file name of NOT FOUND,
										// in any letter case, is shown as
										// NullDefault.StringDefault, and the link column gets the
										// fixed text Import File.
										gsdtlastRerunDetail.Rows.Add(
											objReadingImportRouteDetail.Route.RouteKey,
											objReadingImportRouteDetail.Route.RouteId,
											objReadingImportRouteDetail.ReadingImportRouteDetailKey,
											objReadingImportRouteDetail.ReadingExportRouteDetail.FileName,
											objReadingImportRouteDetail.ImportFileName.ToUpper() == "NOT FOUND" ? NullDefault.StringDefault : objReadingImportRouteDetail.ImportFileName,
											objReadingImportRouteDetail.Status,
											objReadingImportRouteDetail.ImportedMeters,
											objReadingImportRouteDetail.ExceptionMeters,
											objReadingImportRouteDetail.Consumption, 
											"Import File",
											objReadingImportRouteDetail.IsExcludedFromImport,
											objReadingImportRouteDetail.ReadingImportRoute.IsRerunAllowed,
											Converter.CastToString(objReadingImportRouteDetail.ReadingImportRoute.CycleImportType),
											objReadingImportRouteDetail.ReadingImportRoute.ReadingImportSchedule.ImportDirectoryPath,
											objReadingImportRouteDetail.UnHandledExceptionDesc);
									}

									//Get the Grid Object from infoViewer	   
									GridState gsRerunRouteHistory = GetControlValueContaining(m_RERUNROUTESHISTORYGrid) as GridState;
									if(gsRerunRouteHistory != null)
									{
										// Clearing first keeps rows of a previously selected
										// activity out of the grid; Refresh then redraws it.
										returnResult += gsRerunRouteHistory.ClearData();
										returnResult += gsRerunRouteHistory.AddData(gsdtlastRerunDetail, false);		
										returnResult += gsRerunRouteHistory.Refresh(true);
									}
									else
									{
										returnResult += new Result(this, AppletResultCodes.NOTFOUNDControl, ResultSeverity.Error, "Unable to find Grid named " 
											+ m_RERUNROUTESHISTORYGrid + " in onActivitySelectShowImportRouteDetails()."); 
									}
								}
								catch(Exception err)
								{
									// An exception while reading the route detail objects or
									// filling the table becomes a FAILEDOperation result carrying
									// the exception text, instead of leaving the handler.
									returnResult += new Result(this,AppletResultCodes.FAILEDOperation, ResultSeverity.Error, 
										err.Message + " in" + " onActivitySelectShowImportRouteDetails().");
		
								}
							}
							else
							{
								returnResult += new Result(this, AppletResultCodes.FAILEDLoad, ResultSeverity.Error,
									"Unable to load ReadingImportRouteDetailCollection object in" + " onActivitySelectShowImportRouteDetails().");
							}
						}
						else
						{
							returnResult += new Result(this,AppletResultCodes.NULLComponent, ResultSeverity.Error,
								"Unalbe to create object of objReadingExportRouteDetailCollection in" + " onActivitySelectShowImportRouteDetails().");
						}
					}
					else
					{
						returnResult += new Result(this,AppletResultCodes.INVALIDKey, ResultSeverity.Error,
							"InValid ReadingExportActivityKey in" + " onActivitySelectShowImportRouteDetails().");  
					}
				}
			}
			else
			{
				returnResult += new Result(this, AppletResultCodes.NOTFOUNDControl, ResultSeverity.Error, "Unable to find GridState named gsScheduledExportHistory in" 
					+ " onActivitySelectShowImportRouteDetails().");
			}
			return returnResult;
		}

		/// <summary>
		/// Clears the selections of the routes grid. This handler looks the state up by the
		/// decorated control name through GetControlValue; the other handlers use
		/// GetControlValueContaining.
		/// </summary>
		public Result OnClickDeSelectedRoutesToSchedule()
		{
			Result returnResult = Result.Success;

			// Fetching GridState Object
			GridState gsRoutes = GetControlValue( GetDecoratedName(m_ROUTESTOSCHEDULEGrid) ) as GridState;
			if(gsRoutes != null)
			{
				returnResult += gsRoutes.ClearSelections();
			}
			else
			{
				returnResult += new Result(this, AppletResultCodes.NOTFOUNDControl, ResultSeverity.Error, 
					"Unable to find GridState named gsRoutes in" + " OnClickDeSelectedRoutesToSchedule()");
			}
			return returnResult;
		}

		/// <summary>
		/// Opens the file search popup at the schedule's ImportDirectoryPath. The route key is
		/// saved in state first because the close callback receives only file information, and it
		/// reads the key back to find the row to update.
		/// </summary>
		public Result OnClickOpenImportFilePopup( object p_objRouteKey )
		{
			Result returnResult = Result.Success;

			// Save the selected rows into StateValue
			this.SaveStateValue( m_SVROUTEKEY, p_objRouteKey);
			IReadingImportSchedule objReadingImportSchedule = CompList.GetByID(m_READINGIMPORTSCHEDULE) as IReadingImportSchedule;
			if(objReadingImportSchedule!= null)
			{
				returnResult = returnResult + base.CallChildApplet(m_WATERMETERIMPORTINFOVIEWERDIRECTORYSEARCHAPPLETMoniker,
					new EventDelegate(OnCloseImportFilePopup), objReadingImportSchedule.ImportDirectoryPath, true, "RELATIVEPATH");
			}
			else
			{
				returnResult += new Result(this,AppletResultCodes.NULLComponent, ResultSeverity.Error,
					"Null object ReadingExportSchedule in" + " CompList in OnClickOpenImportFilePopup().");
			}

			return returnResult;
		}

		/// <summary>
		/// Selects each row whose route key is above NullDefault.IntDefault and whose rerun-allowed
		/// cell reads as true. Other rows keep their current selection, since nothing is cleared
		/// first.
		/// </summary>
		public Result OnClickSelectRoutesToSchedule()
		{
			Result returnResult = Result.Success;

			// Fetching GridState Object
			GridState gsRoutes = GetControlValueContaining(m_ROUTESTOSCHEDULEGrid) as GridState;
			if(gsRoutes != null )
			{
				if(gsRoutes.Data != null && gsRoutes.Data.Table != null)
				{
					for(int counter = 0;  counter<gsRoutes.Data.Count ; counter ++ )
					{
						if(Converter.CastToInt(gsRoutes.Data[counter][m_ROUTEKEYGridColumn])> NullDefault.IntDefault&&
							Converter.StringToBoolean(Converter.CastToString(gsRoutes.Data[counter][m_ISRERUNALLOWEDGridColumn])))
						{
							returnResult += gsRoutes.SelectRowByKey(gsRoutes.Data[counter][m_ROUTEKEYGridColumn], true);
						}
					}
				}
			}
			else
			{
				returnResult += new Result(this, AppletResultCodes.NOTFOUNDControl, ResultSeverity.Error, 
					"Unable to find GridState named gsRoutes in" + " OnClickSelectRoutesToSchedule()");
			}

			return returnResult;
		}

		/// <summary>
		/// The two activity-based handlers open meter details for the row selected in the process
		/// history grid, filtered to exception or imported meters.
		/// </summary>
		public Result OnClickShowActivityBasedExceptionMetersDetail()
		{
			Result returnResult = Result.Success;

			returnResult += SelectRerunActivityKeyForMetersDetail( WaterMeterImportEnums.MeterStatus.Exception );

			return returnResult;
		}

		public Result OnClickShowActivityBasedImportedMetersDetail()
		{
			Result returnResult = Result.Success;

			returnResult += SelectRerunActivityKeyForMetersDetail( WaterMeterImportEnums.MeterStatus.Imported );
	
			return returnResult;
		}

		/// <summary>
		/// The latest-activity handlers read the routes-to-schedule grid, and the route-based
		/// handlers below read the rerun route history grid. Both open details for the route detail
		/// key of the selected row.
		/// </summary>
		public Result OnClickShowLatestActivityRouteBasedExceptionMetersDetail()
		{
			Result returnResult = Result.Success;
			returnResult += SelectRerunRouteDetailKeyForMetersDetail( WaterMeterImportEnums.MeterStatus.Exception, m_ROUTESTOSCHEDULEGrid);
			return returnResult;
		}

		public Result OnClickShowLatestActivityRouteBasedImportedMetersDetail()
		{
			Result returnResult = Result.Success;
			returnResult += SelectRerunRouteDetailKeyForMetersDetail( WaterMeterImportEnums.MeterStatus.Imported, m_ROUTESTOSCHEDULEGrid);
			return returnResult;
		}

		public Result OnClickShowRouteBasedExceptionMetersDetail()
		{
			Result returnResult = Result.Success;

			returnResult += SelectRerunRouteDetailKeyForMetersDetail( WaterMeterImportEnums.MeterStatus.Exception, m_RERUNROUTESHISTORYGrid );

			return returnResult;
		}

		public Result OnClickShowRouteBasedImportedMetersDetail()
		{
			Result returnResult = Result.Success;
			
			returnResult += SelectRerunRouteDetailKeyForMetersDetail( WaterMeterImportEnums.MeterStatus.Imported, m_RERUNROUTESHISTORYGrid );

			return returnResult;
		}

		/// <summary>
		/// Close callback of the file search popup: element 0 is the chosen file name and element 1
		/// its path. Nothing happens when the list is null or empty, or when the name equals
		/// NullDefault.StringDefault.
		/// </summary>
		public Result OnCloseImportFilePopup( params object[] p_objFileInfo )
		{
			Result returnResult = Result.Success;

			if(p_objFileInfo !=null && p_objFileInfo.Length > NullDefault.IntDefault
                && !Converter.CastToString(p_objFileInfo[0]).Equals(NullDefault.StringDefault))
			{
				GridState gsRoutes = GetControlValueContaining(m_ROUTESTOSCHEDULEGrid) as GridState;
				if(gsRoutes != null)
				{
					// Fetching GridState Object and Selected Rows
					if( gsRoutes.Data != null )
					{
						// Fetching the reference of the source ReadingImportSchedule
						IReadingImportSchedule objReadingImportSchedule = CompList.GetByID(m_READINGIMPORTSCHEDULE) as IReadingImportSchedule;
						if(objReadingImportSchedule != null)
						{
							try
							{
								DataTable dtRoutesToSchedule =  gsRoutes.Data.Table;
								if(gsRoutes.Data.Table != null)
								{
									// The directory is the path up to its last backslash, so
									// C:\imports\R12.txt gives C:\imports. A non-empty path
									// without any backslash makes Substring throw, and the catch
									// below turns that into FAILEDOperation.
									string strImportDirectoryPath = NullDefault.StringDefault;
									strImportDirectoryPath = Converter.CastToString(p_objFileInfo[1]);
									if(strImportDirectoryPath.Length > 0)
									{
										strImportDirectoryPath = strImportDirectoryPath.Substring(0, strImportDirectoryPath.LastIndexOf(@"\"));	
									}
									// A concatenated export that is not a self import uses one
									// file for all routes, so every row gets the chosen file and
									// directory. A row whose previous file differs and whose cycle
									// type is not Virtual switches to ImportAndDelete; Virtual
									// rows keep their type.
									if(objReadingImportSchedule.ReadingExportSchedule.IsConcatRoutesToOneFile && !objReadingImportSchedule.IsSelfImport)
									{
										foreach(DataRow dtrRow in dtRoutesToSchedule.Rows)
										{
											// The cell holds the enum name written by
											// Converter.CastToString, and Enum.Parse reads it
											// back; an unknown name throws into the catch below.
											CycleImportType cycleImportType = (CycleImportType)Enum.Parse(typeof(CycleImportType), Converter.CastToString(dtrRow[m_CYCLEIMPORTTYPEGridColumn]));
											if(!dtrRow[m_IMPORTFILENAMEGridColumn].Equals(Converter.CastToString(p_objFileInfo[0])) && !cycleImportType.Equals(CycleImportType.Virtual) )
											{
												dtrRow[m_CYCLEIMPORTTYPEGridColumn]= Converter.CastToString(CycleImportType.ImportAndDelete);
											}
											if (!dtrRow[m_DIRECTORYPATHGridColumn].Equals(strImportDirectoryPath) )
											{
												dtrRow[m_DIRECTORYPATHGridColumn] = strImportDirectoryPath;
											}
											dtrRow[m_IMPORTFILENAMEGridColumn] = Converter.CastToString(p_objFileInfo[0]);
										}
									}
									else if(!objReadingImportSchedule.ReadingExportSchedule.IsConcatRoutesToOneFile || objReadingImportSchedule.IsSelfImport)
									{
										// Here the popup applies only to the route saved by
										// OnClickOpenImportFilePopup. This branch's condition is
										// the negation of the one above, so it always runs when
										// that one failed.
										object objSVRouteKey = this.GetStateValue(m_SVROUTEKEY);
										if(objSVRouteKey != null)
										{
											// Single quotes in the key are doubled so the Select
											// filter stays well formed. With no saved key, or no
											// matching row, nothing changes.
											DataRow[] dtrRows = dtRoutesToSchedule.Select("gcRouteKey = '" + Converter.CastToString(objSVRouteKey).Replace("'", "''") + "'");
											if(dtrRows.Length > NullDefault.IntDefault)
											{    
												CycleImportType cycleImportType = (CycleImportType)Enum.Parse(
													typeof(CycleImportType), Converter.CastToString(dtrRows[0][m_CYCLEIMPORTTYPEGridColumn]));
												if(!cycleImportType.Equals(CycleImportType.Virtual)&& 
													!dtrRows[0][m_IMPORTFILENAMEGridColumn].Equals(Converter.CastToString(p_objFileInfo[0])))
												{
													dtrRows[0][m_CYCLEIMPORTTYPEGridColumn] = Converter.CastToString(CycleImportType.ImportAndDelete);
												}
												if (!dtrRows[0][m_DIRECTORYPATHGridColumn].Equals(strImportDirectoryPath) )
												{
													dtrRows[0][m_DIRECTORYPATHGridColumn] = strImportDirectoryPath;
												}
												dtrRows[0][m_IMPORTFILENAMEGridColumn] = Converter.CastToString(p_objFileInfo[0]);
											}
										}
									}

									// AcceptChanges commits the edits as the rows' current values
									// before the grid is refreshed from the table.
									dtRoutesToSchedule.AcceptChanges();
								}
								returnResult += gsRoutes.Refresh(true);
							}
							catch(Exception err)
							{
								returnResult += new Result(this, AppletResultCodes.FAILEDOperation, ResultSeverity.Error, 
									err.Message + " in OnCloseImportFilePopup()");
							}
						}
						else
						{
							returnResult += new Result(this,AppletResultCodes.NULLComponent, ResultSeverity.Error,
								"Null object ReadingExportSchedule in" + " CompList in OnCloseImportFilePopup().");
						}
					}

				}
				else
				{
					returnResult += new Result(this, AppletResultCodes.NOTFOUNDControl, ResultSeverity.Error, 
						"Unable to find GridState in OnCloseImportFilePopup()");
				}

			}

			return returnResult;
		}

		/// <summary>
		/// Callback of the YES/NO box raised by OnDeleteImportSchedule. Only the answer Yes deletes
		/// the scheduled import, and the view closes with Delete only after the delete succeeded;
		/// any other answer returns Success with no change.
		/// </summary>
		public Result OnConfirmDeleteImportSchedule( params object[] p_objInput)
		{
			Result returnResult = Result.Success;

			if(p_objInput != null && p_objInput.Length > 0)
			{
				if(Converter.CastToString(p_objInput[0]).Equals("Yes"))
				{
					//Get the ReadingImportSchedule object from the Complist
					IReadingImportSchedule objReadingImportSchedule = CompList.GetByID(m_READINGIMPORTSCHEDULE) as IReadingImportSchedule;
					if(objReadingImportSchedule != null)
					{
						returnResult += objReadingImportSchedule.DeleteScheduledImport();
						if(returnResult.IsSuccess)
						{
							returnResult += CloseView("Delete");
						}
					}
					else
					{
						returnResult += new Result(this,AppletResultCodes.NULLComponent, ResultSeverity.Error,
							"Null object ReadingImportSchedule in" + " CompList in OnConfirmDeleteImportSchedule().");
					}
				}
			}

			return returnResult;
		}

		/// <summary>
		/// Passing OnConfirmDeleteImportSchedule as the delegate name sends DisplayMessage into its
		/// YES/NO branch with NO as the default button. The delete itself waits for the callback.
		/// </summary>
		public Result OnDeleteImportSchedule()
		{
			Result returnResult = Result.Success;

			returnResult += DisplayMessage(m_DELETEIMPORTSCHEDULE,m_PAGETITLE,
				"OnConfirmDeleteImportSchedule",NullDefault.StringDefault,NullDefault.StringDefault);

			return returnResult;
		}

		/// <summary>
		/// Rerun and Reschedule share ValidateAndScheduleRunRerun. The flag matters only for a
		/// completed schedule, where Rerun marks the schedule IsRerun before saving.
		/// </summary>
		public Result OnRerunClick()
		{
			Result returnResult = Result.Success;

			returnResult += ValidateAndScheduleRunRerun( true );

			return returnResult;
		}

		public Result OnRescheduleClick()
		{
			Result returnResult = Result.Success;

			returnResult += ValidateAndScheduleRunRerun( false );

			return returnResult;
		}

		/// <summary>
		/// Method to save Reading Import Routes 
		/// and re-schedule the Reading Export if its First Import Run or Reschedule Run.
		/// </summary>
		public Result OnReScheduleImport()
		{
			Result returnResult = Result.Success;

			// Variable to be initialized
			bool boolValidDateTime = false;
			DateTime initialValidSchedule;
			// The date check fills initialValidSchedule, which VerifyScheduleDate may have
			// adjusted; it becomes the time the import is set to run.
			returnResult += ValidateScheduleDateTime(out boolValidDateTime, out initialValidSchedule);
			
			if(returnResult.IsSuccess )
			{
				if(boolValidDateTime)
				{
					IReadingImportSchedule objReadingImportSchedule = CompList.GetByID(m_READINGIMPORTSCHEDULE) as IReadingImportSchedule;
					if(objReadingImportSchedule != null)
					{
						//Validate special characters
						bool booleanIsInvalid;
						returnResult += ValidateSpecialCharacters(objReadingImportSchedule, out booleanIsInvalid);
						if(returnResult.IsSuccess && !booleanIsInvalid)
						{
							// Routes are saved in first-time mode (false) without comparing run
							// numbers, so every route left unselected in the grid is marked
							// excluded from import.
							returnResult += SetReadingImportRoutesToSchedule(objReadingImportSchedule, false, initialValidSchedule);
						}
					}
					else
					{
						returnResult += new Result(this,AppletResultCodes.NULLComponent, ResultSeverity.Error,
							"Null object ReadingExportSchedule in" + " CompList in OnReScheduleImport().");
					}
				}
			}

			return returnResult;
		}

		/// <summary>
		/// Opens the folder search popup with the current value of ebImportDirectoryPath; the
		/// chosen folder comes back through OnCloseExportDirectoryPath.
		/// </summary>
		public Result OnClickExportDirectoryPath()
		{
			Result returnResult = Result.Success;
			returnResult = returnResult + base.CallChildApplet(m_EXPORTDIRECTORYSEARCHMoniker, new EventDelegate(OnCloseExportDirectoryPath), GetControlValueContaining("ebImportDirectoryPath"));	
			return returnResult;
		}

		public Result OnCloseExportDirectoryPath(params object[] p_objFileInfo)
		{
			Result returnResult = Result.Success;
			// The first returned value is written into the directory edit box; an empty list
			// leaves the box unchanged.
			if(p_objFileInfo != null && p_objFileInfo.Length > NullDefault.IntDefault)
			{
				returnResult += SetControlValueContaining("ebImportDirectoryPath", Converter.CastToString(p_objFileInfo[0]));
			}

			return returnResult;
		}

		#endregion Public Methods

		#region Private Methods

		/// <summary>
		/// Decides whether the "Import File" column stays visible. Self imports always show it.
		/// Otherwise the setup's IsShowFileOpenDialog must be on. In rerun mode of a
		/// concatenated export, any route that disallows rerun also hides it, because one file then
		/// covers all routes.
		/// </summary>
		private Result CheckForAllowingImportFileSelection(IReadingImportSchedule p_objReadingImportSchedule, bool p_bIsImportFirstTimeSchedule, out bool p_bIsShowImportFileLink )
		{
			Result returnResult = Result.Success;
			
			// Starts true and is only switched off below, and the route loop stops at the first
			// route that disallows rerun, because one such route is enough.
			p_bIsShowImportFileLink = true;
			if(!p_objReadingImportSchedule.IsSelfImport)
			{
				//Find Reading Import Setup
				IReadingImportSetup objReadingImportSetup = CompList.GetByID(m_READINGIMPORTSETUP) as IReadingImportSetup;
				if(objReadingImportSetup != null)
				{
					if(!objReadingImportSetup.IsShowFileOpenDialog)
					{
						p_bIsShowImportFileLink = false;
					}
				}
				else
				{
					returnResult += new Result(this, AppletResultCodes.NULLComponent, ResultSeverity.Error, "Null object ReadingImportSetup in CheckForAllowingImportFileSelection()." );
				}
				// The route check runs only when the setup was found and in rerun mode; in
				// first-time mode only the setup's IsShowFileOpenDialog flag applies.
				if(returnResult.IsSuccess && !p_bIsImportFirstTimeSchedule)
				{
					//If ConcatenateRoutesToOneFile is marked Yes then check all the routes configuration..
					if(p_objReadingImportSchedule.ReadingExportSchedule.IsConcatRoutesToOneFile)
					{
						foreach(IReadingImportRoute iReadingImportRoute in p_objReadingImportSchedule.ReadingImportRoutes)
						{
							//Cases may arise when the selection on popup is mixed things..
							if(!iReadingImportRoute.IsRerunAllowed)
							{
								p_bIsShowImportFileLink = false;
								break;
							}
						}
					}
				}
			}
			return returnResult;
		}

		/// <summary>
		/// The out value is true when the text contains any character other than ASCII letters and
		/// digits. An empty string gives false.
		/// </summary>
		private Result CheckSpecialCharacters(string p_sToCheck, out bool p_bHasSpecialCharacter)
		{
			Result returnResult = Result.Success;
			p_bHasSpecialCharacter = NullDefault.BoolDefault;

			// Matches any character outside ASCII letters and digits: AB12 has none, while AB-12
			// and A B each have one. A null text makes IsMatch throw ArgumentNullException, which
			// is not caught here.
			Regex SpecialCharacterPattern = new Regex(@"[^a-zA-Z0-9]");
			if(SpecialCharacterPattern != null)
			{
				p_bHasSpecialCharacter = SpecialCharacterPattern.IsMatch(p_sToCheck);			
			}
			else
			{
				returnResult += new Result(this, AppletResultCodes.NULLComponent, ResultSeverity.Error, 
					"AlphaNumericPattern is NULL in CheckSpecialCharacters()");
			}
			return returnResult;
		}

		/// <summary>
		/// Builds the empty route table shared by the routes-to-schedule grid and the rerun route
		/// history grid. Both fill it with positional Rows.Add calls, so adding, removing or
		/// reordering a column means changing both callers. The two bool columns hold the exclusion
		/// flag and the rerun-allowed flag that SaveImportReSchedule filters on.
		/// </summary>
		private DataTable CreateRoutesDataTable()
		{
			DataTable gsdtRouteAlternate = new DataTable();
			gsdtRouteAlternate.Columns.Add( new DataColumn(m_ROUTEKEYGridColumn,typeof(int))) ;
			gsdtRouteAlternate.Columns.Add( new DataColumn(m_ROUTEIDGridColumn,typeof(string)));
			gsdtRouteAlternate.Columns.Add( new DataColumn(m_READINGIMPORTROUTEDETAILKEYGridColumn,typeof(int)));
			gsdtRouteAlternate.Columns.Add( new DataColumn(m_EXPORTFILENAMEGridColumn,typeof(string)));
			gsdtRouteAlternate.Columns.Add( new DataColumn(m_IMPORTFILENAMEGridColumn,typeof(string)));
			gsdtRouteAlternate.Columns.Add( new DataColumn("gcStatus",typeof(string)));
			gsdtRouteAlternate.Columns.Add( new DataColumn(m_IMPORTEDMETERSGridColumn,typeof(int)));
			gsdtRouteAlternate.Columns.Add( new DataColumn(m_EXCEPTIONMETERSGridColumn,typeof(int)));
			gsdtRouteAlternate.Columns.Add( new DataColumn("gcConsumePerRoute", typeof(double)));
			gsdtRouteAlternate.Columns.Add( new DataColumn(m_SELECTIMPORTFILEGridColumn, typeof(string)));
			gsdtRouteAlternate.Columns.Add( new DataColumn(m_EXCLUDEDFROMIMPORTGridColumn, typeof(bool)));
			gsdtRouteAlternate.Columns.Add( new DataColumn(m_ISRERUNALLOWEDGridColumn, typeof(bool)));
			gsdtRouteAlternate.Columns.Add( new DataColumn(m_CYCLEIMPORTTYPEGridColumn, typeof(string)));
			gsdtRouteAlternate.Columns.Add( new DataColumn(m_DIRECTORYPATHGridColumn, typeof(string)));
			gsdtRouteAlternate.Columns.Add( new DataColumn("gcException", typeof(string)));

			return gsdtRouteAlternate;
		}

		/// <summary>
		/// Method to disabled the Scheduled Date/Time, Reschedule and Rerun controls.
		/// </summary>
		private Result DisableAndHideScheduleRunRerunControls(bool p_bIsEnabled)
		{
			Result returnResult =  Result.Success;

			// One flag drives all three controls: the date box is enabled or disabled, and both
			// buttons are shown or hidden. A missing control adds its own NOTFOUNDControl error,
			// and the remaining controls are still handled.
			EditBox ebScheduledDateAndTime = FindControl(m_SCHEDULEDATETIMEEditBox) as EditBox;
			if(ebScheduledDateAndTime != null)
			{
				ebScheduledDateAndTime.Enabled = p_bIsEnabled;
			}
			else
			{
				returnResult += new Result(this, AppletResultCodes.NOTFOUNDControl, ResultSeverity.Error, 
					"Unable to find EditBox control named ebScheduleStartDateTime in" 
					+" DisableAndHideScheduleRunRerunControls()");
			}

			Button btnReschedule = FindControl("btnReschedule") as Button;
			if(btnReschedule != null)
			{
				btnReschedule.Visible = p_bIsEnabled ;
			}
			else
			{
				returnResult += new Result(this, AppletResultCodes.NOTFOUNDControl, ResultSeverity.Error, 
					"Unable to find button control named btnReschedule in"
					+" DisableAndHideScheduleRunRerunControls()");
			}
			Button btnRerun = FindControl("btnRerun") as Button;
			if(btnRerun != null)
			{
				btnRerun.Visible = p_bIsEnabled ;
			}
			else
			{
				returnResult += new Result(this, AppletResultCodes.NOTFOUNDControl, ResultSeverity.Error, 
					"Unable to find button control named btnRerun in"
					+" DisableAndHideScheduleRunRerunControls()");
			}

			return returnResult;
		}

		/// <summary>
		/// Generic function to display messages in a message box for UI errors.
		/// </summary>
		/// <param name="p_sMsgID">resource ID of the message</param>
		/// <param name="p_sTitleID">resource ID of the title</param>
		private Result DisplayMessage(string p_sMsgID, string p_sTitleID, string p_sDelegateName,
			string p_sControlId, string p_sMessageValues)
		{
			Result returnResult = Result.Success;

			// Load the message.
			string messages = p_sMsgID;
			// Both texts start as their resource IDs, and LoadLocalString replaces them in place
			// through ref.
			string title = p_sTitleID;

			returnResult = Welririx.Core.ServerApplication.Strings.LoadLocalString (ref messages, this,
				p_sMsgID);

			// There are three outcomes. With no delegate and no control ID, a message box opens
			// with a localized title. With a control ID, the text is attached to that control as a
			// validation message and no title is loaded. The delegate name
			// OnConfirmDeleteImportSchedule opens a YES/NO box; any other delegate name shows
			// nothing.
			if (returnResult.IsSuccess)
			{
				// load the title.
				if(p_sDelegateName.Equals(NullDefault.StringDefault))
				{
					if(p_sControlId.Equals(NullDefault.StringDefault))
					{
						if(!p_sMessageValues.Equals(NullDefault.StringDefault))
						{
							// string.Format puts the single value into the {0} slot; for example,
							// SetReadingImportRoutesToSchedule passes R1,R2 so the message names
							// the routes that cannot be rerun.
							messages = string.Format(messages, p_sMessageValues);
						}
						returnResult = Welririx.Core.ServerApplication.Strings.LoadLocalString (ref title, this, p_sTitleID);
						
						if (returnResult.IsSuccess)
						{
							returnResult = returnResult + VisualApplet.OpenMessageBox(title,messages, this.Page);
						}
					}
					else
					{
						returnResult += this.Page.AddCommand(new CmdSetValidationMsg(GetDecoratedName(p_sControlId), messages));
					}
				}
				else if(p_sDelegateName.Equals("OnConfirmDeleteImportSchedule"))
				{
					returnResult = returnResult + OpenMessageBox(messages,Welririx.UI.Web.Controls.CmdShowMessageBox.MessageBoxType.YESNO,
						new EventDelegate(this.OnConfirmDeleteImportSchedule),
						Welririx.UI.Web.Controls.CmdShowMessageBox.MessageBoxButton.NO);
				}
			}


			return returnResult;
		}

        /// <summary>
        /// Chooses the export file a route was read from when it has no import history. With a
        /// concatenated export this is the export schedule's latest activity file, shared by all
        /// routes; otherwise it is the route's own latest export route detail file.
        /// </summary>
        private string GetExportFileName(IReadingImportSchedule p_objReadingImportSchedule, IReadingImportRoute p_objReadingImportRoute)
        {
            string strGetExportFileName = NullDefault.StringDefault;
            if(p_objReadingImportSchedule.ReadingExportSchedule.IsConcatRoutesToOneFile)
            {
                strGetExportFileName = p_objReadingImportSchedule.ReadingExportSchedule.LatestReadingExportActivity.FileName;
            }
            else
            {
                strGetExportFileName = p_objReadingImportRoute.ReadingExportRoute.LatestReadingExportRouteDetail.FileName;
            }
            return strGetExportFileName;
        }

		/// <summary>
		/// In first-time mode every route gets the Import File link text. In rerun mode only routes
		/// that allow rerun get it, and the others get NullDefault.StringDefault as link text.
		/// </summary>
		private string GetImportFileLinkText(IReadingImportRoute p_objReadingImportRoute, bool p_bIsImportFirstTimeSchedule)
		{
			string strImportFileLinkText = NullDefault.StringDefault;

			if(!p_bIsImportFirstTimeSchedule)
			{
				//For rerun case, evaluate this 
				if(p_objReadingImportRoute.IsRerunAllowed)
				{
					strImportFileLinkText =  "Import File";
				}
			}
			else
			{
				//This is for the case of first time schedule case..
				strImportFileLinkText =  "Import File";
			}
			
			return strImportFileLinkText;
		}

        /// <summary>
        /// Picks the file name shown for a route. A stored name is used as it is, and a stored name
        /// of NOT FOUND in any case is blanked. With no stored name, a non-self import that has an
        /// export file gets a name from ImportMeterOutputFile; a self import or a missing export
        /// file leaves NullDefault.StringDefault.
        /// </summary>
        private string GetImportFileName(IReadingImportSchedule p_objReadingImportSchedule, IReadingImportRoute p_objReadingImportRoute, string p_sExportFileName)
        {
            string strImportFileName = NullDefault.StringDefault;

            if (p_objReadingImportRoute.ImportFileName.Equals(NullDefault.StringDefault))
            {
                //Apply generic format only for reruns or for actual two phase
                if (!p_objReadingImportSchedule.IsSelfImport && !p_sExportFileName.Equals(NullDefault.StringDefault))
                {
                    strImportFileName = ImportMeterOutputFile(p_objReadingImportSchedule.ReadingExportSchedule, p_sExportFileName);
                }

            }
            else if (p_objReadingImportRoute.ImportFileName.ToUpper().Equals("NOT FOUND"))
            {
                strImportFileName = NullDefault.StringDefault;
            }
            else
            {
                strImportFileName = p_objReadingImportRoute.ImportFileName;
            }

            return strImportFileName;
        }

		/// <summary>
		/// Sums imported or exception meters over the activity's route details, and any other
		/// status adds nothing. For example, details with 40 and 12 imported meters add 52 to the
		/// NullDefault.IntDefault start value; a null detail list returns the start value.
		/// </summary>
		private int GetNoOfMeters(WaterMeterImportEnums.MeterStatus p_eMeterStatus, IReadingImportActivity p_objReadingImportActivity)
		{
			int intGetNoOfMeters = NullDefault.IntDefault;
			if(p_objReadingImportActivity.ReadingImportRouteDetails != null)
			{
				foreach(IReadingImportRouteDetail objReadingImportRouteDetail in p_objReadingImportActivity.ReadingImportRouteDetails)
				{
					if(p_eMeterStatus.Equals(WaterMeterImportEnums.MeterStatus.Imported))
					{
						intGetNoOfMeters = intGetNoOfMeters + objReadingImportRouteDetail.ImportedMeters;
					}
					else if(p_eMeterStatus.Equals(WaterMeterImportEnums.MeterStatus.Exception))
					{
						intGetNoOfMeters = intGetNoOfMeters + objReadingImportRouteDetail.ExceptionMeters;
					}
				}
			}
			return intGetNoOfMeters;
		}

		/// <summary>
		/// Selecting Routes which were included to do rerun import..
		/// </summary>
		private Result GetSelectedAlreadyIncludedRoutesToSchedule( Grid p_gdRoutesToSchedule, ArrayList p_alIncludedInImport)
		{
			Result returnResult = Result.Success;
			foreach(int intRouteKey in p_alIncludedInImport)
			{	
				// Keys not above NullDefault.IntDefault are skipped; the selection is made on the
				// Grid's State, row by row, using the route key.
				if(intRouteKey > NullDefault.IntDefault)
				{
					p_gdRoutesToSchedule.State.SelectRowByKey(intRouteKey, true);
				}
			}
			return returnResult;
		}

		/// <summary>
		/// Derives the expected import file name by splitting an export file name on underscores,
		/// taking part 0 as the route id and part 1 as the schedule key. Without concatenation the
		/// result is the route id, an underscore, ExportType, ReceiverCode, SenderCode, the export
		/// schedule key, an underscore and part 1; with concatenation the route prefix is left off.
		/// An export name with no underscore has no part 1 and throws IndexOutOfRangeException.
		/// </summary>
		public string ImportMeterOutputFile(IReadingExportSchedule p_objReadingExportSchedule, string p_sExportMeterOutputFileName)
		{
			string strImportMeterOutputFile = NullDefault.StringDefault;
			StringBuilder sbMeterOutputFileName = new StringBuilder();
			String strSenderReceiverCode = p_objReadingExportSchedule.ReceiverCode + p_objReadingExportSchedule.SenderCode;
            string strRouteId = NullDefault.StringDefault;
            string strScheduleKey = NullDefault.StringDefault;

			string[] strSplittedFileName;
			strSplittedFileName = p_sExportMeterOutputFileName.Split('_');
			if(strSplittedFileName[0] != null)
			{
				if(!p_objReadingExportSchedule.IsConcatRoutesToOneFile)
				{
					if (strSplittedFileName[0] != null)
					{
                        strRouteId = strSplittedFileName[0];
					}

					if (strSplittedFileName[1] != null)
					{ 
                        strScheduleKey = strSplittedFileName[1];
					}
					sbMeterOutputFileName.Append(strRouteId + "_");
				}
				else
				{
                    strRouteId = strSplittedFileName[0];
			
					if (strSplittedFileName[1] != null)
					{ 
                        strScheduleKey = strSplittedFileName[1];
					}
				}				

				// For example, R12_345_a.csv with ExportType text T, receiver RC, sender SC and
				// export key 7 gives R12_TRCSC7_345, or TRCSC7_345 when routes are concatenated;
				// the receiver code comes before the sender code.
				sbMeterOutputFileName.Append(p_objReadingExportSchedule.ExportType);
				sbMeterOutputFileName.Append(strSenderReceiverCode + p_objReadingExportSchedule.ReadingExportScheduleKey + "_");
				sbMeterOutputFileName.Append(strScheduleKey);

				strImportMeterOutputFile = sbMeterOutputFileName.ToString();

			}
			return strImportMeterOutputFile;
		}

		/// <summary>
		/// LoadByKey runs on the component that InitView gave the key to. A failed load keeps the
		/// inner result and adds a FAILEDLoad error on top of it.
		/// </summary>
		private Result LoadReadingImportSchedule()
		{
			Result returnResult = Result.Success; 
			// Loads the object in the comp list.
			IReadingImportSchedule objReadingImportSchedule = CompList.GetByID(m_READINGIMPORTSCHEDULE) as IReadingImportSchedule;
			if(objReadingImportSchedule!= null)
			{
				returnResult += objReadingImportSchedule.LoadByKey();
				if(!returnResult.IsSuccess)
				{
					returnResult += new Result(this, AppletResultCodes.FAILEDLoad, ResultSeverity.Error,
						"Unable to load ReadingImportSchedule record in" + " LoadReadingImportSchedule().");
				}
			}
			else
			{
				returnResult += new Result(this, AppletResultCodes.NULLComponent, ResultSeverity.Error, 
					"Null object ReadingImportSchedule in CompList in LoadReadingImportSchedule()."); 
			}
			return returnResult;
		}

        /// <summary>
        /// Fetches the cycle meter import setups into a new collection and copies the first one
        /// into the setup object already in CompList, so other methods keep using the same
        /// instance. When no setup is found, a message is shown and the viewer closes.
        /// </summary>
        private Result LoadReadingImportSetup()
        {
            Result returnResult = Result.Success;
            // Loads the object in the comp list.
            IReadingImportSetup objReadingImportSetup = CompList.GetByID(m_READINGIMPORTSETUP) as IReadingImportSetup;
            if (objReadingImportSetup != null)
            {
                // Now Load Import Setup Information 
                IReadingImportSetupCollection objReadingImportSetups = NewComponent(m_READINGIMPORTSETUPSMoniker,
                    CurrentUser) as IReadingImportSetupCollection;
                if (objReadingImportSetups != null)
                {
                    // This assignment replaces any earlier result; a null collection likewise
                    // replaces it with NULLComponent, and the FAILEDLoad branch below then adds to
                    // that error.
                    returnResult = objReadingImportSetups.GetReadingImportSetup(ImportType.CycleMetersImport);
                }
                else
                {
                    returnResult = new Result(this,
                        AppletResultCodes.NULLComponent, ResultSeverity.Error,
                        "ReadingImportSetups component is NULL in LoadExportOptions().");
                }
                if (returnResult.IsSuccess)
                {
                    // This means no exception happened and we have loaded the required
                    // ReadingImportSetup in the collection
                    if (objReadingImportSetups.Count > NullDefault.IntDefault)
                    {
                        // Only index 0 is copied, and further setups in the collection are
                        // ignored.
                        returnResult += objReadingImportSetup.CopyFrom(objReadingImportSetups[0]);

                    }
                    else
                    {
                        returnResult += DisplayMessage(m_NOTFOUNDIMPORTSETUP, m_PAGETITLE,
                            NullDefault.StringDefault, NullDefault.StringDefault, NullDefault.StringDefault);
                        if (returnResult.IsSuccess)
                        {
                            returnResult += CloseView();
                        }
                    }

                }
                else
                {
                    returnResult += new Result(this, AppletResultCodes.FAILEDLoad,
                        ResultSeverity.Error, "Unable to loadReadingImportSetupCollection in" +
                        " LoadReadingImportSetup().");
                }
            }
            else
            {
                returnResult = new Result(this, AppletResultCodes.NULLComponent, ResultSeverity.Error,
                    "Null component ReadingImportSetup in LoadReadingImportSetup().");
            }
            return returnResult;
        }

		/// <summary>
		/// Populate Drop Down List
		/// </summary>
		private Result PopulateImportTemplateFileDropDownBox(IReadingImportSchedule p_objReadingImportSchedule)
		{
			Result returnResult = Result.Success;
			// Find ReadingImportSetup objects in the complist
			IReadingImportSetup objReadingImportSetup = CompList.GetByID(m_READINGIMPORTSETUP) as IReadingImportSetup;
			DataTable dtbImportFileTemplateData = null;
			if(objReadingImportSetup != null)
			{ 
				// Call the function and fill the DataTable
				returnResult += objReadingImportSetup.GetConfigItems(m_NODETEMPLATE,  ref dtbImportFileTemplateData);
				// GetConfigItems fills the table by ref from the ImportTemplate node, and each
				// row's id and value columns become one drop-down item. An empty table adds
				// nothing and is not treated as an error.
				if(returnResult.IsSuccess && dtbImportFileTemplateData.Rows.Count > 0)
				{
					DropDownBox ddImportFileTemplateOption = FindControl(m_IMPORTFILETEMPLATEDropDownBox) as DropDownBox;
					if(ddImportFileTemplateOption != null)
					{
						foreach(DataRow dtrRow in dtbImportFileTemplateData.Rows)
						{
							ddImportFileTemplateOption.AddItem( new DropDownItem(Converter.CastToString(dtrRow["id"]),
								Converter.CastToString(dtrRow["value"]),""));
						}
						// The schedule's stored template, when one is set, is selected only after
						// all items have been added.
						if(p_objReadingImportSchedule.ImportFileTemplate.Length > NullDefault.IntDefault)
						{
							ddImportFileTemplateOption.SelectedValue = p_objReadingImportSchedule.ImportFileTemplate;
						}
					}
					else
					{
						returnResult += new Result(this, AppletResultCodes.NOTFOUNDControl, ResultSeverity.Error, "Unable to find DropDownBox Control named " 
							+ m_IMPORTFILETEMPLATEDropDownBox + " in PopulateImportTemplateFileDropDownBox()"); 
					}
				}
			}
			else
			{
				returnResult += new Result(this, AppletResultCodes.NULLComponent, ResultSeverity.Error, "Unable to create object of ReadingImportSetup in" +
					" PopulateImportTemplateFileDropDownBox()"); 
			}

			return returnResult;
		}

		/// <summary>
		/// Fills the routes-to-schedule grid from the schedule's import routes, then adjusts the
		/// grid for the mode. In first-time mode (true), routes not excluded are preselected, and
		/// meter columns are hidden before the first run. In rerun mode nothing is preselected.
		/// Column visibility also depends on the setup, IsSelfImport and RunNumber.
		/// </summary>
		private Result PopulateRoutesToScheduleGrid(bool p_bIsImportFirstTimeSchedule)
		{
			Result returnResult = Result.Success;
			
			// Fecthing the Grid object from infoViewer
			Grid gsRoutesToSchedule = FindControl(m_ROUTESTOSCHEDULEGrid) as Grid;
			if(gsRoutesToSchedule != null)
			{
				// Fecthing ReadingImportSchedule object
				IReadingImportSchedule objReadingImportSchedule = CompList.GetByID(m_READINGIMPORTSCHEDULE) as IReadingImportSchedule;
				if(objReadingImportSchedule != null)
				{
					try
					{
						DataTable gsdtRouteAlternate = CreateRoutesDataTable();

						// Keys of routes not excluded from import, used only in first-time mode to
						// preselect their rows.
						ArrayList alIncludedRouteKeys = new ArrayList();
						string strExportFileName = NullDefault.StringDefault;
						string strImportFileLinkText = NullDefault.StringDefault;

						// Adding rows to the Datatable.
						foreach(IReadingImportRoute objReadingImportRoute in objReadingImportSchedule.ReadingImportRoutes)
						{
							// A route whose latest import route detail key equals
							// NullDefault.IntDefault takes its export name from GetExportFileName.
							// Otherwise the name comes from the export route detail linked to that
							// import detail. For a self import the variable is never assigned and
							// keeps NullDefault.StringDefault.
							if(!objReadingImportSchedule.IsSelfImport)
							{
                                //Check for the state, its new run case or what..
                                if (objReadingImportRoute.LatestReadingImportRouteDetail.ReadingImportRouteDetailKey == NullDefault.IntDefault)
                                {
                                    //New Run then pick value from global table..
                                    strExportFileName = GetExportFileName(objReadingImportSchedule, objReadingImportRoute);
                                }
                                else
                                {
                                    //Rerun then get value associated with routes..
                                    strExportFileName = objReadingImportRoute.LatestReadingImportRouteDetail.ReadingExportRouteDetail.FileName;
                                }
                            }

							//Check for the link text  dynamically
							strImportFileLinkText = GetImportFileLinkText(objReadingImportRoute, p_bIsImportFirstTimeSchedule);
					
							// Values are positional, in CreateRoutesDataTable column order. The
							// cycle type is stored as its enum name, which OnCloseImportFilePopup
							// and SetReadingImportRoutesToSchedule parse back.
							gsdtRouteAlternate.Rows.Add(
								objReadingImportRoute.Route.RouteKey,
								objReadingImportRoute.Route.RouteId,
								objReadingImportRoute.LatestReadingImportRouteDetail.ReadingImportRouteDetailKey,

                                strExportFileName,

								GetImportFileName(objReadingImportSchedule, objReadingImportRoute, strExportFileName),
								objReadingImportRoute.LatestReadingImportRouteDetail.Status,
								objReadingImportRoute.LatestReadingImportRouteDetail.ImportedMeters,
								objReadingImportRoute.LatestReadingImportRouteDetail.ExceptionMeters,
								objReadingImportRoute.LatestReadingImportRouteDetail.Consumption, 
								strImportFileLinkText, 
								objReadingImportRoute.IsExcludeFromImport,
								objReadingImportRoute.IsRerunAllowed, 
								Converter.CastToString(objReadingImportRoute.CycleImportType),
                                objReadingImportRoute.DirectoryPath,
								objReadingImportRoute.LatestReadingImportRouteDetail.UnHandledExceptionDesc
								);
	
							// Selecting Routes which were included to do rerun import..
							if(!objReadingImportRoute.IsExcludeFromImport)
							{
								alIncludedRouteKeys.Add(objReadingImportRoute.Route.RouteKey);
							}
						}
						// The table is added before the visibility checks, and those checks run
						// only if adding it succeeded.
						returnResult += gsRoutesToSchedule.AddData(gsdtRouteAlternate,false);
						{
							if(returnResult.IsSuccess)
							{
								//Check for the files or not...
								bool boolIsShowImportFileLink;
								returnResult += CheckForAllowingImportFileSelection(objReadingImportSchedule, p_bIsImportFirstTimeSchedule, out boolIsShowImportFileLink);
								if(returnResult.IsSuccess && !boolIsShowImportFileLink)
								{
									gsRoutesToSchedule.Columns[m_SELECTIMPORTFILEGridColumn].HideAlways = true;
								}

								//For first time, initially hide exception meter columns..
								if(p_bIsImportFirstTimeSchedule)
								{
									// Before any run (RunNumber below 1) there are no meter
									// counts, so the grid is narrowed to 791 pixels and the
									// imported and exception columns are hidden. For a self import
									// the concatenate checkbox is also hidden.
									if(objReadingImportSchedule.RunNumber < 1)
									{
										gsRoutesToSchedule.Width = System.Web.UI.WebControls.Unit.Pixel(791);
										gsRoutesToSchedule.Columns[m_IMPORTEDMETERSGridColumn].HideAlways  = true;
										gsRoutesToSchedule.Columns[m_EXCEPTIONMETERSGridColumn].HideAlways = true;
										returnResult += SetLeftStyleAndHideControls(objReadingImportSchedule.IsSelfImport, false );
									}							
									// Select this if this is already included in the rerun (rerun with some new other routes included)
									if(returnResult.IsSuccess)
									{
										returnResult += GetSelectedAlreadyIncludedRoutesToSchedule(gsRoutesToSchedule, alIncludedRouteKeys);
									}
								}

								// A self import has no export file, so that column is hidden. When
								// RunNumber is above NullDefault.IntDefault, the concatenate
								// checkbox is hidden too through SetLeftStyleAndHideControls.
								if(objReadingImportSchedule.IsSelfImport)
								{
									//Hide the export file name column for self import because exportfile is not existed
									gsRoutesToSchedule.Columns[m_EXPORTFILENAMEGridColumn].HideAlways = true;
									
									//Just Hide the ConcatenateRoutesToOneFile for rerun case..
									if(objReadingImportSchedule.RunNumber > NullDefault.IntDefault)
									{
										returnResult += SetLeftStyleAndHideControls(objReadingImportSchedule.IsSelfImport, true );
									}
								}
							}
						}
					}
					catch(Exception err)
					{
						// An exception inside the loop, such as one from ImportMeterOutputFile,
						// skips AddData and becomes a FAILEDOperation result.
						returnResult += new Result(this,AppletResultCodes.FAILEDOperation, ResultSeverity.Error,
							err.Message + " in" + " PopulateRoutesToScheduleGrid().");
					}					
				}
				else
				{
					returnResult += new Result(this,AppletResultCodes.NULLComponent, ResultSeverity.Error,
						"Null object objReadingExportRouteDetails in" + " Complist in PopulateRoutesToScheduleGrid().");
				}						
			}
			else
			{
				returnResult += new Result(this, AppletResultCodes.NOTFOUNDControl, ResultSeverity.Error, "Unable to find Grid Control named " 
					+ m_ROUTESTOSCHEDULEGrid + " in PopulateRoutesToScheduleGrid()."); 
			}
			return returnResult;
		}

		/// <summary>
		/// Opens the meter details child applet with either an activity key or a route detail key,
		/// telling it which kind of key it got and which meter status to list. No close callback is
		/// registered.
		/// </summary>
		private Result RenderImportedAndExceptionMetersDetail( object p_objKey, WaterMeterImportEnums.MeterStatus p_eMeterStatus, WaterMeterImportEnums.MeterDetailFor p_eMeterDetailsFor )
		{
			Result returnResult = Result.Success;
			// Loads the Applet to Display the Meter Details...
			returnResult = returnResult + base.CallChildApplet( m_WATERMETERIMPORTINFOVIEWERMETERDETAILSAPPLETMoniker, null ,p_objKey, 
				p_eMeterStatus, p_eMeterDetailsFor);

			return returnResult;
		}

		/// <summary>
		/// Puts the import options page into the clicked tab, or into the cycle meter import pane
		/// when called without keys, then fills the template drop-down. Once the schedule has any
		/// import activity, the file, process options and exception meters group areas are
		/// disabled, so the options of a schedule that has run cannot be edited.
		/// </summary>
		private Result RenderImportOptionsTab( params object[] p_objKeys)
		{
			//Initialize the result
			Result returnResult = Result.Success;
	
			if(p_objKeys.Length > 0)
			{
				returnResult += base.FillTab(this.VContext.SourceID, Converter.CastToString(p_objKeys[0]), PagePath + "/" + m_IMPORTOPTIONSPage);
			}
			else
			{
				returnResult += base.FillTab( m_CYCLEMETERIMPORTTabPane,
					m_IMPORTOPTIONSTabPage , PagePath + "/" + m_IMPORTOPTIONSPage);
			}
			if(returnResult.IsSuccess)
			{
				// Get the ReadingImportSchedule object from the Complist
				IReadingImportSchedule objReadingImportSchedule = CompList.GetByID(m_READINGIMPORTSCHEDULE) as IReadingImportSchedule;
				if(objReadingImportSchedule != null)
				{
					// Populate the Drop Down menu Template items
					returnResult += PopulateImportTemplateFileDropDownBox(objReadingImportSchedule);

					// Enable and disable fields for rerun or schedule rerun scenario.
					if(returnResult.IsSuccess && objReadingImportSchedule.ReadingImportActivities.Count > NullDefault.IntDefault)
					{
						returnResult += DisableControls(false, m_FILESECTIONGroupArea, m_PROCESSOPTIONSGroupArea, m_EXCEPTIONMETERSGroupArea );
					}
				}
				else
				{
					returnResult += new Result(this,AppletResultCodes.NULLComponent, ResultSeverity.Error,
						"Null object ReadingImportSchedule in" + " CompList in RenderImportOptionsTab().");
				}
			}
			return returnResult;
		}

		/// <summary>
		/// Builds the summary shown above the rerun routes. A pending schedule (p_bIsScheduled)
		/// gets a reschedule label and hides Rerun; a completed one gets Schedule ReRun and hides
		/// Reschedule. Status, duration, counters and meter counts follow. When RunNumber is above
		/// NullDefault.IntDefault, a Rerun History tab is added whose Method string names
		/// OnClickRerunHistoryTab.
		/// </summary>
		private Result RenderImportSummarySection(bool p_bIsScheduled, IReadingImportSchedule p_objReadingImportSchedule)
		{
			Result returnResult = Result.Success;
			EditBox ebScheduledDateAndTime = FindControl(m_SCHEDULEDATETIMEEditBox) as EditBox;
			if(p_bIsScheduled)
			{				
				// Change the ScheduleDateTimeEditBox to reschedule
				if(ebScheduledDateAndTime != null)
				{
					// Rerun schedules are labelled Reschedule ReRun and all others Reschedule Run;
					// missing label or button controls in this section are skipped without an
					// error.
					if(p_objReadingImportSchedule.IsRerun)
					{
						ebScheduledDateAndTime.LabelText = "Reschedule ReRun";
					}
					else
					{
						if(!p_objReadingImportSchedule.IsSelfImport)
						{
							ebScheduledDateAndTime.LabelText = "Reschedule Run";
						}
						else
						{   
							ebScheduledDateAndTime.LabelText = "Reschedule Run";
						}
					}
				}
				Button btnRerun = FindControl("btnRerun") as Button;
				if(btnRerun != null)
				{
					btnRerun.Visible = false ;
				}
			}
			else
			{
				if(ebScheduledDateAndTime != null)
				{
					ebScheduledDateAndTime.LabelText = "Schedule ReRun";
				}
				Button btnReschedule = FindControl("btnReschedule") as Button;
				if(btnReschedule != null)
				{
					btnReschedule.Visible = false ;
				}
			}
			returnResult += RenderRerunProcessCurrentStatus(p_bIsScheduled, p_objReadingImportSchedule);
			if(returnResult.IsSuccess)
			{
				returnResult += RenderRunNoDurationAndMetersDetail(p_bIsScheduled, p_objReadingImportSchedule);
			}
			if(returnResult.IsSuccess && p_objReadingImportSchedule.RunNumber > NullDefault.IntDefault)
			{
				TabPane tpRerunRoutes = FindControl(m_RERUNROUTESTabPane) as TabPane;
				if(tpRerunRoutes != null)
				{
					TabPage objNewTabPage = CreateTabPage("tbpReRunHistory","Rerun History", "OnClickRerunHistoryTab");
					tpRerunRoutes.Pages.Add(objNewTabPage);
				}
				else
				{
					returnResult += new Result(this,AppletResultCodes.NOTFOUNDControl, ResultSeverity.Error,
						"Unable to find TabPane control named tpRerunRoutes in" + " RenderImportSummarySection()");
				}
			}
			return returnResult;
		}

		/// <summary>
		/// A pending schedule blanks the imported and exception meter captions, tooltips and
		/// values. Otherwise they show the latest activity's sums from GetNoOfMeters, with bold
		/// captions. Each label pair that cannot be found adds NOTFOUNDControl without stopping the
		/// other pair.
		/// </summary>
		private Result RenderMetersDetail(bool p_bIsScheduled, IReadingImportSchedule p_objReadingImportSchedule)
		{
			// Initialize the return variable.
			Result returnResult = Result.Success;


			// Label for Imported Meters value.
			Label lblImportedMeters = FindControl(m_IMPORTEDMETERSLabel) as Label;
			Label lblImportedMetersValue = FindControl(m_IMPORTEDMETERSValue) as Label;
			if(lblImportedMeters != null )
			{
				if(lblImportedMetersValue != null )
				{
					if(p_bIsScheduled)
					{
						lblImportedMeters.ToolTip = NullDefault.StringDefault;
						lblImportedMeters.Text = NullDefault.StringDefault;
						lblImportedMetersValue.Text = NullDefault.StringDefault;
					}
					else
					{
						lblImportedMeters.ToolTip = "No. of meters successfully imported.";
						lblImportedMeters.Text = "<b>Imported Meters:</b>";
						lblImportedMetersValue.Text= Converter.CastToString(GetNoOfMeters(WaterMeterImportEnums.MeterStatus.Imported,p_objReadingImportSchedule.LatestReadingImportActivity));
					}
				}
				else
				{
					returnResult += new Result(this, AppletResultCodes.NOTFOUNDControl, ResultSeverity.Error, 
						"Unable to find label control named lblImportedMetersValue in" 
						+" RenderMetersDetail()");
				}
			}
			else
			{
				returnResult += new Result(this, AppletResultCodes.NOTFOUNDControl, ResultSeverity.Error, 
					"Unable to find label control named lblImportedMeters in" 
					+" RenderMetersDetail()");
			}

			// Label for Exception Meters value.
			Label lblExceptionMeters = FindControl(m_EXCEPTIONMETERSLabel) as Label;
			Label lblExceptionMetersValue = FindControl(m_EXCEPTIONMETERSValue) as Label;
			if(lblExceptionMeters != null)
			{
				if(lblExceptionMetersValue != null)
				{
					if(p_bIsScheduled)
					{
						lblExceptionMeters.ToolTip = NullDefault.StringDefault;
						lblExceptionMeters.Text = NullDefault.StringDefault;
						lblExceptionMetersValue.Text = NullDefault.StringDefault;
					}
					else
					{
						lblExceptionMeters.ToolTip = "No. of meters which could not be imported due to some exceptions.";
						lblExceptionMeters.Text = "<b>Exception Meters:</b>";
						lblExceptionMetersValue.Text= Converter.CastToString(GetNoOfMeters(WaterMeterImportEnums.MeterStatus.Exception,p_objReadingImportSchedule.LatestReadingImportActivity));
					}
				}
				else
				{
					returnResult += new Result(this, AppletResultCodes.NOTFOUNDControl, ResultSeverity.Error, 
						"Unable to find label control named lblExceptionMetersValue in" 
						+" RenderMetersDetail()");
				}
			}
			else
			{
				returnResult += new Result(this, AppletResultCodes.NOTFOUNDControl, ResultSeverity.Error, 
					"Unable to find label control named lblExceptionMeters in" 
					+" RenderMetersDetail()");
			}

			return returnResult;
		}

		/// <summary>
		/// Writes the status name and a line break, then a detail line with a time and the
		/// schedule's AddedBy. Scheduled uses the schedule's start; Failed, Complete and Declined
		/// use the latest activity's stop time; Running uses its start time and also calls
		/// DisableAndHideScheduleRunRerunControls(false). Any other status adds only
		/// NullDefault.StringDefault after the label's existing text.
		/// </summary>
		private Result RenderRerunProcessCurrentStatus(bool p_bIsScheduled, IReadingImportSchedule p_objReadingImportSchedule)
		{
			Result returnResult =  Result.Success;

			Label lblCurrentStatusValue = FindControl(m_CURRENTSTATUSVALUELabel) as Label;
			if(lblCurrentStatusValue != null )
			{
				string strCurrentStatusText = NullDefault.StringDefault;
				if(p_bIsScheduled)
				{
					lblCurrentStatusValue.Text = Converter.CastToString(ImportMeterStatus.Scheduled) + "<br/>";
					// The detail line is a bold Scheduled on caption followed by the short date,
					// the word at, the time of day and a bold Initiated By caption with the
					// AddedBy name.
					strCurrentStatusText = "<b>Scheduled on:</b>"+ Converter.CastToString(p_objReadingImportSchedule.Schedule.TimeSchedule.StartingDate.ToShortDateString()) + " at " +  Converter.CastToString(p_objReadingImportSchedule.Schedule.TimeSchedule.StartingDate.TimeOfDay)+" <br/> <b>Initiated By:</b> "+p_objReadingImportSchedule.AddedBy;
				}
				else
				{
					switch(p_objReadingImportSchedule.LatestReadingImportActivity.Status)
					{
						case ImportMeterStatus.Scheduled:
							lblCurrentStatusValue.Text = Converter.CastToString(ImportMeterStatus.Scheduled) + "<br/>";
							strCurrentStatusText = "<b>Scheduled on:</b>"+ Converter.CastToString(p_objReadingImportSchedule.Schedule.TimeSchedule.StartingDate.ToShortDateString()) + " at " +  Converter.CastToString(p_objReadingImportSchedule.Schedule.TimeSchedule.StartingDate.TimeOfDay)+" <br/> <b>Initiated By:</b> "+p_objReadingImportSchedule.AddedBy;
							break;
						case ImportMeterStatus.Failed:
							lblCurrentStatusValue.Text = Converter.CastToString(ImportMeterStatus.Failed) + "<br/>";
							strCurrentStatusText = "<b>Processed on:</b>" + Converter.CastToString(p_objReadingImportSchedule.LatestReadingImportActivity.StopDateTime.ToShortDateString()) + " at "+
								Converter.CastToString(p_objReadingImportSchedule.LatestReadingImportActivity.StopDateTime.TimeOfDay) +" <br/><b> Initiated By:</b> "+p_objReadingImportSchedule.AddedBy;
							break;
						case ImportMeterStatus.Complete:
							lblCurrentStatusValue.Text = Converter.CastToString(ImportMeterStatus.Complete) + "<br/>";
							strCurrentStatusText = "<b>Processed on:</b> " + Converter.CastToString(p_objReadingImportSchedule.LatestReadingImportActivity.StopDateTime.ToShortDateString()) + " at "+
								Converter.CastToString(p_objReadingImportSchedule.LatestReadingImportActivity.StopDateTime.TimeOfDay)+" <br/> <b>Initiated By:</b> "+p_objReadingImportSchedule.AddedBy;
							break;
                        case ImportMeterStatus.Running:
							lblCurrentStatusValue.Text = Converter.CastToString(ImportMeterStatus.Running) + "<br/>";
							strCurrentStatusText = "<b>Process Started on:</b> " + Converter.CastToString(p_objReadingImportSchedule.LatestReadingImportActivity.StartDateTime.ToShortDateString()) + " at "+
								Converter.CastToString(p_objReadingImportSchedule.LatestReadingImportActivity.StartDateTime.TimeOfDay)+ "<br/> <b>Initiated By:</b> "+p_objReadingImportSchedule.AddedBy;
							returnResult += DisableAndHideScheduleRunRerunControls(false);
							break;
						case ImportMeterStatus.Declined:
							lblCurrentStatusValue.Text = Converter.CastToString(ImportMeterStatus.Declined) + "<br/>";
							strCurrentStatusText =   " <b>Processed on: </b> "+  Converter.CastToString(p_objReadingImportSchedule.LatestReadingImportActivity.StopDateTime.ToShortDateString())+ " at " +
								Converter.CastToString(p_objReadingImportSchedule.LatestReadingImportActivity.StopDateTime.TimeOfDay)+" <br/> <b>Initiated By:</b> "+p_objReadingImportSchedule.AddedBy;							
							break;
					}
				}
				lblCurrentStatusValue.Text += strCurrentStatusText;
	
			}
			else
			{
				returnResult += new Result(this, AppletResultCodes.NOTFOUNDControl, ResultSeverity.Error, 
					"Unable to find label control named lblCurrentStatusValue in" 
					+" RenderRerunProcessCurrentStatus()");
			}
			return returnResult;
		}

		/// <summary>
		/// Puts the rerun routes page into the clicked tab, or into the cycle meter import pane's
		/// routes page when called without keys. The summary is then rendered as pending when the
		/// schedule starts at or after the latest activity's start, and as completed otherwise.
		/// </summary>
		private Result RenderRerunRoutesTab( params object[] p_objKeys)
		{
			// Initialize the result
			Result returnResult = Result.Success;

			if(p_objKeys.Length > 0)
			{
				returnResult += base.FillTab(this.VContext.SourceID, Converter.CastToString(p_objKeys[0]), PagePath + "/" + m_IMPORTRERUNROUTESPage);
			}
			else
			{
				returnResult += base.FillTab( m_CYCLEMETERIMPORTTabPane,
					m_ROUTESTabPage , PagePath + "/" + m_IMPORTRERUNROUTESPage);
			}
			if(returnResult.IsSuccess)
			{
				// Get the ReadingImportSchedule object from the Complist
				IReadingImportSchedule objReadingImportSchedule = CompList.GetByID(m_READINGIMPORTSCHEDULE) as IReadingImportSchedule;
				if(objReadingImportSchedule != null)
				{
					if( objReadingImportSchedule.Schedule.TimeSchedule.StartingDate >= objReadingImportSchedule.LatestReadingImportActivity.StartDateTime  )
					{
						returnResult += RenderImportSummarySection(true, objReadingImportSchedule );
					}
					else
					{
						// Call RenderImportSummarySection method.
						returnResult += RenderImportSummarySection(false, objReadingImportSchedule);
					}
				}
				else
				{
					returnResult += new Result(this,AppletResultCodes.NULLComponent, ResultSeverity.Error,
						"Null object ReadingImportSchedule in" + " CompList in RenderRerunRoutesTab().");
				}
			}
			return returnResult;
		}

		/// <summary>
		/// A schedule with any import activity gets the rerun layout with its summary section; one
		/// that has never run gets the scheduling layout with the editable route grid.
		/// </summary>
		private Result RenderRoutesTab( params object[] p_objKeys)
		{
			// Initialize the result
			Result returnResult = Result.Success;

			IReadingImportSchedule objReadingImportSchedule = CompList.GetByID(m_READINGIMPORTSCHEDULE) as IReadingImportSchedule;
			if(objReadingImportSchedule != null)
			{
				// Check if this Schedule has been Run at least once.
				if(objReadingImportSchedule.ReadingImportActivities.Count > 0)
				{
					returnResult += RenderRerunRoutesTab( p_objKeys );
				}
				else
				{
					returnResult += RenderScheduledRoutesTab( p_objKeys );
				}
			}
			else
			{
				returnResult += new Result(this,AppletResultCodes.NULLComponent, ResultSeverity.Error,
					"Null object ReadingImportSchedule in" + " CompList in RenderRoutesTab().");
			}
			return returnResult;
		}

		/// <summary>
		/// Appends the run duration to lblRunDuration, so any caption text already in the label
		/// stays in front of it. A pending schedule appends NullDefault.StringDefault. Otherwise a
		/// real duration needs both start and stop to differ from NullDefault.DateTimeDefault, or
		/// 00 hr 00 min 00 sec is shown. Run and rerun counters follow, and meter counts are
		/// rendered last, only if everything before them succeeded.
		/// </summary>
		private Result RenderRunNoDurationAndMetersDetail(bool p_bIsScheduled, IReadingImportSchedule p_objReadingImportSchedule)
		{
			Result returnResult = Result.Success;
			// Label for Run Duration
			Label lblRunDuration = FindControl(m_RUNDURATIONLabel) as Label;
			if(lblRunDuration != null)
			{
				if(p_bIsScheduled)
				{
					lblRunDuration.Text += NullDefault.StringDefault;
				}
				else
				{
					if(!p_objReadingImportSchedule.LatestReadingImportActivity.StopDateTime.Equals(NullDefault.DateTimeDefault) )
					{

						if(!p_objReadingImportSchedule.LatestReadingImportActivity.StartDateTime.Equals(NullDefault.DateTimeDefault) )
						{
                            lblRunDuration.Text += GetFormattedTime(new TimeSpan (p_objReadingImportSchedule.LatestReadingImportActivity.StopDateTime.Ticks 
															   - p_objReadingImportSchedule.LatestReadingImportActivity.StartDateTime.Ticks));
						}
						else
						{
							lblRunDuration.Text +="00 hr 00 min 00 sec";
						}
						
					}
					else
					{
						lblRunDuration.Text +="00 hr 00 min 00 sec";
					}
				}
			}
			else
			{
				returnResult += new Result(this, AppletResultCodes.NOTFOUNDControl, ResultSeverity.Error, 
					"Unable to find label control named lblRunDuration in" 
					+" RenderRunNoDurationAndMetersDetail()");
			}
			if(returnResult.IsSuccess)
			{
				Label lblRunCounter = FindControl(m_RUNCOUNTERLabel) as Label;
				Label lblRerunCounter = FindControl(m_RERUNCOUNTERLabel) as Label;

				if(lblRunCounter != null)
				{
					lblRunCounter.Text = Converter.CastToString(p_objReadingImportSchedule.RunNumber);
				}
				else
				{
					returnResult += new Result(this, AppletResultCodes.NOTFOUNDControl, ResultSeverity.Error, 
						"Unable to find label control named lblRunCounterValue in" 
						+" RenderRunNoDurationAndMetersDetail()");
				}
				if(lblRerunCounter != null)
				{
					lblRerunCounter.Text = Converter.CastToString(p_objReadingImportSchedule.RerunNumber);
				}
				else
				{
					returnResult += new Result(this, AppletResultCodes.NOTFOUNDControl, ResultSeverity.Error, 
						"Unable to find label control named lblRerunCounterValue in" 
						+" RenderRunNoDurationAndMetersDetail()");
				}
			}

			if(returnResult.IsSuccess)
			{
				returnResult += RenderMetersDetail(p_bIsScheduled, p_objReadingImportSchedule);
			}
			return returnResult;
		}

		/// <summary>
		/// Scheduling layout: fills the routes page, swaps its container to the routes-to-schedule
		/// control, then fills the grid in first-time mode. Each step runs only if the previous one
		/// succeeded.
		/// </summary>
		private Result RenderScheduledRoutesTab( params object[] p_objKeys)
		{
			//Initialize the result
			Result returnResult = Result.Success;
	
			if(p_objKeys.Length > 0)
			{
				returnResult += base.FillTab(this.VContext.SourceID, Converter.CastToString(p_objKeys[0]), PagePath + "/" + m_IMPORTROUTESPage);
			}
			else
			{
				returnResult += base.FillTab( m_CYCLEMETERIMPORTTabPane,
					m_ROUTESTabPage , PagePath + "/" + m_IMPORTROUTESPage);
			}
			if(returnResult.IsSuccess)
			{
				returnResult += SwapView(GetDecoratedName(m_READINGIMPORTROUTESUserControlContainer),PagePath + "/" + m_ROUTESTOSCHEDULEPage);
			}
			if(returnResult.IsSuccess)
			{
				returnResult += PopulateRoutesToScheduleGrid(true);
			}

			return returnResult;
		}

		/// <summary>
		/// Final checks before saving. When the setup forces export selection, the import is not a
		/// self import and every route allows rerun, all rows must be selected and all must have a
		/// file. Otherwise at least one selected route with a file is required. Setting the run time,
		/// saving and closing happen only when both flags end up true.
		/// </summary>
		private Result SaveImportReSchedule(IReadingImportSchedule p_objReadingImportSchedule, GridState p_gsRoutes,
			bool p_bIsValidImportFileFound, bool p_bIsRouteSelected, bool p_bIsScheduleForRerun, DateTime p_dtValidScheduleDateTime)
		{
			Result returnResult =  Result.Success;

			// Get Reading Import Setup
			IReadingImportSetup objReadingImportSetup = CompList.GetByID(m_READINGIMPORTSETUP) as IReadingImportSetup;
			// Counts rows whose rerun-allowed cell is not True. The forced all-or-nothing check
			// below applies only when this count is zero, the schedule is not a self import and
			// the setup forces export selection; the per-route checks apply in exactly the
			// remaining cases.
			if(objReadingImportSetup != null)
			{
				// Get all routes which are with no export templates
				int intRoutesWithNoExportTemplates = p_gsRoutes.Data.Table.Select("gcIsRerunAllowed<>'True'").Length;

				// Do the forcing check
				if(objReadingImportSetup.IsForceExportSelection && !p_objReadingImportSchedule.IsSelfImport &&
					intRoutesWithNoExportTemplates==NullDefault.IntDefault)
				{
					int intRowsInGrid = p_gsRoutes.Data.Table.Rows.Count;
					int intSelectedRows = p_gsRoutes.SelectedRows.Count;
					int intRoutesWithImportFiles = p_gsRoutes.Data.Table.Select("gcImportFileName<>''").Length;

					// Validations check

					bool ValidationsCheckPassed = (intRowsInGrid == intSelectedRows) && 
						(intSelectedRows == intRoutesWithImportFiles) &&
						(intRowsInGrid == intRoutesWithImportFiles);

					// For example, 5 rows, 5 selected and 4 with a file fail the check: both flags
					// become false, overriding the caller's values, and
					// NOTALLOWEDPartialImportSchedule is shown. With 5, 5 and 5, both flags become
					// true whatever the caller found.
					if(ValidationsCheckPassed)
					{
						p_bIsValidImportFileFound = true;
						p_bIsRouteSelected = true;
					}
					else
					{
						// Then stop everything before everything..
						p_bIsValidImportFileFound = false;
						p_bIsRouteSelected = false;
						returnResult += DisplayMessage(m_NOTALLOWEDPartialImportSchedule, m_PAGETITLE,
							NullDefault.StringDefault, NullDefault.StringDefault, NullDefault.StringDefault);
					}
				}
				// A route selected without a file shows NOTFOUNDImportFile, and no selected route
				// shows NOTSELECTEDRoutes; in both cases nothing is saved.
				if(p_objReadingImportSchedule.IsSelfImport || !objReadingImportSetup.IsForceExportSelection ||
					intRoutesWithNoExportTemplates > NullDefault.IntDefault)
				{
					// Check whether the user has selected atleast one row from the grid
					if(p_bIsRouteSelected)
					{	
						// Check whether the user has provided the Import File Names
						if(!p_bIsValidImportFileFound)
						{
							returnResult += DisplayMessage(m_NOTFOUNDImportFile, m_PAGETITLE,
								NullDefault.StringDefault, NullDefault.StringDefault, NullDefault.StringDefault);
						}
					}
					else
					{
						returnResult += DisplayMessage(m_NOTSELECTEDRoutes, m_PAGETITLE,
							NullDefault.StringDefault, NullDefault.StringDefault, NullDefault.StringDefault);
					}
				}
				if(p_bIsRouteSelected )
				{
					if(p_bIsValidImportFileFound)
					{
						// The run time is set on the schedule's task before ReScheduleImport
						// saves, and the view closes with Save only after the save succeeded.
						SetReadingImportTimeSchedule(p_objReadingImportSchedule, p_dtValidScheduleDateTime);
						returnResult += p_objReadingImportSchedule.ReScheduleImport();
						if(returnResult.IsSuccess)
						{
							returnResult += CloseView("Save");
						}
					}
				}
			}
			else
			{
				returnResult += new Result(this,AppletResultCodes.NULLComponent, ResultSeverity.Error,
					"Null object ReadingImportSetup in" + " CompList in OnReScheduleImport().");
			}
			return returnResult;
		}

		/// <summary>
		/// Opens details for the first selected row of the process history grid using its
		/// gcReadingImportActivityKey; with no selection it returns Success. A missing grid
		/// replaces the result with a NOTFOUNDControl error.
		/// </summary>
		private Result SelectRerunActivityKeyForMetersDetail( WaterMeterImportEnums.MeterStatus p_eMeterStatus )
		{
			Result returnResult = Result.Success;
			
			// Fetching GridState Object
			GridState gsImportProcessHistory = GetControlValueContaining(m_IMPORTPROCESSHISTORYGrid) as GridState;
			if(gsImportProcessHistory != null)
			{
				if(gsImportProcessHistory.SelectedRows.Count > NullDefault.IntDefault)
				{
					GridState.GridRow gridRow = gsImportProcessHistory.SelectedRows[0];
					if (gridRow != null)
					{ 
						returnResult += RenderImportedAndExceptionMetersDetail( gridRow.Cells["gcReadingImportActivityKey"].Value,p_eMeterStatus,WaterMeterImportEnums.MeterDetailFor.Activity);									
					}
				}
			}
			else
			{
				returnResult = new Result(this, AppletResultCodes.NOTFOUNDControl, ResultSeverity.Error, 
					"Unable to find Grid control named gsScheduledExportHistory" + " in SelectRerunActivityKeyForMetersDetail().");
			}

			return returnResult;
		}

		/// <summary>
		/// Works like the activity variant but reads gcReadingImportRouteDetailKey from the grid
		/// named by p_sGridID, so the details cover a single route of an activity.
		/// </summary>
		private Result SelectRerunRouteDetailKeyForMetersDetail( WaterMeterImportEnums.MeterStatus p_eMeterStatus, string p_sGridID )
		{
			Result returnResult = Result.Success;

			// Fetching GridState Object
			GridState objSelectedGridControl = GetControlValueContaining(p_sGridID) as GridState;
			if(objSelectedGridControl != null)
			{
				if(objSelectedGridControl.SelectedRows.Count > NullDefault.IntDefault)
				{
					GridState.GridRow gridRow = objSelectedGridControl.SelectedRows[0];
					if (gridRow != null)
					{ 
						returnResult += RenderImportedAndExceptionMetersDetail( gridRow.Cells[m_READINGIMPORTROUTEDETAILKEYGridColumn].Value,p_eMeterStatus,WaterMeterImportEnums.MeterDetailFor.Route);									
					}
				}
			}
			else
			{
				returnResult = new Result(this, AppletResultCodes.NOTFOUNDControl, ResultSeverity.Error, 
					"Unable to find Grid control named " + p_sGridID + " in SelectRerunRouteDetailKeyForMetersDetail().");
			}

			return returnResult;

		}

		/// <summary>
		/// Hides the concatenate routes checkbox for self imports. For other imports it only checks
		/// that the checkbox exists and reports NOTFOUNDControl if it does not.
		/// </summary>
		private Result SetLeftStyleAndHideControls( bool p_bIsSelfImport , bool p_bIsrunOrRerunCase )
		{
			Result returnResult = Result.Success;
			
			// Fetching the CheckBox Object
			CheckBox chkConcatenateRoutesToOneFile = FindControl(m_CONCATENATEROUTESTOONEFILECheckBox) as CheckBox;
			if(chkConcatenateRoutesToOneFile != null)
			{
				// Hide this column if its selfimport
				if(p_bIsSelfImport)
				{
					chkConcatenateRoutesToOneFile.Visible = false;
				}
			}
			else
			{
				returnResult += new Result(this, AppletResultCodes.NOTFOUNDControl, ResultSeverity.Error, 
					"Unable to find CheckBox control named chkConcatenateRoutesToOneFile" + " in SetLeftStyleAndHideControls().");
			}			
			
			return returnResult;
		}

		/// <summary>
		/// Copies the selected grid rows onto the schedule's import routes, reports routes that could
		/// not be rerun, then validates, sets the new run time and saves. In first-time mode an
		/// unselected route is marked excluded. In rerun mode an unselected route keeps its
		/// previous settings.
		/// </summary>
		private Result SetReadingImportRoutesToSchedule(IReadingImportSchedule p_objReadingImportSchedule, 
			bool p_bIsScheduleForRerun, DateTime p_dtValidScheduleDateTime)
		{
			Result returnResult = Result.Success;
			GridState gsRoutes = GetControlValueContaining(m_ROUTESTOSCHEDULEGrid) as GridState;
			if(gsRoutes != null)
			{

				if(gsRoutes.Data != null && gsRoutes.Data.Table != null)
				{
					StringBuilder sbRoutesAlreadyScheduled = new StringBuilder();
					bool boolAtleastOneRouteSelected = NullDefault.BoolDefault;
					bool boolValidImportFileFound = NullDefault.BoolDefault;
					// With no selected rows both loops are skipped and every flag stays at
					// NullDefault.BoolDefault, so no route is changed; SaveImportReSchedule then
					// reports the missing selection or the partial schedule.
					bool boolRouteSelectedInFirstRun = NullDefault.BoolDefault;
					// Selected rows are not null.
					if (gsRoutes.SelectedRows.Count > NullDefault.IntDefault)
					{
						// Each schedule route is matched against the selected rows by route key,
						// and the inner loop stops at the first match. The per-route flag is reset
						// so that exclusion in first-time mode depends only on this route's match.
						foreach(IReadingImportRoute objReadingImportRoute in p_objReadingImportSchedule.ReadingImportRoutes)
						{
							boolRouteSelectedInFirstRun = NullDefault.BoolDefault;
							{
								foreach(GridState.GridRow gridRow in gsRoutes.SelectedRows)
								{
									// Rows whose key is not above NullDefault.IntDefault are
									// skipped. The cycle type is parsed before the key comparison,
									// so every selected row with a valid key must hold a valid
									// enum name.
									if(Converter.CastToInt(gridRow.Cells[m_ROUTEKEYGridColumn].Value ) > NullDefault.IntDefault)
									{
										CycleImportType cycleImportType = (CycleImportType)Enum.Parse(typeof(CycleImportType), 
											Converter.CastToString(gridRow.Cells[m_CYCLEIMPORTTYPEGridColumn].Value));

										if( Converter.CastToInt(gridRow.Cells[m_ROUTEKEYGridColumn].Value ).Equals(objReadingImportRoute.Route.RouteKey))
										{
											// Evaluate the import routes to be updated as per validations
											if(p_bIsScheduleForRerun)
											{
												// Reschedule Run
												if(Converter.StringToBoolean(Converter.CastToString(gridRow.Cells[m_ISRERUNALLOWEDGridColumn].Value)))
												{
													// Rerun mode: a route that allows rerun counts as
													// selected. With a file, it gets the name, stays
													// included, and a cycle type of None becomes Import;
													// without a file, it is excluded from import.
													boolAtleastOneRouteSelected = true;

													if(!Converter.CastToString(gridRow.Cells[m_IMPORTFILENAMEGridColumn].Value).Equals(NullDefault.StringDefault))
													{
														boolValidImportFileFound = true;
														objReadingImportRoute.ImportFileName = Converter.CastToString(gridRow.Cells[m_IMPORTFILENAMEGridColumn].Value);
														objReadingImportRoute.IsExcludeFromImport = false;
														objReadingImportRoute.CycleImportType = cycleImportType == CycleImportType.None ? CycleImportType.Import : cycleImportType; 
														// If the row's directory equals the schedule's
														// ImportDirectoryPath, the match ends here and the
														// route's DirectoryPath is left unchanged. Any other
														// directory is stored with a trailing separator:
														// D:\in becomes D:\in\, while D:\in\ and D:/in/ stay
														// as they are.
														if (p_objReadingImportSchedule.ImportDirectoryPath.Equals(Converter.CastToString(gridRow.Cells[m_DIRECTORYPATHGridColumn].Value)))
														{
															break;
														}

														string strDirectoryPath = Converter.CastToString(gridRow.Cells[m_DIRECTORYPATHGridColumn].Value);
														if (!(strDirectoryPath.EndsWith("\\") || strDirectoryPath.EndsWith("/")))
														{
															strDirectoryPath = strDirectoryPath + "\\"; 
														}
						
														objReadingImportRoute.DirectoryPath = strDirectoryPath;
													}
													else
													{
														objReadingImportRoute.IsExcludeFromImport = true;
													}
												}
												else
												{
													// A selected route that disallows rerun is only
													// listed: its id and a comma are appended, giving
													// for example R1,R2, which is trimmed to R1,R2
													// before the message. The route itself is not
													// changed.
													sbRoutesAlreadyScheduled.Append(Converter.CastToString(gridRow.Cells[m_ROUTEIDGridColumn].Value));
													sbRoutesAlreadyScheduled.Append(",");
													sbRoutesAlreadyScheduled.ToString();
												}
											}
											else
											{
												// First Time Run
												boolAtleastOneRouteSelected = true;
												// First-time mode: any matching selected row marks
												// the route as selected, so the exclusion below is
												// skipped even when the row has no file. Only a row
												// with a file updates the name, directory, cycle
												// type and exclusion.
												boolRouteSelectedInFirstRun = true;

												if(!Converter.CastToString(gridRow.Cells[m_IMPORTFILENAMEGridColumn].Value).Equals(NullDefault.StringDefault))
												{
													if (!p_objReadingImportSchedule.ImportDirectoryPath.Equals(Converter.CastToString(gridRow.Cells[m_DIRECTORYPATHGridColumn].Value)))
													{
														string strDirectoryPath = Converter.CastToString(gridRow.Cells[m_DIRECTORYPATHGridColumn].Value);
														if (!(strDirectoryPath.EndsWith("\\") || strDirectoryPath.EndsWith("/")))
														{
															strDirectoryPath = strDirectoryPath + "\\"; 
														}
														objReadingImportRoute.DirectoryPath = strDirectoryPath;
													}
													objReadingImportRoute.ImportFileName = Converter.CastToString(gridRow.Cells[m_IMPORTFILENAMEGridColumn].Value);
													objReadingImportRoute.CycleImportType = cycleImportType == CycleImportType.None ? CycleImportType.Import : cycleImportType; 
													boolValidImportFileFound = true;
													objReadingImportRoute.IsExcludeFromImport = false;
												}
											}
											break;
										}
									}
								}
								// In first-time mode a route with no matching selected row is
								// excluded from import; in rerun mode it keeps its previous
								// settings.
								if(!p_bIsScheduleForRerun)
								{
									if(!boolRouteSelectedInFirstRun)
									{
										objReadingImportRoute.IsExcludeFromImport = true;
										
									}
								}
							}
						}
					}

					if (p_bIsScheduleForRerun && sbRoutesAlreadyScheduled.Length > NullDefault.IntDefault)
					{
                        // Drops the trailing comma and passes the listed routes as the message's
                        // format value; saving still goes on for the other routes.
                        sbRoutesAlreadyScheduled = sbRoutesAlreadyScheduled.Remove(sbRoutesAlreadyScheduled.Length - 1, 1);
						returnResult += DisplayMessage(m_ALREADYSCHEDULEDRoutes, m_PAGETITLE,
							NullDefault.StringDefault, NullDefault.StringDefault, sbRoutesAlreadyScheduled.ToString());
					}
					// The collected flags go to SaveImportReSchedule, which applies the setup
					// rules, sets the run time and saves.
					returnResult += SaveImportReSchedule(p_objReadingImportSchedule,gsRoutes, boolValidImportFileFound, boolAtleastOneRouteSelected, p_bIsScheduleForRerun, p_dtValidScheduleDateTime);
				}
			}
			else
			{
				returnResult += new Result(this, AppletResultCodes.NOTFOUNDControl, ResultSeverity.Error, 
					"Unable to find GridState control named gsRoutes in" + " SetReadingImportRoutesToSchedule()");
			}
			return returnResult;
		}

		/// <summary>
		/// Asks the schedule's task to run at the given time for this schedule key and Schedule,
		/// applying Assert to the returned result; no Result is passed back to the caller.
		/// </summary>
		private void SetReadingImportTimeSchedule(IReadingImportSchedule importSchedule, DateTime scheduledDate)
		{
			importSchedule.Schedule.Task.ScheduleToRun(scheduledDate, importSchedule.ReadingImportScheduleKey,
				importSchedule.Schedule).Assert();
        }

		/// <summary>
		/// Shared path of the Rerun and Reschedule buttons. After the date and code checks, it goes
		/// on only when the import RunNumber equals the export schedule's RunNumber or the schedule
		/// is a self import. For example, 3 and 3 goes on, while 3 and 4 returns Success without a
		/// message.
		/// </summary>
		private Result ValidateAndScheduleRunRerun( bool p_bIsRerun )
		{
			Result returnResult = Result.Success;

			// Vairable to be initialized
			bool boolValidDateTime = false;
			DateTime initialValidSchedule;
			returnResult += ValidateScheduleDateTime(out boolValidDateTime,out initialValidSchedule);

			if(returnResult.IsSuccess)
			{
				if(boolValidDateTime)
				{
					//Get the ReadingImportSchedule object from the Complist
					IReadingImportSchedule objReadingImportSchedule = CompList.GetByID(m_READINGIMPORTSCHEDULE) as IReadingImportSchedule;
					if( objReadingImportSchedule != null)
					{
						//Validate special characters
						bool bIsInvalid;
						returnResult += ValidateSpecialCharacters(objReadingImportSchedule, out bIsInvalid);
						if(returnResult.IsSuccess && !bIsInvalid)
						{
							if( objReadingImportSchedule.RunNumber.Equals( objReadingImportSchedule.ReadingExportSchedule.RunNumber)||
								objReadingImportSchedule.IsSelfImport)
							{
								// A pending schedule keeps its mode from IsRerun. A completed
								// schedule is saved in rerun mode; the Rerun button sets IsRerun
								// first, and the Reschedule button leaves it as it was.
								if( objReadingImportSchedule.Schedule.TimeSchedule.StartingDate >= 
									objReadingImportSchedule.LatestReadingImportActivity.StartDateTime  )
								{
									if(objReadingImportSchedule.IsRerun)
									{
										returnResult += SetReadingImportRoutesToSchedule(objReadingImportSchedule, true, initialValidSchedule);
									}
									else
									{ 
										returnResult += SetReadingImportRoutesToSchedule(objReadingImportSchedule, false, initialValidSchedule);
									}
								}
								else
								{
									if(p_bIsRerun)
									{
										objReadingImportSchedule.IsRerun = true;
									}
									returnResult += SetReadingImportRoutesToSchedule(objReadingImportSchedule, true, initialValidSchedule);
								}
							}
						}
					}
				}
			}
			return returnResult;
		}

		/// <summary>
		/// Method to validate user input in Schedule/Reschedule DatTime ControlState.
		/// </summary>
		private Result ValidateScheduleDateTime(out bool p_bIsValidScheduleDateTime, out DateTime p_dtValidScheduleDateTime)
		{
			Result returnResult = Result.Success;

			p_bIsValidScheduleDateTime = true;
			// Convert.ToDateTime turns a null value into DateTime.MinValue and throws
			// FormatException for text that is not a date. A value equal to
			// NullDefault.DateTimeDefault is replaced by the server's current time.
			p_dtValidScheduleDateTime = Convert.ToDateTime(GetControlValueContaining(m_SCHEDULEDATETIMEEditBox));
			DateTime currentDateTime = Welririx.Core.ServerApplication.GetDateNow();
			if(p_dtValidScheduleDateTime.Equals(NullDefault.DateTimeDefault))
			{
				p_dtValidScheduleDateTime = currentDateTime;
			}

			// VerifyScheduleDate may adjust the value through ref, and the flag takes its success.
			// On failure, INVALIDScheduleDateTime is shown and the caller sees the flag as false.
			p_bIsValidScheduleDateTime = p_dtValidScheduleDateTime.VerifyScheduleDate( ref p_dtValidScheduleDateTime ).IsSuccess;
			if(!p_bIsValidScheduleDateTime)
			{
				returnResult += DisplayMessage(m_INVALIDSCHEDULEDATETIME, m_PAGETITLE,
					NullDefault.StringDefault, NullDefault.StringDefault, NullDefault.StringDefault);
			}
			return returnResult;
		}		

		/// <summary>
		/// Checks the sender code first, then the receiver code, each with CheckSpecialCharacters.
		/// A bad code switches to the import options tab and attaches a validation message to that
		/// code's edit box. The out flag is true when either code failed.
		/// </summary>
		private Result ValidateSpecialCharacters(IReadingImportSchedule p_objReadingImportSchedule,out bool p_bHasSpecialCharacter)
		{
			Result returnResult = Result.Success;
			p_bHasSpecialCharacter = NullDefault.BoolDefault;
			bool hasSpecialCharacter = NullDefault.BoolDefault; 
			returnResult += CheckSpecialCharacters(p_objReadingImportSchedule.SenderCode, out hasSpecialCharacter);
			if(returnResult.IsSuccess)
			{
				if(hasSpecialCharacter)
				{
					p_bHasSpecialCharacter = hasSpecialCharacter;
					returnResult += SetCurrentTab(m_CYCLEMETERIMPORTTabPane, m_IMPORTOPTIONSTabPage);
					if(returnResult.IsSuccess)
					{
						returnResult += DisplayMessage(m_INVALIDSENDERCODE, NullDefault.StringDefault,
							NullDefault.StringDefault, m_SENDERCODEEditBox, NullDefault.StringDefault);
					}
				}
				
			}
			if(returnResult.IsSuccess)
			{
				returnResult += CheckSpecialCharacters(p_objReadingImportSchedule.ReceiverCode, out hasSpecialCharacter);
				if(returnResult.IsSuccess)
				{
					if(hasSpecialCharacter)
					{
						p_bHasSpecialCharacter = hasSpecialCharacter;
						returnResult += SetCurrentTab(m_CYCLEMETERIMPORTTabPane, m_IMPORTOPTIONSTabPage);
						if(returnResult.IsSuccess)
						{
							returnResult = DisplayMessage(m_INVALIDRECEIVERCODE, NullDefault.StringDefault,
								NullDefault.StringDefault, m_RECEIVERCODEEditBox, NullDefault.StringDefault);
						}
					}
				}
			}
			return returnResult;
		}

		/// <summary>
		/// Builds a tab page whose Method names the handler that fills its content, as
		/// RenderImportSummarySection does with OnClickRerunHistoryTab.
		/// </summary>
		private TabPage CreateTabPage( string p_sTabPageID , string p_sTabTitle , string p_sMethod)
		{
			// Create a new TabPage
			TabPage currentpage = new TabPage();
			// Assign an ID
			currentpage.ID= p_sTabPageID;
			// Assign the title
			currentpage.Title= p_sTabTitle;
			// Assign the method that renders the page's content
			currentpage.Method = p_sMethod;
			// Return the new TabPage
			return currentpage;
		}

		/// <summary>
		/// Disables the direct children of each named group area; controls nested inside child
		/// containers are not reached. Unknown group area IDs are skipped without an error, and an
		/// exception during enumeration becomes FAILEDOperation.
		/// </summary>
		private Result DisableControls(bool p_bIsEnabled ,params object[] p_objGroupAreaIDs)
		{
			Result returnResult = Result.Success;
			
			foreach(string strGroupAreaID in p_objGroupAreaIDs)
			{
				// Fetch the object of the Group Area controls.
				GroupArea currentGroupArea = FindControl(strGroupAreaID)  as GroupArea ;
				if(currentGroupArea != null)
				{
					// Enumerate the controls inside a group area control.
					try
					{
						System.Collections.IEnumerator objControlEnumerator = currentGroupArea.Controls.GetEnumerator();
						while( objControlEnumerator.MoveNext() )
						{
							returnResult += DisableInnerControls(objControlEnumerator , p_bIsEnabled);
						}
					}
					catch(Exception err )
					{
						returnResult += new Result(this, AppletResultCodes.FAILEDOperation, ResultSeverity.Error, 
							err.Message + " in DisableControls()."); 
					}
				}
			}
			return returnResult;
		}
 
		/// <summary>
		/// Queues a client command that sets the enabled attribute to false when the current
		/// control is an edit box, drop-down, checkbox or radio button; other control types are
		/// left as they are.
		/// </summary>
		private Result DisableInnerControls(System.Collections.IEnumerator p_objControlEnumerator, bool p_bIsEnabled)
		{
			Result returnResult = Result.Success;
			if(p_objControlEnumerator.Current is EditBox)
			{
				EditBox currentEditBox = p_objControlEnumerator.Current as EditBox;
				if(currentEditBox != null)
				{
					returnResult += Page.AddCommand(new CmdSetControlAttribute(currentEditBox.ClientID, "enabled", false));
				}
			}
			else if(p_objControlEnumerator.Current is DropDownBox)
			{
				DropDownBox currentDDBox =  p_objControlEnumerator.Current as DropDownBox; 
				if(currentDDBox != null)
				{
					returnResult +=Page.AddCommand(new CmdSetControlAttribute(currentDDBox.ClientID, "enabled", false));
				}
			}
			else if(p_objControlEnumerator.Current is CheckBox)
			{
				CheckBox currentChkBox  = p_objControlEnumerator.Current as CheckBox;
				if(currentChkBox != null)
				{
					returnResult +=Page.AddCommand(new CmdSetControlAttribute(currentChkBox.ClientID, "enabled", false));
				}
			}
			else if(p_objControlEnumerator.Current is RadioButton)
			{
				RadioButton currentRadioButton = p_objControlEnumerator.Current as RadioButton;
				if(currentRadioButton != null)
				{
					returnResult +=Page.AddCommand(new CmdSetControlAttribute(currentRadioButton.ClientID, "enabled", false));
				}
			}
			return returnResult;
		}

		/// <summary>
		/// Formats a span as hours, minutes within the hour and seconds within the minute. For 1 h
		/// 2 min 5 s, TotalMinutes 62.08 % 60 gives 2 and TotalSeconds 3725 % 60 gives 5, so the
		/// text is 1 hr 2 min 5 sec. Absolute values make a stop time earlier than the start show
		/// as a positive span.
		/// </summary>
		private string GetFormattedTime(TimeSpan p_TS)
		{
            StringBuilder strDuration = new StringBuilder();
            strDuration.Append(Converter.CastToInt(Math.Abs(p_TS.TotalHours)) + " hr ");

            double minutes = Math.Abs(p_TS.TotalMinutes);
            strDuration.Append(Converter.CastToInt(minutes % 60) + " min ");

            double seconds = Math.Abs(p_TS.TotalSeconds);
            strDuration.Append(Converter.CastToInt(seconds % 60) + " sec");

            return strDuration.ToString();
		}
		#endregion Private Methods

		#region ResultCodes

		/// <summary>
		/// Result codes attached to the Result objects this applet raises; they are static fields,
		/// not constants, numbered 0 to 4.
		/// </summary>
		public struct AppletResultCodes
		{
			public static long NULLComponent			= 0;
			public static long FAILEDOperation			= 1;
			public static long NOTFOUNDControl			= 2;
			public static long FAILEDLoad				= 3;
			public static long INVALIDKey				= 4;

		}
		#endregion ResultCodes
	}
}
