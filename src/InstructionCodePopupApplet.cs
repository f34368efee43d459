#region reference list
using System;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.Resources;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using Welririx.Search;

#endregion

namespace Welririx.MeterManagement.Water
{
	/// <summary>
	/// Search applet for looking up and maintaining instruction codes.
	/// </summary>
	public class InstructionCodePopupApplet : SearchApplet
	{
		#region API

		#region Declarations

		/// <summary>
		/// Struct to hold result code related data for Instruction Code Applet
		/// </summary>
		public struct ResultCodesApplet
		{
			/// <summary>
			/// NULL reference to Component 
			/// </summary>
			public static long NULLComponent = 0;

			/// <summary>
			/// FAILED to Load Operation
			/// </summary>
			public static long FAILEDOperation = 1;			

			/// <summary>
			/// FAILED to Load record From database
			/// </summary>
			public static long FAILEDLOAD = 2;			
		}

        private const string m_PAGEURL = "/LookupInstructionCode.ascx";

		private const string m_DEFAULTGridName = "grdInstruction";
		private const string m_STATE_InstructionCode = "InstructionCode";
		/// <summary>
		/// The key name says NullEffectiveDate, but it holds the "effective only" checkbox flag as
		/// a bool.
		/// </summary>
		private const string m_STATE_InstructionCodeEffectiveOnly = "InstructionCodeNullEffectiveDate";
		private const string m_INSTRUCTIONCODEAPPLET = "Welririx.MeterManagement.Water.ManageInstructionCodeApplet";
		private const string m_INSTRUCTIONCODEMONIKER = "Welririx.MeterManagement.Water.InstructionCode";
		#endregion

		/// <summary>
		/// This method will be used to get the Page URL 
		/// <returns>the PageURL, null if unsuccessful</returns>
		/// </summary>
		protected override string PageUrl
		{
			get
			{
				return PagePath + m_PAGEURL;	
			}
		}


		/// <summary>
		/// Default Constructor
		/// </summary>
		public InstructionCodePopupApplet()
		{
		}


		/// <summary>
		/// This method is used to clean state objects.
		/// </summary>
		protected override void CleanUpStateSettings()
		{
			ClearStateValue(m_STATE_InstructionCode);			
			ClearStateValue(m_STATE_InstructionCodeEffectiveOnly);
			base.CleanUpStateSettings();
		}


		/// <summary>
		/// Method InitView to initialize view
		/// </summary>
		/// <param name="p_InstructionCode">String carryies the provided Code</param>
		/// <param name="p_EffectiveDateFlag">String carryies the Effective Date Flag</param>
		/// <returns>Result</returns>
		public Result InitView(object p_InstructionCode,object p_EffectiveDateFlag)
		{
			Result result = Result.Success;
			try
			{
				DefaultTitle = "Instruction Code";
				if (p_InstructionCode != null)
				{
					SaveStateValue(m_STATE_InstructionCode,Converter.CastToString(p_InstructionCode));					
					// Assumes p_EffectiveDateFlag is a boxed bool whenever a code is given; a null
					// or other type makes the cast throw, and the catch turns that into error
					// 44109.
					SaveStateValue(m_STATE_InstructionCodeEffectiveOnly,(bool)(p_EffectiveDateFlag));					
					// The third-from-last argument differs between the two branches: true here
					// when a starting code is given, false when opened without one.
					result += base.InitView(true,true,PageUrl);
				}
				else
				{
					result += base.InitView(true,false,PageUrl);	
				}
			}
			catch(Exception e)
			{
				// Replaces, not appends, so any earlier partial results are dropped in favour of
				// this single error.
				result = new Result(44109,ResultSeverity.Error,e.Message);				
			}
			return result;
		}


		/// <summary>
		/// This method is used to initialize the Html objects displayed
		/// </summary>
		/// <returns>Welririx.Core.Result that represents success or failure</returns>
		public override Result InitView()
		{
			Result result = Result.Success;
			// The parameterless entry always starts with the "effective only" filter on.
			SaveStateValue(m_STATE_InstructionCodeEffectiveOnly,true);
			result += base.InitView(true,true,PageUrl);
			return(result);
		}


