/*
 * Backs a web page for editing the bill-type meter reading import setup. SetDefaultValues creates
 * an empty setup component and registers it in CompList under the ReadingImportSetup key.
 * InitialLoad, RenderCycleReadingImportSetupPage and DefaultSaveRule fetch it back by that key and
 * report a NULLComponent error when it is absent. On load the component is filled from the first
 * stored bill-type setup, or given defaults, before the options tab is loaded and its template
 * list is filled. Saving checks that the sender and receiver codes are alphanumeric, then creates
 * or modifies the record and closes the view.
 */
#region Using

using System;
using System.Text.RegularExpressions;
using System.Data;
using System.Data.SqlClient;

using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;

#endregion Using

namespace Welririx.MeterManagement.Water
{
    public class WaterMeterImportSetupApplet : VisualApplet
    {
        /// <summary>
        /// Codes attached to error Results. NULLComponent marks a missing component or collection,
        /// and NOTFOUNDControl marks a dropdown that FindControl could not locate.
        /// </summary>
        public struct AppletResultCodes
        {
            public static long NULLComponent = 0L;
            public static long NOTFOUNDControl = 1L;
        }

        #region Moniker Consts

        private const string m_PAGEURL = "WaterMeterImportSetup.aspx";
        private const string m_ASCXIMPORTOPTIONS = "WaterMeterImportSetupOptionsTab.ascx";
        private const string m_ASCXIMPORTSETUPTABS = "WaterMeterImportSetupTabPane.ascx";

        /// <summary>
        /// Monikers passed to NewComponent to build the collection and the single setup object.
        /// </summary>
        private const string m_READINGIMPORTSETUPSMoniker = "Welririx.MeterManagement.Water.ReadingImportSetupCollection";
        private const string m_READINGIMPORTSETUPMoniker = "Welririx.MeterManagement.Water.ReadingImportSetup";
        /// <summary>
        /// Key under which the one setup component is stored in CompList and fetched again by every
        /// later step.
        /// </summary>
        private const string m_READINGIMPORTSETUP = "ReadingImportSetup";

        private const string m_EXPORTDIRECTORYSEARCHMoniker = "Welririx.Core.DataOutput.DirectoryFolderPathSearchApplet";

        /// <summary>
        /// Control ids passed through GetDecoratedName or FindControl to reach the edit boxes and
        /// the template dropdown on the options tab.
        /// </summary>
        private const string m_RECEIVERCODEEditBox = "ebReceiverCode";
        private const string m_SENDERCODEEditBox = "ebSenderCode";
        private const string m_IMPORTFILETEMPLATEDropDown = "ddImportFileTemplate";
        /// <summary>
        /// Config node name handed to GetConfigItems to fetch the rows that fill the template
        /// dropdown.
        /// </summary>
        private const string m_NODETEMPLATE = "ImportTemplate";

        #endregion Moniker Consts

        #region Overrides

        protected override string PageUrl
        {
            get
            {
                return PagePath + "/" + m_PAGEURL;
            }
        }

        protected override Result SetDefaultValues()
        {
            Result l_Result = Result.Success;

            l_Result += base.SetDefaultValues();

            if (l_Result.IsSuccess)
            {
                // The component starts empty here; RenderCycleReadingImportSetupPage later fills
                // it from stored data or from defaults.
                IReadingImportSetup l_ReadingImportSetup = NewComponent(m_READINGIMPORTSETUPMoniker, CurrentUser) as IReadingImportSetup;

                if (l_ReadingImportSetup != null)
                {
                    CompList.Add(l_ReadingImportSetup, m_READINGIMPORTSETUP);
                }
                else
                {
                    l_Result += new Result(this, AppletResultCodes.NULLComponent, ResultSeverity.Error,
                                           "ReadingImportSetup is NULL in SetDefaultvalues()");
                }
            }

            return l_Result;
        }

        protected override void CleanUpStateSettings()
        {
            base.CleanUpStateSettings();
        }
        #endregion Overrides

        #region Init Functions

        public override Result InitView()
        {
            Result l_Result = Result.Success;

            // The view page is set only when the user holds this access right; otherwise the
            // method still returns success without setting a page.
            if (CurrentUser.HasAccess(42594))
            {
                l_Result += SetViewPage(PageUrl);
            }

            return l_Result;
        }

