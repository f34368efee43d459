/*
 * Drives a popup that creates or edits a water meter reading import schedule, either built from an
 * earlier reading export schedule or as a self import of one chosen file. SetDefaultValues
 * registers the import setup, export schedule and import schedule components in CompList. InitView
 * may load an existing export or import schedule by key before opening the window, and InitialLoad
 * then copies setup defaults onto a schedule that is not yet saved. Tab handlers fill the
 * import-options and routes tabs, and file-picker callbacks write chosen file names into rows of
 * the routes grid. The schedule button handlers check the date, the codes, the template and the
 * route selection, copy grid rows into import routes, attach a one-time schedule and batch task
 * details, and save.
 */
using System;
using System.Text;
using System.Data;
using System.Collections;
using System.Configuration;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text.RegularExpressions;

using Welririx.Core;
using Welririx.Core.Extensions;
using Welririx.Core.Business;
using Welririx.Core.BatchProcessing;
using Welririx.Core.ConfigurationNew.Derived.BatchManager;
using Welririx.Core.ConfigurationNew.Derived.MeterManagement;
using Welririx.Core.ConfigurationNew;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using Welririx.Resources;
using Welririx.MeterManagement.WaterExport;

namespace Welririx.MeterManagement.Water
{
	/// <summary>
	/// Every handler reaches the shared schedule objects through CompList.GetByID with the IDs
	/// declared below, and remembers page choices across requests with SaveStateValue and
	/// GetStateValue, so those IDs and state keys are the contract between the handlers.
	/// </summary>
	public class WaterMeterImportCreateScheduleApplet : ChildVisualApplet
	{
		/// <summary>
		/// Codes attached to the Result objects this applet builds. NULLComponent marks a null
		/// component and, in several places, a grid state that is missing. NOTFOUNDControl marks a
		/// page control that is missing, and FAILEDOperation marks an exception caught in a
		/// handler.
		/// </summary>
		public struct AppletResultCodes
		{
			public static long NULLComponent = 0l;
			public static long NOTFOUNDControl = 1l;
			public static long FAILEDOperation = 2l;
		}

		#region Constants

		/// <summary>
		/// File name of the popup page; PageUrl joins it to base.PagePath with a forward slash.
		/// </summary>
		private const string m_PAGEURL					= "WaterMeterImportCreateSchedule.aspx";

		// applets used in this page
		private const string m_ASCXIMPORTOPTIONS			= "WaterMeterImportCreateScheduleOptionTab.ascx";
		/// <summary>
		/// The routes tab control and the self-import tab control are alternatives:
		/// OnClickRoutesTab loads one or the other into the same tab, depending on the SelfImport
		/// state value.
		/// </summary>
		private const string m_ASCXROUTESTABS				= "WaterMeterImportCreateScheduleRoutesTab.ascx";
		private const string m_ASCXSELFIMPORTTAB			= "WaterMeterImportCreateScheduleSelfImportTab.ascx";

		/// <summary>
		/// Monikers are passed to NewComponent, and the short IDs beside them are the keys under
		/// which SetDefaultValues stores each component in CompList for later GetByID calls.
		/// </summary>
		private const string m_READINGIMPORTSETUPSMoniker	= "Welririx.MeterManagement.Water.ReadingImportSetupCollection";
		private const string m_READINGIMPORTSETUPMoniker	= "Welririx.MeterManagement.Water.ReadingImportSetup";
		private const string m_READINGIMPORTSETUP			= "ReadingImportSetup";
		private const string m_READINGEXPORTSCHEDULEMoniker = "Welririx.MeterManagement.Water.ReadingExportSchedule";
		private const string m_READINGEXPORTSCHEDULE		= "ReadingExportSchedule";
		private const string m_READINGIMPORTSCHEDULEMoniker = "Welririx.MeterManagement.Water.ReadingImportSchedule";
		private const string m_READINGIMPORTROUTEMoniker	= "Welririx.MeterManagement.Water.ReadingImportRoute";
		private const string m_READINGIMPORTSCHEDULE		= "ReadingImportSchedule";

		/// <summary>
		/// Child applet used by both import-file pickers; it is opened at the schedule's
		/// ImportDirectoryPath with the "RELATIVEPATH" option.
		/// </summary>
		private const string m_WATERMETERIMPORTINFOVIEWERDIRECTORYSEARCHAPPLETMoniker = 
															"Welririx.Core.DataInput.DirectoryFileSearchApplet";
		/// <summary>
		/// Child applet that returns a folder path, written back into the ebImportDirectoryPath
		/// edit box.
		/// </summary>
		private const string m_EXPORTDIRECTORYSEARCHMoniker	= "Welririx.Core.DataOutput.DirectoryFolderPathSearchApplet";

		// Controls on page
		private const string m_RECEIVERCODEEditBox			= "ebReceiverCode";
		/// <summary>
		/// DisableControls matches these IDs by substring against ClientID to keep the sender and
		/// receiver code boxes editable while it disables other controls.
		/// </summary>
		private const string m_SENDERCODEEditBox			= "ebSenderCode";
		/// <summary>
		/// The import file template drop-down; PopulateControl fills it, ValidateDropDownBox
		/// attaches its error message to it, and OnClickImportOptionTab gives it focus.
		/// </summary>
		private const string m_IMPORTFILETEMPLATEDropDown	= "ddImportFileTemplate";
		/// <summary>
		/// ID of the routes grid; its GridState supplies the rows, the selection and the data table
		/// that the route handlers read and update.
		/// </summary>
		private const string m_ROUTESTOSCHEDULEGrid			= "gdRoute";

		// Route Grid Column Constant
		private const string m_IMPORTFILENAMEGridColumn		= "gcImportFileName";
		/// <summary>
		/// These column names must match the columns that CreateReadingRoutesDataTable adds,
		/// because rows are read and written by these names.
		/// </summary>
		private const string m_CYCLEIMPORTTYPEGridColumn	= "gcCycleImportType";
		/// <summary>
		/// Rows whose route key is not above NullDefault.IntDefault are skipped whenever routes are
		/// selected automatically.
		/// </summary>
		private const string m_ROUTEKEYGridColumn			= "gcRouteKey";

		// Configuration Component Params
		private const string m_NODETEMPLATE					= "ImportTemplate";

		// Statevalue
		private const string		m_SVIMPORTEXPORTROUTEKEY		= "ImportExportRouteKey";
		/// <summary>
		/// Presence of this state value, rather than its text, is what OnClickImportOptionTab
		/// treats as self-import mode; OnClickRoutesTab also converts it to bool.
		/// </summary>
		private const string		m_SVSELFIMPORT					= "SelfImport";
		#endregion

		protected override string PageUrl
		{
			get 
			{
				// Built on each call from the base page path, so the page moves with PagePath.
				return base.PagePath + "/" + m_PAGEURL;
			}
		}

		// FUNCTIONS
		protected override Result SetDefaultValues()
		{
			// Results are summed with +=, so one null component records an error while the
			// remaining components are still created; callers see the combined IsSuccess.
			Result results = Result.Success;

			results += base.SetDefaultValues();

			// Query ReadingImportSetup Information
			if( results.IsSuccess )
			{
				// Each component is added to CompList under its short ID; a component missing here
				// makes later handlers that look it up report NULLComponent instead of throwing.
				IReadingImportSetup objReadingImportSetup = 
					NewComponent( m_READINGIMPORTSETUPMoniker, CurrentUser ) as IReadingImportSetup;

				if( objReadingImportSetup != null )
				{
					CompList.Add( objReadingImportSetup, m_READINGIMPORTSETUP );
				}
				else
				{
					results += new Result( this, AppletResultCodes.NULLComponent, ResultSeverity.Error, 
						"ReadingImportSetup is NULL in SetDefaultvalues()" );
				}

				IReadingExportSchedule objReadingExportSchedule = 
					NewComponent( m_READINGEXPORTSCHEDULEMoniker, CurrentUser ) as IReadingExportSchedule;

				if( objReadingExportSchedule != null )
				{
					CompList.Add( objReadingExportSchedule, m_READINGEXPORTSCHEDULE );
				}
				else
				{
					results += new Result( this, AppletResultCodes.NULLComponent, ResultSeverity.Error, 
						"ReadingExportSchedule is NULL in SetDefaultvalues()" );
				}

				IReadingImportSchedule objReadingImportSchedule = 
					NewComponent( m_READINGIMPORTSCHEDULEMoniker, CurrentUser ) as IReadingImportSchedule;

				if( objReadingImportSchedule != null )
				{
					CompList.Add( objReadingImportSchedule, m_READINGIMPORTSCHEDULE );
				}
				else
				{
					results += new Result( this, AppletResultCodes.NULLComponent, ResultSeverity.Error, 
						"ReadingImportSchedule is NULL in SetDefaultvalues()" );
				}
			}

			return results;
		}

		protected override void CleanUpStateSettings()
		{
			// Clears both state values after the base cleanup, so the route key and the
			// self-import flag do not carry over into the applet's next opening.
			base.CleanUpStateSettings();

			// Clear state values
			ClearStateValue( m_SVIMPORTEXPORTROUTEKEY );
			ClearStateValue( m_SVSELFIMPORT );
		}

		/// <summary>
		/// First Entry from page that use this applet
		/// </summary>
		/// <returns></returns>
		public override Result InitView()
		{
			// Entry point for creating a self import. Without the access right nothing is opened
			// and Success is still returned.
			Result results = Result.Success;

			// Check security for Creating new self import schedule
			if( CurrentUser.HasAccess( 42594 ) )
			{
				// Stored before the window opens, so that the tab handlers running inside the
				// popup load the self-import tab and enable the cycle-based checkbox.
				SaveStateValue( m_SVSELFIMPORT, "true" );

				results += OpenWindow( PageUrl, 935, 636, WindowOptions.Plain );
			}

			return results;
		}

		/// <summary>
		/// First Entry from other page that use this applet
		/// </summary>
		/// <param name="p_iReadingExportScheduleKey"></param>
		/// <param name="p_iReadingImportScheduleKey"></param>
		/// <param name="p_CycleImportType"></param>
		/// <returns></returns>
		public Result InitView( int p_iReadingExportScheduleKey, 
			int p_iReadingImportScheduleKey, CycleImportType p_CycleImportType )
		{
			// Entry point from another page. Manual cycle imports become self imports; otherwise
			// an import schedule key of 1 or less means a new schedule based on the given export
			// schedule, and a larger key means the existing import schedule is loaded for editing.
			Result results = Result.Success;

			// Check security for Creating new self import schedule
			if( CurrentUser.HasAccess( 42594 ) )
			{
				// Show Self Import tab if self import
				if( p_CycleImportType == CycleImportType.Manual )
				{
					SaveStateValue( m_SVSELFIMPORT, "true" );
				}
				else
				{
					// Keys of 1 or less are treated throughout this applet as not yet saved, so
					// only keys of 2 and above are loaded from storage.
					if( p_iReadingImportScheduleKey <= 1 )
					{
						// Sets the export schedule key and loads it;
						// LoadReadingImportScheduleSetupValues later sees a key above 1 and copies
						// its codes and run number into the new import schedule.
						results += LoadReadingExportSchedule( p_iReadingExportScheduleKey );
					}
					else
					{
						// Loading the import schedule gives it a key above 1, which switches the
						// routes grid, the route saving and the options tab onto their edit paths.
						results += LoadReadingImportSchedule( p_iReadingImportScheduleKey );
					}
				}

				if( results.IsSuccess )
				{
					// The window is opened only when the access check passed and any load
					// succeeded, so a failed load returns its errors without showing the popup.
					results += OpenWindow( PageUrl, 925, 686, WindowOptions.Plain );
				}				
			}

			return results;
		}

