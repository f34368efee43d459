// Stand-in for the meter management module's routes and reading cycles (Welririx.MeterManagement):
// the rows that module writes (tables Route and ReadingCycle), as far as the water import reads
// them. Not the real module.
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.MeterManagement
{
	public class ReadingCycle
	{
		public string Code { get; set; } = NullDefault.StringDefault;
	}

	/// <summary>A meter reading route; keys of 1 or less are "none".</summary>
	public class Route : Component
	{
		private readonly ReadingCycle m_ReadingCycle = new ReadingCycle();

		public int RouteKey { get; set; }
		public string RouteId { get; set; } = NullDefault.StringDefault;
		public ReadingCycle ReadingCycle { get { return m_ReadingCycle; } }

		/// <summary>Loads the route and its cycle's code; NoDataFound when there is no such route.</summary>
		public Result LoadByKey()
		{
			DataTable table;
			IsLoaded = false;
			Result result = Query("SELECT RouteId, (SELECT Code FROM ReadingCycle WHERE ReadingCycle.ReadingCycleKey = Route.ReadingCycleKey) AS CycleCode FROM Route WHERE RouteKey = @p0",
				out table, RouteKey);
			if (!result.IsSuccess) return result;
			if (table.Rows.Count == 0) return Result.NoDataFound;
			RouteId = Converter.CastToString(table.Rows[0]["RouteId"]);
			m_ReadingCycle.Code = Converter.CastToString(table.Rows[0]["CycleCode"]);
			IsLoaded = true;
			return result;
		}
	}
}