        protected override Result InitialLoad()
        {
            Result l_Result = Result.Success;
            l_Result += base.InitialLoad();

            if (l_Result.IsSuccess)
            {
                l_Result += SetViewTabTitle("Meter Reading Import Setup");
            }

            if (l_Result.IsSuccess)
            {
                // Runs before PopulateImportOptions so that the component already holds the stored
                // ImportFileTemplate when the dropdown selection is set.
                l_Result += RenderCycleReadingImportSetupPage();
            }

            //  load user control into the tabpane panel
            l_Result += SwapView("uccImportOptions", PagePath + "/" + m_ASCXIMPORTOPTIONS);
            
            //  take the value into the the control
            IReadingImportSetup l_ReadingImportSetup = CompList.GetByID(m_READINGIMPORTSETUP) as IReadingImportSetup;

            if (l_ReadingImportSetup != null)
            {
                //  Populate Import Option User Control Controls
                l_Result += PopulateImportOptions(l_ReadingImportSetup);
            }
            else
            {
                l_Result += new Result(this, AppletResultCodes.NULLComponent, ResultSeverity.Error,
                                       "ReadingImportSetup is NULL in OnClickImportOptionTab()");
            }

            // Puts the cursor on the template dropdown once the options tab has been loaded.
            l_Result += Page.AddCommand(new CmdSetFocus(GetDecoratedName(m_IMPORTFILETEMPLATEDropDown)));

            return l_Result;
        }
        #endregion Init Functions

        #region Button Action

        public override Result DefaultSaveRule()
        {
            Result l_Result = Result.Success;


            // When ValidatePageControls returns false, nothing is saved and the method returns
            // success.
            if (ValidatePageControls())
            {
                Boolean hasSpecialCharacter = NullDefault.BoolDefault;

                IReadingImportSetup l_objReadingImportSetup = CompList.GetByID(m_READINGIMPORTSETUP) as IReadingImportSetup;

                if (l_objReadingImportSetup != null)
                {
                    l_Result += ValidateSpecialCharacters(l_objReadingImportSetup, out hasSpecialCharacter);

                    // When either code holds a special character, ValidateSpecialCharacters has
                    // already shown the message beside that edit box, so the save is skipped and
                    // the view stays open.
                    if (l_Result.IsSuccess && !hasSpecialCharacter)
                    {
                        // A key of 1 or less is treated as a record not yet stored: key 0 creates
                        // a new Bill-type setup, while key 5 modifies the existing one.
                        if (l_objReadingImportSetup.ReadingImportSetupKey <= 1)
                        {
                            l_objReadingImportSetup.ImportType = ImportType.Bill;
                            l_Result += l_objReadingImportSetup.CreateReadingImportSetup();
                        }
                        else
                        {
                            l_Result += l_objReadingImportSetup.ModifyReadingImportSetup();
                        }

                        // The confirmation message and CloseView follow only a successful create
                        // or modify.
                        if (l_Result.IsSuccess)
                        {
                            l_Result += DisplayMessage("ImportScheduleSetup", "Meter Import Setup", 
                                        NullDefault.StringDefault, NullDefault.StringDefault, NullDefault.StringDefault);

                            l_Result += CloseView();
                        }
                    }
                }
                else
                {
                    l_Result += new Result(this, AppletResultCodes.NULLComponent, ResultSeverity.Error,
                                          "ReadingImportSetup is NULL in DefaultSaveRule()");
                }
            }

            return l_Result;
        }

        public Result OnClickExportDirectoryPath()
        {
            Result l_Result = Result.Success;

            // Opens the directory search applet, seeded with the current value of the control
            // whose id contains ebImportDirectoryPath; OnCloseExportDirectoryPath is called when
            // it closes.
            l_Result += CallChildApplet(
                m_EXPORTDIRECTORYSEARCHMoniker, 
                new EventDelegate(OnCloseExportDirectoryPath), 
                GetControlValueContaining("ebImportDirectoryPath"));

            return l_Result;
        }

        public Result OnCloseExportDirectoryPath(
            params object[] p_objFileInfo
            )
        {
            Result l_Result = Result.Success;

            // Only the first returned value is used as the path, and only when more than
            // NullDefault.IntDefault values come back; otherwise the edit box keeps its text.
            if (p_objFileInfo != null && p_objFileInfo.Length > NullDefault.IntDefault)
            {
                l_Result += SetControlValueContaining("ebImportDirectoryPath", 
                                                      Converter.CastToString(p_objFileInfo[0]));
            }

            return l_Result;
        }