		protected override Result InitialLoad()
		{
			Result results = Result.Success;

			// The import setup is loaded only after the base initial load succeeds; it fills
			// defaults into the import schedule that SetDefaultValues registered.
			results += base.InitialLoad();

			if( results.IsSuccess )
			{
				// Load Default Import Setup
				results += LoadReadingImportSetup();
			}

			return results;
		}

		/// <summary>
		/// Event handler for open file save file dialog when self import
		/// </summary>
		/// <returns></returns>
		public Result OnClickImportFileWhenSelfImport()
		{
			// Opens the file search applet at the schedule's import directory; the chosen file
			// comes back through OnCloseImportFilePopupWhenSelfImport, which writes it into the
			// lblFileName label.
			Result results = Result.Success;

			IReadingImportSchedule objReadingImportSchedule = 
				CompList.GetByID( m_READINGIMPORTSCHEDULE ) as IReadingImportSchedule;

			if( objReadingImportSchedule != null )
			{
				results += CallChildApplet( m_WATERMETERIMPORTINFOVIEWERDIRECTORYSEARCHAPPLETMoniker,
					new EventDelegate( OnCloseImportFilePopupWhenSelfImport ), 
					objReadingImportSchedule.ImportDirectoryPath, true, "RELATIVEPATH" );
			}
			else
			{
				results += new Result( this, AppletResultCodes.NULLComponent, ResultSeverity.Error,
					"Null object ReadingExportSchedule in CompList in OnClickOpenImportFilePopup()." );
			}

			return results;
		}

		public Result OnCloseImportFilePopupWhenSelfImport( params object[] p_objFileInfo )
		{
			Result results = Result.Success;

			// An empty or null callback array, such as a closed dialog, leaves the label
			// unchanged.
			if( p_objFileInfo != null && p_objFileInfo.Length > NullDefault.IntDefault )
			{
				// The fixed "File Name : " prefix matters: OnClickScheduleButtonWhenSelfImport
				// later takes the text from index 11 and trims it to get back the bare file name.
				results += SetControlValueContaining( "lblFileName", 
					"File Name : " + Converter.CastToString( p_objFileInfo[0] ) );
			}

			return results;
		}

		/// <summary>
		/// Event handler for open file save file dialog
		/// </summary>
		/// <param name="p_objImportExportRouteKey"></param>
		/// <returns></returns>
		public Result OnClickOpenImportFilePopup( object p_objImportExportRouteKey )
		{
			// The row key must be saved before the child applet opens, because
			// OnCloseImportFilePopup receives only the file info and uses this state value to find
			// the row to update.
			Result results = Result.Success;

			// Save state value for import export route key
			SaveStateValue( m_SVIMPORTEXPORTROUTEKEY, p_objImportExportRouteKey );

			IReadingImportSchedule objReadingImportSchedule = 
				CompList.GetByID( m_READINGIMPORTSCHEDULE ) as IReadingImportSchedule;

			if( objReadingImportSchedule != null )
			{
				// Same file search applet and start folder as the self-import picker, but the
				// callback updates grid rows instead of a label.
				results += CallChildApplet( m_WATERMETERIMPORTINFOVIEWERDIRECTORYSEARCHAPPLETMoniker,
					new EventDelegate( OnCloseImportFilePopup ), 
					objReadingImportSchedule.ImportDirectoryPath, true, "RELATIVEPATH" );
			}
			else
			{
				results += new Result( this, AppletResultCodes.NULLComponent, ResultSeverity.Error,
					"Null object ReadingExportSchedule in CompList in OnClickOpenImportFilePopup()." );
			}

			return results;
		}

		/// <summary>
		/// Event handler for open file save file dialog
		/// </summary>
		/// <param name="p_objFileInfo"></param>
		public Result OnCloseImportFilePopup( params object[] p_objFileInfo )
		{
			// Callback for the routes-grid file picker. Index 0 of the array is taken as the file
			// name and index 1 as a full path. The chosen name is written into one row, or into
			// all rows when the export schedule joins its routes into one file, and each updated
			// row is marked Auto or Manual.
			Result results = Result.Success;

			if( p_objFileInfo != null && p_objFileInfo.Length > NullDefault.IntDefault )
			{
				GridState objGridState = GetControlValueContaining( m_ROUTESTOSCHEDULEGrid ) as GridState;

				if( objGridState != null )
				{
					if( objGridState.Data != null )
					{	
						IReadingImportSchedule objReadingImportSchedule = 
							CompList.GetByID( m_READINGIMPORTSCHEDULE ) as IReadingImportSchedule;

						if( objReadingImportSchedule != null )
						{
							try
							{
								string sDirectoryPath = NullDefault.StringDefault;
								// The path is cut at its last backslash to keep the folder, for
								// example "C:\imports\rm.dat" becomes "C:\imports". A path with no
								// backslash makes Substring throw, which the catch below turns
								// into a FAILEDOperation result.
								sDirectoryPath = Converter.CastToString( p_objFileInfo[1] );
								
								if( sDirectoryPath.Length > 0 )
								{
									sDirectoryPath = sDirectoryPath.Substring( 0,
										sDirectoryPath.LastIndexOf("\\") ).Trim();
								}

								DataTable dtbl = objGridState.Data.Table;

								// When the export wrote every route into one file, that single
								// import file covers every row, so the name, folder and match
								// result are applied to all of them.
								if( objReadingImportSchedule.ReadingExportSchedule.IsConcatRoutesToOneFile )
								{
									foreach( DataRow dr in dtbl.Rows )
									{
										// We will be using the same file name for all
										// entries
										dr[ m_IMPORTFILENAMEGridColumn ] = 
											Converter.CastToString( p_objFileInfo[0] );
										dr[ "gcDirectoryPath" ] = sDirectoryPath.Trim();

										bool bMatched = NullDefault.BoolDefault;

										// A name equal to the one predicted from the row's export
										// file gives "Auto"; any other name gives "Manual".
										// GetReadingImportExportRoutesToSave later parses this
										// text back into CycleImportType.
										results += MatchImportExportFileName(
											objReadingImportSchedule.ReadingExportSchedule,
											Converter.CastToString( p_objFileInfo[0] ),
											Converter.CastToString( dr["gcExportFileName"] ),
											out bMatched );

										if( results.IsSuccess )
										{
											dr[ m_CYCLEIMPORTTYPEGridColumn ] =
												( bMatched ) ? "Auto" : "Manual";
										}
									}
								}
								else
								{
									// Otherwise only the row whose key OnClickOpenImportFilePopup
									// saved is updated; with no saved key, or no matching row,
									// nothing changes.
									object objImportExportRouteKey = GetStateValue( m_SVIMPORTEXPORTROUTEKEY );

									if( objImportExportRouteKey != null )
									{
										// Single quotes in the key are doubled so the value stays
										// one string literal inside the DataTable filter
										// expression.
										DataRow[] dr = dtbl.Select( "gcImportExportRouteKey = '" +
											Converter.CastToString( objImportExportRouteKey ).Replace( "'", "''" ) + "'" );

										if( dr.Length > NullDefault.IntDefault )
										{
											dr[0][ m_IMPORTFILENAMEGridColumn ] =
												Converter.CastToString( p_objFileInfo[0] );
											dr[0][ "gcDirectoryPath" ] = sDirectoryPath.Trim();

											bool bMatched = NullDefault.BoolDefault;

											results += MatchImportExportFileName(
												objReadingImportSchedule.ReadingExportSchedule,
												Converter.CastToString( p_objFileInfo[0] ),
												Converter.CastToString( dr[0]["gcExportFileName"] ),
												out bMatched );

											if( results.IsSuccess )
											{
												dr[0][ m_CYCLEIMPORTTYPEGridColumn ] =
													( bMatched ) ? "Auto" : "Manual";
											}
										}
									}	
								}
									
								// Changes are accepted before the refresh, so the grid shows the
								// new file names and Auto/Manual values as its current data.
								dtbl.AcceptChanges();

								results += objGridState.Refresh( true );
							}
							catch( Exception e )
							{
								// Any exception while updating rows, such as a short file info
								// array or a bad path, is reported as FAILEDOperation instead of
								// escaping the handler.
								results += new Result( this, AppletResultCodes.FAILEDOperation,
									ResultSeverity.Error, e.Message + " in OnCloseImportFilePopup()" );
							}
						}
						else
						{
							results += new Result( this, AppletResultCodes.NULLComponent, ResultSeverity.Error,
								"Null object ReadingExportSchedule in CompList in OnClickOpenImportFilePopup()." );
						}
					}
				}
				else
				{
					results += new Result( this, AppletResultCodes.NOTFOUNDControl, 
						ResultSeverity.Error, "Unable to find GridState in OnCloseImportFilePopup()" );
				}
			}

			return results;
		}

