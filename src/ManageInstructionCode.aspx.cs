/*
 * A page class built on the platform's own Page base, adding no behaviour beyond its empty load
 * handler.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Resources;
using Welririx.Core;

namespace Welririx.MeterManagement.Water
{
	/// <summary>
	///		Summary description for ManageInstructionCode.
	/// </summary>
	public class ManageInstructionCode : Welririx.UI.Web.Controls.Page
	{
		/// <summary>
		/// Empty handler: this class adds nothing when the page loads.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
		}
	}
}
