using System.Data;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.MeterManagement.Water
{
	public interface IReadingExportRouteDetail : IComponent
	{
		string FileName { get; }
	}

	/// <summary>One route of one reading export run (table ReadingExportRouteDetail) and the file
	/// written for it.</summary>
	public class ReadingExportRouteDetail : Component, IReadingExportRouteDetail
	{
		public int ReadingExportRouteDetailKey { get; set; }
		public string FileName { get; set; } = NullDefault.StringDefault;

		/// <summary>Loads the detail by its key; none leaves this one empty.</summary>
		internal Result LoadByKey()
		{
			DataTable table;
			Result result = Query("SELECT ReadingExportRouteDetailKey, FileName FROM ReadingExportRouteDetail WHERE ReadingExportRouteDetailKey = @p0",
				out table, ReadingExportRouteDetailKey);
			return Fill(result, table);
		}

		/// <summary>Loads the export route's latest detail; none leaves this one empty.</summary>
		internal Result LoadLatest(int p_ReadingExportRouteKey)
		{
			DataTable table;
			Result result = Query("SELECT ReadingExportRouteDetailKey, FileName FROM ReadingExportRouteDetail WHERE ReadingExportRouteKey = @p0 " +
				"ORDER BY ReadingExportRouteDetailKey DESC LIMIT 1", out table, p_ReadingExportRouteKey);
			return Fill(result, table);
		}

		private Result Fill(Result p_Result, DataTable p_Table)
		{
			if (p_Result.IsSuccess && p_Table.Rows.Count > 0)
			{
				ReadingExportRouteDetailKey = Converter.CastToInt(p_Table.Rows[0]["ReadingExportRouteDetailKey"]);
				FileName = Converter.CastToString(p_Table.Rows[0]["FileName"]);
				IsLoaded = true;
			}
			return p_Result;
		}
	}
}
