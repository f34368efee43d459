/*
 * Info-viewer applet that opens a meter details window with an imported meters tab and an
 * exception meters tab, for either one import activity or one route detail. SetDefaultValues
 * registers three components in CompList under fixed IDs, and later methods fetch them by those
 * IDs. InitView checks the key, picks the component name, saves its argument array in state and
 * opens the window. InitialLoad, the tab handlers and Next/Previous all read that array back: slot
 * 0 holds the key, slot 1 the MeterStatus and slot 2 the MeterDetailFor.
 */
namespace Welririx.MeterManagement.Water
{
    using System;
    using System.Web;
    using System.Web.SessionState;
    using Welririx.Core;
    using Welririx.Core.Business;
    using Welririx.UI.Web;
    using Welririx.UI.Web.Controls;
    using Welririx.UI.Web.Events;
    using Welririx.Billing;    

    public class WaterMeterImportInfoviewerMeterDetailsApplet : InfoViewerApplet
    {
        /// <summary>
        /// This moniker is instantiated twice in SetDefaultValues, so imported meters and exception
        /// meters are loaded into separate collections.
        /// </summary>
        private const string m_READINGIMPORTMETERDETAILCOLLECTIONMoniker = "Welririx.MeterManagement.Water.ReadingImportMeterDetailCollection";
        private const string m_READINGIMPORTACTIVITYMoniker = "Welririx.MeterManagement.Water.ReadingImportActivity";
        private const string m_ROUTEADDRESSESMoniker = "Welririx.MeterManagement.Water.RouteAddresses";
        /// <summary>
        /// Instantiated through ServerApplication in OnAccountPop to look up an account by its
        /// number.
        /// </summary>
        private const string m_ACCOUNTMoniker = "Welririx.Billing.Account";
        private const string m_READINGIMPORTROUTEDETAILMoniker = "Welririx.MeterManagement.Water.ReadingImportRouteDetail";

        /// <summary>
        /// CompList IDs for the two meter collections; the render methods fetch them by these IDs.
        /// </summary>
        private const string m_EXCEPTIONMETERDETAILS = "ExceptionMeters";
        private const string m_IMPORTEDMETERDETAILS = "ImportedMeters";
        /// <summary>
        /// Serves both as the CompList ID and as the component name passed to InitInfoViewer in
        /// route mode.
        /// </summary>
        private const string m_READINGIMPORTROUTEDETAIL = "ReadingImportRouteDetail";
        /// <summary>
        /// Not const because InitView sets it for each window: the route detail component for a
        /// route, the activity otherwise.
        /// </summary>
        private string m_COMPONENTNAME = "ReadingImportActivity";
        /// <summary>
        /// Combined with PagePath in PageUrl and opened by InitView.
        /// </summary>
        private const string m_WATERMETERIMPORTMETERDETAILSPage = "WaterMeterImportInfoviewerMeterDetails.aspx";

        /// <summary>
        /// The user control that FillTab loads into the exception meters tab.
        /// </summary>
        private const string m_EXCEPTIONMETERSDETAILPage = "WaterMeterImportInfoviewerExceptionMetersDetailTab.ascx";
        /// <summary>
        /// The user control that FillTab loads into the imported meters tab.
        /// </summary>
        private const string m_IMPORTEDMETERSDETAILPage = "WaterMeterImportInfoviewerImportedMetersDetailTab.ascx";
        /// <summary>
        /// State key for the three-slot argument array that InitView saves and the other methods
        /// read back.
        /// </summary>
        private const string m_SVREADINGIMPORTMETERSDETAIL = "ReadingExportMetersDetail";

        /// <summary>
        /// Width and height passed to OpenWindow when InitView opens the details window.
        /// </summary>
        private const int m_WIDTH = 817;
        private const int m_HEIGHT = 478;

