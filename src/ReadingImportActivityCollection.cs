using System.Collections;
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.MeterManagement.Water
{
	/// <summary>
	/// The activities of one reading import schedule.
	/// </summary>
	public interface IReadingImportActivityCollection : IComponent, IEnumerable
	{
		int Count { get; }
	}

	/// <summary>
	/// The activities of one reading import schedule, earliest first.
	/// </summary>
	public class ReadingImportActivityCollection : ComponentCollection, IReadingImportActivityCollection
	{
		#region Internal Methods
		/// <summary>
		/// Loads the activities of the given schedule, each with its route details.
		/// </summary>
		internal Result Load(int p_iReadingImportScheduleKey)
		{
			DataTable table;
			Result results = Result.Success;
			Clear();
			results += Query("SELECT * FROM ReadingImportActivity WHERE ReadingImportScheduleKey = @p0 ORDER BY StartDateTime, ReadingImportActivityKey",
				out table, p_iReadingImportScheduleKey);
			foreach (DataRow row in table.Rows)
			{
				ReadingImportActivity activity = new ReadingImportActivity { CurrentUser = CurrentUser };
				results += activity.Fill(row);
				results += Add(activity);
			}
			IsLoaded = results.IsSuccess;
			return results;
		}
		#endregion
	}
}
