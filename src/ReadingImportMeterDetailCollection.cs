using System.Collections;
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.MeterManagement.Water
{
	/// <summary>
	/// The imported or exception meters of an import activity or of one of its routes.
	/// </summary>
	public interface IReadingImportMeterDetailCollection : IComponent, IEnumerable
	{
		Result LoadMetersForActivity(int p_iReadingImportActivityKey, bool p_bIsImported);
		Result LoadMetersForRouteDetail(int p_iReadingImportRouteDetailKey, bool p_bIsImported);
	}

	/// <summary>
	/// The imported meters, or the exception meters, of an import activity or of one route of it,
	/// in route and sequence order.
	/// </summary>
	public class ReadingImportMeterDetailCollection : ComponentCollection, IReadingImportMeterDetailCollection
	{
		#region Public Methods
		/// <summary>
		/// Loads the imported, or the exception, meters of all routes of the given activity.
		/// </summary>
		public Result LoadMetersForActivity(int p_iReadingImportActivityKey, bool p_bIsImported)
		{
			Result results = Result.Success;
			results += Load("ReadingImportRouteDetailKey IN (SELECT ReadingImportRouteDetailKey FROM ReadingImportRouteDetail WHERE ReadingImportActivityKey = @p0)",
				p_iReadingImportActivityKey, p_bIsImported);
			return results;
		}

		/// <summary>
		/// Loads the imported, or the exception, meters of the given route detail.
		/// </summary>
		public Result LoadMetersForRouteDetail(int p_iReadingImportRouteDetailKey, bool p_bIsImported)
		{
			Result results = Result.Success;
			results += Load("ReadingImportRouteDetailKey = @p0", p_iReadingImportRouteDetailKey, p_bIsImported);
			return results;
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// Loads the meters that match the given condition, the imported or the exception ones.
		/// </summary>
		private Result Load(string p_sWhere, int p_iKey, bool p_bIsImported)
		{
			DataTable table;
			Result results = Result.Success;
			Clear();
			results += Query("SELECT * FROM ReadingImportMeterDetail WHERE " + p_sWhere + " AND IsException = @p1 ORDER BY RouteId, SequenceNumber, ReadingImportMeterDetailKey",
				out table, p_iKey, !p_bIsImported);
			foreach (DataRow row in table.Rows)
			{
				ReadingImportMeterDetail meter = new ReadingImportMeterDetail { CurrentUser = CurrentUser };
				meter.Fill(row);
				results += Add(meter);
			}
			IsLoaded = results.IsSuccess;
			return results;
		}
		#endregion
	}
}
