using System;
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.MeterManagement.Water
{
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
		public string Code { get; set; } = NullDefault.StringDefault;
		public string Description { get; set; } = NullDefault.StringDefault;
		public DateTime EffectiveDate { get; set; }
		public DateTime ExpireDate { get; set; }

		protected override string KeyPropertyName { get { return "Code"; } }

		/// <summary>Loads the code set in Code; NoDataFound, and not loaded, when there is none.</summary>
		public Result LoadByKey()
		{
			DataTable table;
			IsLoaded = false;
			Result result = Query("SELECT Description, EffectiveDate, ExpireDate FROM InstructionCode WHERE Code = @p0", out table, Code);
			if (!result.IsSuccess) return result;
			if (table.Rows.Count == 0) return Result.NoDataFound;
			Description = Converter.CastToString(table.Rows[0]["Description"]);
			EffectiveDate = Converter.CastToDateTime(table.Rows[0]["EffectiveDate"]);
			ExpireDate = Converter.CastToDateTime(table.Rows[0]["ExpireDate"]);
			IsLoaded = true;
			return result;
		}

		public Result Add()
		{
			Result result = Execute("INSERT INTO InstructionCode (Code, Description, EffectiveDate, ExpireDate) VALUES (@p0, @p1, @p2, @p3)",
				Code, Description, DateValue(EffectiveDate), DateValue(ExpireDate));
			IsLoaded = result.IsSuccess;
			return result;
		}

		public Result Update()
		{
			return Execute("UPDATE InstructionCode SET Description = @p1, EffectiveDate = @p2, ExpireDate = @p3 WHERE Code = @p0",
				Code, Description, DateValue(EffectiveDate), DateValue(ExpireDate));
		}

		public Result Delete()
		{
			Result result = Execute("DELETE FROM InstructionCode WHERE Code = @p0", Code);
			if (result.IsSuccess) IsLoaded = false;
			return result;
		}

		private static object DateValue(DateTime p_Date)
		{
			return p_Date == NullDefault.DateTimeDefault ? null : (object)p_Date;
		}
	}
}
