using System.Data;
using Welririx.Core;
using Welririx.Core.BatchProcessing;
using Welririx.Core.Business;

namespace Welririx.MeterManagement.Water
{
	/// <summary>
	/// A scheduled reading import, as the applets and views use it.
	/// </summary>
	public interface IReadingImportSchedule : IComponent
	{
		int ReadingImportScheduleKey { get; set; }
		IReadingExportSchedule ReadingExportSchedule { get; }
		ISchedule Schedule { get; }
		ImportType ImportType { get; set; }
		bool IsSelfImport { get; set; }
		bool IsRerun { get; set; }
		bool IsCycleBased { get; set; }
		string ImportDirectoryPath { get; set; }
		string ImportFileTemplate { get; set; }
		string SenderCode { get; set; }
		string ReceiverCode { get; set; }
		int ImportRunNumber { get; set; }
		int RunNumber { get; }
		int RerunNumber { get; }
		bool IsRejectPriorMeterRead { get; set; }
		bool IsRejectNonExportedRoute { get; set; }
		bool IsResolveServiceRequest { get; set; }
		bool IsProcessReadyToBill { get; set; }
		string AddedBy { get; }
		IReadingImportRouteCollection ReadingImportRoutes { get; }
		IReadingImportActivityCollection ReadingImportActivities { get; }
		IReadingImportActivity LatestReadingImportActivity { get; }
		Result LoadByKey();
		Result ManageReadingImportSchedule();
		Result ReScheduleImport();
		Result DeleteScheduledImport();
	}

	/// <summary>
	/// A scheduled reading import (table ReadingImportSchedule): the export it imports (key 1 for a
	/// self import), its options, its routes, the batch schedule and task that run it, and the
	/// activities of its runs. A key of 1 or less is a schedule not stored yet.
	/// </summary>
	public class ReadingImportSchedule : Component, IReadingImportSchedule
	{
		#region Declarations
		private readonly ReadingExportSchedule m_ReadingExportSchedule = new ReadingExportSchedule();
		private ISchedule m_Schedule;
		private readonly ReadingImportRouteCollection m_ReadingImportRoutes = new ReadingImportRouteCollection();
		private readonly ReadingImportActivityCollection m_ReadingImportActivities = new ReadingImportActivityCollection();
		private readonly ReadingImportActivity m_NoActivity = new ReadingImportActivity();
		#endregion

		#region Public Properties
		public int ReadingImportScheduleKey { get; set; }
		public ImportType ImportType { get; set; }
		public bool IsSelfImport { get; set; }
		public bool IsRerun { get; set; }
		public bool IsCycleBased { get; set; }
		public string ImportDirectoryPath { get; set; } = NullDefault.StringDefault;
		public string ImportFileTemplate { get; set; } = NullDefault.StringDefault;
		public string SenderCode { get; set; } = NullDefault.StringDefault;
		public string ReceiverCode { get; set; } = NullDefault.StringDefault;
		/// <summary>
		/// The run number of the export this schedule imports (0 for a self import).
		/// </summary>
		public int ImportRunNumber { get; set; }
		public bool IsRejectPriorMeterRead { get; set; }
		public bool IsRejectNonExportedRoute { get; set; }
		public bool IsResolveServiceRequest { get; set; }
		public bool IsProcessReadyToBill { get; set; }
		/// <summary>
		/// The user who created the schedule.
		/// </summary>
		public string AddedBy { get; set; } = NullDefault.StringDefault;

		/// <summary>
		/// The run number of the latest activity; before the first run, ImportRunNumber.
		/// </summary>
		public int RunNumber
		{
			get
			{
				return m_ReadingImportActivities.Count > 0 ? LatestReadingImportActivity.RunNumber : ImportRunNumber;
			}
		}

		/// <summary>
		/// The rerun number of the latest activity; 0 before the first run.
		/// </summary>
		public int RerunNumber
		{
			get
			{
				return LatestReadingImportActivity.RerunNumber;
			}
		}

