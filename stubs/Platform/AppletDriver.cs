// Stand-in for the web platform's request handling: opens applets, runs the actions a user takes
// on their views and renders the screen as text. The host stand-in and the tests both drive the
// applets through it. Not the real platform.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Welririx.Core;
using Welririx.Core.BatchProcessing;
using Welririx.Core.Business;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using WebUI = System.Web.UI;

namespace Welririx.UI.Web
{
	public class AppletDriver
	{
		private class Frame
		{
			public VisualApplet Applet;
			public string Moniker;
			public EventDelegate OnClose;
		}

		private readonly List<Frame> m_Frames = new List<Frame>();
		private readonly List<string> m_Events = new List<string>();
		private readonly List<Command> m_ClosedCommands = new List<Command>();
		private CmdShowMessageBox m_OpenBox;

		/// <summary>The result of the last command.</summary>
		public Result LastResult { get; private set; } = Result.Success;

		/// <summary>The open applet of this module, or null.</summary>
		public VisualApplet Current { get { Frame top = m_Frames.LastOrDefault(); return top == null ? null : top.Applet; } }

		/// <summary>The moniker of the open applet of another module, or null.</summary>
		public string OpenExternal { get { Frame top = m_Frames.LastOrDefault(); return top == null || top.Applet != null ? null : top.Moniker; } }

		public IList<string> Events { get { return m_Events; } }

		/// <summary>The commands the last action issued, including those of applets it closed.</summary>
		public IEnumerable<Command> Commands
		{
			get { return m_ClosedCommands.Concat(Current == null ? Enumerable.Empty<Command>() : Current.Page.Commands); }
		}

		public T Control<T>(string p_Name) where T : WebUI.Control { return Current == null ? null : Current.FindControl(p_Name) as T; }

		/// <summary>Runs one host command and returns the screen.</summary>
		public string Execute(string p_Line)
		{
			string[] words = Split(p_Line);
			if (words.Length == 0) return "";
			string[] rest = words.Skip(1).ToArray();
			m_Events.Clear();
			m_ClosedCommands.Clear();
			if (Current != null) Current.Page.Commands.Clear();
			try
			{
				switch (words[0])
				{
					case "open": LastResult = Open(rest[0], rest.Skip(1).Select(ParseArg).ToArray()); break;
					case "set": LastResult = Set(rest[0], string.Join(" ", rest.Skip(1))); break;
					case "select": LastResult = Grid(rest[0]).State.ClearSelections(); foreach (string key in rest[1].Split(',')) LastResult += Grid(rest[0]).State.SelectRowByKey(key, true); break;
					case "unselect": LastResult = Grid(rest[0]).State.ClearSelections(); break;
					case "delete": LastResult = Grid(rest[0]).State.DeleteRowByKey(rest[1]); break;
					case "click": LastResult = Click(rest[0], rest.Skip(1).Select(ParseArg).ToArray()); break;
					case "call": LastResult = Call(rest[0], rest.Skip(1).Select(ParseArg).ToArray()); break;
					case "answer": LastResult = Answer(string.Join(" ", rest)); break;
					case "return": LastResult = Return(rest.Select(ParseArg).ToArray()); break;
					case "close": LastResult = Current == null ? Return(new object[0]) : Action(Current, "", () => Close(Current, new object[0])); break;
					case "show": LastResult = Result.Success; break;
					default: LastResult = new Result(this, 60, ResultSeverity.Error, "Unknown command " + words[0]); break;
				}
			}
			catch (Exception e)
			{
				if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
				LastResult = new Result(this, 61, ResultSeverity.Error, e.GetType().Name + ": " + e.Message);
			}
			return Screen();
		}

		private static string[] Split(string p_Line)
		{
			List<string> words = new List<string>();
			StringBuilder word = null;
			bool quoted = false;
			foreach (char c in p_Line.Trim())
			{
				if (c == '"') { quoted = !quoted; word = word ?? new StringBuilder(); }
				else if (char.IsWhiteSpace(c) && !quoted) { if (word != null) words.Add(word.ToString()); word = null; }
				else (word = word ?? new StringBuilder()).Append(c);
			}
			if (word != null) words.Add(word.ToString());
			return words.ToArray();
		}

		/// <summary>Numbers become int, true/false bool, null null, Type.Member an enum value.</summary>
		public static object ParseArg(string p_Word)
		{
			int number;
			if (int.TryParse(p_Word, out number)) return number;
			if (p_Word == "true" || p_Word == "false") return p_Word == "true";
			if (p_Word == "null") return null;
			int dot = p_Word.LastIndexOf('.');
			if (dot > 0)
			{
				Type type = ServerApplication.AllTypes().FirstOrDefault(t => t.IsEnum && t.Name == p_Word.Substring(0, dot));
				if (type != null && Enum.IsDefined(type, p_Word.Substring(dot + 1))) return Enum.Parse(type, p_Word.Substring(dot + 1));
			}
			return p_Word;
		}

