// Stand-in for the platform's applets (Welririx.UI.Web): the life cycle, state values, the
// component list, views with their controls and binding, child applets and message boxes, as the
// host stand-in (AppletDriver) drives them. Not the real platform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using WebUI = System.Web.UI;

namespace Welririx.UI.Web
{
	public enum WindowOptions { Plain }

	/// <summary>The components of an applet, each under an id.</summary>
	public class ComponentList
	{
		private readonly Dictionary<string, object> m_Items = new Dictionary<string, object>();
		public void Add(object p_Component, string p_Id) { m_Items[p_Id] = p_Component; }
		public object GetByID(string p_Id) { object item; return m_Items.TryGetValue(p_Id, out item) ? item : null; }
	}

	/// <summary>What raised the current action.</summary>
	public class ViewContext
	{
		public string SourceID { get; internal set; } = "";
	}

	public abstract class VisualApplet
	{
		private readonly Dictionary<string, object> m_State = new Dictionary<string, object>();
		private IUser m_User;

		public ComponentList CompList { get; } = new ComponentList();
		public ViewContext VContext { get; } = new ViewContext();
		public Page Page { get; internal set; } = new Page();
		public IUser CurrentUser { get { return m_User ?? (m_User = ServerApplication.CurrentUser); } }
		public string DefaultTitle { get; set; } = "";

		internal AppletDriver Driver { get; set; }
		internal string PendingViewUrl { get; set; }
		internal string ViewUrl { get; private set; }
		internal WebUI.Control View { get; private set; }
		internal string WindowTitle { get; private set; } = "";

