using System.Collections;
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.MeterManagement.Water
{
	public interface IReadingImportRouteDetailCollection : IComponent, IEnumerable
	{
		int ReadingImportActivity { get; set; }
		Result Load();
	}

	/// <summary>The route details of the import activity whose key is in ReadingImportActivity.</summary>
	public class ReadingImportRouteDetailCollection : ComponentCollection, IReadingImportRouteDetailCollection
	{
		public int ReadingImportActivity { get; set; }

		/// <summary>Loads the activity's route details, each with its route; none is a success.</summary>
		public Result Load()
		{
			DataTable table;
			Clear();
			Result result = Query("SELECT * FROM ReadingImportRouteDetail WHERE ReadingImportActivityKey = @p0 ORDER BY ReadingImportRouteDetailKey",
				out table, ReadingImportActivity);
			foreach (DataRow row in table.Rows)
			{
				ReadingImportRouteDetail detail = new ReadingImportRouteDetail { CurrentUser = CurrentUser };
				detail.Fill(row);
				result += detail.LoadChildren(null);
				result += Add(detail);
			}
			IsLoaded = result.IsSuccess;
			return result;
		}
	}
}
