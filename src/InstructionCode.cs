using System;
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.MeterManagement.Water
{
	/// <summary>
	/// An instruction code for meter readers.
	/// </summary>
	public interface IInstructionCode : IComponent
	{
		string Code { get; set; }
		string Description { get; set; }
		DateTime EffectiveDate { get; set; }
		DateTime ExpireDate { get; set; }
		Result LoadByKey();
		Result Add();
		Result Update();
		Result Delete();
	}

	/// <summary>
	/// An instruction code for meter readers (table InstructionCode, keyed by Code). A date of
	/// DateTime.MinValue is no date and is stored as NULL, so an empty expire date never expires.
	/// </summary>
	public class InstructionCode : Component, IInstructionCode
	{
		#region Public Properties
		public string Code { get; set; } = NullDefault.StringDefault;
		public string Description { get; set; } = NullDefault.StringDefault;
		public DateTime EffectiveDate { get; set; }
		public DateTime ExpireDate { get; set; }

		protected override string KeyPropertyName
		{
			get
			{
				return "Code";
			}
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Loads the code set in Code; NoDataFound, and not loaded, when there is none.
		/// </summary>
		public Result LoadByKey()
		{
			Result results = Result.Success;
			DataTable table;
			IsLoaded = false;
			results += Query("SELECT Description, EffectiveDate, ExpireDate FROM InstructionCode WHERE Code = @p0", out table, Code);
			if (results.IsSuccess)
			{
				if (table.Rows.Count == 0)
				{
					results = Result.NoDataFound;
				}
				else
				{
					Description = Converter.CastToString(table.Rows[0]["Description"]);
					EffectiveDate = Converter.CastToDateTime(table.Rows[0]["EffectiveDate"]);
					ExpireDate = Converter.CastToDateTime(table.Rows[0]["ExpireDate"]);
					IsLoaded = true;
				}
			}
			return results;
		}

		/// <summary>
		/// Inserts the code; it is loaded when the insert succeeds.
		/// </summary>
		public Result Add()
		{
			Result results = Result.Success;
			results += Execute("INSERT INTO InstructionCode (Code, Description, EffectiveDate, ExpireDate) VALUES (@p0, @p1, @p2, @p3)",
				Code, Description, DateValue(EffectiveDate), DateValue(ExpireDate));
			IsLoaded = results.IsSuccess;
			return results;
		}

		/// <summary>
		/// Updates the description and dates of the code set in Code.
		/// </summary>
		public Result Update()
		{
			Result results = Result.Success;
			results += Execute("UPDATE InstructionCode SET Description = @p1, EffectiveDate = @p2, ExpireDate = @p3 WHERE Code = @p0",
				Code, Description, DateValue(EffectiveDate), DateValue(ExpireDate));
			return results;
		}

		/// <summary>
		/// Deletes the code set in Code; it is no longer loaded when the delete succeeds.
		/// </summary>
		public Result Delete()
		{
			Result results = Result.Success;
			results += Execute("DELETE FROM InstructionCode WHERE Code = @p0", Code);
			if (results.IsSuccess)
			{
				IsLoaded = false;
			}
			return results;
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// The value to store for a date: null for no date (DateTime.MinValue), else the date.
		/// </summary>
		private static object DateValue(DateTime p_dtDate)
		{
			return p_dtDate == NullDefault.DateTimeDefault ? null : (object)p_dtDate;
		}
		#endregion
	}
}