		/// <summary>
		/// Event handler for schedule button click when self import
		/// </summary>
		/// <returns></returns>
		public Result OnClickScheduleButtonWhenSelfImport()
		{
			// Each check below runs only while results is successful and bCanSchedule is still
			// true, so the first failed check stops the rest; order: date, codes, template, file
			// name, task details, save.
			Result results = Result.Success;

			if( ValidatePageControls() )
			{
				// Validate Schedule time first
				bool bCanSchedule = NullDefault.BoolDefault;
				// ValidateScheduleTime may move the date in the edit box; LoadTimeScheduleDetails
				// later reads the box again, so it picks up the adjusted value.
				results += ValidateScheduleTime( "ebSchduleDate", out bCanSchedule );

				IReadingImportSchedule objReadingImportSchedule = 
					CompList.GetByID( m_READINGIMPORTSCHEDULE ) as IReadingImportSchedule;

				if( objReadingImportSchedule != null )
				{
					// Check for invalid characters in SenderCode and ReceiverCode
					if( results.IsSuccess )
					{
						if( bCanSchedule )
						{
							results += ValidateSpecialCharacters( objReadingImportSchedule, 
								out bCanSchedule );
						}
					}

					// Validate if drop down box has valid selection
					if( results.IsSuccess )
					{
						if( bCanSchedule )
						{
							results += ValidateDropDownBox( objReadingImportSchedule, out bCanSchedule );
						}
					}

					if( results.IsSuccess )
					{
						if( bCanSchedule )
						{
							// The label text is the only record of the chosen self-import file; a
							// label left empty shows the NoImportFileSelected message and nothing
							// is saved.
							object objFileName = GetControlValueContaining( "lblFileName" );

							if( objFileName != null )
							{
								string sFileName = Converter.CastToString( objFileName );

								if( sFileName.Length > 0 )
								{
									// Export schedule key 1 marks the schedule as having no linked
									// export, the same value LoadReadingImportScheduleSetupValues
									// uses for self imports.
									objReadingImportSchedule.ReadingExportSchedule.ReadingExportScheduleKey = 1;

									// Set is regenerate to false
									objReadingImportSchedule.IsRerun = NullDefault.BoolDefault;

									// Import Type
									objReadingImportSchedule.ImportType = ImportType.Water;
									objReadingImportSchedule.IsSelfImport = true;

									// Make sure that the directory path ends with a slash "\"
									string sDirectoryPath = objReadingImportSchedule.ImportDirectoryPath;

									// A path not ending in "\" or "/" gets a backslash, for
									// example "D:\imports" becomes "D:\imports\"; an empty path
									// becomes "\".
									if( ( !sDirectoryPath.EndsWith( "\\" ) ) && 
										( !sDirectoryPath.EndsWith( "/" ) ) )
									{
										sDirectoryPath += @"\";
										objReadingImportSchedule.ImportDirectoryPath = sDirectoryPath.Trim();
									}

									// A self import gets exactly one route, with export route key
									// 1, route key 1 and a Manual cycle type, pointing at the
									// chosen file in the schedule's directory.
									IReadingImportRoute objReadingImportRoute = 
										NewComponent( m_READINGIMPORTROUTEMoniker, CurrentUser ) 
										as IReadingImportRoute;

									if( objReadingImportRoute != null )
									{
										objReadingImportRoute.ReadingExportRoute.ReadingExportRouteKey = 1;
										objReadingImportRoute.Route.RouteKey = 1;
										objReadingImportRoute.CycleImportType = CycleImportType.Manual;
										// Removes the label prefix: "File Name : rm.dat" from
										// index 11 gives " rm.dat", and Trim leaves "rm.dat".
										objReadingImportRoute.ImportFileName = 
											sFileName.Substring( 11, sFileName.Length - 11 ).Trim();
										objReadingImportRoute.DirectoryPath = 
											objReadingImportSchedule.ImportDirectoryPath.Trim();
										
										// Add to schedule reading routes collection
										if( results.IsSuccess )
										{
											// The route is added to the schedule's own collection,
											// so ManageReadingImportSchedule saves it together
											// with the schedule.
											objReadingImportSchedule.ReadingImportRoutes.Add( 
												objReadingImportRoute );
										}
									}
									else
									{
										results += new Result( this, AppletResultCodes.NULLComponent, 
											ResultSeverity.Error, 
											"Reading Import Route component is null in " +
											"OnClickScheduleButtonWhenSelfImport()." );
									}

									if( results.IsSuccess )
									{
										// Load Schedule Time  details
										results += LoadTimeScheduleDetails( objReadingImportSchedule );

										// Set Task Server details
										if( results.IsSuccess )
										{
											// Can clear bCanSchedule when a configured task input
											// is missing, in which case the save below is skipped
											// after a message has already been shown.
											results += SetReadingImportTaskServerDetails( 
												objReadingImportSchedule, out bCanSchedule );
										}

										// Save Reading Import Schedule
										if( results.IsSuccess )
										{
											if( bCanSchedule )
											{
												// Saving happens only after every check and detail
												// step above succeeded.
												results += objReadingImportSchedule.ManageReadingImportSchedule();
											}
										}						

										if( results.IsSuccess )
										{
											// The confirmation is shown and the popup closed only
											// when the save succeeded; on failure the window stays
											// open with its results.
											results += DisplayMessage( "SelfMeterImportScheduled",
												"Create Self Meter Import Schedule",
												NullDefault.StringDefault, NullDefault.StringDefault, 
												NullDefault.StringDefault );

											// Close pop up window
											results += CloseView();
										}
									}
								}
								else
								{
									results += DisplayMessage( "NoImportFileSelected",
										"Create Import Schedule", NullDefault.StringDefault,
										NullDefault.StringDefault, NullDefault.StringDefault );
								}
							}
							else
							{
								results += new Result( this, AppletResultCodes.NOTFOUNDControl, 
									ResultSeverity.Error, "File Name control not found in " + 
									"OnClickScheduleButtonWhenSelfImport()." );
							}
						}
					}
				}
				else
				{
					results += new Result( this, AppletResultCodes.NULLComponent, ResultSeverity.Error,
						"Reading Import Schedule component is null in OnClickScheduleButtonWhenSelfImport()." );
				}
			}

			return results;
		}

		/// <summary>
		/// Event handler for schedule button click
		/// </summary>
		/// <returns></returns>
		public Result OnClickScheduleButton()
		{
			// Export-based scheduling: checks the date, then whether the current route selection
			// may be scheduled, then codes and template, and only then copies the grid rows into
			// import routes and saves.
			Result results = Result.Success;

			if( ValidatePageControls() )
			{
				// Validate Schedule time first
				bool bCanSchedule = NullDefault.BoolDefault;
				results += ValidateScheduleTime( "ebSchduleDate", out bCanSchedule );

				if( results.IsSuccess )
				{
					if( bCanSchedule )
					{
						// A selection the setup does not allow stops the schedule here with its
						// own message, before any component is touched.
						results += CanSchedulePartialImport( out bCanSchedule );

						if( results.IsSuccess )
						{
							if( bCanSchedule )
							{
								IReadingImportSchedule objReadingImportSchedule = 
									CompList.GetByID( m_READINGIMPORTSCHEDULE ) as IReadingImportSchedule;

								if( objReadingImportSchedule != null )
								{
									// Its routes are collected after the code checks below, so a
									// retry after a failed check does not add them again.
								}
								else
								{
									results += new Result( this, AppletResultCodes.NULLComponent, 
										ResultSeverity.Error, 
										"Reading Import Schedule component is null in " + 
										"OnClickScheduleButton()." );
								}

								// Check for invalid characters in SenderCode and ReceiverCode
								if( results.IsSuccess )
								{
									if( bCanSchedule )
									{
										// This line is not reached when the component was null,
										// because that failure made results unsuccessful and the
										// check above skips it.
										results += ValidateSpecialCharacters( objReadingImportSchedule, 
											out bCanSchedule );
									}
								}

								// Validate if drop down box has valid selection
								if( results.IsSuccess )
								{
									if( bCanSchedule )
									{
										results += ValidateDropDownBox( objReadingImportSchedule, out bCanSchedule );
									}
								}

								if( results.IsSuccess )
								{
									if( bCanSchedule )
									{
										// The export schedule is only checked for presence here;
										// the route data itself comes from the grid.
										IReadingExportSchedule objReadingExportSchedule = 
											CompList.GetByID( m_READINGEXPORTSCHEDULE ) as IReadingExportSchedule;
										
										if( objReadingExportSchedule != null )
										{
											// Rows are copied into routes only now, after all
											// checks passed, and before the time and task details
											// are attached.
											results += GetReadingImportExportRoutesToSave( objReadingImportSchedule );

											// Load Schedule Time  details
											results += LoadTimeScheduleDetails( objReadingImportSchedule );
											
											// Set Task Server details
											if( results.IsSuccess )
											{
												// Task details are set only for new schedules; for
												// an existing key they are left as loaded and
												// bCanSchedule stays true.
												results += SetReadingImportTaskServerDetails( 
													objReadingImportSchedule, out bCanSchedule );
											}
											
											// Save Reading Import Schedule
											if( results.IsSuccess )
											{
												if( bCanSchedule )
												{
													// Make sure that the directory path ends with a slash "\"
													string sDirectoryPath =	
														objReadingImportSchedule.ImportDirectoryPath;

													// Same trailing-slash rule as for self imports,
													// applied just before the save so the saved
													// directory always ends in a separator.
													if( ( !sDirectoryPath.EndsWith( "\\" ) ) && 
														( !sDirectoryPath.EndsWith( "/" ) ) )
													{
														sDirectoryPath += @"\";
														objReadingImportSchedule.ImportDirectoryPath = 
															sDirectoryPath.Trim();
													}
													results += objReadingImportSchedule.
														ManageReadingImportSchedule();

													if( results.IsSuccess )
													{
														results += DisplayMessage( "MeterImportScheduled",
															"Create Export Based Meter Import Schedule",
															NullDefault.StringDefault, NullDefault.StringDefault, 
															NullDefault.StringDefault );

														// Close pop up window
														object[] strArgs = new object[] { "Save" };

														// The "Save" argument is passed back to whatever
														// opened this popup, unlike the self-import path
														// which closes without arguments.
														results += CloseView( strArgs );
													}
												}
											}						
										}
										else
										{
											results += new Result( this, AppletResultCodes.NULLComponent, 
												ResultSeverity.Error, 
												"Reading Export Schedule component is null in " +
												"OnClickScheduleButton()." );
										}
									}
								}
							}
						}
					}
				}				
			}

			return results;
		}

		/// <summary>
		/// Event handler for routes tab click
		/// </summary>
		/// <param name="p_objKeys"></param>
		/// <returns></returns>
		public Result OnClickRoutesTab( params object[] p_objKeys )
		{
			// p_objKeys[0] is the tab key passed to FillTab. In self-import mode the self-import
			// tab is shown and no routes grid is built.
			Result results = Result.Success;

			object objSelfImport = GetStateValue( m_SVSELFIMPORT );

			// A self-import value that is present but not "true" falls through to the routes tab
			// here.
			if( objSelfImport != null  && Convert.ToBoolean( objSelfImport ) )
			{
				results += FillTab( VContext.SourceID, Converter.CastToString( p_objKeys[0] ),
					PagePath + "/" + m_ASCXSELFIMPORTTAB );
			}
			else
			{
				results += FillTab( VContext.SourceID, Converter.CastToString( p_objKeys[0] ),
					PagePath + "/" + m_ASCXROUTESTABS );

				// The grid is rebuilt each time the routes tab is filled, from saved import routes
				// or from the export schedule's routes.
				if( results.IsSuccess )
				{
					// Initialize Reading Routes Grid
					results += LoadReadingRouteGrid();
				}
			}

			return results;
		}

		/// <summary>
		/// Event handler for import option tab click
		/// </summary>
		/// <param name="p_objKeys"></param>
		/// <returns></returns>
		public Result OnClickImportOptionTab( params object[] p_objKeys )
		{
			// Fills the import options tab, populates the template drop-down, and then decides
			// which controls stay editable.
			Result results = Result.Success;

			results += FillTab( VContext.SourceID, 
				Converter.CastToString( p_objKeys[0] ), PagePath + "/" + m_ASCXIMPORTOPTIONS );

			if( results.IsSuccess )
			{
				IReadingImportSchedule objReadingImportSchedule = 
					CompList.GetByID( m_READINGIMPORTSCHEDULE ) as IReadingImportSchedule;

				if( objReadingImportSchedule != null )
				{
					// Populate page controls
					results += PopulateImportOptions( objReadingImportSchedule );

					if( results.IsSuccess )
					{
						// Only the presence of the state value is checked below, so any stored
						// self-import value counts as self import.
						object objSelfImport = GetStateValue( m_SVSELFIMPORT );

						// ReadingImportSchedule must be greater than 1 for editing
						if( objReadingImportSchedule.ReadingImportScheduleKey > 1 )
						{
							// Disable input fields when not self import
							if( objSelfImport == null )
							{
								// When an existing schedule is edited outside self-import mode,
								// the controls in the file, process option and exception meter
								// groups are disabled, apart from the sender and receiver code
								// boxes.
								results += DisableReadingImportSetupControls();
							}
						}
						// Default schedule is export based
						else
						{
							// A new schedule is always marked cycle based here; the checkbox can
							// be changed by the user only in self-import mode.
							objReadingImportSchedule.IsCycleBased = true;

							if( objSelfImport == null )
							{
								SetControlAttributeContaining( "chkCycleBased", "Enabled", false );
							}
							else // Selfimport is checked
							{
								SetControlAttributeContaining( "chkCycleBased", "Enabled", true );
							}
						}
					}
				}
				else
				{
					results += new Result( this, AppletResultCodes.NULLComponent, ResultSeverity.Error,
						"Reading Import Schedule component is null in OnClickImportOptionTab()." );
				}
			}

			// Focus is moved to the template drop-down even when filling the tab failed.
			results += base.Page.AddCommand( new CmdSetFocus( base.GetDecoratedName(
				m_IMPORTFILETEMPLATEDropDown ) ) );

			return results;
		}

