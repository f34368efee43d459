// Stand-in for the billing module's DynamicGUI (Welririx.Billing): adds text templates and labels
// into a parent control at run time; a label with a method name is clickable. Not the real module.
using Welririx.Core;
using Welririx.UI.Web.Controls;
using WebUI = System.Web.UI;

namespace Welririx.Billing
{
	/// <summary>A line of generated controls.</summary>
	public class TextTemplate : WebControl
	{
		public string Format { get; set; } = "";
	}

	public class DynamicGUI
	{
		public enum ControlAlignment { Left, Right }

		private readonly WebUI.Control m_DefaultParent;
		private WebUI.Control m_Parent;

		public DynamicGUI(WebUI.Control p_Parent) { m_DefaultParent = m_Parent = p_Parent; }

		public void SetToDefaultParent() { m_Parent = m_DefaultParent; }

		/// <summary>Makes the control with this ID, added earlier, the parent of what follows.</summary>
		public void SetParent(string p_Id)
		{
			WebUI.Control parent = m_DefaultParent.FindControl(p_Id);
			foreach (WebUI.Control control in m_DefaultParent.Controls) if (control.ID == p_Id) parent = control;
			if (parent != null) m_Parent = parent;
		}

		public Result AddTextTemplate(string p_Id, string p_Format, int p_Width, ControlAlignment p_Alignment, bool p_NewLine)
		{
			return Add(new TextTemplate { ID = p_Id, Format = p_Format });
		}

		public Result AddTextTemplate(string p_Id, string p_Format, int p_Width, bool p_NewLine)
		{
			return Add(new TextTemplate { ID = p_Id, Format = p_Format });
		}

		public Result AddLabel(string p_Id, string p_Text, string p_Method, bool p_Bold, ControlAlignment p_Alignment, bool p_NewLine, int p_Width)
		{
			return Add(new Label { ID = p_Id, Text = p_Text, Method = p_Method ?? "" });
		}

		private Result Add(WebUI.Control p_Control)
		{
			if (m_Parent == null) return new Result(this, 50, ResultSeverity.Error, "No parent for " + p_Control.ID);
			m_Parent.Controls.Add(p_Control);
			return Result.Success;
		}
	}
}
