using System.Collections;
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.MeterManagement.Water
{
	public interface IReadingImportActivityCollection : IComponent, IEnumerable
	{
		int Count { get; }
	}

	/// <summary>The activities of one reading import schedule, earliest first.</summary>
	public class ReadingImportActivityCollection : ComponentCollection, IReadingImportActivityCollection
	{
		internal Result Load(int p_ReadingImportScheduleKey)
		{
			DataTable table;
			Clear();
			Result result = Query("SELECT * FROM ReadingImportActivity WHERE ReadingImportScheduleKey = @p0 ORDER BY StartDateTime, ReadingImportActivityKey",
				out table, p_ReadingImportScheduleKey);
			foreach (DataRow row in table.Rows)
			{
				ReadingImportActivity activity = new ReadingImportActivity { CurrentUser = CurrentUser };
				result += activity.Fill(row);
				result += Add(activity);
			}
			IsLoaded = result.IsSuccess;
			return result;
		}
	}
}