		private Grid Grid(string p_Name)
		{
			Grid grid = Control<Grid>(p_Name);
			if (grid == null) throw new ArgumentException("No grid " + p_Name);
			return grid;
		}

		/// <summary>Opens an applet of this module by moniker or class name, as a user or the task manager does.</summary>
		public Result Open(string p_Name, params object[] p_Args)
		{
			Type type = ServerApplication.FindType(p_Name) ?? ServerApplication.AllTypes().FirstOrDefault(t => t.Name == p_Name && typeof(VisualApplet).IsAssignableFrom(t));
			if (type == null) return new Result(this, 62, ResultSeverity.Error, "No applet " + p_Name);
			return Start(type, null, p_Args, typeof(ITaskApplet).IsAssignableFrom(type) ? "InitViewEx" : "InitView");
		}

		internal Result OpenChild(string p_Moniker, EventDelegate p_OnClose, object[] p_Args)
		{
			Type type = ServerApplication.FindType(p_Moniker);
			if (type != null && typeof(VisualApplet).IsAssignableFrom(type)) return Start(type, p_OnClose, p_Args, "InitView");
			m_Frames.Add(new Frame { Moniker = p_Moniker, OnClose = p_OnClose });
			m_Events.Add("opened " + p_Moniker + " with " + Describe(p_Args));
			return Result.Success;
		}

		private Result Start(Type p_Type, EventDelegate p_OnClose, object[] p_Args, string p_Entry)
		{
			VisualApplet applet = (VisualApplet)Activator.CreateInstance(p_Type);
			applet.Driver = this;
			Frame frame = new Frame { Applet = applet, Moniker = p_Type.FullName, OnClose = p_OnClose };
			m_Frames.Add(frame);
			Result result = applet.RunSetDefaultValues();
			if (result.IsSuccess) result += Invoke(applet, p_Entry, p_Args ?? new object[0]);
			if (applet.PendingViewUrl != null && m_Frames.Contains(frame))
			{
				try { applet.LoadView(); }
				catch (Exception) { m_Frames.Remove(frame); throw; }
				result += applet.RunInitialLoad();
				if (result.IsSuccess) result += FillCurrentTabs(applet);
				Binding.ComponentsToControls(applet);
				DisableButtons(applet);
				m_Events.Add("opened " + p_Type.FullName + " with " + Describe(p_Args));
			}
			else if (m_Frames.Contains(frame) && applet.View == null)
			{
				m_Frames.Remove(frame);
				m_ClosedCommands.AddRange(applet.Page.Commands);
				m_Events.Add(p_Type.FullName + " opened no view");
			}
			return result;
		}

		/// <summary>Disables or enables the buttons the page's commands name, as the browser does.</summary>
		private static void DisableButtons(VisualApplet p_Applet)
		{
			foreach (CmdSetInternalButtonDisabled command in p_Applet.Page.Commands.OfType<CmdSetInternalButtonDisabled>())
			{
				WebControl button = p_Applet.FindControl(command.ButtonName) as WebControl;
				if (button != null) button.Enabled = !command.Disabled;
			}
		}

		/// <summary>Runs the Method of each current tab page that is still empty, as the browser asks for
		/// the content of the tab it shows; the page's id is the argument, its pane the source.</summary>
		private static Result FillCurrentTabs(VisualApplet p_Applet)
		{
			Result result = Result.Success;
			List<TabPage> filled = new List<TabPage>();
			TabPane pane;
			while (result.IsSuccess && (pane = p_Applet.AllControls().OfType<TabPane>().FirstOrDefault(p => p.Current != null && p.Current.Method.Length > 0
				&& p.Current.Controls.Count == 0 && !filled.Contains(p.Current))) != null)
			{
				filled.Add(pane.Current);
				p_Applet.VContext.SourceID = pane.ID;
				result += Invoke(p_Applet, pane.Current.Method, new object[] { pane.Current.ID });
			}
			return result;
		}

		private static Result Invoke(object p_Target, string p_Method, object[] p_Args)
		{
			List<MethodInfo> methods = p_Target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance).Where(m => m.Name == p_Method).ToList();
			// An exact count first; then params; then one taking more, the missing ones null.
			foreach (MethodInfo method in methods.OrderBy(m => m.GetParameters().Length == p_Args.Length && !IsParams(m) ? 0 : IsParams(m) ? 1 : 2 + m.GetParameters().Length))
			{
				ParameterInfo[] parameters = method.GetParameters();
				if (IsParams(method)) return (Result)method.Invoke(p_Target, new object[] { p_Args });
				if (parameters.Length < p_Args.Length) continue;
				p_Args = p_Args.Concat(new object[parameters.Length - p_Args.Length]).ToArray();
				object[] values;
				try { values = parameters.Select((p, i) => ViewLoader.ChangeType(p_Args[i], p.ParameterType)).ToArray(); }
				catch (Exception) { continue; }
				return (Result)method.Invoke(p_Target, values);
			}
			throw new MissingMethodException(p_Target.GetType().Name + " has no " + p_Method + " taking " + p_Args.Length + " argument(s)");
		}