		/// <summary>
		/// The export this schedule imports; one whose key was only set (a new schedule) is
		/// loaded when first asked for.
		/// </summary>
		public IReadingExportSchedule ReadingExportSchedule
		{
			get
			{
				if (!m_ReadingExportSchedule.IsLoaded && m_ReadingExportSchedule.ReadingExportScheduleKey > 1)
				{
					m_ReadingExportSchedule.LoadByKey();
				}
				return m_ReadingExportSchedule;
			}
		}
		public ISchedule Schedule
		{
			get
			{
				return m_Schedule ?? (m_Schedule = new Welririx.Core.BatchProcessing.Schedule { CurrentUser = CurrentUser });
			}
		}
		public IReadingImportRouteCollection ReadingImportRoutes
		{
			get
			{
				return m_ReadingImportRoutes;
			}
		}
		public IReadingImportActivityCollection ReadingImportActivities
		{
			get
			{
				return m_ReadingImportActivities;
			}
		}

		/// <summary>
		/// The activity that started last; an empty one (key 0, no dates) before the first run.
		/// </summary>
		public IReadingImportActivity LatestReadingImportActivity
		{
			get
			{
				return m_ReadingImportActivities.Count > 0 ? (IReadingImportActivity)m_ReadingImportActivities[m_ReadingImportActivities.Count - 1] : m_NoActivity;
			}
		}
		#endregion

		#region Public Methods
		/// <summary>
		/// Loads the schedule with its export schedule, batch schedule, routes and
		/// activities; NoDataFound when there is no such schedule.
		/// </summary>
		public Result LoadByKey()
		{
			Result results = Result.Success;
			IsLoaded = false;
			results += LoadRow();
			if (IsLoaded)
			{
				if (m_ReadingExportSchedule.ReadingExportScheduleKey > 1)
				{
					results += m_ReadingExportSchedule.LoadByKey();
				}
				if (Schedule.ScheduleKey > 1)
				{
					results += Schedule.LoadByKey();
				}
				m_ReadingImportRoutes.CurrentUser = CurrentUser;
				results += m_ReadingImportRoutes.Load(this);
				m_ReadingImportActivities.CurrentUser = CurrentUser;
				results += m_ReadingImportActivities.Load(ReadingImportScheduleKey);
			}
			return results;
		}

		/// <summary>
		/// Saves the schedule, its routes (new ones added, the others updated) and its batch
		/// schedule. A new schedule gets a new batch schedule, and a new task when its task is not
		/// stored either, and is added by the current user.
		/// </summary>
		public Result ManageReadingImportSchedule()
		{
			Result results = Result.Success;
			results += Schedule.Save();
			if (results.IsSuccess)
			{
				if (ReadingImportScheduleKey <= 1)
				{
					AddedBy = (CurrentUser ?? ServerApplication.CurrentUser).UserName;
				}
				object[] values = { m_ReadingExportSchedule.ReadingExportScheduleKey, Schedule.ScheduleKey, ImportType, IsSelfImport, IsRerun, IsCycleBased,
					ImportDirectoryPath, ImportFileTemplate, SenderCode, ReceiverCode, ImportRunNumber, IsRejectPriorMeterRead, IsRejectNonExportedRoute,
					IsResolveServiceRequest, IsProcessReadyToBill, AddedBy, ReadingImportScheduleKey };
				if (ReadingImportScheduleKey <= 1)
				{
					results += Execute("INSERT INTO ReadingImportSchedule (ReadingExportScheduleKey, ScheduleKey, ImportType, IsSelfImport, IsRerun, IsCycleBased, " +
						"ImportDirectoryPath, ImportFileTemplate, SenderCode, ReceiverCode, ImportRunNumber, IsRejectPriorMeterRead, IsRejectNonExportedRoute, " +
						"IsResolveServiceRequest, IsProcessReadyToBill, AddedBy) " +
						"VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13, @p14, @p15)", values);
					if (results.IsSuccess)
					{
						ReadingImportScheduleKey = LastInsertKey();
					}
				}
				else
				{
					results += Execute("UPDATE ReadingImportSchedule SET ReadingExportScheduleKey = @p0, ScheduleKey = @p1, ImportType = @p2, IsSelfImport = @p3, " +
						"IsRerun = @p4, IsCycleBased = @p5, ImportDirectoryPath = @p6, ImportFileTemplate = @p7, SenderCode = @p8, ReceiverCode = @p9, " +
						"ImportRunNumber = @p10, IsRejectPriorMeterRead = @p11, IsRejectNonExportedRoute = @p12, IsResolveServiceRequest = @p13, " +
						"IsProcessReadyToBill = @p14 WHERE ReadingImportScheduleKey = @p16", values);
				}
				if (results.IsSuccess)
				{
					results += m_ReadingImportRoutes.Save(ReadingImportScheduleKey);
				}
				if (results.IsSuccess)
				{
					IsLoaded = true;
				}
			}
			return results;
		}

