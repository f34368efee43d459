using System.Data;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.MeterManagement.Water
{
	/// <summary>
	/// A route of a reading export schedule.
	/// </summary>
	public interface IReadingExportRoute : IComponent
	{
		int ReadingExportRouteKey { get; set; }
		Route Route { get; }
		bool HaveBeenOverWrittenFlag { get; }
		IReadingExportRouteDetail LatestReadingExportRouteDetail { get; }
		IReadingImportRoute LinkedReadingImportRoute { get; }
	}

	/// <summary>
	/// A route of a reading export schedule (table ReadingExportRoute), with its latest exported
	/// file and the latest import route made for it. A key of 1 or less is "none" (self import).
	/// </summary>
	public class ReadingExportRoute : Component, IReadingExportRoute
	{
		#region Declarations
		private Route m_Route;
		private readonly ReadingExportRouteDetail m_LatestReadingExportRouteDetail = new ReadingExportRouteDetail();
		private ReadingImportRoute m_LinkedReadingImportRoute;
		#endregion

		#region Public Properties
		public int ReadingExportRouteKey { get; set; }
		public bool HaveBeenOverWrittenFlag { get; set; }
		public Route Route
		{
			get
			{
				return m_Route ?? (m_Route = new Route());
			}
		}
		public IReadingExportRouteDetail LatestReadingExportRouteDetail
		{
			get
			{
				return m_LatestReadingExportRouteDetail;
			}
		}
		public IReadingImportRoute LinkedReadingImportRoute
		{
			get
			{
				return m_LinkedReadingImportRoute ?? (m_LinkedReadingImportRoute = new ReadingImportRoute());
			}
		}
		#endregion

		#region Internal Methods
		/// <summary>
		/// Loads the route by its key with its route and latest file, and the linked import route
		/// when asked; nothing is loaded for a key of 1 or less.
		/// </summary>
		internal Result LoadByKey(bool p_bWithLinkedRoute)
		{
			Result results = Result.Success;
			if (ReadingExportRouteKey > 1)
			{
				DataTable table;
				results += Query("SELECT * FROM ReadingExportRoute WHERE ReadingExportRouteKey = @p0", out table, ReadingExportRouteKey);
				if (results.IsSuccess && table.Rows.Count > 0)
				{
					results = Fill(table.Rows[0], p_bWithLinkedRoute);
				}
			}
			return results;
		}

		/// <summary>
		/// Fills the route from its row and loads its route and latest file, and the linked import
		/// route when asked.
		/// </summary>
		internal Result Fill(DataRow p_drRow, bool p_bWithLinkedRoute)
		{
			Result results = Result.Success;
			ReadingExportRouteKey = Converter.CastToInt(p_drRow["ReadingExportRouteKey"]);
			HaveBeenOverWrittenFlag = Converter.CastToBool(p_drRow["HaveBeenOverWrittenFlag"]);
			Route.RouteKey = Converter.CastToInt(p_drRow["RouteKey"]);
			IsLoaded = true;
			results += Route.RouteKey > 1 ? Route.LoadByKey() : Result.Success;
			results += m_LatestReadingExportRouteDetail.LoadLatest(ReadingExportRouteKey);
			if (p_bWithLinkedRoute)
			{
				DataTable table;
				results += Query("SELECT * FROM ReadingImportRoute WHERE ReadingExportRouteKey = @p0 ORDER BY ReadingImportRouteKey DESC LIMIT 1",
					out table, ReadingExportRouteKey);
				if (table.Rows.Count > 0)
				{
					((ReadingImportRoute)LinkedReadingImportRoute).Fill(table.Rows[0]);
				}
			}
			return results;
		}
		#endregion
	}
}