		private static bool IsParams(MethodInfo p_Method)
		{
			ParameterInfo[] parameters = p_Method.GetParameters();
			return parameters.Length == 1 && parameters[0].GetCustomAttributes(typeof(ParamArrayAttribute), false).Any();
		}

		/// <summary>One user action on an applet: controls to components, the handler, components to controls.</summary>
		private Result Action(VisualApplet p_Applet, string p_Source, Func<Result> p_Handler)
		{
			p_Applet.Page.Commands.Clear();
			p_Applet.VContext.SourceID = p_Source;
			Binding.ControlsToComponents(p_Applet);
			Result result = p_Handler();
			if (m_Frames.Any(f => f.Applet == p_Applet)) { Binding.ComponentsToControls(p_Applet); DisableButtons(p_Applet); }
			m_OpenBox = p_Applet.Page.Commands.OfType<CmdShowMessageBox>().LastOrDefault(b => b.OnAnswer != null) ?? m_OpenBox;
			return result;
		}

		private VisualApplet CurrentApplet() { if (Current == null) throw new InvalidOperationException("No applet of this module is open"); return Current; }

		public Result Set(string p_Control, string p_Value)
		{
			WebControl control = CurrentApplet().FindControl(p_Control) as WebControl;
			if (control == null) return new Result(this, 63, ResultSeverity.Error, "No control " + p_Control);
			if (!control.Enabled || !control.Visible) return new Result(this, 64, ResultSeverity.Error, p_Control + " is disabled");
			control.Value = p_Value;
			control.SetByApplet = false;
			return Result.Success;
		}

		public Result Click(string p_Control, params object[] p_Args)
		{
			VisualApplet applet = CurrentApplet();
			// A grid column's link is clicked by the column's ID, the args naming its row.
			WebControl control = applet.FindControl(p_Control) as WebControl ?? applet.AllControls().OfType<Grid>().Select(g => g.Columns[p_Control]).FirstOrDefault(c => c != null);
			if (control == null) return new Result(this, 63, ResultSeverity.Error, "No control " + p_Control);
			if (!control.Enabled || !control.Visible) return new Result(this, 64, ResultSeverity.Error, p_Control + " is disabled");
			if (control.Method.Length == 0) return new Result(this, 65, ResultSeverity.Error, p_Control + " runs nothing");
			TabPage page = control as TabPage;
			if (page != null) return Action(applet, page.Parent != null ? page.Parent.ID : FindPane(applet, page), () => Invoke(applet, control.Method, new object[] { page.ID }));
			return Action(applet, control.ID, () => Invoke(applet, control.Method, p_Args));
		}

		private static string FindPane(VisualApplet p_Applet, TabPage p_Page)
		{
			TabPane pane = p_Applet.AllControls().OfType<TabPane>().FirstOrDefault(p => p.Pages.Contains(p_Page));
			return pane == null ? "" : pane.ID;
		}

		public Result Call(string p_Method, params object[] p_Args)
		{
			VisualApplet applet = CurrentApplet();
			return Action(applet, "", () => Invoke(applet, p_Method, p_Args));
		}

		public Result Answer(string p_Answer)
		{
			CmdShowMessageBox box = m_OpenBox;
			m_OpenBox = null;
			if (box == null || Current == null) return new Result(this, 66, ResultSeverity.Error, "No message box to answer");
			return Action(Current, "", () => box.OnAnswer(p_Answer));
		}

		/// <summary>Closes the open applet of another module, handing back the values.</summary>
		public Result Return(params object[] p_Values)
		{
			Frame top = m_Frames.LastOrDefault();
			if (top == null || top.Applet != null) return new Result(this, 67, ResultSeverity.Error, "No applet of another module is open");
			m_Frames.Remove(top);
			m_Events.Add("closed " + top.Moniker + " handing back " + Describe(p_Values));
			if (top.OnClose == null || Current == null) return Result.Success;
			return Action(Current, "", () => top.OnClose(p_Values));
		}