		/// <summary>
		/// This method is usd to load the initial data into the page.
		/// </summary>
		/// <returns>Welririx.Core.Result that represents success or failure</returns>
		protected override Result InitialLoad()
		{
			Result result = Result.Success;			
			Grid grdSearchList = (Grid)FindControl(m_DEFAULTGridName);
			CheckBox effectiveDateCheckBox = (CheckBox)FindControl("SearchCheck_ckEffectiveOnly");
			object objEffectiveOnly = GetStateValue(m_STATE_InstructionCodeEffectiveOnly);
			bool bEffectiveOnly;
			// The checkbox is left as the page built it when no flag was saved or the control is
			// missing.
			if((objEffectiveOnly != null)&&(effectiveDateCheckBox != null))
			{
				bEffectiveOnly = (bool)objEffectiveOnly;
				if(bEffectiveOnly)
				{
					effectiveDateCheckBox.Checked=true;
				}
				else
				{
					effectiveDateCheckBox.Checked=false;
				}
			}
			object objInstructionCode = GetStateValue(m_STATE_InstructionCode);
			string strInstructionCode = NullDefault.StringDefault;
			// A saved code prefills the code search box so the first search is narrowed to it.
			if(objInstructionCode != null)		
			{				
				strInstructionCode = Converter.CastToString(objInstructionCode);
				EditBox instructionCodeEditBox = (EditBox)FindControl("SearchEdit_ebInstructionCode");
				if(instructionCodeEditBox != null)
				{
					instructionCodeEditBox.Text = strInstructionCode;
				}
			}
			// Runs after the controls are set so the base load sees the prefilled values.
			result += base.InitialLoad();
			return(result);
		}


		/// <summary>
		/// To check the Instruction Code.
		/// </summary>
		/// <param name="wheres">The DBOperativeCollection that represents all conditions for the search.</param>
		/// <param name="substitute">The boolean to represent substitution in the search.</param>
		/// <returns>Welririx.Core.Result that represents success or failure</returns>
		protected override Result PerformSearch(DBOperativeCollection wheres, bool substitute)
		{
			Result result = Result.Success;					
			// The caller's wheres are ignored; every condition is rebuilt here from the current
			// control values.
			DBOperativeCollection wheresTotal = new DBOperativeCollection();
			DBOperativeCollection wheresEffDate = new DBOperativeCollection();							

			string strAcctDomain = "MeterManagement.Water";					

			// Cast to bool assumes the checkbox control is always present and returns a boolean.
			if ((bool)(GetControlValueContaining("SearchCheck_ckEffectiveOnly")))
			{			
				// Take the records that are not expired or have no expiration date
				wheresEffDate.Add(new IDOperativeByCommonID(strAcctDomain, "InstructionCode.ExpireDate", ComparisonOperator.LargeThanEqual , System.DateTime.Today));
				wheresEffDate.Add(new IDOperativeByCommonID(strAcctDomain, "InstructionCode.ExpireDate", ComparisonOperator.IS , "null"));
				// The two expiry conditions are ORed inside the nest, and the nest is ANDed with
				// the rest, giving (ExpireDate >= today OR ExpireDate IS null) AND EffectiveDate
				// <= today.
				wheresTotal.Add(new IDOpNestCollection(wheresEffDate, Concatinator.OR, Concatinator.AND));								
				wheresTotal.Add(new IDOperativeByCommonID(strAcctDomain, "InstructionCode.EffectiveDate", ComparisonOperator.LessThanEqual , System.DateTime.Today));				
			}

			// Get the instruction code and description from the applet's fields.
			string strInstructionCode = Converter.CastToString(GetControlValueContaining("SearchEdit_ebInstructionCode"));
			// An empty box adds no code condition, so all codes match.
			if(strInstructionCode.Length > 0)
			{
				wheresTotal.Add(new IDOperativeByCommonID(strAcctDomain, "InstructionCode.Code" , ComparisonOperator.StartsWith , strInstructionCode));								
			}
			// Not Display First Record i.e. "New"
			wheresTotal.Add(new IDOperativeByCommonID(strAcctDomain, "InstructionCode.Code" , ComparisonOperator.GreaterThan , "1"));	

			// Description is a prefix match like the code, and empty means no filter.
			string strDescription = Converter.CastToString(GetControlValueContaining("SearchEdit_ebDescription"));
			if(strDescription.Length > 0)
			{
				wheresTotal.Add(new IDOperativeByCommonID(strAcctDomain, "InstructionCode.Description" , ComparisonOperator.StartsWith , strDescription));								
			}
			// Passes false for substitute, regardless of the value this method received.
			result +=base.PerformSearch(wheresTotal,false);						
	
			return result;
		}


		/// <summary>
		/// To create a new instruction code.
		/// </summary>
		/// <returns>Welririx.Core.Result that represents success or failure</returns>
		public Result OnAddInstructionCode()
		{
			Result result = Result.Success;											
			// A null argument opens the child applet in add mode.
			result += CallChildApplet(m_INSTRUCTIONCODEAPPLET, new EventDelegate(OnInstructionCodePopupClosed) ,null);					
			return result;
		}


