#region reference list
using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
#endregion

namespace Welririx.MeterManagement.Water
{
	/// <summary>
	/// Popup applet for adding and editing an instruction code
	/// </summary>
	public class ManageInstructionCodeApplet : ChildVisualApplet
	{
		#region API

		#region Declarations
		/// <summary>
		/// NULLCompList - NULL reference to ComponentList 
		/// NULLComponent - NULL reference to InstructionCode Component 
		/// NOTFOUNDControl - NOT found at client End
		/// FAILEDLoad -  FAILED to Load data From database
		/// </summary>
		public struct ResultCodesApplet
		{
			/// <summary>
			/// NULLCompList - NULL reference to ComponentList 
			/// </summary>
			public const long NULLCompList = 0;

			/// <summary>
			/// NULLComponent - NULL reference to InstructionCode Component 
			/// </summary>
			public const long NULLComponent = 1;

			/// <summary>
			/// NOTFOUNDControl - NOT found at client End
			/// </summary>
			public const long NOTFOUNDControl = 2;

			/// <summary>
			///  FAILEDLoad -  FAILED to Load data From database
			/// </summary>
			public const long FAILEDLoad = 3;

			/// <summary>
			/// FAILEDOperation - Unable to do the operation
			/// </summary>
			public static long FAILEDOperation = 4;			
		}
		private const string m_INSTRUCTIONCODE = "InstructionCode";
		private const string m_INSTRUCTIONCODE_Moniker = "Welririx.MeterManagement.Water.InstructionCode";
		private const string m_INSTRUCTIONCODES_Moniker = "Welririx.MeterManagement.Water.InstructionCodeCollection";
		private const int m_WIDTH_InstructionCodePage = 590;
		private const int m_HEIGHT_InstructionCodePage = 455;
		private const string m_ADDMode = "Add";
		private const string m_EDITMode = "Edit";		
		#endregion

		/// <summary>
		/// This method will be used to get the Page URL 
		/// <returns>the PageURL, null if unsuccessful</returns>
		/// </summary>
		protected override string PageUrl
		{
			get
			{
                // Unlike the lookup applet, the separator slash is added here because the page
                // name has none.
                return PagePath + "/" + m_POPUPToDisplay;	
			}
		}

		private string m_POPUPToDisplay="ManageInstructionCode.aspx";



		#region Constructor
		/// <summary>
		/// This is the Default Constructor
		/// </summary>
		public ManageInstructionCodeApplet()
		{		
		}
		#endregion


		/// <summary>
		/// This method sets the default values of the Component to be displayed into the fields.
		/// </summary>
		/// <returns>Result</returns>
		protected override Result SetDefaultValues()
		{
			Result result = Result.Success;
			result += base.SetDefaultValues();
			if(result.IsSuccess)
			{
				IInstructionCode instructionCode =(IInstructionCode)ServerApplication.NewComponent(m_INSTRUCTIONCODE_Moniker,null, CurrentUser);
				if(instructionCode != null)
				{ 
					// Registered under the same id that the add, edit and load steps fetch it by;
					// if creation fails nothing is added and those steps report a null component.
					CompList.Add(instructionCode,m_INSTRUCTIONCODE);
				}						
			}
			return(result);
		}


		/// <summary>
		/// This method is used to clean state objects.
		/// </summary>
		protected override void CleanUpStateSettings()
		{
			ClearStateValue(m_INSTRUCTIONCODE);
			ClearStateValue("Mode");
			base.CleanUpStateSettings();
		}


		/// <summary>
		/// Method InitView to initialize view
		/// </summary>
		/// <param name="p_objInstructionCode">String carryies the InstructionCode</param>
		/// <returns>Result</returns>
		public override Result InitView(object p_objInstructionCode)
		{
			Result result = Result.Success;
			// Mode and code are saved only if the window actually opened.
			result += OpenModalWindow(PageUrl, m_WIDTH_InstructionCodePage, m_HEIGHT_InstructionCodePage, "Instruction Code");
			if(result.IsSuccess)
			{
				if(p_objInstructionCode == null)
				{
					// A null code means add mode; any other value is stored as text for edit mode.
					SaveStateValue("Mode",m_ADDMode);			
				}
				else
				{
					SaveStateValue(m_INSTRUCTIONCODE,Converter.CastToString(p_objInstructionCode));
					SaveStateValue("Mode",m_EDITMode);
				}
			}
			return(result);
		}


		/// <summary>
		/// Method InitView to initialize view
		/// </summary>
		/// <returns>Result</returns>
		public override Result InitView()
		{
			Result result = Result.Success;
			result += OpenModalWindow(PageUrl, m_WIDTH_InstructionCodePage, m_HEIGHT_InstructionCodePage, "Instruction Code");
			if(result.IsSuccess)
			{
				SaveStateValue("Mode",m_ADDMode);
			}
			return(result);		
		}
 

