using System.Collections;
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.MeterManagement.Water
{
	public interface IReadingImportScheduleCollection : IComponent, IEnumerable
	{
		int Count { get; }
		object this[int p_Index] { get; }
		Result Add(object p_ReadingImportSchedule);
		Result LoadReadingImportSchedule(int p_ScheduleKey);
	}

	/// <summary>Reading import schedules, such as those a batch schedule runs.</summary>
	public class ReadingImportScheduleCollection : ComponentCollection, IReadingImportScheduleCollection
	{
		/// <summary>Loads, each whole, the import schedules that run on the batch schedule.</summary>
		public Result LoadReadingImportSchedule(int p_ScheduleKey)
		{
			DataTable table;
			Clear();
			Result result = Query("SELECT ReadingImportScheduleKey FROM ReadingImportSchedule WHERE ScheduleKey = @p0 ORDER BY ReadingImportScheduleKey",
				out table, p_ScheduleKey);
			foreach (DataRow row in table.Rows)
			{
				ReadingImportSchedule schedule = new ReadingImportSchedule { CurrentUser = CurrentUser };
				schedule.ReadingImportScheduleKey = Converter.CastToInt(row["ReadingImportScheduleKey"]);
				result += schedule.LoadByKey();
				result += Add(schedule);
			}
			IsLoaded = result.IsSuccess;
			return result;
		}
	}
}
