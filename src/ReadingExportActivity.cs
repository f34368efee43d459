using System.Data;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.MeterManagement.Water
{
	/// <summary>
	/// One run of a reading export and the file it wrote.
	/// </summary>
	public interface IReadingExportActivity : IComponent
	{
		string FileName { get; }
	}

	/// <summary>
	/// One run of a reading export (table ReadingExportActivity) and the file it wrote when all
	/// routes went to one file.
	/// </summary>
	public class ReadingExportActivity : Component, IReadingExportActivity
	{
		#region Public Properties
		public string FileName { get; set; } = NullDefault.StringDefault;
		#endregion

		#region Internal Methods
		/// <summary>
		/// Loads the export schedule's latest activity; none leaves this one empty.
		/// </summary>
		internal Result LoadLatest(int p_iReadingExportScheduleKey)
		{
			Result results = Result.Success;
			DataTable table;
			results += Query("SELECT ReadingExportActivityKey, FileName FROM ReadingExportActivity WHERE ReadingExportScheduleKey = @p0 " +
				"ORDER BY ReadingExportActivityKey DESC LIMIT 1", out table, p_iReadingExportScheduleKey);
			if (results.IsSuccess && table.Rows.Count > 0)
			{
				FileName = Converter.CastToString(table.Rows[0]["FileName"]);
				IsLoaded = true;
			}
			return results;
		}
		#endregion
	}
}