		/// <summary>
		/// Event handler for selecting of routes to schedule click
		/// </summary>
		/// <returns></returns>
		public Result OnClickSelectRoutesToSchedule()
		{
			// Selects every grid row with a positive route key, the same rule LoadReadingRouteGrid
			// uses for its default selection.
			Result results = Result.Success;

			GridState objGridState = GetControlValueContaining( m_ROUTESTOSCHEDULEGrid ) as GridState;

			if( objGridState != null )
			{
				if( objGridState.Data != null && objGridState.Data.Table != null )
				{
					// Select all valid import/exports for scheduling
					for( int i = 0; i < objGridState.Data.Count; i ++ )
					{
						// Rows are selected by their route key value, so SelectRowByKey must use
						// gcRouteKey as the grid's row key.
						if( Converter.CastToInt( objGridState.Data[i][ m_ROUTEKEYGridColumn ] )
							> NullDefault.IntDefault )
						{
							results += objGridState.SelectRowByKey( 
								objGridState.Data[i][ m_ROUTEKEYGridColumn ], true );
						}
					}
				}
			}
			else
			{
				results += new Result( this, AppletResultCodes.NOTFOUNDControl, ResultSeverity.Error,
					"Unable to find GridState named gsRoutes in OnClickSelectRoutesToSchedule()" );
			}

			return results;
		}

		public Result OnClickDeSelectedRoutesToSchedule()
		{
			// Clears every selection; this finds the grid by its decorated name rather than by the
			// substring match used elsewhere.
			Result results = Result.Success;

			GridState objGridState = 
				GetControlValue( GetDecoratedName( m_ROUTESTOSCHEDULEGrid ) ) as GridState;

			if( objGridState != null )
			{
				results += objGridState.ClearSelections();
			}
			else
			{
				results += new Result( this, AppletResultCodes.NOTFOUNDControl, ResultSeverity.Error,
					"Unable to find GridState named gsRoutes in OnClickDeSelectedRoutesToSchedule()" );
			}
			return results;
		}

		/// <summary>
		/// Event handler for export directory path
		/// </summary>
		/// <returns></returns>
		public Result OnClickExportDirectoryPath()
		{
			Result results = Result.Success;

			// Opens the folder search applet starting from the text in ebImportDirectoryPath;
			// OnCloseExportDirectoryPath writes the chosen folder back into that box.
			results += CallChildApplet(	m_EXPORTDIRECTORYSEARCHMoniker,
				new EventDelegate( OnCloseExportDirectoryPath ), 
				GetControlValueContaining( "ebImportDirectoryPath" ) );

			return results;
		}

		public Result OnCloseExportDirectoryPath( params object[] p_objFileInfo )
		{
			Result results = Result.Success;

			// A dialog closed without a result leaves the directory box unchanged.
			if( p_objFileInfo != null && p_objFileInfo.Length > NullDefault.IntDefault )
			{
				results += SetControlValueContaining( "ebImportDirectoryPath",
					Converter.CastToString( p_objFileInfo[0] ) );
			}

			return results;
		}

		/// <summary>
		/// Can the user schedule a partial import. A partial import is deemed ok if
		/// one has selected routes to import and route is configured to force selection.
		/// </summary>
		/// <param name="p_bCanSchedule"></param>
		/// <returns></returns>
		private Result CanSchedulePartialImport( out bool p_bCanSchedule )
		{
			// With no selected rows scheduling is refused. When the setup forces export selection,
			// every row must be selected and every row must have an import file name. For example
			// 5 rows, 5 selected and 4 named gives false and the NotAllowedPartialImportSchedule
			// message; without forcing, any non-empty selection passes.
			Result results = Result.Success;

			bool bCanSchedule = NullDefault.BoolDefault;

			IReadingImportSetup objReadingImportSetup = 
				CompList.GetByID( m_READINGIMPORTSETUP ) as IReadingImportSetup;

			if( objReadingImportSetup != null )
			{
				GridState objGridState = 
					GetControlValueContaining( m_ROUTESTOSCHEDULEGrid ) as GridState;

				if( objGridState != null )
				{
					// SelectedRows is read before the setup flag, so the no-selection message
					// takes priority over the partial-import message.
					int iSelectedCount = objGridState.SelectedRows.Count;

					if( iSelectedCount <= 0 )
					{
						bCanSchedule = false;

						results += DisplayMessage( "NoRouteSelected", 
							"Create Import Schedule", NullDefault.StringDefault,
							NullDefault.StringDefault, NullDefault.StringDefault );
					}
					else if( objReadingImportSetup.IsForceExportSelection )
					{
						int iTotalExportsCount = objGridState.Data.Table.Rows.Count;

						// Counts rows whose import file name column is not empty text; rows with a
						// null name are not matched by the filter either.
						int iValidImportExportsCount = 
							objGridState.Data.Table.Select( m_IMPORTFILENAMEGridColumn + @"<>''" ).Length;

						bool bIsAllRoutesSelected = ( iTotalExportsCount == iSelectedCount );

						// Both counts must equal the row total, so one unnamed row or one
						// unselected row blocks the whole schedule.
						bIsAllRoutesSelected &= ( iTotalExportsCount == iValidImportExportsCount );

						if( bIsAllRoutesSelected )
						{
							bCanSchedule = true;
						}
						else
						{
							bCanSchedule = false;

							results += DisplayMessage( "NotAllowedPartialImportSchedule", 
								"Create Import Schedule", NullDefault.StringDefault,
								NullDefault.StringDefault, NullDefault.StringDefault );
						}
					}
					else
					{
						// All partial imports will be scheduled
						bCanSchedule = true;
					}
				}
				else
				{
					results += new Result( this, AppletResultCodes.NULLComponent, ResultSeverity.Error,
						"Grid state not found in CanSchedulePartialImport()." );
				}
			}
			else
			{
				results += new Result( this, AppletResultCodes.NULLComponent, ResultSeverity.Error,
					"Reading Import Setup component is null in CanSchedulePartialImport()." );
			}

			// The out value stays false whenever the setup or grid is missing, so callers also
			// stop on those errors.
			p_bCanSchedule = bCanSchedule;
			return results;
		}

		/// <summary>
		/// Aggregate all routes selected for reading import schedule
		/// </summary>
		/// <param name="p_objReadingImportSchedule"></param>
		/// <returns></returns>
		private Result GetReadingImportExportRoutesToSave( 
			IReadingImportSchedule p_objReadingImportSchedule )
		{
			// Turns each grid row into route settings on the schedule. For a new schedule a new
			// route is created per row and added; for an existing schedule the matching saved
			// route is found and updated in place.
			Result results = Result.Success;

			GridState objGridState = GetControlValueContaining( m_ROUTESTOSCHEDULEGrid ) as GridState;

			if( objGridState != null )
			{
				if( objGridState.Data != null )
				{	
					DataTable dtbl = objGridState.Data.Table;

					foreach( DataRow dr in dtbl.Rows )
					{
						bool bIsRouteSelected = NullDefault.BoolDefault;
	
						// A route component is created for every row, but only the new-schedule
						// branch adds it to the schedule.
						IReadingImportRoute objReadingImportRoute = 
							NewComponent( m_READINGIMPORTROUTEMoniker, CurrentUser ) 
							as IReadingImportRoute;

						if( objReadingImportRoute != null )
						{
							// Selection is looked up by the row's first column, so an unselected
							// row is still saved but flagged IsExcludeFromImport.
							results += IsRouteSelected( Converter.CastToInt( 
								dr[ "gcImportExportRouteKey" ] ), out bIsRouteSelected );

							if( results.IsSuccess )
							{
								// Do this only when creating a Reading Import Schedule
								if( p_objReadingImportSchedule.ReadingImportScheduleKey <= 1 )
								{
									// For a new schedule the first column holds the export route
									// key, filled by LoadReadingExportRoutesDataTable.
									objReadingImportRoute.ReadingExportRoute.ReadingExportRouteKey 
										= Converter.CastToInt( dr[ "gcImportExportRouteKey" ] );
							
									objReadingImportRoute.Route.RouteKey 
										= Converter.CastToInt( dr[ m_ROUTEKEYGridColumn ] );

									objReadingImportRoute.ImportFileName 
										= Converter.CastToString( dr[ m_IMPORTFILENAMEGridColumn ] );

									// Make sure that the directory path ends with a slash "\"
									string sDirectoryPath = Converter.CastToString( 
										dr[ "gcDirectoryPath" ] );

									if( ( !sDirectoryPath.EndsWith( "\\" ) ) && 
										( !sDirectoryPath.EndsWith( "/" ) ) )
									{
										sDirectoryPath += @"\";
									}

									objReadingImportRoute.DirectoryPath = sDirectoryPath;

									// Enum.Parse relies on the column text being a CycleImportType
									// name: "Auto" from the loaders, "Auto" or "Manual" from
									// OnCloseImportFilePopup, or the enum's own ToString.
									objReadingImportRoute.CycleImportType = (CycleImportType)Enum.Parse(
										typeof( CycleImportType ),
										Converter.CastToString( dr[ m_CYCLEIMPORTTYPEGridColumn ] ) );

									objReadingImportRoute.IsRerunAllowed = true;

									if( results.IsSuccess )
									{
										objReadingImportRoute.IsExcludeFromImport 
											= ( !bIsRouteSelected ) ? true : false;
									}

									// The route joins the schedule's collection, so it is saved
									// when ManageReadingImportSchedule runs.
									results += p_objReadingImportSchedule.ReadingImportRoutes.Add( 
										objReadingImportRoute );
								}
								else
								{
									// For an existing schedule the first column holds
									// ReadingImportRouteKey, filled by
									// LoadReadingImportRoutesDataTable, which is why it is
									// compared with each saved route's import route key.
									foreach( IReadingImportRoute objRoute 
										in p_objReadingImportSchedule.ReadingImportRoutes )
									{
										if( objRoute.ReadingImportRouteKey == 
											Converter.CastToInt( dr[ "gcImportExportRouteKey" ] ) )
										{
											objRoute.IsRerunAllowed = true;
											// As on the new-schedule path, an unselected row is
											// excluded from the import.
											objRoute.IsExcludeFromImport = !bIsRouteSelected;
											objRoute.ImportFileName = 
												Converter.CastToString( dr[ m_IMPORTFILENAMEGridColumn ] );

											// Make sure that the directory path ends with a slash "\"
											string sDirectoryPath = Converter.CastToString( 
												dr[ "gcDirectoryPath" ] );

											if( ( !sDirectoryPath.EndsWith( "\\" ) ) && 
												( !sDirectoryPath.EndsWith( "/" ) ) )
											{
												sDirectoryPath += @"\";
											}

											objRoute.DirectoryPath = sDirectoryPath;

											objRoute.CycleImportType = (CycleImportType)Enum.Parse(
												typeof( CycleImportType ),
												Converter.CastToString( 
													dr[ m_CYCLEIMPORTTYPEGridColumn ] ) );

											// Keys are compared one route at a time, so the loop
											// stops at the first match; a row with no matching
											// route changes nothing.
											break;
										}								
									}
								}								
							}
						}
						else
						{
							results += new Result( this, AppletResultCodes.NULLComponent, 
								ResultSeverity.Error, 
								"Reading Import Schedule component is null in " +
								"OnClickImportOptionTab()." );
						}
					}
				}
			}
			else
			{
				results += new Result( this, AppletResultCodes.NULLComponent, 
					ResultSeverity.Error, 
					"Grid state not found in GetReadingImportExportRoutesToSave()." );
			}

			return results;
		}

