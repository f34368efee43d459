// Stand-in for the platform's web controls (Welririx.UI.Web.Controls): plain controls built on
// System.Web's Control, holding the values that the applets read and set, the commands a page
// sends to the browser, and the grid with its state. Not the real platform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web.Events;

namespace Welririx.UI.Web.Controls
{
	/// <summary>Base of the platform's controls.</summary>
	public abstract class WebControl : System.Web.UI.Control
	{
		public bool Enabled { get; set; } = true;
		public string ToolTip { get; set; } = "";
		public string Title { get; set; } = "";
		/// <summary>"CompListId.Property" binds the control to a component's property.</summary>
		public string DataField { get; set; } = "";
		/// <summary>The applet method a click runs.</summary>
		public string Method { get; set; } = "";
		public bool Required { get; set; }
		/// <summary>Set when the applet changed the value during the current action.</summary>
		internal bool SetByApplet { get; set; }

		public virtual object Value { get { return null; } set { } }
	}

	public class Label : WebControl
	{
		private string m_Text = "";
		public string Text { get { return m_Text; } set { m_Text = value ?? ""; SetByApplet = true; } }
		public override object Value { get { return Text; } set { Text = Converter.CastToString(value); } }
	}

	public class EditBox : WebControl
	{
		private string m_Text = "";
		/// <summary>The caption shown beside the box.</summary>
		public string LabelText { get; set; } = "";
		public string Text { get { return m_Text; } set { m_Text = value ?? ""; SetByApplet = true; } }
		/// <summary>An empty box reads as null, as the platform's edit box hands it back.</summary>
		public override object Value { get { return Text.Length == 0 ? null : Text; } set { Text = value is DateTime && (DateTime)value == DateTime.MinValue ? "" : Converter.CastToString(value); } }
	}

	public class CheckBox : WebControl
	{
		private bool m_Checked;
		public bool Checked { get { return m_Checked; } set { m_Checked = value; SetByApplet = true; } }
		public override object Value { get { return Checked; } set { Checked = Converter.CastToBool(value); } }
	}

	public class RadioButton : CheckBox { }

	public class Button : WebControl
	{
		public string Text { get; set; } = "";
	}

	public class DropDownItem
	{
		public string Text { get; set; }
		public string Value { get; set; }
		public string Extra { get; set; }
		public DropDownItem(string p_Text, string p_Value) : this(p_Text, p_Value, "") { }
		public DropDownItem(string p_Text, string p_Value, string p_Extra) { Text = p_Text; Value = p_Value; Extra = p_Extra; }
	}

	public class DropDownBox : WebControl
	{
		private string m_SelectedValue = "";
		public List<DropDownItem> Items { get; } = new List<DropDownItem>();
		public void AddItem(DropDownItem p_Item) { Items.Add(p_Item); }
		public string SelectedValue { get { return m_SelectedValue; } set { m_SelectedValue = value ?? ""; SetByApplet = true; } }
		public override object Value { get { return SelectedValue; } set { SelectedValue = Converter.CastToString(value); } }
	}

	public class GroupArea : WebControl { }

	public class NavigationBar : WebControl { }

	public class UserControlContainer : WebControl { }

	public class TabPage : WebControl { }

	public class TabPane : WebControl
	{
		public List<TabPage> Pages { get; } = new List<TabPage>();
		public TabPage Current { get; set; }
	}

	public class GridColumn : WebControl
	{
		public bool HideAlways { get; set; }
	}

	public class Grid : WebControl
	{
		/// <summary>The column whose value is the row's key.</summary>
		public string KeyColumn { get; set; } = "";
		public GridColumnCollection Columns { get; } = new GridColumnCollection();
		public GridState State { get; }
		public System.Web.UI.WebControls.Unit Width { get; set; }

		public Grid() { State = new GridState(this); }

		public override object Value { get { return State; } set { } }

		/// <summary>Shows the table's rows.</summary>
		public Result AddData(DataTable p_Data) { return State.AddData(p_Data, false); }