		/// <summary>
		/// Saves the changed start, options and routes of a stored schedule.
		/// </summary>
		public Result ReScheduleImport()
		{
			Result results = Result.Success;
			if (ReadingImportScheduleKey <= 1)
			{
				results = new Result(this, 2, ResultSeverity.Error, "The import schedule to reschedule is not stored.");
			}
			else
			{
				results += ManageReadingImportSchedule();
			}
			return results;
		}

		/// <summary>
		/// Deletes the schedule and its routes, and its batch schedule when no other import
		/// schedule runs on it.
		/// </summary>
		public Result DeleteScheduledImport()
		{
			DataTable table;
			Result results = Result.Success;
			results += Execute("DELETE FROM ReadingImportRoute WHERE ReadingImportScheduleKey = @p0", ReadingImportScheduleKey);
			results += Execute("DELETE FROM ReadingImportSchedule WHERE ReadingImportScheduleKey = @p0", ReadingImportScheduleKey);
			if (results.IsSuccess && Schedule.ScheduleKey > 1)
			{
				results += Query("SELECT ReadingImportScheduleKey FROM ReadingImportSchedule WHERE ScheduleKey = @p0", out table, Schedule.ScheduleKey);
				if (results.IsSuccess && table.Rows.Count == 0)
				{
					results += Schedule.Delete();
				}
			}
			if (results.IsSuccess)
			{
				IsLoaded = false;
			}
			return results;
		}
		#endregion

		#region Internal Methods
		/// <summary>
		/// Loads the schedule's own columns only; the export schedule and batch schedule
		/// get their keys.
		/// </summary>
		internal Result LoadRow()
		{
			DataTable table;
			Result results = Result.Success;
			results += Query("SELECT * FROM ReadingImportSchedule WHERE ReadingImportScheduleKey = @p0", out table, ReadingImportScheduleKey);
			if (results.IsSuccess)
			{
				if (table.Rows.Count == 0)
				{
					results = Result.NoDataFound;
				}
				else
				{
					DataRow row = table.Rows[0];
					m_ReadingExportSchedule.ReadingExportScheduleKey = Converter.CastToInt(row["ReadingExportScheduleKey"]);
					Schedule.ScheduleKey = Converter.CastToInt(row["ScheduleKey"]);
					ImportType = (ImportType)Converter.CastToInt(row["ImportType"]);
					IsSelfImport = Converter.CastToBool(row["IsSelfImport"]);
					IsRerun = Converter.CastToBool(row["IsRerun"]);
					IsCycleBased = Converter.CastToBool(row["IsCycleBased"]);
					ImportDirectoryPath = Converter.CastToString(row["ImportDirectoryPath"]);
					ImportFileTemplate = Converter.CastToString(row["ImportFileTemplate"]);
					SenderCode = Converter.CastToString(row["SenderCode"]);
					ReceiverCode = Converter.CastToString(row["ReceiverCode"]);
					ImportRunNumber = Converter.CastToInt(row["ImportRunNumber"]);
					IsRejectPriorMeterRead = Converter.CastToBool(row["IsRejectPriorMeterRead"]);
					IsRejectNonExportedRoute = Converter.CastToBool(row["IsRejectNonExportedRoute"]);
					IsResolveServiceRequest = Converter.CastToBool(row["IsResolveServiceRequest"]);
					IsProcessReadyToBill = Converter.CastToBool(row["IsProcessReadyToBill"]);
					AddedBy = Converter.CastToString(row["AddedBy"]);
					IsLoaded = true;
				}
			}
			return results;
		}
		#endregion
	}
}
