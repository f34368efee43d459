using System.Data;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.MeterManagement.Water
{
	/// <summary>
	/// A route of a reading import schedule.
	/// </summary>
	public interface IReadingImportRoute : IComponent
	{
		int ReadingImportRouteKey { get; }
		Route Route { get; }
		IReadingExportRoute ReadingExportRoute { get; }
		IReadingImportSchedule ReadingImportSchedule { get; }
		IReadingImportRouteDetail LatestReadingImportRouteDetail { get; }
		CycleImportType CycleImportType { get; set; }
		string ImportFileName { get; set; }
		string DirectoryPath { get; set; }
		bool IsRerunAllowed { get; set; }
		bool IsExcludeFromImport { get; set; }
	}

	/// <summary>
	/// A route of a reading import schedule (table ReadingImportRoute): which exported route it
	/// imports, from which file, and whether it is left out. A self import has one route whose
	/// route and export route keys are the placeholder 1. The latest route detail is the outcome
	/// of its latest import; an empty detail (keys 0) before the first run.
	/// </summary>
	public class ReadingImportRoute : Component, IReadingImportRoute
	{
		#region Declarations
		private Route m_Route;
		private ReadingExportRoute m_ReadingExportRoute;
		private IReadingImportSchedule m_ReadingImportSchedule;
		private ReadingImportRouteDetail m_LatestReadingImportRouteDetail;
		private int m_ReadingImportScheduleKey;
		#endregion

		#region Public Properties
		public int ReadingImportRouteKey { get; set; }
		public CycleImportType CycleImportType { get; set; }
		public string ImportFileName { get; set; } = NullDefault.StringDefault;
		public string DirectoryPath { get; set; } = NullDefault.StringDefault;
		public bool IsRerunAllowed { get; set; }
		public bool IsExcludeFromImport { get; set; }
		public Route Route
		{
			get
			{
				return m_Route ?? (m_Route = new Route());
			}
		}
		public IReadingExportRoute ReadingExportRoute
		{
			get
			{
				return m_ReadingExportRoute ?? (m_ReadingExportRoute = new ReadingExportRoute());
			}
		}
		public IReadingImportSchedule ReadingImportSchedule
		{
			get
			{
				return m_ReadingImportSchedule ?? (m_ReadingImportSchedule = new ReadingImportSchedule());
			}
		}
		public IReadingImportRouteDetail LatestReadingImportRouteDetail
		{
			get
			{
				return m_LatestReadingImportRouteDetail ?? (m_LatestReadingImportRouteDetail = new ReadingImportRouteDetail());
			}
		}
		#endregion

		#region Internal Methods
		/// <summary>
		/// Fills the route's own columns; the route and export route get only their keys.
		/// </summary>
		internal void Fill(DataRow p_drRow)
		{
			ReadingImportRouteKey = Converter.CastToInt(p_drRow["ReadingImportRouteKey"]);
			m_ReadingImportScheduleKey = Converter.CastToInt(p_drRow["ReadingImportScheduleKey"]);
			ReadingExportRoute.ReadingExportRouteKey = Converter.CastToInt(p_drRow["ReadingExportRouteKey"]);
			Route.RouteKey = Converter.CastToInt(p_drRow["RouteKey"]);
			CycleImportType = (CycleImportType)Converter.CastToInt(p_drRow["CycleImportType"]);
			ImportFileName = Converter.CastToString(p_drRow["ImportFileName"]);
			DirectoryPath = Converter.CastToString(p_drRow["DirectoryPath"]);
			IsRerunAllowed = Converter.CastToBool(p_drRow["IsRerunAllowed"]);
			IsExcludeFromImport = Converter.CastToBool(p_drRow["IsExcludeFromImport"]);
			IsLoaded = true;
		}

		/// <summary>
		/// Loads, for a route of the loaded schedule, its route, export route and latest route
		/// detail.
		/// </summary>
		internal Result LoadChildren(IReadingImportSchedule p_objReadingImportSchedule)
		{
			DataTable table;
			Result results = Result.Success;
			m_ReadingImportSchedule = p_objReadingImportSchedule;
			results += Route.RouteKey > 1 ? Route.LoadByKey() : Result.Success;
			results += ((ReadingExportRoute)ReadingExportRoute).LoadByKey(false);
			results += Query("SELECT * FROM ReadingImportRouteDetail WHERE ReadingImportRouteKey = @p0 ORDER BY ReadingImportRouteDetailKey DESC LIMIT 1",
				out table, ReadingImportRouteKey);
			if (table.Rows.Count > 0)
			{
				m_LatestReadingImportRouteDetail = new ReadingImportRouteDetail { CurrentUser = CurrentUser };
				m_LatestReadingImportRouteDetail.Fill(table.Rows[0]);
				results += m_LatestReadingImportRouteDetail.LoadChildren(this);
			}
			return results;
		}

		/// <summary>
		/// Loads, for a route detail, the route by its key with its route and the columns of its
		/// schedule.
		/// </summary>
		internal Result LoadForDetail(int p_iReadingImportRouteKey)
		{
			DataTable table;
			Result results = Result.Success;
			results += Query("SELECT * FROM ReadingImportRoute WHERE ReadingImportRouteKey = @p0", out table, p_iReadingImportRouteKey);
			if (results.IsSuccess && table.Rows.Count > 0)
			{
				Fill(table.Rows[0]);
				if (Route.RouteKey > 1)
				{
					results += Route.LoadByKey();
				}
				ReadingImportSchedule schedule = new ReadingImportSchedule { CurrentUser = CurrentUser, ReadingImportScheduleKey = m_ReadingImportScheduleKey };
				results += schedule.LoadRow();
				m_ReadingImportSchedule = schedule;
			}
			return results;
		}

		/// <summary>
		/// Inserts the route into the schedule when it is not stored yet, else updates it.
		/// </summary>
		internal Result Save(int p_iReadingImportScheduleKey)
		{
			Result results = Result.Success;
			m_ReadingImportScheduleKey = p_iReadingImportScheduleKey;
			object[] values = { m_ReadingImportScheduleKey, ReadingExportRoute.ReadingExportRouteKey, Route.RouteKey, CycleImportType,
				ImportFileName, DirectoryPath, IsRerunAllowed, IsExcludeFromImport, ReadingImportRouteKey };
			if (ReadingImportRouteKey > 1)
			{
				results += Execute("UPDATE ReadingImportRoute SET ReadingImportScheduleKey = @p0, ReadingExportRouteKey = @p1, RouteKey = @p2, CycleImportType = @p3, " +
					"ImportFileName = @p4, DirectoryPath = @p5, IsRerunAllowed = @p6, IsExcludeFromImport = @p7 WHERE ReadingImportRouteKey = @p8", values);
			}
			else
			{
				results += Execute("INSERT INTO ReadingImportRoute (ReadingImportScheduleKey, ReadingExportRouteKey, RouteKey, CycleImportType, " +
					"ImportFileName, DirectoryPath, IsRerunAllowed, IsExcludeFromImport) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7)", values);
				if (results.IsSuccess)
				{
					ReadingImportRouteKey = LastInsertKey();
					IsLoaded = true;
				}
			}
			return results;
		}
		#endregion
	}
}
