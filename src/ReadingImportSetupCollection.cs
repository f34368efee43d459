using System.Collections;
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.MeterManagement.Water
{
	/// <summary>
	/// A collection of reading import setups, as the applets use it.
	/// </summary>
	public interface IReadingImportSetupCollection : IComponent, IEnumerable
	{
		int Count { get; }
		object this[int p_iIndex] { get; }
		Result GetReadingImportSetup(ImportType p_eImportType);
	}

	/// <summary>
	/// The stored reading import setups of one import type.
	/// </summary>
	public class ReadingImportSetupCollection : ComponentCollection, IReadingImportSetupCollection
	{
		#region Public Methods
		/// <summary>
		/// Loads the setups of the import type, oldest first; none is a success.
		/// </summary>
		public Result GetReadingImportSetup(ImportType p_eImportType)
		{
			DataTable table;
			Clear();
			Result results = Result.Success;
			results += Query("SELECT * FROM ReadingImportSetup WHERE ImportType = @p0 ORDER BY ReadingImportSetupKey", out table, p_eImportType);
			foreach (DataRow row in table.Rows)
			{
				ReadingImportSetup setup = new ReadingImportSetup { CurrentUser = CurrentUser };
				setup.Fill(row);
				results += Add(setup);
			}
			IsLoaded = results.IsSuccess;
			return results;
		}
		#endregion
	}
}