		/// <summary>The folder of the views; the module's views sit in Views beside the program.</summary>
		protected string PagePath { get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Views"); } }

		protected abstract string PageUrl { get; }

		// Life cycle
		protected virtual Result SetDefaultValues() { return Result.Success; }
		protected virtual Result InitialLoad() { return Result.Success; }
		protected virtual void CleanUpStateSettings() { m_State.Clear(); }
		public virtual Result InitView() { return SetViewPage(PageUrl); }
		public virtual Result InitView(object p_Key) { return InitView(); }
		public virtual Result DefaultSaveRule() { return Result.Success; }
		public virtual Result OnValidate() { return Result.Success; }

		internal Result RunSetDefaultValues() { return SetDefaultValues(); }
		internal Result RunInitialLoad() { return InitialLoad(); }
		internal void RunCleanUp() { CleanUpStateSettings(); }

		// Views
		protected Result SetViewPage(string p_Url) { PendingViewUrl = p_Url; return Result.Success; }
		protected Result SetViewTabTitle(string p_Title) { WindowTitle = p_Title; return Result.Success; }
		protected Result OpenWindow(string p_Url, int p_Width, int p_Height) { return SetViewPage(p_Url); }
		protected Result OpenWindow(string p_Url, int p_Width, int p_Height, WindowOptions p_Options) { return SetViewPage(p_Url); }
		protected Result OpenModalWindow(string p_Url, int p_Width, int p_Height, string p_Title) { WindowTitle = p_Title; return SetViewPage(p_Url); }

		internal void LoadView()
		{
			ViewUrl = PendingViewUrl;
			PendingViewUrl = null;
			View = ViewLoader.Load(ViewUrl);
			if (View is Page)
			{
				((Page)View).Commands.AddRange(Page.Commands);
				Page = (Page)View;
			}
			else
			{
				Page.Controls.Add(View);
			}
		}

		protected Result FillTab(string p_TabPane, string p_TabPage, string p_Url)
		{
			TabPane pane = FindControl(p_TabPane) as TabPane;
			TabPage page = pane == null ? null : pane.Pages.FirstOrDefault(p => p.ID == p_TabPage);
			if (page == null) return new Result(this, 30, ResultSeverity.Error, "Tab page " + p_TabPage + " of " + p_TabPane + " not found");
			page.Controls.Clear();
			page.Controls.Add(ViewLoader.Load(p_Url));
			pane.Current = page;
			return Result.Success;
		}

		protected Result SetCurrentTab(string p_TabPane, string p_TabPage)
		{
			TabPane pane = FindControl(p_TabPane) as TabPane;
			TabPage page = pane == null ? null : pane.Pages.FirstOrDefault(p => p.ID == p_TabPage);
			if (page == null) return new Result(this, 30, ResultSeverity.Error, "Tab page " + p_TabPage + " of " + p_TabPane + " not found");
			pane.Current = page;
			return Result.Success;
		}

		protected Result SwapView(string p_Container, string p_Url)
		{
			WebUI.Control container = FindControl(p_Container) as UserControlContainer;
			if (container == null) return new Result(this, 31, ResultSeverity.Error, "Container " + p_Container + " not found");
			container.Controls.Clear();
			container.Controls.Add(ViewLoader.Load(p_Url));
			return Result.Success;
		}

		// Controls
		internal IEnumerable<WebUI.Control> AllControls()
		{
			return View == null ? Enumerable.Empty<WebUI.Control>() : Walk(Page);
		}

		private static IEnumerable<WebUI.Control> Walk(WebUI.Control p_Control)
		{
			foreach (WebUI.Control child in p_Control.Controls)
			{
				yield return child;
				foreach (WebUI.Control inner in Walk(child)) yield return inner;
			}
			TabPane pane = p_Control as TabPane;
			if (pane != null)
			{
				foreach (TabPage page in pane.Pages.Where(p => p.Parent == null))
				{
					yield return page;
					foreach (WebUI.Control inner in Walk(page)) yield return inner;
				}
			}
		}

		/// <summary>The control with this ID, or else with this client id.</summary>
		public WebUI.Control FindControl(string p_Name)
		{
			if (string.IsNullOrEmpty(p_Name)) return null;
			return AllControls().FirstOrDefault(c => c.ID == p_Name) ?? AllControls().FirstOrDefault(c => c.ID != null && c.ClientID == p_Name);
		}

		/// <summary>The control with this ID, or else the first whose client id contains the part.</summary>
		internal WebUI.Control FindControlContaining(string p_Part)
		{
			if (string.IsNullOrEmpty(p_Part)) return null;
			return AllControls().FirstOrDefault(c => c.ID == p_Part) ?? AllControls().FirstOrDefault(c => c.ID != null && c.ClientID.Contains(p_Part));
		}

		public string GetDecoratedName(string p_Name)
		{
			WebUI.Control control = FindControl(p_Name);
			return control == null ? null : control.ClientID;
		}

		public object GetControlValue(string p_Name)
		{
			WebControl control = FindControl(p_Name) as WebControl;
			return control == null ? null : control.Value;
		}

		public object GetControlValueContaining(string p_Part)
		{
			WebControl control = FindControlContaining(p_Part) as WebControl;
			return control == null ? null : control.Value;
		}

		public Result SetControlValueContaining(string p_Part, object p_Value)
		{
			WebControl control = FindControlContaining(p_Part) as WebControl;
			if (control == null) return new Result(this, 32, ResultSeverity.Error, "Control " + p_Part + " not found");
			control.Value = p_Value;
			return Result.Success;
		}

		public Result SetControlAttributeContaining(string p_Part, string p_Attribute, object p_Value)
		{
			WebUI.Control control = FindControlContaining(p_Part);
			PropertyInfo property = control == null ? null : control.GetType().GetProperty(p_Attribute);
			if (property == null) return new Result(this, 32, ResultSeverity.Error, "Control " + p_Part + " or its " + p_Attribute + " not found");
			property.SetValue(control, ViewLoader.ChangeType(p_Value, property.PropertyType), null);
			return Result.Success;
		}

		public Result EnableControl(string p_Name, bool p_Enabled)
		{
			WebControl control = FindControl(p_Name) as WebControl;
			if (control == null) return new Result(this, 32, ResultSeverity.Error, "Control " + p_Name + " not found");
			control.Enabled = p_Enabled;
			return Result.Success;
		}

		/// <summary>Copies the controls into the components and checks the required ones.</summary>
		public bool ValidatePageControls()
		{
			Binding.ControlsToComponents(this);
			bool valid = true;
			foreach (WebControl control in AllControls().OfType<WebControl>().Where(c => c.Required && c.Visible && c.Enabled))
			{
				if (Converter.CastToString(control.Value).Trim().Length == 0)
				{
					Page.AddCommand(new CmdSetValidationMsg(control.ClientID, (control.Title.Length > 0 ? control.Title : control.ID) + " is required"));
					valid = false;
				}
			}
			return valid;
		}

		// State values, kept per applet until cleanup
		public void SaveStateValue(string p_Name, object p_Value) { m_State[p_Name] = p_Value; }
		public object GetStateValue(string p_Name) { object value; return m_State.TryGetValue(p_Name, out value) ? value : null; }
		public void ClearStateValue(string p_Name) { m_State.Remove(p_Name); }

		// Components
		protected IComponent NewComponent(string p_Moniker) { return ServerApplication.NewComponent(p_Moniker, null, CurrentUser); }
		protected IComponent NewComponent(string p_Moniker, IUser p_User) { return ServerApplication.NewComponent(p_Moniker, null, p_User); }

		// Other applets
		protected Result CallChildApplet(string p_Moniker, EventDelegate p_OnClose, params object[] p_Args)
		{
			return Driver == null ? new Result(this, 33, ResultSeverity.Error, "No host to open " + p_Moniker) : Driver.OpenChild(p_Moniker, p_OnClose, p_Args);
		}

		/// <summary>Ends the applet: cleans up its state and hands the args to the opener's delegate.</summary>
		protected Result CloseView(params object[] p_Args)
		{
			return Driver == null ? Result.Success : Driver.Close(this, p_Args);
		}

		protected Result CloseModalView() { return CloseView(); }

		// Message boxes
		public static Result OpenMessageBox(string p_Title, string p_Message, Page p_Page)
		{
			return p_Page.AddCommand(new CmdShowMessageBox(p_Title ?? "", p_Message ?? "", CmdShowMessageBox.MessageBoxType.OK, null, CmdShowMessageBox.MessageBoxButton.OK));
		}

		protected Result OpenMessageBox(string p_Message, CmdShowMessageBox.MessageBoxType p_Type)
		{
			return OpenMessageBox(p_Message, p_Type, null, CmdShowMessageBox.MessageBoxButton.OK);
		}

		protected Result OpenMessageBox(string p_Message, CmdShowMessageBox.MessageBoxType p_Type, EventDelegate p_OnAnswer, CmdShowMessageBox.MessageBoxButton p_Default)
		{
			return Page.AddCommand(new CmdShowMessageBox(DefaultTitle, p_Message ?? "", p_Type, p_OnAnswer, p_Default));
		}
	}

