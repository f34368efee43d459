using System.Collections;
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.MeterManagement.Water
{
	public interface IReadingImportSetupCollection : IComponent, IEnumerable
	{
		int Count { get; }
		object this[int p_Index] { get; }
		Result GetReadingImportSetup(ImportType p_ImportType);
	}

	/// <summary>The stored reading import setups of one import type.</summary>
	public class ReadingImportSetupCollection : ComponentCollection, IReadingImportSetupCollection
	{
		/// <summary>Loads the setups of the import type, oldest first; none is a success.</summary>
		public Result GetReadingImportSetup(ImportType p_ImportType)
		{
			DataTable table;
			Clear();
			Result result = Query("SELECT * FROM ReadingImportSetup WHERE ImportType = @p0 ORDER BY ReadingImportSetupKey", out table, p_ImportType);
			foreach (DataRow row in table.Rows)
			{
				ReadingImportSetup setup = new ReadingImportSetup { CurrentUser = CurrentUser };
				setup.Fill(row);
				result += Add(setup);
			}
			IsLoaded = result.IsSuccess;
			return result;
		}
	}
}