		internal Result Close(VisualApplet p_Applet, object[] p_Args)
		{
			Frame frame = m_Frames.FirstOrDefault(f => f.Applet == p_Applet);
			if (frame == null) return Result.Success;
			p_Applet.RunCleanUp();
			m_Frames.RemoveRange(m_Frames.IndexOf(frame), m_Frames.Count - m_Frames.IndexOf(frame));
			m_ClosedCommands.AddRange(p_Applet.Page.Commands);
			m_Events.Add("closed " + frame.Moniker + " handing back " + Describe(p_Args));
			if (frame.OnClose == null || Current == null) return Result.Success;
			return Action(Current, "", () => frame.OnClose(p_Args ?? new object[0]));
		}

		private static string Describe(object[] p_Args)
		{
			return p_Args == null || p_Args.Length == 0 ? "nothing" : string.Join(", ", p_Args.Select(a => a == null ? "null" : "\"" + a + "\""));
		}

		/// <summary>The screen: the open applet's page and controls, then what the last action issued.</summary>
		public string Screen()
		{
			StringBuilder screen = new StringBuilder();
			VisualApplet applet = Current;
			if (OpenExternal != null) screen.AppendLine("== open: " + OpenExternal + " (another module; 'return' closes it with values)");
			else if (applet == null) screen.AppendLine("== no applet open");
			else
			{
				screen.AppendLine("== " + applet.GetType().Name + " : " + System.IO.Path.GetFileName(applet.ViewUrl) + (applet.WindowTitle.Length > 0 ? " [" + applet.WindowTitle + "]" : ""));
				foreach (WebUI.Control control in applet.Page.Controls) Render(screen, control, 1);
			}
			foreach (Command command in Commands) screen.AppendLine("-- " + command.Describe());
			foreach (string note in m_Events) screen.AppendLine("-- " + note);
			if (!LastResult.IsSuccess) screen.AppendLine("-- result: " + LastResult);
			return screen.ToString();
		}

		private static void Render(StringBuilder p_Screen, WebUI.Control p_Control, int p_Depth)
		{
			WebControl control = p_Control as WebControl;
			string indent = new string(' ', p_Depth * 2);
			int depth = p_Depth;
			if (control != null || p_Control is WebUI.UserControl)
			{
				p_Screen.Append(indent).Append(p_Control.ClientID).Append(" ").Append(p_Control.GetType().Name);
				if (control != null)
				{
					string value = Value(control);
					if (value.Length > 0) p_Screen.Append(" = ").Append(value);
					if (control.Method.Length > 0) p_Screen.Append(" -> ").Append(control.Method);
					if (!control.Enabled) p_Screen.Append(" [disabled]");
					if (!control.Visible) p_Screen.Append(" [hidden]");
				}
				p_Screen.AppendLine();
				depth++;
				Grid grid = control as Grid;
				if (grid != null) RenderGrid(p_Screen, grid, new string(' ', depth * 2));
			}
			TabPane pane = p_Control as TabPane;
			foreach (WebUI.Control child in p_Control.Controls) Render(p_Screen, child, depth);
			if (pane != null) foreach (TabPage page in pane.Pages.Where(p => p.Parent == null)) Render(p_Screen, page, depth);
		}

		private static string Value(WebControl p_Control)
		{
			if (p_Control is CheckBox) return ((CheckBox)p_Control).Checked ? "[x]" : "[ ]";
			if (p_Control is DropDownBox)
			{
				DropDownBox box = (DropDownBox)p_Control;
				return "\"" + box.SelectedValue + "\" of {" + string.Join(", ", box.Items.Select(i => i.Text + "=" + i.Value)) + "}";
			}
			if (p_Control is TabPane) { TabPage current = ((TabPane)p_Control).Current; return current == null ? "" : "current " + current.ID; }
			if (p_Control is Button) return "\"" + ((Button)p_Control).Text + "\"";
			if (p_Control is Label || p_Control is EditBox) return "\"" + Converter.CastToString(p_Control.Value) + "\"";
			if (p_Control.Title.Length > 0) return "\"" + p_Control.Title + "\"";
			return "";
		}

		private static void RenderGrid(StringBuilder p_Screen, Grid p_Grid, string p_Indent)
		{
			if (p_Grid.State.Data == null) return;
			List<string> columns = p_Grid.State.Data.Table.Columns.Cast<System.Data.DataColumn>().Select(c => c.ColumnName)
				.Where(c => p_Grid.Columns[c] == null || !p_Grid.Columns[c].HideAlways).ToList();
			p_Screen.Append(p_Indent).AppendLine("   | " + string.Join(" | ", columns));
			foreach (System.Data.DataRowView row in p_Grid.State.Rows)
			{
				object key = p_Grid.State.KeyOf(row);
				string mark = p_Grid.State.DeletedKeys.Contains(key) ? "del" : p_Grid.State.IsSelected(key) ? " * " : "   ";
				p_Screen.Append(p_Indent).AppendLine(mark + "| " + string.Join(" | ", columns.Select(c => Converter.CastToString(row[c]))));
			}
		}
	}
}
