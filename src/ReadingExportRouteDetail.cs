using System.Data;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.MeterManagement.Water
{
	/// <summary>
	/// One route of one reading export run and the file written for it.
	/// </summary>
	public interface IReadingExportRouteDetail : IComponent
	{
		string FileName { get; }
	}

	/// <summary>
	/// One route of one reading export run (table ReadingExportRouteDetail) and the file written
	/// for it.
	/// </summary>
	public class ReadingExportRouteDetail : Component, IReadingExportRouteDetail
	{
		#region Public Properties
		public int ReadingExportRouteDetailKey { get; set; }
		public string FileName { get; set; } = NullDefault.StringDefault;
		#endregion

		#region Internal Methods
		/// <summary>
		/// Loads the detail by its key; none leaves this one empty.
		/// </summary>
		internal Result LoadByKey()
		{
			Result results = Result.Success;
			DataTable table;
			results += Query("SELECT ReadingExportRouteDetailKey, FileName FROM ReadingExportRouteDetail WHERE ReadingExportRouteDetailKey = @p0",
				out table, ReadingExportRouteDetailKey);
			results = Fill(results, table);
			return results;
		}

		/// <summary>
		/// Loads the export route's latest detail; none leaves this one empty.
		/// </summary>
		internal Result LoadLatest(int p_iReadingExportRouteKey)
		{
			Result results = Result.Success;
			DataTable table;
			results += Query("SELECT ReadingExportRouteDetailKey, FileName FROM ReadingExportRouteDetail WHERE ReadingExportRouteKey = @p0 " +
				"ORDER BY ReadingExportRouteDetailKey DESC LIMIT 1", out table, p_iReadingExportRouteKey);
			results = Fill(results, table);
			return results;
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Fills the detail from the first row of the table when the query succeeded and found
		/// one; returns the query's result.
		/// </summary>
		private Result Fill(Result p_objResult, DataTable p_dtblTable)
		{
			Result results = Result.Success;
			results += p_objResult;
			if (p_objResult.IsSuccess && p_dtblTable.Rows.Count > 0)
			{
				ReadingExportRouteDetailKey = Converter.CastToInt(p_dtblTable.Rows[0]["ReadingExportRouteDetailKey"]);
				FileName = Converter.CastToString(p_dtblTable.Rows[0]["FileName"]);
				IsLoaded = true;
			}
			return results;
		}
		#endregion
	}
}