		/// <summary>
		/// This method is usd to load the initial data into the page.
		/// </summary>
		/// <returns>Welririx.Core.Result that represents success or failure</returns>
		protected override Result InitialLoad()
		{
			Result result = Result.Success;
			result += base.InitialLoad();
			if (result.IsSuccess)
			{			
				// Both reads fall back to the default string when no state was saved, so a missing
				// mode takes the add branch.
				string strInstructionCode = GetSessionValue(GetStateValue(m_INSTRUCTIONCODE));
				string strMode = GetSessionValue(GetStateValue("Mode"));
				if(strMode.Equals(m_EDITMode) && strInstructionCode != NullDefault.StringDefault)
				{							
					result += OpenPopUpinEditMode(strInstructionCode);
					// Permission 8428 is checked for editing and 8427 for adding; without it the
					// popup still opens but Save is disabled.
					if (result.IsSuccess && !CurrentUser.HasAccess(8428))
					{
						result += EnableDisableNavigationButton("NavBarInstruction", "btnSave", true);
					}
				}
				else
				{
					if (result.IsSuccess && !CurrentUser.HasAccess(8427))
					{
						result += EnableDisableNavigationButton("NavBarInstruction", "btnSave", true);
					}
				}
			}

			return(result);
		}


		/// <summary>
		/// Method OnCloseWindow to close the popup window and remove all state variables
		/// </summary>
		/// <returns>Result</returns>
		public Result OnCloseWindow()
		{
			Result result = Result.Success;
			result += CloseModalView();
			return(result);
		}


		/// <summary>
		/// Method OnSaveInstructionCode to do New or Save Edit
		/// </summary>
		/// <returns>Result</returns>
		public Result OnSaveInstructionCode()
		{
			Result result = Result.Success;
			// Nothing is saved, and success is returned, when page validation fails or the mode is
			// neither Add nor Edit.
			if(ValidatePageControls())
			{
				string strMode = GetSessionValue(this.GetStateValue("Mode"));
				if(strMode.Equals(m_ADDMode) )
				{ 
					result +=AddInstructionCode();						
				}
				else if(strMode.Equals(m_EDITMode))
				{			
					result +=EditInstructionCode();
				}
			}
			return(result);
		}


		/// <summary>
		/// Method GetSessionValue to get the session value or return NullDefault.sStringdefault
		/// </summary>
		/// <param name="p_Value">Object carryies the session value</param>
		/// <returns>String Represent the Value</returns>
		private string GetSessionValue(object p_Value)
		{
			string sReturn = NullDefault.StringDefault;
			if (p_Value != null)
			{
				sReturn=Converter.CastToString(p_Value);
			}
			return sReturn;
		}


		/// <summary>
		/// Method AddInstructionCode To add an Instruction Code 
		/// </summary>
		/// <returns>Result</returns>
		private Result AddInstructionCode()
		{
			Result result = Result.Success;								
			IInstructionCode instructionCodeComp =(IInstructionCode)CompList.GetByID(m_INSTRUCTIONCODE);		
			if(instructionCodeComp != null)
			{
				// A second component is loaded by the entered code only to test for a duplicate,
				// so the bound component's form values are not overwritten.
				IInstructionCode instructionCode =(IInstructionCode)Welririx.Core.ServerApplication.NewComponent(m_INSTRUCTIONCODE_Moniker,null, CurrentUser);
				if(instructionCode != null)
				{ 
					instructionCode.Code = instructionCodeComp.Code ;
					// Assigns rather than appends, so this load result becomes the whole result.
					result=instructionCode.LoadByKey();
				}
				else
				{
					result +=new Result(this,ResultCodesApplet.NULLComponent,ResultSeverity.Error,"NULL InstructionCode component in AddInstructionCode().");					
				}
				if(result.IsSuccess)
				{					
					// No data found means the code is free and the bound component is added; a
					// found record shows "DuplicateRecord" and the window stays open.
					if(result.IsNoDataFound)
					{
						result +=instructionCodeComp.Add();
						if(result.IsSuccess)
						{
							result+=CloseModalView();
						}
					}
					else
					{
						result +=DisplayMessage("DuplicateRecord");					
					}
				}
				else
				{
					result +=new Result(this,ResultCodesApplet.FAILEDLoad,ResultSeverity.Error,"FAILED to load data in AddInstructionCode().");
				}
			}
			else
			{
				result +=new Result(this,ResultCodesApplet.NULLCompList,ResultSeverity.Error,"NULL MeterInstructionCode component in CompList in AddInstructionCode().");
			}
			return(result);
		} 
		