        /// <summary>
        /// Tab page IDs that FillTab uses when a tab handler is called without keys.
        /// </summary>
        private const string m_IMPORTEDMETERSTabPage = "tbpImportedMeters";
        private const string m_EXCEPTIONMETERSTabPage = "tbpExceptionMeters";
        /// <summary>
        /// Used both as the FillTab target and by FindControl in SelectCurrentTabPage.
        /// </summary>
        private const string m_METERDETAILSTabPane = "tpMeterDetails";

        private const string m_IMPORTEDMETERSGrid = "gdImportedMeters";
        private const string m_EXCEPTIONMETERSGrid = "gdExceptionMeters";

        /// <summary>
        /// Codes attached to the error Results that this applet builds.
        /// </summary>
        public struct AppletResultCodes
        {
            public static long NULLComponent = 0;
            public static long FAILEDOperation = 1;
            public static long NOTFOUNDControl = 2;
            public static long FAILEDLoad = 3;
            public static long INVALIDKey = 4;
        }

        protected override string PageUrl
        {
            // The window URL is the base page path joined to the details page with a slash.
            get { return base.PagePath + "/" + m_WATERMETERIMPORTMETERDETAILSPage; }
        }

        /// <summary>
        /// Components are created only if the base defaults succeed. Each one is added to CompList
        /// only when NewComponent returns an object of the expected interface.
        /// </summary>
        protected override Result SetDefaultValues()
        {
            Result result = Result.Success;
            result += base.SetDefaultValues();

            if (result.IsSuccess)
            {
                IReadingImportMeterDetailCollection _objMeterDetailCollection = NewComponent(m_READINGIMPORTMETERDETAILCOLLECTIONMoniker, CurrentUser) as IReadingImportMeterDetailCollection;

                if (_objMeterDetailCollection != null)
                {

                    base.CompList.Add(_objMeterDetailCollection, m_IMPORTEDMETERDETAILS);                    
                }

                // This second collection of the same type keeps exception meters apart from
                // imported meters.
                IReadingImportMeterDetailCollection _objExceptionMetersCollection = NewComponent(m_READINGIMPORTMETERDETAILCOLLECTIONMoniker, CurrentUser) as IReadingImportMeterDetailCollection;
                                                                                            
                if (_objExceptionMetersCollection != null)
                {
                    base.CompList.Add(_objExceptionMetersCollection, m_EXCEPTIONMETERDETAILS);
                }

                // Registered here, but loaded by key only in InitView when in route mode.
                IReadingImportRouteDetail _objReadingImportRouteDetail = NewComponent(m_READINGIMPORTROUTEDETAILMoniker, CurrentUser) as IReadingImportRouteDetail;
                if (_objReadingImportRouteDetail != null)
                {
                    base.CompList.Add(_objReadingImportRouteDetail, m_READINGIMPORTROUTEDETAIL);
                }

            }

            return result;
        }        

        protected override void CleanUpStateSettings()
        {
            base.CleanUpStateSettings();
            // Drops the saved argument array, so nothing from it is carried into later state.
            ClearStateValue(m_SVREADINGIMPORTMETERSDETAIL);

        }

