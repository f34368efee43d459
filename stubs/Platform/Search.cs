// Stand-in for the platform's search (Welririx.Search): conditions on common ids ("Table.Column")
// become one parameterized WHERE, and the search applet shows the rows in its view's grid. Not the
// real platform.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Mono.Data.Sqlite;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.Search
{
	public enum ComparisonOperator { GreaterThan, LargeThanEqual, LessThanEqual, IS, StartsWith }

	public enum Concatinator { AND, OR }

	public abstract class DBOperative
	{
		internal abstract string Table { get; }
		internal abstract string ToSql(List<object> p_Values);
		/// <summary>How this condition joins the one before it.</summary>
		internal virtual Concatinator JoinedBy { get { return Concatinator.AND; } }
	}

	public class DBOperativeCollection : List<DBOperative>
	{
		internal string ToSql(List<object> p_Values, Concatinator p_Inner)
		{
			StringBuilder sql = new StringBuilder();
			foreach (DBOperative operative in this)
			{
				if (sql.Length > 0) sql.Append(" ").Append(operative is IDOpNestCollection ? operative.JoinedBy : p_Inner).Append(" ");
				sql.Append(operative.ToSql(p_Values));
			}
			return sql.ToString();
		}
	}

	/// <summary>One condition on a common id "Table.Column".</summary>
	public class IDOperativeByCommonID : DBOperative
	{
		private readonly string m_Table;
		private readonly string m_Column;
		private readonly ComparisonOperator m_Operator;
		private readonly object m_Value;

		public IDOperativeByCommonID(string p_Domain, string p_CommonId, ComparisonOperator p_Operator, object p_Value)
		{
			string[] parts = p_CommonId.Split('.');
			m_Table = parts[0];
			m_Column = parts[parts.Length - 1];
			m_Operator = p_Operator;
			m_Value = p_Value;
		}

		internal override string Table { get { return m_Table; } }

		internal override string ToSql(List<object> p_Values)
		{
			string column = "\"" + m_Table + "\".\"" + m_Column + "\"";
			if (m_Operator == ComparisonOperator.IS)
			{
				return column + (Converter.CastToString(m_Value).ToLowerInvariant() == "null" ? " IS NULL" : " IS NOT NULL");
			}
			string parameter = "@p" + p_Values.Count;
			if (m_Operator == ComparisonOperator.StartsWith)
			{
				p_Values.Add(Converter.CastToString(m_Value).Replace("\\", "\\\\").Replace("%", "\\%").Replace("_", "\\_") + "%");
				return column + " LIKE " + parameter + " ESCAPE '\\'";
			}
			p_Values.Add(m_Value);
			switch (m_Operator)
			{
				case ComparisonOperator.GreaterThan: return column + " > " + parameter;
				case ComparisonOperator.LargeThanEqual: return column + " >= " + parameter;
				default: return column + " <= " + parameter;
			}
		}
	}

	/// <summary>A bracketed group joined inside by the first concatenator and to the rest by the second.</summary>
	public class IDOpNestCollection : DBOperative
	{
		private readonly DBOperativeCollection m_Operatives;
		private readonly Concatinator m_Inner;
		private readonly Concatinator m_Outer;

		public IDOpNestCollection(DBOperativeCollection p_Operatives, Concatinator p_Inner, Concatinator p_Outer)
		{
			m_Operatives = p_Operatives; m_Inner = p_Inner; m_Outer = p_Outer;
		}

		internal override string Table { get { return m_Operatives.Select(o => o.Table).FirstOrDefault(); } }
		internal override Concatinator JoinedBy { get { return m_Outer; } }
		internal override string ToSql(List<object> p_Values) { return "(" + m_Operatives.ToSql(p_Values, m_Inner) + ")"; }
	}

	/// <summary>An applet that searches one table and lists the rows in its view's grid.</summary>
	public abstract class SearchApplet : ContainedVisualApplet
	{
		private const string m_SVSEARCHATONCE = "SearchAtOnce";

		/// <summary>Opens the view; with p_bSearchAtOnce the first search runs when it loads.</summary>
		protected Result InitView(bool p_bModal, bool p_bSearchAtOnce, string p_Url)
		{
			SaveStateValue(m_SVSEARCHATONCE, p_bSearchAtOnce);
			return SetViewPage(p_Url);
		}

		protected override Result InitialLoad()
		{
			Result result = Result.Success;
			if (Converter.CastToBool(GetStateValue(m_SVSEARCHATONCE))) result += PerformSearch();
			return result;
		}

		public Result PerformSearch() { return PerformSearch(new DBOperativeCollection(), false); }

		/// <summary>Runs the conditions as one WHERE over their table and fills the view's grid.</summary>
		protected virtual Result PerformSearch(DBOperativeCollection p_Wheres, bool p_Substitute)
		{
			Grid grid = AllControls().OfType<Grid>().FirstOrDefault();
			string table = p_Wheres.Select(w => w.Table).FirstOrDefault(t => t != null);
			if (grid == null || table == null) return new Result(this, 40, ResultSeverity.Error, "Nothing to search");
			List<object> values = new List<object>();
			string where = p_Wheres.ToSql(values, Concatinator.AND);
			DataTable rows = new DataTable();
			try
			{
				using (SqliteCommand command = Database.Command("SELECT * FROM \"" + table + "\" WHERE " + where + " ORDER BY 1", values.ToArray()))
				using (IDataReader reader = command.ExecuteReader())
				{
					rows.Load(reader);
				}
			}
			catch (SqliteException e)
			{
				return new Result(this, 2018, ResultSeverity.Error, e.Message);
			}
			return grid.AddData(rows);
		}
	}
}