		/// <summary>
		/// This method will be invoked if the instructionCode is double-clicked. 
		/// </summary>
		/// <param name="p_InstructionCode">InstructionCode to be passed from the applet.</param>
		/// <returns>result (Required: Returns Welririx.Core.Result to reflect success or failure in action.)</returns>
		public Result OnEditInstructionCode( object p_InstructionCode )
		{
			Result result = Result.Success;					
			result += CallChildApplet( m_INSTRUCTIONCODEAPPLET ,
				new EventDelegate(OnInstructionCodePopupClosed) ,
				p_InstructionCode );
			return result;
		}


		/// <summary>
		/// This method is used to redo search after adding/editing instruction code.
		/// </summary>
		/// <param name="objval">Optional Object Array passed by the event.</param>
		/// <returns>Welririx.Core.Result that represents success or failure</returns>
		public Result OnInstructionCodePopupClosed(params object[] objval)
		{
			Result result = Result.Success;
			// Reruns the search with the current filters so the list reflects the add, edit or
			// delete just made.
			result += PerformSearch();
			return result;
		}
		

		/// <summary>
		/// This method is used to delete the instruction code.
		/// </summary>
		/// <returns>Welririx.Core.Result that represents success or failure</returns>
		public Result OnDeleteInstructionCode()
		{
			Result result = Result.Success;
			result+=DeleteInstructionCode();
			return result;
		}
		
		
		/// <summary>
		/// This method is used to delete the instruction code.
		/// </summary>
		/// <returns>Welririx.Core.Result that represents success or failure</returns>
		private Result DeleteInstructionCode()
		{
			Result result = Result.Success;
			Result resultLoad = Result.Success;
			IInstructionCode instructionCode =(IInstructionCode)ServerApplication.NewComponent(m_INSTRUCTIONCODEMONIKER,null, CurrentUser);
			string strCode = NullDefault.StringDefault;

			if(instructionCode != null)
			{
				// Only the first deleted grid key is used; when none is marked the code stays at
				// the default and nothing is deleted.
				result +=FindGridState(out strCode);
				if(result.IsSuccess && strCode != NullDefault.StringDefault)
				{
					instructionCode.Code=strCode;
					// Loads first so a code that no longer exists is reported as a load failure
					// instead of attempting the delete.
					resultLoad = instructionCode.LoadByKey();
					result += resultLoad;
					if (result.IsSuccess && !resultLoad.IsNoDataFound)
					{
						result += instructionCode.Delete();
						// Result code 6012 on delete is shown to the user as the
						// "ConstraintViolation" message, which replaces the accumulated result.
						if(!(result.IsSuccess)  && (result.Code == 6012))
						{
							// If the message box succeeds, result becomes success here, so the
							// following branch reruns the search instead of reporting a delete
							// failure.
							result=DisplayMessage("ConstraintViolation");
						}
						if(result.IsSuccess)
						{
							result +=PerformSearch();
						}
						else
						{
							result +=new Result(this,ResultCodesApplet.FAILEDOperation,ResultSeverity.Error,"Unable to delete record in DeleteInstructionCode().");
						}
					}
					else
					{
						result +=new Result(this,ResultCodesApplet.FAILEDLOAD,ResultSeverity.Error,"Unable to Load record From database in DeleteInstructionCode().");
					}
				}
			}
			else
			{
				result +=new Result(this,ResultCodesApplet.NULLComponent,ResultSeverity.Error,"Could not able To Create Object in DeleteInstructionCode().");
			}
			return result;
		}


		/// <summary>
		/// This method is used to retrieve the value of the Grid State
		/// </summary>
		/// <param name="p_sDeletedCode">The string of the deleted code.</param>
		/// <returns>A Result object.</returns>
		private Result FindGridState(out string p_sDeletedCode)
		{
			Result result = Result.Success;
			p_sDeletedCode = NullDefault.StringDefault;						
			GridState grdState = (GridState)GetControlValueContaining(m_DEFAULTGridName);
			if(grdState != null)
			{
				// Leaves the default code when no rows are marked deleted, which the caller treats
				// as nothing to do.
				if(grdState.DeletedKeys.Count > 0)
				{
					p_sDeletedCode = Converter.CastToString(grdState.DeletedKeys[0]);				
				}
			}
			else
			{
				result +=new Result(this,ResultCodesApplet.FAILEDOperation,ResultSeverity.Error,"Could not able To Load Grid State FindGridState().");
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
			// Starts with the message id, so the id itself is the text if loading fills nothing
			// in.
			string sMessage = p_sMessageID;
			result += ServerApplication.Strings.LoadLocalString(ref sMessage,this,p_sMessageID) ;
			if(result.IsSuccess)
			{
				result += OpenMessageBox(sMessage, CmdShowMessageBox.MessageBoxType.OK);
				if (!result.IsSuccess)
				{
					result += new Result(this,ResultCodesApplet.FAILEDOperation,ResultSeverity.Error,"Display Message failed in DisplayMessage().");
				}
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
