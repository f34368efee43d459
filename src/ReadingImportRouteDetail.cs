using System.Data;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.MeterManagement.Water
{
	/// <summary>
	/// What one import activity did with one route.
	/// </summary>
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
		#region Declarations
		private IReadingImportRoute m_ReadingImportRoute;
		private readonly ReadingExportRouteDetail m_ReadingExportRouteDetail = new ReadingExportRouteDetail();
		private int m_ReadingImportRouteKey;
		#endregion

		#region Public Properties
		public int ReadingImportRouteDetailKey { get; set; }
		public string ImportFileName { get; set; } = NullDefault.StringDefault;
		public ImportMeterStatus Status { get; set; }
		public int ImportedMeters { get; set; }
		public int ExceptionMeters { get; set; }
		public double Consumption { get; set; }
		public bool IsExcludedFromImport { get; set; }
		public string UnHandledExceptionDesc { get; set; } = NullDefault.StringDefault;
		public IReadingImportRoute ReadingImportRoute
		{
			get
			{
				return m_ReadingImportRoute ?? (m_ReadingImportRoute = new ReadingImportRoute());
			}
		}
		public Route Route
		{
			get
			{
				return ReadingImportRoute.Route;
			}
		}
		public IReadingExportRouteDetail ReadingExportRouteDetail
		{
			get
			{
				return m_ReadingExportRouteDetail;
			}
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Loads the detail with its import route (and that route's schedule columns) and export
		/// file; NoDataFound when there is no such detail.
		/// </summary>
		public Result LoadByKey()
		{
			DataTable table;
			Result results = Result.Success;
			IsLoaded = false;
			results += Query("SELECT * FROM ReadingImportRouteDetail WHERE ReadingImportRouteDetailKey = @p0", out table, ReadingImportRouteDetailKey);
			if (results.IsSuccess)
			{
				if (table.Rows.Count == 0)
				{
					results = Result.NoDataFound;
				}
				else
				{
					Fill(table.Rows[0]);
					results += LoadChildren(null);
				}
			}
			return results;
		}
		#endregion

		#region Internal Methods
		/// <summary>
		/// Fills the detail's own columns; the import route and export file get only their keys.
		/// </summary>
		internal void Fill(DataRow p_drRow)
		{
			ReadingImportRouteDetailKey = Converter.CastToInt(p_drRow["ReadingImportRouteDetailKey"]);
			m_ReadingImportRouteKey = Converter.CastToInt(p_drRow["ReadingImportRouteKey"]);
			m_ReadingExportRouteDetail.ReadingExportRouteDetailKey = Converter.CastToInt(p_drRow["ReadingExportRouteDetailKey"]);
			ImportFileName = Converter.CastToString(p_drRow["ImportFileName"]);
			Status = (ImportMeterStatus)Converter.CastToInt(p_drRow["Status"]);
			ImportedMeters = Converter.CastToInt(p_drRow["ImportedMeters"]);
			ExceptionMeters = Converter.CastToInt(p_drRow["ExceptionMeters"]);
			Consumption = Converter.CastToDouble(p_drRow["Consumption"]);
			IsExcludedFromImport = Converter.CastToBool(p_drRow["IsExcludedFromImport"]);
			UnHandledExceptionDesc = Converter.CastToString(p_drRow["UnHandledExceptionDesc"]);
			IsLoaded = true;
		}

		/// <summary>
		/// Loads the export file, and the import route unless it is the given one.
		/// </summary>
		internal Result LoadChildren(ReadingImportRoute p_objReadingImportRoute)
		{
			Result results = Result.Success;
			results += m_ReadingExportRouteDetail.ReadingExportRouteDetailKey > 1 ? m_ReadingExportRouteDetail.LoadByKey() : Result.Success;
			if (p_objReadingImportRoute == null)
			{
				p_objReadingImportRoute = new ReadingImportRoute { CurrentUser = CurrentUser };
				results += p_objReadingImportRoute.LoadForDetail(m_ReadingImportRouteKey);
			}
			m_ReadingImportRoute = p_objReadingImportRoute;
			return results;
		}
		#endregion
	}
}
