using System.Collections;
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.MeterManagement.Water
{
	public interface IReadingImportRouteCollection : IComponent, IEnumerable
	{
		Result Add(object p_ReadingImportRoute);
	}

	/// <summary>The routes of one reading import schedule.</summary>
	public class ReadingImportRouteCollection : ComponentCollection, IReadingImportRouteCollection
	{
		internal Result Load(IReadingImportSchedule p_ReadingImportSchedule)
		{
			DataTable table;
			Clear();
			Result result = Query("SELECT * FROM ReadingImportRoute WHERE ReadingImportScheduleKey = @p0 ORDER BY ReadingImportRouteKey",
				out table, p_ReadingImportSchedule.ReadingImportScheduleKey);
			foreach (DataRow row in table.Rows)
			{
				ReadingImportRoute route = new ReadingImportRoute { CurrentUser = CurrentUser };
				route.Fill(row);
				result += route.LoadChildren(p_ReadingImportSchedule);
				result += Add(route);
			}
			IsLoaded = result.IsSuccess;
			return result;
		}

		internal Result Save(int p_ReadingImportScheduleKey)
		{
			Result result = Result.Success;
			foreach (ReadingImportRoute route in m_Items)
			{
				result += route.Save(p_ReadingImportScheduleKey);
			}
			return result;
		}
	}
}
