using System.Collections;
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.MeterManagement.Water
{
	public interface IReadingExportRouteCollection : IComponent, IEnumerable
	{
	}

	/// <summary>The routes of one reading export schedule.</summary>
	public class ReadingExportRouteCollection : ComponentCollection, IReadingExportRouteCollection
	{
		internal Result Load(int p_ReadingExportScheduleKey)
		{
			DataTable table;
			Clear();
			Result result = Query("SELECT * FROM ReadingExportRoute WHERE ReadingExportScheduleKey = @p0 ORDER BY ReadingExportRouteKey",
				out table, p_ReadingExportScheduleKey);
			foreach (DataRow row in table.Rows)
			{
				ReadingExportRoute route = new ReadingExportRoute { CurrentUser = CurrentUser };
				result += route.Fill(row, true);
				result += Add(route);
			}
			IsLoaded = result.IsSuccess;
			return result;
		}
	}
}
