using System.Data;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.MeterManagement.Water
{
	public interface IReadingExportActivity : IComponent
	{
		string FileName { get; }
	}

	/// <summary>One run of a reading export (table ReadingExportActivity) and the file it wrote
	/// when all routes went to one file.</summary>
	public class ReadingExportActivity : Component, IReadingExportActivity
	{
		public int ReadingExportActivityKey { get; set; }
		public string FileName { get; set; } = NullDefault.StringDefault;

		/// <summary>Loads the export schedule's latest activity; none leaves this one empty.</summary>
		internal Result LoadLatest(int p_ReadingExportScheduleKey)
		{
			DataTable table;
			Result result = Query("SELECT ReadingExportActivityKey, FileName FROM ReadingExportActivity WHERE ReadingExportScheduleKey = @p0 " +
				"ORDER BY ReadingExportActivityKey DESC LIMIT 1", out table, p_ReadingExportScheduleKey);
			if (result.IsSuccess && table.Rows.Count > 0)
			{
				ReadingExportActivityKey = Converter.CastToInt(table.Rows[0]["ReadingExportActivityKey"]);
				FileName = Converter.CastToString(table.Rows[0]["FileName"]);
				IsLoaded = true;
			}
			return result;
		}
	}
}
