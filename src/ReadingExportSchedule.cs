using System.Data;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.MeterManagement.WaterExport;

namespace Welririx.MeterManagement.Water
{
	/// <summary>
	/// A reading export schedule with its latest activity and its routes.
	/// </summary>
	public interface IReadingExportSchedule : IComponent
	{
		int ReadingExportScheduleKey { get; set; }
		string SenderCode { get; }
		string ReceiverCode { get; }
		int RunNumber { get; }
		ExportType ExportType { get; }
		string ExportTemplateFile { get; }
		bool IsConcatRoutesToOneFile { get; }
		IReadingExportActivity LatestReadingExportActivity { get; }
		IReadingExportRouteCollection ReadingExportRoutes { get; }
		Result LoadByKey();
	}

	/// <summary>
	/// A reading export schedule (table ReadingExportSchedule), written by the reading export: the
	/// codes, its run number, what it exported with which template, and its routes and files. An
	/// import schedule imports the readings that come back for it. A key of 1 or less is "none".
	/// </summary>
	public class ReadingExportSchedule : Component, IReadingExportSchedule
	{
		#region Declarations
		private readonly ReadingExportActivity m_LatestReadingExportActivity = new ReadingExportActivity();
		private readonly ReadingExportRouteCollection m_ReadingExportRoutes = new ReadingExportRouteCollection();
		#endregion

		#region Public Properties
		public int ReadingExportScheduleKey { get; set; }
		public string SenderCode { get; set; } = NullDefault.StringDefault;
		public string ReceiverCode { get; set; } = NullDefault.StringDefault;
		public int RunNumber { get; set; }
		public ExportType ExportType { get; set; }
		public string ExportTemplateFile { get; set; } = NullDefault.StringDefault;
		public bool IsConcatRoutesToOneFile { get; set; }
		public IReadingExportActivity LatestReadingExportActivity
		{
			get
			{
				return m_LatestReadingExportActivity;
			}
		}
		public IReadingExportRouteCollection ReadingExportRoutes
		{
			get
			{
				return m_ReadingExportRoutes;
			}
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Loads the schedule with its latest activity and its routes; NoDataFound when there is no
		/// such schedule.
		/// </summary>
		public Result LoadByKey()
		{
			Result results = Result.Success;
			DataTable table;
			IsLoaded = false;
			results += Query("SELECT * FROM ReadingExportSchedule WHERE ReadingExportScheduleKey = @p0", out table, ReadingExportScheduleKey);
			if (results.IsSuccess)
			{
				if (table.Rows.Count == 0)
				{
					results = Result.NoDataFound;
				}
				else
				{
					DataRow row = table.Rows[0];
					SenderCode = Converter.CastToString(row["SenderCode"]);
					ReceiverCode = Converter.CastToString(row["ReceiverCode"]);
					RunNumber = Converter.CastToInt(row["RunNumber"]);
					ExportType = (ExportType)Converter.CastToInt(row["ExportType"]);
					ExportTemplateFile = Converter.CastToString(row["ExportTemplateFile"]);
					IsConcatRoutesToOneFile = Converter.CastToBool(row["IsConcatRoutesToOneFile"]);
					IsLoaded = true;
					results += m_LatestReadingExportActivity.LoadLatest(ReadingExportScheduleKey);
					m_ReadingExportRoutes.CurrentUser = CurrentUser;
					results += m_ReadingExportRoutes.Load(ReadingExportScheduleKey);
				}
			}
			return results;
		}
		#endregion
	}
}
