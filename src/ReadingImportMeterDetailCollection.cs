using System.Collections;
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.MeterManagement.Water
{
	public interface IReadingImportMeterDetailCollection : IComponent, IEnumerable
	{
		Result LoadMetersForActivity(int p_ReadingImportActivityKey, bool p_IsImported);
		Result LoadMetersForRouteDetail(int p_ReadingImportRouteDetailKey, bool p_IsImported);
	}

	/// <summary>The imported meters, or the exception meters, of an import activity or of one route
	/// of it, in route and sequence order.</summary>
	public class ReadingImportMeterDetailCollection : ComponentCollection, IReadingImportMeterDetailCollection
	{
		public Result LoadMetersForActivity(int p_ReadingImportActivityKey, bool p_IsImported)
		{
			return Load("ReadingImportRouteDetailKey IN (SELECT ReadingImportRouteDetailKey FROM ReadingImportRouteDetail WHERE ReadingImportActivityKey = @p0)",
				p_ReadingImportActivityKey, p_IsImported);
		}

		public Result LoadMetersForRouteDetail(int p_ReadingImportRouteDetailKey, bool p_IsImported)
		{
			return Load("ReadingImportRouteDetailKey = @p0", p_ReadingImportRouteDetailKey, p_IsImported);
		}

		private Result Load(string p_Where, int p_Key, bool p_IsImported)
		{
			DataTable table;
			Clear();
			Result result = Query("SELECT * FROM ReadingImportMeterDetail WHERE " + p_Where + " AND IsException = @p1 ORDER BY RouteId, SequenceNumber, ReadingImportMeterDetailKey",
				out table, p_Key, !p_IsImported);
			foreach (DataRow row in table.Rows)
			{
				ReadingImportMeterDetail meter = new ReadingImportMeterDetail { CurrentUser = CurrentUser };
				meter.Fill(row);
				result += Add(meter);
			}
			IsLoaded = result.IsSuccess;
			return result;
		}
	}
}
