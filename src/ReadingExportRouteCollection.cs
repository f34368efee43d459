using System.Collections;
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.MeterManagement.Water
{
	/// <summary>
	/// The routes of one reading export schedule.
	/// </summary>
	public interface IReadingExportRouteCollection : IComponent, IEnumerable
	{
	}

	/// <summary>
	/// The routes of one reading export schedule.
	/// </summary>
	public class ReadingExportRouteCollection : ComponentCollection, IReadingExportRouteCollection
	{
		#region Internal Methods
		/// <summary>
		/// Loads the routes of the export schedule, each with its linked import route.
		/// </summary>
		internal Result Load(int p_iReadingExportScheduleKey)
		{
			Result results = Result.Success;
			DataTable table;
			Clear();
			results += Query("SELECT * FROM ReadingExportRoute WHERE ReadingExportScheduleKey = @p0 ORDER BY ReadingExportRouteKey",
				out table, p_iReadingExportScheduleKey);
			foreach (DataRow row in table.Rows)
			{
				ReadingExportRoute route = new ReadingExportRoute { CurrentUser = CurrentUser };
				results += route.Fill(row, true);
				results += Add(route);
			}
			IsLoaded = results.IsSuccess;
			return results;
		}
		#endregion
	}
}
