using System.Collections;
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.MeterManagement.Water
{
	/// <summary>
	/// The routes of one reading import schedule, to which routes can be added.
	/// </summary>
	public interface IReadingImportRouteCollection : IComponent, IEnumerable
	{
		Result Add(object p_objReadingImportRoute);
	}

	/// <summary>
	/// The routes of one reading import schedule.
	/// </summary>
	public class ReadingImportRouteCollection : ComponentCollection, IReadingImportRouteCollection
	{
		#region Internal Methods
		/// <summary>
		/// Loads the routes of the given schedule, each with its route, export route and latest
		/// route detail.
		/// </summary>
		internal Result Load(IReadingImportSchedule p_objReadingImportSchedule)
		{
			DataTable table;
			Result results = Result.Success;
			Clear();
			results += Query("SELECT * FROM ReadingImportRoute WHERE ReadingImportScheduleKey = @p0 ORDER BY ReadingImportRouteKey",
				out table, p_objReadingImportSchedule.ReadingImportScheduleKey);
			foreach (DataRow row in table.Rows)
			{
				ReadingImportRoute route = new ReadingImportRoute { CurrentUser = CurrentUser };
				route.Fill(row);
				results += route.LoadChildren(p_objReadingImportSchedule);
				results += Add(route);
			}
			IsLoaded = results.IsSuccess;
			return results;
		}

		/// <summary>
		/// Saves every route under the given schedule.
		/// </summary>
		internal Result Save(int p_iReadingImportScheduleKey)
		{
			Result results = Result.Success;
			foreach (ReadingImportRoute route in m_Items)
			{
				results += route.Save(p_iReadingImportScheduleKey);
			}
			return results;
		}
		#endregion
	}
}