		/// <summary>
		/// Method EditInstructionCode To Update an Instruction Code 
		/// </summary>
		/// <returns>Result</returns>
		private Result EditInstructionCode()
		{
			Result result = Result.Success;
			IInstructionCode instructionCodeComp =(IInstructionCode)CompList.GetByID(m_INSTRUCTIONCODE);		
			if(instructionCodeComp != null)
			{
				// Update uses the bound component whose code control was disabled in edit mode, so
				// the key cannot change.
				result +=instructionCodeComp.Update();
				if(result.IsSuccess)
				{
					result+=CloseModalView();
				}
				else
				{	
					// Only result code 2018 gets the extra error 500 appended; other failures pass
					// through unchanged.
					if(result.Code == 2018)
					{
						result +=new Result(this,500,ResultSeverity.Error,"Update Fails in EditInstructionCode().");					
					}	
				}	
			}
			else
			{
				result +=new Result(this,ResultCodesApplet.NULLCompList,ResultSeverity.Error,"NULL InstructionCode component in CompList in EditInstructionCode().");
			}
			return(result);
		}


		/// <summary>
		/// Method OpenPopUpinEditMode To Load data of the given instruction code
		/// </summary>
		/// <param name="p_strInstructionCode">String carryies p_sInstructionCode to be Load</param>
		/// <returns>Result</returns>
		private Result OpenPopUpinEditMode(string p_strInstructionCode)
		{
			Result result = Result.Success;
			Result resultLoad = Result.Success;
			IInstructionCode instructionCodeComp = (IInstructionCode) CompList.GetByID(m_INSTRUCTIONCODE);
			if(instructionCodeComp != null)
			{
				if(p_strInstructionCode !=NullDefault.StringDefault)
				{
					instructionCodeComp.Code = p_strInstructionCode;
					// A code that is not found leaves the code field editable and the form empty.
					resultLoad = instructionCodeComp.LoadByKey();
					result += resultLoad;
					if(result.IsSuccess && !resultLoad.IsNoDataFound)
					{
						result += EnableControl("ebCode",false);
					}
				}				
			}
			else
			{				
				result+=new Result(this,ResultCodesApplet.NULLCompList,ResultSeverity.Error,"NULL MeterInstructionCode component in CompList in OpenPopUpinEditMode().");
			}
			return result;			
		}


		/// <summary>
		/// To Invoke the specified command.
		/// </summary>
		/// <param name="strNavbar">Name of the Navigation Bar.</param>
		/// <param name="strBtnName">Name of the Button</param>
		/// <param name="bDisable">A boolean to Disable or Enable.</param>
		/// <returns>Welririx.Core.Result that represents success or failure</returns>
		private Result EnableDisableNavigationButton(string strNavbar, string strBtnName, bool bDisable)
		{
			Result result = Result.Success;
			// The navbar name argument is not used; only the button name and flag are sent.
			result += Page.AddCommand(new CmdSetInternalButtonDisabled(strBtnName, bDisable));								
			return result;
		}

		
		/// <summary>
		/// To get the form control value.
		/// </summary>
		/// <param name="p_strControlName">Name of the control.</param>
		/// <param name="p_bControlValue">A boolean to set the value.</param>
		/// <returns>Welririx.Core.Result that represents success or failure</returns>
		private Result GetFormControlValue(string p_strControlName, ref bool p_bControlValue)
		{
			Result result = Result.Success;
			object objVal;
			objVal = GetControlValue(GetDecoratedName(p_strControlName));
			
			// An empty or missing control value leaves the caller's bool unchanged.
			if(objVal!=null && Converter.CastToString(objVal).Length >0)
			{
				p_bControlValue = Converter.StringToBoolean(Converter.CastToString(objVal));
			}	
			return result;
		}


		/// <summary>
		/// This method is used to Display Message
		/// </summary> 
		/// <param name="p_sMessageID">The Ident passed to find in the resource file.</param>
		/// <returns>A Result object.</returns>
		private Result DisplayMessage(string p_sMessageID)
		{
			Result result = Result.Success;
			// Unlike the lookup applet's version, the text starts empty, not as the message id.
			string sMessage =Welririx.Core.Business.NullDefault.StringDefault;
			result += ServerApplication.Strings.LoadLocalString( ref sMessage,this,p_sMessageID) ;
			if(result.IsSuccess)
			{
				string sTitle = "Instruction Code";
				result += VisualApplet.OpenMessageBox(sTitle, sMessage, this.Page);
				
			}
			else
			{
				result +=new Result(this,ResultCodesApplet.FAILEDOperation,ResultSeverity.Error,"Unable to read resource file in DisplayMessage().");
			}
			return result;		
		}
		#endregion
	}
}