        /// <summary>
        /// p_objReadingImportMetersDetail[0] = Import Activity Key, p_objReadingImportMetersDetail[1] = current meter status, p_objReadingImportMetersDetail[2] = Meter Detail For enum.
        /// </summary>
        public Result InitView(params object[] p_objReadingImportMetersDetail)
        {

            Result result = Result.Success;


            // The window opens only when the array has more elements than NullDefault.IntDefault,
            // slot 0 is non-null and the key is above 1. For example, a key of 1 returns Success
            // and opens nothing. Slot 2 is then read as a MeterDetailFor.
            if (p_objReadingImportMetersDetail.Length > NullDefault.IntDefault &&
                p_objReadingImportMetersDetail[0] != null &&
                Converter.CastToInt(p_objReadingImportMetersDetail[0]) > 1)
            {
                WaterMeterImportEnums.MeterDetailFor _eMeterDetailFor = (WaterMeterImportEnums.MeterDetailFor)p_objReadingImportMetersDetail[2];
                // In route mode the route detail component is loaded by key before InitInfoViewer
                // gets its name. Otherwise the activity component name is used.
                if (_eMeterDetailFor.Equals(WaterMeterImportEnums.MeterDetailFor.Route))
                {
                    m_COMPONENTNAME = m_READINGIMPORTROUTEDETAIL;
                    IReadingImportRouteDetail _objReadingImportRouteDetail = base.CompList.GetByID(m_READINGIMPORTROUTEDETAIL) as IReadingImportRouteDetail;
                    _objReadingImportRouteDetail.ReadingImportRouteDetailKey = Converter.CastToInt(p_objReadingImportMetersDetail[0]);
                    _objReadingImportRouteDetail.LoadByKey();
                }
                else
                {
                    m_COMPONENTNAME = "ReadingImportActivity";
                }

                // The array is saved only after InitInfoViewer succeeds. It is saved before
                // OpenWindow, so InitialLoad and the tab handlers can read the key, status and
                // mode back.
                result += InitInfoViewer(p_objReadingImportMetersDetail[0], m_COMPONENTNAME);
                if (result.IsSuccess)
                {
                    this.SaveStateValue(m_SVREADINGIMPORTMETERSDETAIL, p_objReadingImportMetersDetail);

                    result += OpenWindow(PageUrl, m_WIDTH, m_HEIGHT);
                }
                else
                {
                    // If InitInfoViewer fails, no window is opened and an INVALIDKey error is
                    // appended.
                    result += new Result(this,
                                         AppletResultCodes.INVALIDKey,
                                         ResultSeverity.Error,
                                         "Reading Import Activity Key NOT FOUND in InitView().");
                }
            }


            return result;
        }

        protected override Result InitialLoad()
        {
            Result result = base.InitialLoad();
            if (result.IsSuccess)
            {
                // Slot 1 must hold a MeterStatus for the correct tab to be preselected. An array
                // with one element skips tab selection.
                object[] _objMeterDetails = (object[])this.GetStateValue(m_SVREADINGIMPORTMETERSDETAIL);
                if (_objMeterDetails.Length > 1)
                {
                    result += SelectCurrentTabPage(_objMeterDetails[1]);
                }

            }

            return result;
        }

