using System.Data;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.MeterManagement.Water
{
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
		private Route m_Route;
		private readonly ReadingExportRouteDetail m_LatestReadingExportRouteDetail = new ReadingExportRouteDetail();
		private ReadingImportRoute m_LinkedReadingImportRoute;

		public int ReadingExportRouteKey { get; set; }
		public bool HaveBeenOverWrittenFlag { get; set; }
		public Route Route { get { return m_Route ?? (m_Route = new Route()); } }
		public IReadingExportRouteDetail LatestReadingExportRouteDetail { get { return m_LatestReadingExportRouteDetail; } }
		public IReadingImportRoute LinkedReadingImportRoute { get { return m_LinkedReadingImportRoute ?? (m_LinkedReadingImportRoute = new ReadingImportRoute()); } }

		/// <summary>Loads the route by its key with its route and latest file, and the linked import
		/// route when asked; nothing is loaded for a key of 1 or less.</summary>
		internal Result LoadByKey(bool p_WithLinkedRoute)
		{
			if (ReadingExportRouteKey <= 1) return Result.Success;
			DataTable table;
			Result result = Query("SELECT * FROM ReadingExportRoute WHERE ReadingExportRouteKey = @p0", out table, ReadingExportRouteKey);
			if (!result.IsSuccess || table.Rows.Count == 0) return result;
			return Fill(table.Rows[0], p_WithLinkedRoute);
		}

		internal Result Fill(DataRow p_Row, bool p_WithLinkedRoute)
		{
			ReadingExportRouteKey = Converter.CastToInt(p_Row["ReadingExportRouteKey"]);
			HaveBeenOverWrittenFlag = Converter.CastToBool(p_Row["HaveBeenOverWrittenFlag"]);
			Route.RouteKey = Converter.CastToInt(p_Row["RouteKey"]);
			IsLoaded = true;
			Result result = Route.RouteKey > 1 ? Route.LoadByKey() : Result.Success;
			result += m_LatestReadingExportRouteDetail.LoadLatest(ReadingExportRouteKey);
			if (p_WithLinkedRoute)
			{
				DataTable table;
				result += Query("SELECT * FROM ReadingImportRoute WHERE ReadingExportRouteKey = @p0 ORDER BY ReadingImportRouteKey DESC LIMIT 1",
					out table, ReadingExportRouteKey);
				if (table.Rows.Count > 0) ((ReadingImportRoute)LinkedReadingImportRoute).Fill(table.Rows[0]);
			}
			return result;
		}
	}
}