        /// <summary>
        /// p_bHasSpecialCharacter is true when the string holds any character other
        /// than A–Z, a–z or 0–9. An empty string gives false, and "AB12" gives false while "AB-12"
        /// gives true.
        /// </summary>
        private Result CheckSpecialCharacters(
            String p_sToCheck, 
            out Boolean p_bHasSpecialCharacter
            )
        {
            Result l_Result = Result.Success;

            p_bHasSpecialCharacter = NullDefault.BoolDefault;

            Regex specialCharacterPattern = new Regex("[^a-zA-Z0-9]");

            if (specialCharacterPattern != null)
            {
                p_bHasSpecialCharacter = specialCharacterPattern.IsMatch(p_sToCheck);
            }
            else
            {
                l_Result += new Result(this, AppletResultCodes.NULLComponent, ResultSeverity.Error,
                                       "AlphaNumericPattern is NULL in IsAlphaNumeric()");
            }

            return l_Result;
        }

        private Result DisplayMessage(
            string p_sMsgID, 
            string p_sTitle, 
            string p_sDelegateName, 
            string p_sAppend, 
            string p_sControlId
            )
        {
            Result l_Result = Result.Success;

            // The message starts as the id itself and is then passed by ref for LoadLocalString to
            // replace with the local text.
            string l_sMessage = p_sMsgID;
			
			l_Result = ServerApplication.Strings.LoadLocalString(ref l_sMessage, this, p_sMsgID);

            // A non-default p_sAppend is put in front, so an append of "Route" and a text of
            // "saved" give "Route saved".
            if (!p_sAppend.Equals(NullDefault.StringDefault))
            {
                l_sMessage = p_sAppend + " " + l_sMessage;
            }

            // With a non-default delegate name nothing is shown. Otherwise a default control id
            // opens a message box, and any other id puts the text beside that control as a
            // validation message.
            if (p_sDelegateName.Equals(NullDefault.StringDefault))
            {
                if (p_sControlId.Equals(NullDefault.StringDefault))
                {
                    l_Result += OpenMessageBox(p_sTitle, l_sMessage, Page);
                }
                else
                {
                    l_Result += Page.AddCommand(new CmdSetValidationMsg(GetDecoratedName(p_sControlId), l_sMessage));
                }
            }

            return l_Result;
        }

        private Result PopulateControl(
            string p_sDropDownType,
            DataTable p_dtDropDownItems,
            IReadingImportSetup p_objReadingImportSetup
            )
        {
            Result l_Result = Result.Success;

            DropDownBox l_objDropDown = FindControl(p_sDropDownType) as DropDownBox;

            if (l_objDropDown != null)
            {
                // Each row adds one item, using its "id" column as the value and its "value"
                // column as the text. An empty table adds nothing and leaves the selection
                // untouched.
                if(p_dtDropDownItems.Rows.Count > 0)
                {
                    foreach(DataRow l_drDropDownItem in p_dtDropDownItems.Rows)
                    {
                        l_objDropDown.AddItem(new DropDownItem(Converter.CastToString(l_drDropDownItem["id"]),
                                                               Converter.CastToString(l_drDropDownItem["value"])));
                    }

                    // Only the template dropdown gets a preselected value, taken from the
                    // component's stored ImportFileTemplate.
                    if (p_sDropDownType == m_IMPORTFILETEMPLATEDropDown)
                    {
                        l_objDropDown.SelectedValue = p_objReadingImportSetup.ImportFileTemplate;
                    }
                }
            }
            else
            {
                // Assigned rather than added, so the returned Result holds only this error.
                l_Result = new Result(this, AppletResultCodes.NOTFOUNDControl, ResultSeverity.Error,
                                      "Control " + p_sDropDownType + " NOT FOUND in PopulateControl().");
            }

            return l_Result;
        }

        private Result PopulateImportOptions(
            IReadingImportSetup p_objReadingImportSetup
            )
        {
            Result l_Result = Result.Success;

            DataTable l_dtDropDownItems = null;

            //  Populate ImportFileTemplate
            l_Result += p_objReadingImportSetup.GetConfigItems(m_NODETEMPLATE, ref l_dtDropDownItems);

            if (l_Result.IsSuccess)
            {
                l_Result += PopulateControl(m_IMPORTFILETEMPLATEDropDown, l_dtDropDownItems, p_objReadingImportSetup);
            }

            return l_Result;
        }