        /// <summary>
        /// A null key appends INVALIDKey and skips base navigation. Otherwise the base moves to the
        /// new key, and on success the stored slot 0 is replaced and the current tab is reloaded.
        /// </summary>
        public override Result InfoNextButtonClicked(object p_objReadingImportActivityOrRouteDetailKey, bool p_bWindowClosed)
        {
            Result result = Result.Success;

            if (p_objReadingImportActivityOrRouteDetailKey != null)
            {
                result += base.InfoNextButtonClicked(p_objReadingImportActivityOrRouteDetailKey, p_bWindowClosed);
            }
            else
            {
                result += new Result(this,
                                     AppletResultCodes.INVALIDKey,
                                     ResultSeverity.Error,
                                     "Invalid ReadingImportActivityKey/ReadingImportRouteDetailKey in InfoNextButtonClicked()."); ;
            }
            // A key whose string form equals NullDefault.StringDefault leaves the stored array and
            // the tabs unchanged.
            if (result.IsSuccess && !Converter.CastToString(p_objReadingImportActivityOrRouteDetailKey).Equals(NullDefault.StringDefault))
            {
                if (result.IsSuccess)
                {

                    object[] _objMeterDetails = (object[])this.GetStateValue(m_SVREADINGIMPORTMETERSDETAIL);
                    if (_objMeterDetails.Length > NullDefault.IntDefault)
                    {
                        // Only the key changes; slots 1 and 2 keep the current tab and mode for
                        // the reload.
                        _objMeterDetails[0] = p_objReadingImportActivityOrRouteDetailKey;

                        this.SaveStateValue(m_SVREADINGIMPORTMETERSDETAIL, _objMeterDetails);
                        result += RenderMeterDetailsInCurrentTabPage(_objMeterDetails[1]);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Mirrors InfoNextButtonClicked: null key check, base navigation, then key replacement and
        /// a reload of the current tab.
        /// </summary>
        public override Result InfoPreviousButtonClicked(object p_objReadingImportActivityOrRouteDetailKey, bool p_bWindowClosed)
        {
            Result result = Result.Success;

            if (p_objReadingImportActivityOrRouteDetailKey != null)
            {
                result += base.InfoPreviousButtonClicked(p_objReadingImportActivityOrRouteDetailKey, p_bWindowClosed);
            }
            else
            {
                result += new Result(this,
                                     AppletResultCodes.INVALIDKey,
                                     ResultSeverity.Error,
                                     "Invalid ReadingImportActivityKey in InfoPreviousButtonClicked()."); ;
            }

            if (result.IsSuccess && result.IsSuccess && !Converter.CastToString(p_objReadingImportActivityOrRouteDetailKey).Equals(NullDefault.StringDefault))
            {

                if (result.IsSuccess)
                {

                    object[] _objMeterDetails = (object[])this.GetStateValue(m_SVREADINGIMPORTMETERSDETAIL);
                    if (_objMeterDetails.Length > NullDefault.IntDefault)
                    {                        
                        _objMeterDetails[0] = p_objReadingImportActivityOrRouteDetailKey;

                        this.SaveStateValue(m_SVREADINGIMPORTMETERSDETAIL, _objMeterDetails);

                        result += RenderMeterDetailsInCurrentTabPage(_objMeterDetails[1]);
                    }
                }
            }

            return result;
        }

        #region Events

        /// <summary>
        /// Does nothing and always returns Success.
        /// </summary>
        public Result DummyTabFill(params object[] p_objKeys)
        {
            Result result = Result.Success;

            return result;
        }

        /// <summary>
        /// With keys, the tab to fill is taken from the event source and the first key. Without
        /// keys, as when RenderMeterDetailsInCurrentTabPage calls it, the fixed pane and tab IDs
        /// are used. On success the imported collection is loaded.
        /// </summary>
        public Result OnClickImportedMeters(params object[] p_objKeys)
        {
            Result result = Result.Success;

            if (p_objKeys.Length > 0)
            {
                result += base.FillTab(base.VContext.SourceID,
                                        Converter.CastToString(p_objKeys[0]),
                                        base.PagePath + "/" + m_IMPORTEDMETERSDETAILPage);
                
            }
            else
            {                
                result += base.FillTab(m_METERDETAILSTabPane,
                                       m_IMPORTEDMETERSTabPage,
                                       base.PagePath + "/" + m_IMPORTEDMETERSDETAILPage);
            }

                if (result.IsSuccess)
                {
                    result += GetSelectedMetersDetail(WaterMeterImportEnums.MeterStatus.Imported);
                }            
            return result;
        }

        /// <summary>
        /// Same flow as OnClickImportedMeters, but for the exception tab and the exception
        /// collection.
        /// </summary>
        public Result OnClickExceptionMeters(params object[] p_objKeys)
        {
            Result result = Result.Success;

            if (p_objKeys.Length > 0)
            {
                result += base.FillTab(base.VContext.SourceID,
                                        Converter.CastToString(p_objKeys[0]),
                                        base.PagePath + "/" + m_EXCEPTIONMETERSDETAILPage);
            }
            else
            {
                result += base.FillTab(m_METERDETAILSTabPane,
                                       m_EXCEPTIONMETERSTabPage,
                                       base.PagePath + "/" + m_EXCEPTIONMETERSDETAILPage);

            }
            if (result.IsSuccess)
            {
                result += GetSelectedMetersDetail(WaterMeterImportEnums.MeterStatus.Exception);
            }
            return result;
        }

        /// <summary>
        /// Opens the reading applet only for a key above 1. Slot 0 must exist, since it is read
        /// without a length check.
        /// </summary>
        public Result OnClickMeterReading(params object[] p_objReadingKeys)
        {
            Result _result = Result.Success;
            if (Converter.CastToInt(p_objReadingKeys[0]) > 1)
            {

                _result += CallChildApplet("Welririx.AssetManagement.ManageWMTRReadingApplet",
                                           null,
                                           NullDefault.IntDefault,
                                           Converter.CastToInt(p_objReadingKeys[0]));
            }

            return _result;
        }

        /// <summary>
        /// Account numbers of one character or fewer are ignored; for example "7" opens nothing.
        /// Otherwise the account is loaded by number, and the viewer opens with its AccountKey only
        /// if the load succeeded.
        /// </summary>
        public Result OnAccountPop(params object[] p_objAccountNo)
        {
            Result _result = Result.Success;
            if (Converter.CastToString(p_objAccountNo[0]).Length > 1)
            {
                IAccount _objAccount = ServerApplication.NewComponent(m_ACCOUNTMoniker, CurrentUser) as IAccount;
                if (_objAccount != null)
                {                    
                    _objAccount.Number = Converter.CastToString(p_objAccountNo[0]);
                    _result += _objAccount.LoadByID();
                    if (_objAccount.IsLoaded)
                    {
                        _result += CallChildApplet("Welririx.Billing.AccountInformationViewerApplet",
                                                   null,
                                                   _objAccount.AccountKey);
                    }
                }
            }

            return _result;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Writes the chosen status into slot 1 of the array returned by GetStateValue, then
        /// dispatches on slot 2. A mode that is neither Activity nor Route loads nothing and
        /// returns Success.
        /// </summary>
        private Result GetSelectedMetersDetail(WaterMeterImportEnums.MeterStatus p_eCurrentMeterStatus)
        {
            Result _result = Result.Success;

            object[] _objMeterDetails = (object[])this.GetStateValue(m_SVREADINGIMPORTMETERSDETAIL);
            if (_objMeterDetails.Length > NullDefault.IntDefault)
            {
                _objMeterDetails[1] = p_eCurrentMeterStatus;

                WaterMeterImportEnums.MeterDetailFor _eMeterDetailFor = (WaterMeterImportEnums.MeterDetailFor)_objMeterDetails[2];

                if (_eMeterDetailFor.Equals(WaterMeterImportEnums.MeterDetailFor.Activity))
                {
                    // id 0 is importactivity key
                    _result += RenderMetersDetailsBasedOnActivity(Converter.CastToInt(_objMeterDetails[0]), p_eCurrentMeterStatus);
                }
                else if (_eMeterDetailFor.Equals(WaterMeterImportEnums.MeterDetailFor.Route))
                {
                    // id 0 is readingimportroutedetailkey
                    _result += RenderMetersDetailsBasedOnRoute(Converter.CastToInt(_objMeterDetails[0]), p_eCurrentMeterStatus);
                }
            }

            return _result;
        }

        /// <summary>
        /// A null status does nothing. Otherwise the matching tab handler is called with no keys,
        /// so it fills the fixed tab IDs.
        /// </summary>
        private Result RenderMeterDetailsInCurrentTabPage(object p_objMeterStatus)
        {
            Result result = Result.Success;
            if (p_objMeterStatus != null)
            {
                WaterMeterImportEnums.MeterStatus _eMeterStatus = (WaterMeterImportEnums.MeterStatus)p_objMeterStatus;

                if (_eMeterStatus.Equals(WaterMeterImportEnums.MeterStatus.Imported))
                {
                    result += OnClickImportedMeters();
                }
                else if (_eMeterStatus.Equals(WaterMeterImportEnums.MeterStatus.Exception))
                {
                    result += OnClickExceptionMeters();
                }

                
                
                
            }

            return result;
        }

        /// <summary>
        /// Relies on the imported tab being Pages[0] and the exception tab being Pages[1] in the
        /// pane. A missing pane appends NOTFOUNDControl.
        /// </summary>
        private Result SelectCurrentTabPage(object p_objMeterStatus)
        {
            Result result = Result.Success;
            WaterMeterImportEnums.MeterStatus _eMeterStatus = (WaterMeterImportEnums.MeterStatus)p_objMeterStatus;
            TabPane _objTabPane = FindControl(m_METERDETAILSTabPane) as TabPane;
            if (_objTabPane != null)
            {

                if (_eMeterStatus.Equals(WaterMeterImportEnums.MeterStatus.Imported))
                {
                    _objTabPane.Current = _objTabPane.Pages[0];
                }
                else if (_eMeterStatus.Equals(WaterMeterImportEnums.MeterStatus.Exception))
                {
                    _objTabPane.Current = _objTabPane.Pages[1];
                }
            }
            else
            {
                result += new Result(this,
                                     AppletResultCodes.NOTFOUNDControl,
                                     ResultSeverity.Error,
                                     "Unable to find TabPane control named " + m_METERDETAILSTabPane + " in SelectCurrentTabPage().");
            }

            return result;
        }

        /// <summary>
        /// The flag passed to LoadMetersForActivity is true for imported meters and false for
        /// exception meters. Any status other than Imported uses the exception collection.
        /// </summary>
        private Result RenderMetersDetailsBasedOnActivity(int p_iReadingImportActivityKey, WaterMeterImportEnums.MeterStatus p_eMeterStatus)
        {

            Result _result = Result.Success;
            if (p_eMeterStatus == WaterMeterImportEnums.MeterStatus.Imported)
            {
                IReadingImportMeterDetailCollection _objMeterDetailCollection = base.CompList.GetByID(m_IMPORTEDMETERDETAILS) as IReadingImportMeterDetailCollection;

                _result += _objMeterDetailCollection.LoadMetersForActivity(p_iReadingImportActivityKey, true);                
                
            }
            else
            {
                IReadingImportMeterDetailCollection _objExceptionCollection = base.CompList.GetByID(m_EXCEPTIONMETERDETAILS) as IReadingImportMeterDetailCollection;

                _result += _objExceptionCollection.LoadMetersForActivity(p_iReadingImportActivityKey, false);
            }

            if (_result.IsSuccess)
            {
            }
            else
            {
                // A failed load gets a FAILEDLoad error appended to the Result it already carries.
                _result += new Result(this,
                                      AppletResultCodes.FAILEDLoad,
                                      ResultSeverity.Error,
                                      "Unable to load ReadingExportRouteDetails in RenderMetersDetailsBasedOnActivty().");
            }

            return _result;
        }

        /// <summary>
        /// Same split as the activity version, but loaded by route detail key. Exceptions thrown by
        /// the load are turned into a FAILEDOperation Result instead of propagating.
        /// </summary>
        private Result RenderMetersDetailsBasedOnRoute(int p_iReadingImportRouteDetailKey, WaterMeterImportEnums.MeterStatus p_eMeterStatus)
        {
            Result _result = Result.Success;

            try
            {
                if (p_eMeterStatus == WaterMeterImportEnums.MeterStatus.Imported)
                {
                    IReadingImportMeterDetailCollection _objMeterDetailCollection = base.CompList.GetByID(m_IMPORTEDMETERDETAILS) as IReadingImportMeterDetailCollection;


                    _result += _objMeterDetailCollection.LoadMetersForRouteDetail(p_iReadingImportRouteDetailKey, true);                    
                }
                else
                {
                    IReadingImportMeterDetailCollection _objExceptionCollection = base.CompList.GetByID(m_EXCEPTIONMETERDETAILS) as IReadingImportMeterDetailCollection;


                    _result += _objExceptionCollection.LoadMetersForRouteDetail(p_iReadingImportRouteDetailKey, false);                    

                }
                if (!_result.IsSuccess)
                {
                    _result += new Result(this,
                                     AppletResultCodes.FAILEDLoad,
                                     ResultSeverity.Error,
                                     "Unable to load ReadingExportMeterDetails in RenderMetersDetailsBasedOnRoute().");
                }
            }
            catch (Exception _e)
            {
                _result += new Result(this,
                                      AppletResultCodes.FAILEDOperation,
                                      ResultSeverity.Error,
                                      _e.Message + " in RenderMetersDetailsBasedOnRoute().");
            }

            return _result;
        }
        #endregion
    }
}
