/*
 * A user control class with no behaviour of its own.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace Welririx.MeterManagement.Water
{
	/// <summary>
	///		Summary description for LookupInstructionCode.
	/// </summary>
	public class LookupInstructionCode : System.Web.UI.UserControl
	{
		/// <summary>
		/// Runs on each page load but does nothing.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
		}
	}
}