		public Result AddData(DataTable p_Data, bool p_Append) { return State.AddData(p_Data, p_Append); }
	}

	public class GridColumnCollection : IEnumerable<GridColumn>
	{
		private readonly List<GridColumn> m_Columns = new List<GridColumn>();
		public void Add(GridColumn p_Column) { m_Columns.Add(p_Column); }
		public GridColumn this[string p_Id] { get { return m_Columns.FirstOrDefault(c => c.ID == p_Id); } }
		public IEnumerator<GridColumn> GetEnumerator() { return m_Columns.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	/// <summary>The grid's rows and what the user selected or deleted.</summary>
	public class GridState
	{
		private readonly Grid m_Grid;
		private readonly List<object> m_SelectedKeys = new List<object>();

		public GridState(Grid p_Grid) { m_Grid = p_Grid; }

		public DataView Data { get; private set; }
		public ArrayList DeletedKeys { get; } = new ArrayList();

		public class GridCell
		{
			public object Value { get; set; }
		}

		public class GridRow
		{
			private readonly DataRowView m_Row;
			public GridRow(DataRowView p_Row) { m_Row = p_Row; }
			public object Key { get; set; }
			public GridCellCollection Cells { get { return new GridCellCollection(m_Row); } }
		}

		public class GridCellCollection
		{
			private readonly DataRowView m_Row;
			public GridCellCollection(DataRowView p_Row) { m_Row = p_Row; }
			public GridCell this[string p_Column]
			{
				get { return new GridCell { Value = m_Row.Row.Table.Columns.Contains(p_Column) ? m_Row[p_Column] : null }; }
			}
		}

		internal string KeyColumn
		{
			get
			{
				if (m_Grid.KeyColumn.Length > 0) return m_Grid.KeyColumn;
				return Data != null && Data.Table.Columns.Count > 0 ? Data.Table.Columns[0].ColumnName : "";
			}
		}

		/// <summary>Shows the table's rows, after the rows there are when appending.</summary>
		public Result AddData(DataTable p_Data, bool p_Append)
		{
			if (p_Append && Data != null && p_Data != null) { Data.Table.Merge(p_Data); return Result.Success; }
			Data = p_Data == null ? null : p_Data.DefaultView;
			m_SelectedKeys.Clear();
			DeletedKeys.Clear();
			return Result.Success;
		}

		public IEnumerable<DataRowView> Rows { get { return Data == null ? Enumerable.Empty<DataRowView>() : Data.Cast<DataRowView>(); } }

		internal object KeyOf(DataRowView p_Row) { return KeyColumn.Length == 0 ? null : p_Row[KeyColumn]; }

		public bool IsSelected(object p_Key) { return m_SelectedKeys.Any(k => Same(k, p_Key)); }

		private static bool Same(object p_First, object p_Second) { return Converter.CastToString(p_First) == Converter.CastToString(p_Second); }

		public List<GridRow> SelectedRows
		{
			get { return Rows.Where(r => IsSelected(KeyOf(r))).Select(r => new GridRow(r) { Key = KeyOf(r) }).ToList(); }
		}

		/// <summary>The key of the first selected row, or null.</summary>
		public object SelectedKey
		{
			get { GridRow row = SelectedRows.FirstOrDefault(); return row == null ? null : row.Key; }
		}

		public Result SelectRowByKey(object p_Key, bool p_Selected)
		{
			DataRowView row = Rows.FirstOrDefault(r => Same(KeyOf(r), p_Key));
			if (row == null) return new Result(this, 20, ResultSeverity.Error, "No row with key " + p_Key);
			m_SelectedKeys.RemoveAll(k => Same(k, p_Key));
			if (p_Selected) m_SelectedKeys.Add(KeyOf(row));
			return Result.Success;
		}

		public Result ClearSelections()
		{
			m_SelectedKeys.Clear();
			return Result.Success;
		}

		/// <summary>Marks a row deleted, as the user's delete does.</summary>
		public Result DeleteRowByKey(object p_Key)
		{
			DataRowView row = Rows.FirstOrDefault(r => Same(KeyOf(r), p_Key));
			if (row == null) return new Result(this, 20, ResultSeverity.Error, "No row with key " + p_Key);
			DeletedKeys.Add(KeyOf(row));
			return Result.Success;
		}

		public Result ClearData()
		{
			if (Data != null) Data.Table.Rows.Clear();
			m_SelectedKeys.Clear();
			DeletedKeys.Clear();
			return Result.Success;
		}

		/// <summary>Shows the rows as they are now; selections of rows that are gone drop.</summary>
		public Result Refresh(bool p_KeepSelections)
		{
			if (!p_KeepSelections) m_SelectedKeys.Clear();
			m_SelectedKeys.RemoveAll(k => !Rows.Any(r => Same(KeyOf(r), k)));
			return Result.Success;
		}
	}

	/// <summary>A command the page sends to the browser; the host shows it.</summary>
	public abstract class Command
	{
		public abstract string Describe();
		public override string ToString() { return Describe(); }
	}

	public class CmdSetFocus : Command
	{
		public string ControlId { get; }
		public CmdSetFocus(string p_ControlId) { ControlId = p_ControlId; }
		public override string Describe() { return "focus " + ControlId; }
	}

	public class CmdSetValidationMsg : Command
	{
		public string ControlId { get; }
		public string Message { get; }
		public CmdSetValidationMsg(string p_ControlId, string p_Message) { ControlId = p_ControlId; Message = p_Message; }
		public override string Describe() { return "validation " + ControlId + ": " + Message; }
	}

	public class CmdSetInternalButtonDisabled : Command
	{
		public string ButtonName { get; }
		public bool Disabled { get; }
		public CmdSetInternalButtonDisabled(string p_ButtonName, bool p_Disabled) { ButtonName = p_ButtonName; Disabled = p_Disabled; }
		public override string Describe() { return "button " + ButtonName + (Disabled ? " disabled" : " enabled"); }
	}

	public class CmdSetControlAttribute : Command
	{
		public string ControlId { get; }
		public string Attribute { get; }
		public object Value { get; }
		public CmdSetControlAttribute(string p_ControlId, string p_Attribute, object p_Value) { ControlId = p_ControlId; Attribute = p_Attribute; Value = p_Value; }
		public override string Describe() { return "attribute " + ControlId + " " + Attribute + "=" + Value; }
	}

	public class CmdShowMessageBox : Command
	{
		public enum MessageBoxType { OK, YESNO }
		public enum MessageBoxButton { NO, OK }

		public string Title { get; }
		public string Message { get; }
		public MessageBoxType Type { get; }
		public EventDelegate OnAnswer { get; }
		public MessageBoxButton DefaultButton { get; }

		public CmdShowMessageBox(string p_Title, string p_Message, MessageBoxType p_Type, EventDelegate p_OnAnswer, MessageBoxButton p_DefaultButton)
		{
			Title = p_Title; Message = p_Message; Type = p_Type; OnAnswer = p_OnAnswer; DefaultButton = p_DefaultButton;
		}

		public override string Describe() { return "message box" + (Title.Length > 0 ? " [" + Title + "]" : "") + " " + Message + (Type == MessageBoxType.YESNO ? " (Yes/No, default " + DefaultButton + ")" : ""); }
	}

	/// <summary>The page of an applet: the commands issued during the current action.</summary>
	public class Page : System.Web.UI.Page
	{
		public List<Command> Commands { get; } = new List<Command>();

		public Result AddCommand(Command p_Command)
		{
			Commands.Add(p_Command);
			return Result.Success;
		}
	}

	public class InfoViewerPage : Page { }
}

namespace Welririx.UI.Web.Events
{
	public delegate Result EventDelegate(params object[] p_Args);
}