	/// <summary>An applet opened as a child window of another.</summary>
	public abstract class ChildVisualApplet : VisualApplet { }

	/// <summary>An applet whose view is contained in another program's page, such as the task manager's.</summary>
	public abstract class ContainedVisualApplet : VisualApplet
	{
		public virtual Result InitViewEx(object p_Key, string p_Id)
		{
			SaveStateValue("ContainedKey", p_Key);
			SaveStateValue("ContainedId", p_Id);
			return SetViewPage(PageUrl);
		}
	}

	/// <summary>An applet that shows one component at a time, with next and previous.</summary>
	public abstract class InfoViewerApplet : VisualApplet
	{
		private const string m_SVINFOKEY = "InfoViewerKey";
		private const string m_SVINFOCOMPONENT = "InfoViewerComponent";

		protected Result InitInfoViewer(object p_Key, string p_ComponentId)
		{
			if (p_Key == null) return new Result(this, 34, ResultSeverity.Error, "No key for the info viewer");
			SaveStateValue(m_SVINFOKEY, p_Key);
			SaveStateValue(m_SVINFOCOMPONENT, p_ComponentId);
			return Result.Success;
		}

		public virtual Result InfoNextButtonClicked(object p_Key, bool p_WindowClosed) { return MoveTo(p_Key); }

		public virtual Result InfoPreviousButtonClicked(object p_Key, bool p_WindowClosed) { return MoveTo(p_Key); }

		/// <summary>The viewer's Close button: ends the viewer.</summary>
		public Result InfoCloseButtonClicked() { return CloseView(); }

