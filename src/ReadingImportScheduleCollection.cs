using System.Collections;
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.MeterManagement.Water
{
	/// <summary>
	/// A collection of reading import schedules, as the applets use it.
	/// </summary>
	public interface IReadingImportScheduleCollection : IComponent, IEnumerable
	{
		int Count { get; }
		object this[int p_iIndex] { get; }
		Result Add(object p_objReadingImportSchedule);
		Result LoadReadingImportSchedule(int p_iScheduleKey);
	}

	/// <summary>
	/// Reading import schedules, such as those a batch schedule runs.
	/// </summary>
	public class ReadingImportScheduleCollection : ComponentCollection, IReadingImportScheduleCollection
	{
		#region Public Methods
		/// <summary>
		/// Loads, each whole, the import schedules that run on the batch schedule.
		/// </summary>
		public Result LoadReadingImportSchedule(int p_iScheduleKey)
		{
			DataTable table;
			Clear();
			Result results = Result.Success;
			results += Query("SELECT ReadingImportScheduleKey FROM ReadingImportSchedule WHERE ScheduleKey = @p0 ORDER BY ReadingImportScheduleKey",
				out table, p_iScheduleKey);
			foreach (DataRow row in table.Rows)
			{
				ReadingImportSchedule schedule = new ReadingImportSchedule { CurrentUser = CurrentUser };
				schedule.ReadingImportScheduleKey = Converter.CastToInt(row["ReadingImportScheduleKey"]);
				results += schedule.LoadByKey();
				results += Add(schedule);
			}
			IsLoaded = results.IsSuccess;
			return results;
		}
		#endregion
	}
}