		/// <summary>
		/// Is Route selected for Reading import
		/// </summary>
		/// <param name="p_iImportExportRouteKey"></param>
		/// <param name="p_bIsRouteSelected"></param>
		/// <returns></returns>
		private Result IsRouteSelected( int p_iImportExportRouteKey, out bool p_bIsRouteSelected )
		{
			// Scans the grid's selected rows for one whose first column equals the given key; a
			// missing grid leaves the out value false and adds an error.
			Result results = Result.Success;

			bool bIsRouteSelected = NullDefault.BoolDefault;

			GridState objGridState = 
				GetControlValueContaining( m_ROUTESTOSCHEDULEGrid ) as GridState;

			if( objGridState != null )
			{
				foreach( GridState.GridRow gr in objGridState.SelectedRows )
				{
					int iImportExportRouteKey = Converter.CastToInt( gr.Cells[ "gcImportExportRouteKey" ].Value );

					if( iImportExportRouteKey == p_iImportExportRouteKey )
					{
						bIsRouteSelected = true;
						break;
					}
				}
			}
			else
			{
				results += new Result( this, AppletResultCodes.NULLComponent, 
					ResultSeverity.Error, "Grid state not found in IsRouteSelected()." );
			}

			p_bIsRouteSelected = bIsRouteSelected;
			return results;
		}

		private Result DisableReadingImportSetupControls()
		{
			Result results = Result.Success;

			// The three group areas are looked up separately; a group that is not on the page is
			// skipped without any error.
			GroupArea objFileGroupProcess = FindControl( "gaFile" ) as GroupArea;
			
			if( objFileGroupProcess != null )
			{
				// Only the direct child controls of each group are visited; controls nested deeper
				// are left unchanged.
				IEnumerator objControlEnumerator = objFileGroupProcess.Controls.GetEnumerator();
				results += DisableControls( objControlEnumerator);
			}

			GroupArea objGroupProcess = FindControl( "gaProcessOptions" ) as GroupArea;
			
			if( objGroupProcess != null )
			{
				IEnumerator objControlEnumerator = objGroupProcess.Controls.GetEnumerator();
				results += DisableControls( objControlEnumerator );
			}

			GroupArea objExceptionGroupProcess = FindControl( "gaExceptionMeters" ) as GroupArea;
			
			if( objExceptionGroupProcess != null )
			{
				IEnumerator objControlEnumerator = objExceptionGroupProcess.Controls.GetEnumerator();
				results += DisableControls( objControlEnumerator );
			}

			return results;
		}

		private Result DisableControls( IEnumerator p_objControlEnumerator )
		{
			Result results = Result.Success;

			// Edit boxes whose ClientID contains the sender or receiver code ID are enabled, every
			// other edit box, drop-down and checkbox is disabled, and other control types are left
			// alone.
			while( p_objControlEnumerator.MoveNext() )
			{
				try
				{
					if ( p_objControlEnumerator.Current is EditBox )
					{
						if( ( ( Control )p_objControlEnumerator.Current ).ClientID.Contains( 
							m_SENDERCODEEditBox ) || 
							( ( Control )p_objControlEnumerator.Current ).ClientID.Contains( 
							m_RECEIVERCODEEditBox ) )
						{
							( ( EditBox )p_objControlEnumerator.Current ).Enabled = true;
						}
						else
						{
							( (EditBox) p_objControlEnumerator.Current ).Enabled = false;
						}
					}
					else if ( p_objControlEnumerator.Current is DropDownBox )
					{
						( ( DropDownBox ) p_objControlEnumerator.Current ).Enabled = false;
					}
					else if ( p_objControlEnumerator.Current is Welririx.UI.Web.Controls.CheckBox )
					{
						( ( Welririx.UI.Web.Controls.CheckBox ) p_objControlEnumerator.Current ).Enabled = false;
					}
				}
				catch( Exception e )
				{
					// An exception on one control is added to the results and the loop moves on to
					// the next control.
					results += new Result( this, AppletResultCodes.FAILEDOperation,
						ResultSeverity.Error, e.Message );
				}
			}
			
			return results;
		}

		private Result CreateReadingRoutesDataTable( out DataTable p_dtReadingRoutes )
		{
			Result results = Result.Success;

			// Column order matters: both row loaders add rows as positional object arrays in
			// exactly this sequence, from key through directory path.
			DataTable dtblReadingRoutes = new DataTable();

			dtblReadingRoutes.Columns.Add( new DataColumn( "gcImportExportRouteKey", typeof( int ) ) );
			dtblReadingRoutes.Columns.Add( new DataColumn( m_ROUTEKEYGridColumn, typeof( int ) ) );
			dtblReadingRoutes.Columns.Add( new DataColumn( "gcRouteId", typeof( string ) ) );
			dtblReadingRoutes.Columns.Add( new DataColumn( "gcExportFileName", typeof( string ) ) );
			dtblReadingRoutes.Columns.Add( new DataColumn( m_IMPORTFILENAMEGridColumn, typeof( string ) ) );
			dtblReadingRoutes.Columns.Add( new DataColumn( "gcStatus", typeof( string ) ) );
			dtblReadingRoutes.Columns.Add( new DataColumn( "gcSelectImportFile", typeof( string ) ) );
			dtblReadingRoutes.Columns.Add( new DataColumn( "gcIsExcludeFromImport", typeof( bool ) ) );
			dtblReadingRoutes.Columns.Add( new DataColumn( m_CYCLEIMPORTTYPEGridColumn, typeof( string ) ) );
			dtblReadingRoutes.Columns.Add( new DataColumn( "gcDirectoryPath", typeof( string ) ) );

			p_dtReadingRoutes = dtblReadingRoutes;
			
			return results;
		}
		
		private string GetExportFileName( IReadingExportSchedule p_objReadingExportSchedule,
			IReadingExportRoute p_objReadingExportRoute )
		{
			string sFileName = NullDefault.StringDefault;

			// Concatenate all files to one
			if( p_objReadingExportSchedule.IsConcatRoutesToOneFile )
			{
				// When routes were joined into one export file, every route shows the schedule's
				// latest activity file name; otherwise each route shows its own latest detail file
				// name.
				sFileName = p_objReadingExportSchedule.LatestReadingExportActivity.FileName;
			}
			else // Each file per route
			{
				sFileName = p_objReadingExportRoute.LatestReadingExportRouteDetail.FileName;
			}

			return sFileName;
		}

		/// <summary>
		/// Builds grid rows for a new schedule from the export schedule's routes, predicting each
		/// import file name from the export file name.
		/// </summary>
		private Result LoadReadingExportRoutesDataTable( DataTable p_dtReadingRoutes )
		{
			Result results = Result.Success;

			IReadingExportSchedule objReadingExportSchedule = 
				CompList.GetByID( m_READINGEXPORTSCHEDULE ) as IReadingExportSchedule;

			IReadingImportSchedule objReadingImportSchedule = 
				CompList.GetByID( m_READINGIMPORTSCHEDULE ) as IReadingImportSchedule;

			if( objReadingExportSchedule != null && objReadingImportSchedule != null )
			{
				IReadingImportSetup objReadingImportSetup = 
					CompList.GetByID( m_READINGIMPORTSETUP ) as IReadingImportSetup;

				if( objReadingImportSetup != null )
				{
					foreach( IReadingExportRoute objReadingExportRoute 
						in objReadingExportSchedule.ReadingExportRoutes )
					{
						// Routes carrying HaveBeenOverWrittenFlag are left out of the grid and
						// therefore out of the saved routes.
						if( !objReadingExportRoute.HaveBeenOverWrittenFlag )
						{
							string sExportFileName = GetExportFileName( objReadingExportSchedule, 
								objReadingExportRoute );

							// The predicted name is also what MatchImportExportFileName compares
							// against, so a row stays "Auto" while the chosen file keeps this
							// name.
							string sImportFileName = ImportMeterOutputFile( 
								objReadingExportSchedule, sExportFileName );

							string sSelectFileName = NullDefault.StringDefault;

							// The "Import File" link text is shown only when the setup allows a
							// file open dialog; otherwise the column is empty text.
							if( objReadingImportSetup.IsShowFileOpenDialog )
							{
								sSelectFileName = "Import File";
							}

							// Values follow the column order set in CreateReadingRoutesDataTable,
							// with status Ready, cycle type "Auto" and the schedule's import
							// directory on every row.
							p_dtReadingRoutes.Rows.Add( new object[] 
							{
								objReadingExportRoute.ReadingExportRouteKey,
								objReadingExportRoute.Route.RouteKey,
								objReadingExportRoute.Route.RouteId,
								sExportFileName,      
								sImportFileName,  
								ImportMeterStatus.Ready,				
								sSelectFileName,       
								objReadingExportRoute.LinkedReadingImportRoute.IsExcludeFromImport,     
								"Auto",
								objReadingImportSchedule.ImportDirectoryPath
							} );
						}
					}
				}
				else
				{
					results += new Result( this, AppletResultCodes.NULLComponent, 
						ResultSeverity.Error, 
						"Reading Import Setup component is null in " +
						"LoadReadingExportRoutesDataTable()." );
				}
			}
			else
			{
				results += new Result( this, AppletResultCodes.NULLComponent, 
					ResultSeverity.Error, 
					"Reading Export Schedule component is null in " +
					"LoadReadingExportRoutesDataTable()." );
			}

			return results;
		}

