using System.Data;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.MeterManagement.Water
{
	public interface IReadingImportRouteDetail : IComponent
	{
		int ReadingImportRouteDetailKey { get; set; }
		Route Route { get; }
		IReadingImportRoute ReadingImportRoute { get; }
		IReadingExportRouteDetail ReadingExportRouteDetail { get; }
		string ImportFileName { get; }
		ImportMeterStatus Status { get; }
		int ImportedMeters { get; }
		int ExceptionMeters { get; }
		double Consumption { get; }
		bool IsExcludedFromImport { get; }
		string UnHandledExceptionDesc { get; }
		Result LoadByKey();
	}

	/// <summary>
	/// What one import activity did with one route (table ReadingImportRouteDetail): the file it
	/// read ("NOT FOUND" when there was none), the status, the meters imported and rejected, the
	/// consumption read, and the error that stopped it, if any.
	/// </summary>
	public class ReadingImportRouteDetail : Component, IReadingImportRouteDetail
	{
		private IReadingImportRoute m_ReadingImportRoute;
		private readonly ReadingExportRouteDetail m_ReadingExportRouteDetail = new ReadingExportRouteDetail();
		private int m_ReadingImportRouteKey;

		public int ReadingImportRouteDetailKey { get; set; }
		public string ImportFileName { get; set; } = NullDefault.StringDefault;
		public ImportMeterStatus Status { get; set; }
		public int ImportedMeters { get; set; }
		public int ExceptionMeters { get; set; }
		public double Consumption { get; set; }
		public bool IsExcludedFromImport { get; set; }
		public string UnHandledExceptionDesc { get; set; } = NullDefault.StringDefault;
		public IReadingImportRoute ReadingImportRoute { get { return m_ReadingImportRoute ?? (m_ReadingImportRoute = new ReadingImportRoute()); } }
		public Route Route { get { return ReadingImportRoute.Route; } }
		public IReadingExportRouteDetail ReadingExportRouteDetail { get { return m_ReadingExportRouteDetail; } }

		/// <summary>Loads the detail with its import route (and that route's schedule columns) and
		/// export file; NoDataFound when there is no such detail.</summary>
		public Result LoadByKey()
		{
			DataTable table;
			IsLoaded = false;
			Result result = Query("SELECT * FROM ReadingImportRouteDetail WHERE ReadingImportRouteDetailKey = @p0", out table, ReadingImportRouteDetailKey);
			if (!result.IsSuccess) return result;
			if (table.Rows.Count == 0) return Result.NoDataFound;
			Fill(table.Rows[0]);
			return result + LoadChildren(null);
		}

		internal void Fill(DataRow p_Row)
		{
			ReadingImportRouteDetailKey = Converter.CastToInt(p_Row["ReadingImportRouteDetailKey"]);
			m_ReadingImportRouteKey = Converter.CastToInt(p_Row["ReadingImportRouteKey"]);
			m_ReadingExportRouteDetail.ReadingExportRouteDetailKey = Converter.CastToInt(p_Row["ReadingExportRouteDetailKey"]);
			ImportFileName = Converter.CastToString(p_Row["ImportFileName"]);
			Status = (ImportMeterStatus)Converter.CastToInt(p_Row["Status"]);
			ImportedMeters = Converter.CastToInt(p_Row["ImportedMeters"]);
			ExceptionMeters = Converter.CastToInt(p_Row["ExceptionMeters"]);
			Consumption = Converter.CastToDouble(p_Row["Consumption"]);
			IsExcludedFromImport = Converter.CastToBool(p_Row["IsExcludedFromImport"]);
			UnHandledExceptionDesc = Converter.CastToString(p_Row["UnHandledExceptionDesc"]);
			IsLoaded = true;
		}

		/// <summary>Loads the export file, and the import route unless it is the given one.</summary>
		internal Result LoadChildren(ReadingImportRoute p_ReadingImportRoute)
		{
			Result result = m_ReadingExportRouteDetail.ReadingExportRouteDetailKey > 1 ? m_ReadingExportRouteDetail.LoadByKey() : Result.Success;
			if (p_ReadingImportRoute == null)
			{
				p_ReadingImportRoute = new ReadingImportRoute { CurrentUser = CurrentUser };
				result += p_ReadingImportRoute.LoadForDetail(m_ReadingImportRouteKey);
			}
			m_ReadingImportRoute = p_ReadingImportRoute;
			return result;
		}
	}
}
