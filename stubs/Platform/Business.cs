// Stand-in for the platform's business layer (Welririx.Core.Business): defaults, conversion and the
// component and collection bases with their SQLite access. Not the real platform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Reflection;
using Mono.Data.Sqlite;
using Welririx.Core.Data;

namespace Welririx.Core.Business
{
	public static class NullDefault
	{
		public const string StringDefault = "";
		public const int IntDefault = 0;
		public const bool BoolDefault = false;
		public const double DoubleDefault = 0.0;
		public static readonly DateTime DateTimeDefault = DateTime.MinValue;
	}

	/// <summary>Conversions where null and junk become the defaults.</summary>
	public static class Converter
	{
		public static string CastToString(object p_Value)
		{
			return p_Value == null || p_Value is DBNull ? NullDefault.StringDefault : Convert.ToString(p_Value, CultureInfo.CurrentCulture);
		}

		public static int CastToInt(object p_Value)
		{
			if (p_Value == null || p_Value is DBNull) return NullDefault.IntDefault;
			if (p_Value is Enum) return Convert.ToInt32(p_Value);
			if (p_Value is double || p_Value is float || p_Value is decimal) { try { return (int)Convert.ToDecimal(p_Value); } catch (Exception) { return NullDefault.IntDefault; } }
			int result;
			if (p_Value is IConvertible && !(p_Value is string)) { try { return Convert.ToInt32(p_Value); } catch (Exception) { return NullDefault.IntDefault; } }
			return int.TryParse(CastToString(p_Value).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : NullDefault.IntDefault;
		}

		public static double CastToDouble(object p_Value)
		{
			double result;
			if (p_Value is IConvertible && !(p_Value is string) && !(p_Value is DBNull)) { try { return Convert.ToDouble(p_Value); } catch (Exception) { return NullDefault.DoubleDefault; } }
			return double.TryParse(CastToString(p_Value).Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : NullDefault.DoubleDefault;
		}

		public static DateTime CastToDateTime(object p_Value)
		{
			if (p_Value is DateTime) return (DateTime)p_Value;
			DateTime result;
			return DateTime.TryParse(CastToString(p_Value), CultureInfo.CurrentCulture, DateTimeStyles.None, out result) ? result : NullDefault.DateTimeDefault;
		}

		public static bool CastToBool(object p_Value)
		{
			if (p_Value is bool) return (bool)p_Value;
			if (p_Value is IConvertible && !(p_Value is string) && !(p_Value is DBNull)) { try { return Convert.ToInt64(p_Value) != 0; } catch (Exception) { return false; } }
			return StringToBoolean(CastToString(p_Value));
		}

		/// <summary>"true", "yes", "on" and "1" are true; anything else false.</summary>
		public static bool StringToBoolean(string p_Value)
		{
			string value = (p_Value ?? "").Trim().ToLowerInvariant();
			return value == "true" || value == "yes" || value == "on" || value == "1";
		}
	}

	public interface IComponent
	{
		IUser CurrentUser { get; set; }
		bool IsLoaded { get; }
		Result CopyFrom(object p_Source);
		Result CopyFrom(object p_Source, bool p_CopyKey, bool p_CopyChildren, bool p_CopyAudit, bool p_Deep);
	}

	/// <summary>Base of every business component.</summary>
	public abstract class Component : IComponent
	{
		public IUser CurrentUser { get; set; }
		public bool IsLoaded { get; protected set; }

		/// <summary>The name of the key property, which CopyFrom copies only when asked.</summary>
		protected virtual string KeyPropertyName { get { return GetType().Name + "Key"; } }

		public Result CopyFrom(object p_Source) { return CopyFrom(p_Source, false, false, false, false); }

		/// <summary>Copies the public read-write properties of the source; the key only when asked.</summary>
		public virtual Result CopyFrom(object p_Source, bool p_CopyKey, bool p_CopyChildren, bool p_CopyAudit, bool p_Deep)
		{
			if (p_Source == null) return new Result(this, 10, ResultSeverity.Error, "Nothing to copy from.");
			foreach (PropertyInfo target in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (!target.CanWrite || target.GetIndexParameters().Length > 0 || target.Name == "CurrentUser") continue;
				if (!p_CopyKey && target.Name == KeyPropertyName) continue;
				PropertyInfo source = p_Source.GetType().GetProperty(target.Name, BindingFlags.Public | BindingFlags.Instance);
				if (source == null || !source.CanRead || !target.PropertyType.IsAssignableFrom(source.PropertyType)) continue;
				target.SetValue(this, source.GetValue(p_Source, null), null);
			}
			if (p_Source is Component) IsLoaded = ((Component)p_Source).IsLoaded;
			return Result.Success;
		}

		// Parameterized SQL: values bind in order to @p0, @p1, ...
		protected Result Query(string p_Sql, out DataTable p_Table, params object[] p_Values)
		{
			p_Table = new DataTable();
			try
			{
				using (SqliteCommand command = Database.Command(p_Sql, p_Values))
				using (IDataReader reader = command.ExecuteReader())
				{
					p_Table.Load(reader);
				}
				return Result.Success;
			}
			catch (SqliteException e)
			{
				return new Result(this, 2018, ResultSeverity.Error, e.Message);
			}
		}

		protected Result Execute(string p_Sql, params object[] p_Values)
		{
			try
			{
				using (SqliteCommand command = Database.Command(p_Sql, p_Values))
				{
					command.ExecuteNonQuery();
				}
				return Result.Success;
			}
			catch (SqliteException e)
			{
				return new Result(this, e.ErrorCode == SQLiteErrorCode.Constraint ? 6012 : 2018, ResultSeverity.Error, e.Message);
			}
		}

		/// <summary>The key of the row the last INSERT made.</summary>
		protected int LastInsertKey()
		{
			using (SqliteCommand command = Database.Command("SELECT last_insert_rowid()"))
			{
				return Converter.CastToInt(command.ExecuteScalar());
			}
		}
	}

	/// <summary>Base of the component collections.</summary>
	public abstract class ComponentCollection : Component, IEnumerable
	{
		protected readonly List<object> m_Items = new List<object>();

		public int Count { get { return m_Items.Count; } }

		public object this[int p_Index] { get { return m_Items[p_Index]; } }

		public virtual Result Add(object p_Item)
		{
			if (p_Item == null) return new Result(this, 11, ResultSeverity.Error, "Nothing to add.");
			m_Items.Add(p_Item);
			return Result.Success;
		}

		public void Clear() { m_Items.Clear(); }

		public IEnumerator GetEnumerator() { return m_Items.GetEnumerator(); }
	}
}