		private Result LoadReadingImportRoutesDataTable( IReadingImportSchedule p_objReadingImportSchedule,
			DataTable p_dtReadingRoutes )
		{
			Result results = Result.Success;
			
			foreach( IReadingImportRoute objReadingImportRoute in 
				p_objReadingImportSchedule.ReadingImportRoutes )
			{
				string sExportFileName = GetExportFileName( p_objReadingImportSchedule.ReadingExportSchedule, 
					objReadingImportRoute.ReadingExportRoute );

				// Rows for an existing schedule carry the saved import route key, file name,
				// latest status, cycle type text and directory, in the same column order as the
				// export-based rows.
				p_dtReadingRoutes.Rows.Add( new object[] 
					{
						objReadingImportRoute.ReadingImportRouteKey,
						objReadingImportRoute.Route.RouteKey,
						objReadingImportRoute.Route.RouteId,
						sExportFileName,      
						objReadingImportRoute.ImportFileName,   
						objReadingImportRoute.LatestReadingImportRouteDetail.Status,				
						"Import File",       
						objReadingImportRoute.IsExcludeFromImport,
						objReadingImportRoute.CycleImportType.ToString(),
						objReadingImportRoute.DirectoryPath
					} );
			}

			return results;
		}

		private Result LoadReadingRouteGrid()
		{
			Result results = Result.Success;

			DataTable dtReadingRoutes = null;

			results += CreateReadingRoutesDataTable( out dtReadingRoutes );
			
			if( results.IsSuccess )
			{
				IReadingImportSchedule objReadingImportSchedule = 
					CompList.GetByID( m_READINGIMPORTSCHEDULE ) as IReadingImportSchedule;

				if( objReadingImportSchedule != null )
				{
					// A saved schedule, key above 1, shows its own import routes; otherwise rows
					// come from the export schedule.
					if( objReadingImportSchedule.ReadingImportScheduleKey > 1 )
					{
						results += LoadReadingImportRoutesDataTable(
							objReadingImportSchedule, dtReadingRoutes );
					}
					else
					{
						results += LoadReadingExportRoutesDataTable( dtReadingRoutes );
					}
				
					if( results.IsSuccess )
					{
						Grid objReadingRoutesGrid = FindControl( m_ROUTESTOSCHEDULEGrid ) as Grid;

						if( objReadingRoutesGrid != null )
						{
							// A grid not found on the tab is skipped without an error.
							results += objReadingRoutesGrid.AddData( dtReadingRoutes );
						}

						// Select all routes by default
						if( results.IsSuccess )
						{
							// Rows are selected automatically only when the schedule is linked to
							// an export schedule with a key above 1.
							if( objReadingImportSchedule.ReadingExportSchedule.ReadingExportScheduleKey > 1 )
							{
								if( objReadingRoutesGrid.State.Data.Count > 0 )
								{
									// Select all valid import/exports for scheduling
									for( int i = 0; i < objReadingRoutesGrid.State.Data.Count; i ++ )
									{
										if( Converter.CastToInt( 
											objReadingRoutesGrid.State.Data[i][ m_ROUTEKEYGridColumn ] )
											> NullDefault.IntDefault )
										{
											results += objReadingRoutesGrid.State.SelectRowByKey( 
												objReadingRoutesGrid.State.Data[i][ m_ROUTEKEYGridColumn ], 
												true );
										}								
									}
								}
							}
						}
					}
				}
				else
				{
					results += new Result( this, AppletResultCodes.NULLComponent, ResultSeverity.Error,
						"Reading Import Schedule is null in LoadReadingRouteGrid()." );
				}				
			}

			return results;
		}

		/// <summary>
		/// Builds an import file name from an export file name: an optional prefix by export type,
		/// receiver code, sender code, export schedule key, then everything from the first
		/// underscore on.
		/// </summary>
		public string ImportMeterOutputFile( IReadingExportSchedule p_objReadingExportSchedule, 
			string p_sExportMeterOutputFileName )
		{
			string sImportFileName = NullDefault.StringDefault;

			StringBuilder sbFileName = new StringBuilder();
			string strRecCodeSendCode = p_objReadingExportSchedule.ReceiverCode +
				p_objReadingExportSchedule.SenderCode;
			
			// Example: export file "ABC_123.txt", receiver "R1", sender "S2", key 45, MeterReading
			// gives "RM" + "R1S2" + "45" + "_123.txt" = "RMR1S245_123.txt". A name without an
			// underscore keeps nothing from the export name, giving "RMR1S245".
			string[] arrString		  = p_sExportMeterOutputFileName.Split( new char[] {'_'} );
			
			if( arrString[0] != null )
			{
				int iLenFirstResult   = arrString[0].Length;
				int iLenOrigString    = p_sExportMeterOutputFileName.Length;
				
				// The part before the first underscore is dropped and the rest is kept with its
				// underscore, since the substring starts at the length of the first piece.
				string mtrBkName      = 
					p_sExportMeterOutputFileName.Substring( iLenFirstResult, iLenOrigString-iLenFirstResult );

				// Only MeterReading adds the "RM" prefix; Disconnect, Reconnect and any other
				// export type add none.
				switch( p_objReadingExportSchedule.ExportType )
				{
					case ExportType.MeterReading:						
						sbFileName.Append( "RM" );
						break;
					case ExportType.Disconnect:
						break;
					case ExportType.Reconnect:
						break;
				};
						
				// The receiver code comes before the sender code here, the order the export
				// schedule itself holds them.
				sbFileName.Append( strRecCodeSendCode + 
					p_objReadingExportSchedule.ReadingExportScheduleKey );
				sbFileName.Append( mtrBkName );	
				
				sImportFileName = sbFileName.ToString();
			}
			return sImportFileName;
		}

		/// <summary>
		/// Matches import file name to the export file name. This is made to determine whether
		/// the file to be imported will be a special or normal import.
		/// </summary>
		/// <param name="p_objReadingExportSchedule"></param>
		/// <param name="p_sImportFile"></param>
		/// <param name="p_sExportFile"></param>
		/// <returns></returns>
		private Result MatchImportExportFileName( IReadingExportSchedule p_objReadingExportSchedule,
			string p_sImportFile, string p_sExportFile, out bool p_bIsNameMatched )
		{
			// The out value is true only when the import name equals, case sensitive, the name
			// ImportMeterOutputFile predicts from the export name; the result itself stays
			// Success.
			Result results = Result.Success;

			bool bIsNameMatched = NullDefault.BoolDefault;

			string sExportFileName = ImportMeterOutputFile( p_objReadingExportSchedule, p_sExportFile );

			if( p_sImportFile == sExportFileName )
			{
				bIsNameMatched = true;
			}

			p_bIsNameMatched = bIsNameMatched;
			return results;
		}

		/// <summary>
		/// This should be called along with InitialView() function when creating a new
		/// schedule from the reading export activities.
		/// </summary>
		/// <param name="p_iReadingExportScheduleKey"></param>
		/// <returns></returns>
		private Result LoadReadingExportSchedule( int p_iReadingExportScheduleKey )
		{
			// Sets the key on the registered export schedule component and loads it; later steps
			// read its codes, run number, template and routes.
			Result results = Result.Success;

			IReadingExportSchedule objReadingExportSchedule = 
				CompList.GetByID( m_READINGEXPORTSCHEDULE ) as IReadingExportSchedule;

			if( objReadingExportSchedule != null )
			{
				objReadingExportSchedule.ReadingExportScheduleKey = p_iReadingExportScheduleKey;
				results += objReadingExportSchedule.LoadByKey();
			}
			else
			{
				results += new Result( this, AppletResultCodes.NULLComponent, ResultSeverity.Error,
					"ReadingExportSchedule is NULL in LoadReadingExportSchedule()" );
			}

			return results;
		}

		/// <summary>
		/// This should be called along with InitialView() function when viewing
		/// the reading import schedule in Import Scheduler page.
		/// </summary>
		/// <param name="p_iReadingImportScheduleKey"></param>
		/// <returns></returns>
		private Result LoadReadingImportSchedule( int p_iReadingImportScheduleKey )
		{
			// Sets the key on the registered import schedule component and loads it, which moves
			// every key check in this applet onto its edit path.
			Result results = Result.Success;

			IReadingImportSchedule objReadingImportSchedule = 
				CompList.GetByID( m_READINGIMPORTSCHEDULE ) as IReadingImportSchedule;

			if( objReadingImportSchedule != null )
			{
				objReadingImportSchedule.ReadingImportScheduleKey = p_iReadingImportScheduleKey;
				results += objReadingImportSchedule.LoadByKey();
			}
			else
			{
				results += new Result( this, AppletResultCodes.NULLComponent, ResultSeverity.Error,
					"ReadingImportSchedule is NULL in LoadReadingImportSchedule()" );
			}

			return results;
		}

		/// <summary>
		/// The out value is true when the text contains any character other than an ASCII letter or
		/// digit, which means the value is invalid.
		/// </summary>
		private Result CheckSpecialCharacters( string p_sToCheck, out bool p_bHasSpecialCharacter )
		{
			Result results = Result.Success;

			p_bHasSpecialCharacter = NullDefault.BoolDefault;

			// The pattern matches any single character outside A–Z, a–z and 0–9, so "AB12" passes
			// while "AB-12" or "AB 12" is rejected.
			Regex SpecialCharacterPattern = new Regex( @"[^a-zA-Z0-9]" );

			if ( SpecialCharacterPattern != null )
			{
				p_bHasSpecialCharacter = SpecialCharacterPattern.IsMatch( p_sToCheck );
			}
			else
			{
				results += new Result( this, AppletResultCodes.NULLComponent, ResultSeverity.Error,
					"AlphaNumericPattern is NULL in IsAlphaNumeric()" );
			}

			return results;
		}

		/// <summary>
		/// Shows a localized message. A non-empty append text goes in front of it. With no delegate
		/// name it becomes a message box, or a validation message on the control when one is named;
		/// with a delegate name nothing is shown.
		/// </summary>
		private Result DisplayMessage( string p_sMsgID, string p_sTitle, string p_sDelegateName,
			string p_sAppend, string p_sControlId )
		{
			Result results = Result.Success;
			// The message ID is kept as the fallback text, so the ID itself is shown if
			// LoadLocalString leaves the string unchanged.
			string sLocalString = p_sMsgID;

			// This assignment replaces the starting Success value with the load result, and the
			// display result is then added to it.
			results = Welririx.Core.ServerApplication.Strings.LoadLocalString( ref sLocalString, this, p_sMsgID );

			if( !p_sAppend.Equals( NullDefault.StringDefault ) )
			{
				sLocalString = p_sAppend + " " + sLocalString;
			}

			if( p_sDelegateName.Equals( NullDefault.StringDefault ) )
			{
				if( p_sControlId.Equals( NullDefault.StringDefault ) )
				{
					results += OpenMessageBox( p_sTitle, sLocalString, Page );
				}
				else
				{
					// The control ID is decorated here, so callers pass the bare ID.
					results += Page.AddCommand( new CmdSetValidationMsg( 
						GetDecoratedName( p_sControlId ), sLocalString ) );
				}
			}

			return results;
		}