        private Result RenderCycleReadingImportSetupPage()
        {
            Result l_Result = Result.Success;

            IReadingImportSetup l_ReadingImportSetup = CompList.GetByID(m_READINGIMPORTSETUP) as IReadingImportSetup;

            if (l_ReadingImportSetup != null)
            {
                IReadingImportSetupCollection l_ReadingImportSetups = NewComponent(m_READINGIMPORTSETUPSMoniker, CurrentUser) as IReadingImportSetupCollection;

                if (l_ReadingImportSetups != null)
                {
                    // Loads the stored setups of Bill type into a fresh collection that is used
                    // only to seed the registered component.
                    l_Result += l_ReadingImportSetups.GetReadingImportSetup(ImportType.Bill);

                    if (l_Result.IsSuccess && l_ReadingImportSetups.Count > 0)
                    {
                        // Only the first stored setup is used, copied into the component that
                        // CompList already holds, so later steps see the loaded values.
                        l_Result += l_ReadingImportSetup.CopyFrom(l_ReadingImportSetups[0], true, false, false, false);
                    }
                    else
                    {
                        // Also reached when the load failed; the defaults are applied, yet the
                        // returned Result still carries the failure.
                        l_Result += SetReadingImportSetupDefaults(l_ReadingImportSetup);
                    }
                }
                else
                {
                    l_Result += new Result(this, AppletResultCodes.NULLComponent, ResultSeverity.Error,
                                           "ReadingImportSetups is NULL in RenderCycleReadingImportSetupPage()");
                }
            }
            else
            {
                l_Result += new Result(this, AppletResultCodes.NULLComponent, ResultSeverity.Error,
                                       "ReadingImportSetup is NULL in RenderCycleReadingImportSetupPage()");
            }

            return l_Result;
        }

        private Result SetReadingImportSetupDefaults(
            IReadingImportSetup p_objReadingImportSetup
            )
        {
            Result l_Result = Result.Success;

            // All six option flags default to on, and the path, template, sender and receiver
            // codes are reset to NullDefault.StringDefault.
            p_objReadingImportSetup.IsShowFileOpenDialog = true;
            p_objReadingImportSetup.IsRejectNonExportedRoute = true;
            p_objReadingImportSetup.IsForceExportSelection = true;
            p_objReadingImportSetup.IsResolveServiceRequest = true;
            p_objReadingImportSetup.IsProcessReadyToBill = true;
            p_objReadingImportSetup.IsRejectPriorMeterRead = true;
            p_objReadingImportSetup.ImportDirectoryPath = NullDefault.StringDefault;
            p_objReadingImportSetup.ImportFileTemplate = NullDefault.StringDefault;
            p_objReadingImportSetup.SenderCode = NullDefault.StringDefault;
            p_objReadingImportSetup.ReceiverCode = NullDefault.StringDefault;

            return l_Result;
        }

        private Result ValidateSpecialCharacters(
            IReadingImportSetup p_objReadingImportSetup, 
            out Boolean p_bHasSpecialCharacter
            )
        {
            Result l_Result = Result.Success;

            p_bHasSpecialCharacter = NullDefault.BoolDefault;

            Boolean hasSCSenderCode = NullDefault.BoolDefault;
            Boolean hasSCReceiverCode = NullDefault.BoolDefault;

            // The sender code is checked first. The receiver code is checked only while the Result
            // is still a success, so a failed sender check stops both.
            l_Result += CheckSpecialCharacters(p_objReadingImportSetup.SenderCode, out hasSCSenderCode);

            if (l_Result.IsSuccess)
            {
                if (hasSCSenderCode)
                {
                    // Puts the localized INVALIDSenderCode text beside the sender edit box instead
                    // of opening a message box.
                    l_Result = DisplayMessage("INVALIDSenderCode", NullDefault.StringDefault, NullDefault.StringDefault, NullDefault.StringDefault, m_SENDERCODEEditBox);
                }
            }

            if (l_Result.IsSuccess)
            {
                l_Result += CheckSpecialCharacters(p_objReadingImportSetup.ReceiverCode, out hasSCReceiverCode);

                if (l_Result.IsSuccess)
                {
                    if (hasSCReceiverCode)
                    {
                        l_Result = DisplayMessage("INVALIDReceiverCode", NullDefault.StringDefault, NullDefault.StringDefault, NullDefault.StringDefault, m_RECEIVERCODEEditBox);
                    }
                }
            }

            if (l_Result.IsSuccess)
            {
                // The out flag is true when either code failed. For example, sender "AB-12" and
                // receiver "R1" give a message on ebSenderCode, a true flag, and a skipped save.
                if (hasSCSenderCode || (hasSCReceiverCode))
                {
                    p_bHasSpecialCharacter = true;
                }
            }

            return l_Result;
        }
        #endregion Button Action
    }
}
