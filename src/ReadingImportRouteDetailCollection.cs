using System.Collections;
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.MeterManagement.Water
{
	/// <summary>
	/// The route details of one import activity.
	/// </summary>
	public interface IReadingImportRouteDetailCollection : IComponent, IEnumerable
	{
		int ReadingImportActivity { get; set; }
		Result Load();
	}

	/// <summary>
	/// The route details of the import activity whose key is in ReadingImportActivity.
	/// </summary>
	public class ReadingImportRouteDetailCollection : ComponentCollection, IReadingImportRouteDetailCollection
	{
		#region Public Properties
		public int ReadingImportActivity { get; set; }
		#endregion

		#region Public Methods
		/// <summary>
		/// Loads the activity's route details, each with its route; none is a success.
		/// </summary>
		public Result Load()
		{
			DataTable table;
			Result results = Result.Success;
			Clear();
			results += Query("SELECT * FROM ReadingImportRouteDetail WHERE ReadingImportActivityKey = @p0 ORDER BY ReadingImportRouteDetailKey",
				out table, ReadingImportActivity);
			foreach (DataRow row in table.Rows)
			{
				ReadingImportRouteDetail detail = new ReadingImportRouteDetail { CurrentUser = CurrentUser };
				detail.Fill(row);
				results += detail.LoadChildren(null);
				results += Add(detail);
			}
			IsLoaded = results.IsSuccess;
			return results;
		}
		#endregion
	}
}