		/// <summary>
		/// Adds one item per data row from its "id" and "value" columns. For the template drop-down
		/// it then selects the export schedule's template when that is set, else the import
		/// schedule's template.
		/// </summary>
		private Result PopulateControl( string p_sDropDownType, DataTable p_dtDropDownItems, 
			IReadingImportSchedule p_objReadingImportSchedule )
		{
			Result results = Result.Success;

			DropDownBox oDropDown = FindControl( p_sDropDownType ) as DropDownBox;

			if( oDropDown != null )
			{
				// An empty item table adds nothing and returns Success, leaving the drop-down as
				// it was.
				if( p_dtDropDownItems.Rows.Count > 0 )
				{
					foreach ( DataRow dr in p_dtDropDownItems.Rows )
					{
						oDropDown.AddItem( new DropDownItem( Converter.CastToString( dr["id"] ),
							Converter.CastToString( dr["value"] ), "" ) );
					}

					if( p_sDropDownType == m_IMPORTFILETEMPLATEDropDown )
					{
						IReadingExportSchedule objReadingExportSchedule =
							CompList.GetByID( m_READINGEXPORTSCHEDULE ) as IReadingExportSchedule;

						if( objReadingExportSchedule != null )
						{
							// An export-based schedule prefers the export schedule's template, so
							// the import matches the file layout that was exported.
							if( objReadingExportSchedule.ExportTemplateFile != NullDefault.StringDefault )
							{
								oDropDown.SelectedValue = objReadingExportSchedule.ExportTemplateFile;
							}
							else
							{
								oDropDown.SelectedValue = p_objReadingImportSchedule.ImportFileTemplate;
							}
						}
					}
				}
			}
			else
			{
				results = new Result( this, AppletResultCodes.NOTFOUNDControl, ResultSeverity.Error,
					"Control " + p_sDropDownType + " NOT FOUND in PopulateControl()." );
			}

			return results;
		}

		private Result ValidateDropDownBox( IReadingImportSchedule p_objReadingImportSchedule, 
			out bool p_bIsValid )
		{
			Result results = Result.Success;

			bool bIsValid = true;

			// An empty template switches to the options tab and puts the message on the drop-down;
			// the result stays Success and only the out value reports the failure.
			if( p_objReadingImportSchedule.ImportFileTemplate == NullDefault.StringDefault )
			{
				results += base.SetCurrentTab( "tpCreateSchedule", "tpageImportOptions" );

				results +=  base.Page.AddCommand( new CmdSetValidationMsg( base.GetDecoratedName(
					m_IMPORTFILETEMPLATEDropDown ), "Invalid File Template selected" ) );

				bIsValid = false;
			}

			p_bIsValid = bIsValid;

			return results;
		}

		/// <summary>
		/// Populates all controls on import options page
		/// </summary>
		/// <param name="p_objReadingImportSchedule"></param>
		/// <returns></returns>
		private Result PopulateImportOptions( IReadingImportSchedule p_objReadingImportSchedule )
		{
			Result results = Result.Success;

			// Get import file template
			IReadingImportSetup objReadingImportSetup = 
				NewComponent( m_READINGIMPORTSETUPMoniker, CurrentUser ) as IReadingImportSetup;

			DataTable dtbl = null;

			if( objReadingImportSetup != null )
			{
				// Template items come from a fresh setup component's configuration, not from the
				// setup in CompList.
				results += objReadingImportSetup.GetConfigItems( m_NODETEMPLATE, ref dtbl );

				if( results.IsSuccess )
				{
					results += PopulateControl( m_IMPORTFILETEMPLATEDropDown, dtbl, 
						p_objReadingImportSchedule );
				}
			}
			else
			{
				results += new Result( this, AppletResultCodes.NULLComponent, ResultSeverity.Error,
					"ReadingImportSetup is NULL in SetDefaultvalues()" );
			}

			return results;
		}

		private Result LoadReadingImportSetup()
		{
			// Copies the first water import setup returned by the collection query into the
			// registered setup, falls back to fixed defaults when there is none, and then copies
			// the setup onto a new schedule.
			Result results = Result.Success;

			IReadingImportSetup objReadingImportSetup = 
				CompList.GetByID( m_READINGIMPORTSETUP ) as IReadingImportSetup;

			if( objReadingImportSetup != null )
			{
				IReadingImportSetupCollection objReadingImportSetups = 
					NewComponent( m_READINGIMPORTSETUPSMoniker, CurrentUser ) 
					as IReadingImportSetupCollection;

				if( objReadingImportSetups != null )
				{
					// The query restricts the collection to water imports; only index 0 is used
					// when several setups are returned.
					results += objReadingImportSetups.GetReadingImportSetup( ImportType.Water );

					if( results.IsSuccess && 
						objReadingImportSetups.Count > 0 )
					{
						results += objReadingImportSetup.CopyFrom(objReadingImportSetups[0]);
					}
					else
					{
						// Defaults are also applied when the query failed, but the failed result
						// then skips the copy onto the schedule below.
						results += SetReadingImportSetupDefaults( objReadingImportSetup );
					}

					// Load Reading Import Schedule Setup Values
					if( results.IsSuccess )
					{
						results += LoadReadingImportScheduleSetupValues( objReadingImportSetup );
					}
				}
				else
				{
					results += new Result( this, AppletResultCodes.NULLComponent, ResultSeverity.Error,
						"ReadingImportSetups is NULL in LoadReadingImportSetup()" );
				}
			}
			else
			{
				results += new Result( this, AppletResultCodes.NULLComponent, ResultSeverity.Error,
					"ReadingImportSetup is NULL in LoadReadingImportSetup()" );
			}

			return results;
		}

		private Result LoadReadingImportScheduleSetupValues( IReadingImportSetup p_objReadingImportSetup )
		{
			Result results = Result.Success;

			IReadingImportSchedule objReadingImportSchedule = 
				CompList.GetByID( m_READINGIMPORTSCHEDULE ) as IReadingImportSchedule;

			if( objReadingImportSchedule != null )
			{
				// Only do this for a new import schedule creation
				if( objReadingImportSchedule.ReadingImportScheduleKey <= 1 )
				{
					// Setup values reach the schedule only while it is unsaved, so editing an
					// existing schedule keeps its stored options.
					objReadingImportSchedule.ImportDirectoryPath    = 
						p_objReadingImportSetup.ImportDirectoryPath;
					objReadingImportSchedule.ImportFileTemplate     = 
						p_objReadingImportSetup.ImportFileTemplate;
					objReadingImportSchedule.IsRejectPriorMeterRead = 
						p_objReadingImportSetup.IsRejectPriorMeterRead;
					objReadingImportSchedule.IsRejectNonExportedRoute = 
						p_objReadingImportSetup.IsRejectNonExportedRoute;

					// Import Type
					objReadingImportSchedule.ImportType = ImportType.Water;

					// Process Options
					objReadingImportSchedule.IsResolveServiceRequest    = 
						p_objReadingImportSetup.IsResolveServiceRequest;
					objReadingImportSchedule.IsProcessReadyToBill       = 
						p_objReadingImportSetup.IsProcessReadyToBill;
					objReadingImportSchedule.IsRejectPriorMeterRead     = 
						p_objReadingImportSetup.IsRejectPriorMeterRead;


					IReadingExportSchedule objReadingExportSchedule = 
						CompList.GetByID( m_READINGEXPORTSCHEDULE ) as IReadingExportSchedule;

					if( objReadingExportSchedule != null )
					{
						// Export based import schedule
						if( objReadingExportSchedule.ReadingExportScheduleKey > 1 )
						{
							// For an export-based schedule the codes are crossed over: the import
							// sender code takes the export receiver code, and the import receiver
							// code takes the export sender code.
							objReadingImportSchedule.ReadingExportSchedule.ReadingExportScheduleKey = 
								objReadingExportSchedule.ReadingExportScheduleKey;

							objReadingImportSchedule.SenderCode    = 
								objReadingExportSchedule.ReceiverCode;
							objReadingImportSchedule.ReceiverCode  = 
								objReadingExportSchedule.SenderCode;
							objReadingImportSchedule.ImportRunNumber  = 
								objReadingExportSchedule.RunNumber;

							objReadingImportSchedule.IsSelfImport  = false;
						}
						else // Self import
						{
							// A self import has no linked export, so it uses key 1, the setup's
							// own codes, and run number 0.
							objReadingImportSchedule.ReadingExportSchedule.ReadingExportScheduleKey = 1;

							// Default values
							objReadingImportSchedule.SenderCode    = 
								p_objReadingImportSetup.SenderCode;
							objReadingImportSchedule.ReceiverCode  = 
								p_objReadingImportSetup.ReceiverCode;
							objReadingImportSchedule.ImportRunNumber  = 0;

							objReadingImportSchedule.IsSelfImport = true;
						}
					}
					else
					{
						results += new Result( this, AppletResultCodes.NULLComponent, 
							ResultSeverity.Error, 
							"Reading Export Schedule is null in " +
							"LoadReadingImportScheduleSetupValues()." );
					}
				}
			}
			else
			{
				results += new Result( this, AppletResultCodes.NULLComponent, ResultSeverity.Error,
					"Reading Import Schedule is null in LoadReadingImportScheduleSetupValues()." );
			}

			return results;
		}

		private Result SetReadingImportSetupDefaults( IReadingImportSetup p_objReadingImportSetup )
		{
			Result results = Result.Success;

			// Reading Import File Locations
			p_objReadingImportSetup.IsShowFileOpenDialog = true;
			// Fallback values used when no water import setup is stored: every option flag is set
			// to true, and the directory, template and codes are set to NullDefault.StringDefault.
			p_objReadingImportSetup.IsRejectNonExportedRoute = true;
			p_objReadingImportSetup.IsForceExportSelection = true;
			p_objReadingImportSetup.IsResolveServiceRequest = true;
			p_objReadingImportSetup.IsProcessReadyToBill = true;
			p_objReadingImportSetup.IsRejectPriorMeterRead = true;
			p_objReadingImportSetup.ImportDirectoryPath    = NullDefault.StringDefault;
			p_objReadingImportSetup.ImportFileTemplate     = NullDefault.StringDefault;
			p_objReadingImportSetup.SenderCode    = NullDefault.StringDefault;
			p_objReadingImportSetup.ReceiverCode  = NullDefault.StringDefault;

			return results;
		}