		/// <summary>Sets the key on the viewed component and loads it.</summary>
		private Result MoveTo(object p_Key)
		{
			SaveStateValue(m_SVINFOKEY, p_Key);
			object component = CompList.GetByID(Converter.CastToString(GetStateValue(m_SVINFOCOMPONENT)));
			if (component == null) return Result.Success;
			PropertyInfo key = component.GetType().GetProperty(component.GetType().Name + "Key");
			MethodInfo load = component.GetType().GetMethod("LoadByKey", Type.EmptyTypes);
			if (key == null || load == null) return Result.Success;
			key.SetValue(component, ViewLoader.ChangeType(p_Key, key.PropertyType), null);
			return (Result)load.Invoke(component, null);
		}
	}

	/// <summary>Keeps the bound controls and the components' properties in step.</summary>
	internal static class Binding
	{
		private static object Target(VisualApplet p_Applet, string p_Path, out PropertyInfo p_Property)
		{
			p_Property = null;
			string[] parts = p_Path.Split('.');
			object target = p_Applet.CompList.GetByID(parts[0]);
			for (int i = 1; target != null && i < parts.Length; i++)
			{
				p_Property = target.GetType().GetProperty(parts[i]);
				if (p_Property == null) return null;
				if (i < parts.Length - 1) target = p_Property.GetValue(target, null);
			}
			return p_Property == null ? null : target;
		}

		public static void ControlsToComponents(VisualApplet p_Applet)
		{
			foreach (WebControl control in p_Applet.AllControls().OfType<WebControl>().Where(c => c.DataField.Contains(".") && !(c is Grid)))
			{
				PropertyInfo property;
				object target = Target(p_Applet, control.DataField, out property);
				if (target != null && property.CanWrite) property.SetValue(target, ViewLoader.ChangeType(control.Value ?? NullDefault.StringDefault, property.PropertyType), null);
			}
		}

		/// <summary>Shows the components' values; a control the applet set in this action writes its value back instead.</summary>
		public static void ComponentsToControls(VisualApplet p_Applet)
		{
			foreach (WebControl control in p_Applet.AllControls().OfType<WebControl>().Where(c => c.DataField.Length > 0))
			{
				Grid grid = control as Grid;
				if (grid != null) { FillGrid(p_Applet, grid); continue; }
				PropertyInfo property;
				object target = Target(p_Applet, control.DataField, out property);
				if (target == null) continue;
				if (control.SetByApplet && property.CanWrite) property.SetValue(target, ViewLoader.ChangeType(control.Value ?? NullDefault.StringDefault, property.PropertyType), null);
				else control.Value = property.GetValue(target, null);
			}
			foreach (WebControl control in p_Applet.AllControls().OfType<WebControl>()) control.SetByApplet = false;
		}

		private static void FillGrid(VisualApplet p_Applet, Grid p_Grid)
		{
			IEnumerable items = p_Applet.CompList.GetByID(p_Grid.DataField) as IEnumerable;
			if (items == null) return;
			DataTable table = new DataTable();
			foreach (GridColumn column in p_Grid.Columns) table.Columns.Add(column.ID, typeof(object));
			foreach (object item in items)
			{
				DataRow row = table.NewRow();
				foreach (GridColumn column in p_Grid.Columns)
				{
					PropertyInfo property = item.GetType().GetProperty(column.DataField.Length > 0 ? column.DataField : column.ID);
					row[column.ID] = property == null ? null : property.GetValue(item, null) ?? DBNull.Value;
				}
				table.Rows.Add(row);
			}
			List<object> selected = p_Grid.State.SelectedRows.Select(r => r.Key).ToList();
			p_Grid.AddData(table);
			foreach (object key in selected) p_Grid.State.SelectRowByKey(key, true);
		}
	}
}

namespace Welririx.Core.BatchProcessing
{
	/// <summary>An applet that edits a batch task's settings inside the task manager.</summary>
	public interface ITaskApplet
	{
		string TaskConfig { get; set; }
		string TaskConfigPageName { get; }
		Result InitViewEx(object p_Key, string p_Id, string p_sConfig);
	}
}