		/// <summary>
		/// Validate control inputs for import options here
		/// </summary>
		/// <param name="p_objReadingImportSchedule"></param>
		/// <returns></returns>
		private Result ValidateSpecialCharacters( IReadingImportSchedule p_objReadingImportSchedule,
			out bool p_bIsValidData )
		{
			// Blank required fields make the data invalid without any character check; otherwise
			// the sender and receiver codes are each checked, and either failing makes the out
			// value false.
			Result results = Result.Success;

			bool bIsValidData = true;

			bool bIsInvalidData  = NullDefault.BoolDefault;
			bool bIsInvalidSenderCode = NullDefault.BoolDefault;
			bool bIsInvalidReceiverCode = NullDefault.BoolDefault; 
			bool bIsBlank = NullDefault.BoolDefault;

			// Checks directory, sender code and receiver code for blanks and posts a message per
			// blank field.
			results += CheckForBlankReadingImportSetupFields( p_objReadingImportSchedule, 
				out bIsBlank );

			if( results.IsSuccess )
			{
				if( !bIsBlank )
				{
					results += CheckSpecialCharacters( p_objReadingImportSchedule.SenderCode, 
						out bIsInvalidSenderCode );

					if( results.IsSuccess )
					{
						if( bIsInvalidSenderCode )
						{
							// A bad code switches to the options tab before the validation message
							// is placed on the sender code box, so the user sees the field in
							// error.
							results += base.SetCurrentTab( "tpCreateSchedule", "tpageImportOptions" );

							if( results.IsSuccess )
							{
								results += DisplayMessage( "INVALIDSenderCode", 
									NullDefault.StringDefault, NullDefault.StringDefault, 
									NullDefault.StringDefault, m_SENDERCODEEditBox );
							}
						}
					}

					if( results.IsSuccess )
					{
						results += CheckSpecialCharacters( 
							p_objReadingImportSchedule.ReceiverCode, 
							out bIsInvalidReceiverCode );

						if( results.IsSuccess )
						{
							if( bIsInvalidReceiverCode )
							{
								results += base.SetCurrentTab( "tpCreateSchedule", "tpageImportOptions" );

								if( results.IsSuccess )
								{
									results += DisplayMessage( "INVALIDReceiverCode",
										NullDefault.StringDefault, NullDefault.StringDefault, 
										NullDefault.StringDefault, m_RECEIVERCODEEditBox );
								}
							}
						}
					}

					if( results.IsSuccess )
					{
						// Both codes are checked even when the first fails, so both boxes can show
						// a message in the same request.
						if( ( bIsInvalidSenderCode ) || ( bIsInvalidReceiverCode ) )
						{
							bIsInvalidData = true;
						}
					}
				}
			}

			// Only the out value reports invalid data; the result stays Success, so callers must
			// check both values.
			if( ( bIsBlank ) || ( bIsInvalidData ) )
			{
				bIsValidData = false;
			}

			p_bIsValidData = bIsValidData;

			return results;
		}

		private Result CheckForBlankReadingImportSetupFields( IReadingImportSchedule p_objReadingImportSchedule,
			out bool p_bBlankFields )
		{
			Result results = Result.Success;

			bool bBlankFields = NullDefault.BoolDefault;

			// Each field is checked on its own, so two or three messages can be posted together;
			// the last focus command wins.
			if( p_objReadingImportSchedule.ImportDirectoryPath.Equals( NullDefault.StringDefault ) )
			{
				results += base.SetCurrentTab( "tpCreateSchedule", "tpageImportOptions" );
				results += base.Page.AddCommand( new CmdSetFocus( base.GetDecoratedName( 
					"ebImportDirectoryPath" ) ) );
				results += base.Page.AddCommand( new CmdSetValidationMsg( 
					base.GetDecoratedName( "ebImportDirectoryPath" ), 
					"Import Directory Path is Required" ) );

				bBlankFields = true;
			}

			if( p_objReadingImportSchedule.SenderCode.Equals( NullDefault.StringDefault ) )
			{
				results += base.SetCurrentTab( "tpCreateSchedule", "tpageImportOptions" );
				results += base.Page.AddCommand( new CmdSetFocus( base.GetDecoratedName( 
					m_SENDERCODEEditBox ) ) );
				results += base.Page.AddCommand( new CmdSetValidationMsg( 
					base.GetDecoratedName( m_SENDERCODEEditBox ), "Sender Code is Required" ) );

				bBlankFields = true;
			}

			if( p_objReadingImportSchedule.ReceiverCode.Equals( NullDefault.StringDefault ) )
			{
				results += base.SetCurrentTab( "tpCreateSchedule", "tpageImportOptions" );
				results += base.Page.AddCommand( new CmdSetFocus( base.GetDecoratedName( 
					m_RECEIVERCODEEditBox ) ) );
				results += base.Page.AddCommand( new CmdSetValidationMsg( 
					base.GetDecoratedName( m_RECEIVERCODEEditBox ), "Receiver Code is Required" ) );

				bBlankFields = true;
			}

			p_bBlankFields = bBlankFields;

			return results;
		}

		private Result SetReadingImportTaskServerDetails( IReadingImportSchedule p_objReadingImportSchedule,
			out bool p_bValid )
		{
			// Only for unsaved schedules: reads the task inputs from the MeterManagement
			// configuration, stops on the first missing CommitNumber, TaskName or Moniker, adds
			// the default batch server, and copies the values onto the schedule's task.
			Result results = Result.Success;

			bool bValid = true;

			// Only do this if creating a new Reading Import Schedule
			if( p_objReadingImportSchedule.ReadingImportScheduleKey <= 1 )
			{
				Hashtable htaInputs = new Hashtable();

				MeterManagementConfig meterManagementConfig =
					( MeterManagementConfig )ConfigContext.GetConfig( "MeterManagement" );

				EnumConfigElement enumConfigElement = 
					meterManagementConfig.Config.GetEnumElement( "WaterMeterImportCreateScheduleInputs" );

				if( enumConfigElement != null )
				{
					// Each configured value is keyed by its ID; Hashtable.Add throws if the
					// configuration lists the same ID twice.
					foreach( ValueConfigElement valueConfigElement in enumConfigElement.Enums )
					{
						htaInputs.Add( valueConfigElement.ID,valueConfigElement.Value );
					}
				}

				// CommitNumber is only checked for presence here; it is not copied onto the
				// schedule below.
				if( htaInputs[ "CommitNumber" ] == null || Converter.CastToString( 
					htaInputs[ "CommitNumber" ] ).Trim().Equals( NullDefault.StringDefault ) )
				{
					results += DisplayMessage( "NOTFOUNDCommitNumber",
						NullDefault.StringDefault, NullDefault.StringDefault,
						NullDefault.StringDefault, NullDefault.StringDefault );

					bValid = false;
				}

				if( results.IsSuccess )
				{
					if( htaInputs[ "TaskName" ] == null || Converter.CastToString( 
						htaInputs[ "TaskName" ] ).Trim().Equals( NullDefault.StringDefault ) )
					{
						// The bValid guard keeps to one message: once an earlier input is missing,
						// later missing inputs are not reported.
						if( bValid )
						{
							results += DisplayMessage( "NOTFOUNDTaskName",
								NullDefault.StringDefault, NullDefault.StringDefault, 
								NullDefault.StringDefault, NullDefault.StringDefault );

							bValid = false;
						}
					}
				}

				if( results.IsSuccess )
				{
					if( htaInputs[ "Moniker" ] == null || Converter.CastToString( 
						htaInputs[ "Moniker" ] ).Trim().Equals( NullDefault.StringDefault ) )
					{
						if( bValid )
						{
							results += DisplayMessage( "NOTFOUNDMoniker",
								NullDefault.StringDefault, NullDefault.StringDefault,
								NullDefault.StringDefault, NullDefault.StringDefault );

							bValid = false;
						}
					}
				}

				// The server is looked up even when an input was missing; no default server adds a
				// Critical result, which stops the copy below.
				IServer batchManagerServer = 
					BatchManagerConfig.GetDefaultServer( base.CurrentUser );

				if( batchManagerServer == null )
				{
					string message = Strings.LoadLocalString(
						"NoBatchManagerServer", this );

					results += new Result( this, 100, ResultSeverity.Critical, message );
				}
				else
				{
					// Stored under "ServerKey" so it is read back with the configured inputs when
					// the schedule's server key is set.
					htaInputs.Add( "ServerKey", batchManagerServer.ServerKey );
				}

				if( results.IsSuccess )
				{
					if( bValid )
					{
						p_objReadingImportSchedule.Schedule.Server.ServerKey =
							Converter.CastToInt( htaInputs[ "ServerKey" ] );

						p_objReadingImportSchedule.Schedule.Task.TaskName = 
							Converter.CastToString( htaInputs[ "TaskName" ] );

						// TaskType is copied without a presence check, unlike TaskName and
						// Moniker.
						p_objReadingImportSchedule.Schedule.Task.TaskType =
							Converter.CastToString( htaInputs[ "TaskType" ] );

						p_objReadingImportSchedule.Schedule.Task.Moniker = 
							Converter.CastToString( htaInputs[ "Moniker" ] );
					}
				}
			}

			p_bValid = bValid;

			return results;
		}

		private Result LoadTimeScheduleDetails( IReadingImportSchedule p_objReadingImportSchedule )
		{
			Result results = Result.Success;

			// Reads the date from the schedule date box and builds a one-time schedule starting
			// then, with WeekOfMonth set to First.
			object objDateSchedTime = base.GetControlValueContaining( "ebSchduleDate" );

			if( objDateSchedTime != null )
			{
				// Convert.ToDateTime throws on text that is not a date; ValidateScheduleTime runs
				// first on both schedule paths.
				DateTime dtSched = Convert.ToDateTime( objDateSchedTime );

				p_objReadingImportSchedule.Schedule.TimeSchedule.StartingDate = dtSched;
				p_objReadingImportSchedule.Schedule.TimeSchedule.ScheduleType = TimeScheduleType.OneTime;
				p_objReadingImportSchedule.Schedule.TimeSchedule.WeekOfMonth = 
					Welririx.Resources.WeekOfMonth.First;
			}
			else
			{
				results += new Result( this, AppletResultCodes.NULLComponent, ResultSeverity.Error,
					"Schedule Date Edit box is null in OnClickScheduleButton()." );
			}

			return results;
		}

		private Result ValidateScheduleTime( string p_sControlToValidate, out bool p_bIsValidDate )
		{
			// A date equal to NullDefault.DateTimeDefault, a missing value, or one rejected by
			// VerifyScheduleDate makes the date invalid and shows RequiredScheduleDate on the
			// control.
			Result results = Result.Success;

			bool bIsValidDate = NullDefault.BoolDefault;

			// When GetDecoratedName gives null the check is skipped and the date counts as valid.
			if ( GetDecoratedName( p_sControlToValidate ) != null )
			{
				object objScheduleTime = GetControlValueContaining( p_sControlToValidate );

				if( objScheduleTime != null )
				{
					bIsValidDate = ( Convert.ToDateTime( objScheduleTime ) != 
						NullDefault.DateTimeDefault );

					if( bIsValidDate )
					{
						DateTime dtAdjustedScheduleTime;
						DateTime dtScheduleTime = 
							dtAdjustedScheduleTime = Convert.ToDateTime(objScheduleTime);
                    
						// VerifyScheduleDate may adjust the copy passed by ref; its success
						// decides validity.
						bIsValidDate = dtScheduleTime.VerifyScheduleDate(
							ref dtAdjustedScheduleTime ).IsSuccess;

						// An adjusted date is written back into the edit box, so the value later
						// read by LoadTimeScheduleDetails is the adjusted one.
						if( bIsValidDate && dtAdjustedScheduleTime != dtScheduleTime )
						{
							results += SetControlValueContaining( 
								p_sControlToValidate,
								dtAdjustedScheduleTime );
						}
					}
				}
				else
				{
					bIsValidDate = false;
				}
			}
			else
			{
				// Treats a control whose decorated name is null as having nothing to check, so
				// scheduling may continue.
				bIsValidDate = true;
			}

			if( !bIsValidDate )
			{
				results += DisplayMessage( "RequiredScheduleDate", "Create Import Schedule",
					NullDefault.StringDefault, NullDefault.StringDefault, 
					GetDecoratedName( p_sControlToValidate ) );
			}

			p_bIsValidDate = bIsValidDate;

			return results;
		}
	}
}
