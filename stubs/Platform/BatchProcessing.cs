// Stand-in for the platform's batch processing (Welririx.Core.BatchProcessing): tasks and their
// schedules, kept in the module's database, and the batch manager's default server from the
// settings. Nothing runs the tasks. Not the real platform.
using System;
using System.Collections.Generic;
using System.Data;
using Welririx.Core.BatchProcessing;
using Welririx.Core.Business;
using Welririx.Resources;

namespace Welririx.Core.BatchProcessing
{
	public enum TimeScheduleType { OneTime }

	public interface IServer
	{
		int ServerKey { get; set; }
	}

	public class Server : IServer
	{
		public int ServerKey { get; set; }
	}

	/// <summary>When a schedule runs.</summary>
	public class TimeSchedule
	{
		public DateTime StartingDate { get; set; }
		public TimeScheduleType ScheduleType { get; set; }
		public WeekOfMonth WeekOfMonth { get; set; }
	}

	public interface ISchedule : IComponent
	{
		int ScheduleKey { get; set; }
		IServer Server { get; }
		ITask Task { get; }
		TimeSchedule TimeSchedule { get; }
		Result LoadByKey();
		Result Save();
		Result Delete();
	}

	public interface ITask : IComponent
	{
		int TaskKey { get; set; }
		string TaskName { get; set; }
		string TaskType { get; set; }
		string Moniker { get; set; }
		IList<ISchedule> Schedule { get; }
		Result LoadByKey();
		Result Save();
		Result ScheduleToRun(DateTime p_Start, int p_ReadingImportScheduleKey, ISchedule p_Schedule);
	}

	/// <summary>A batch task (table Task) with its schedules; keys of 1 or less are not stored.</summary>
	public class Task : Component, ITask
	{
		private readonly List<ISchedule> m_Schedule = new List<ISchedule>();

		public int TaskKey { get; set; }
		public string TaskName { get; set; } = NullDefault.StringDefault;
		public string TaskType { get; set; } = NullDefault.StringDefault;
		public string Moniker { get; set; } = NullDefault.StringDefault;
		public IList<ISchedule> Schedule { get { return m_Schedule; } }

		/// <summary>Loads the task and its schedules; NoDataFound when there is no such task.</summary>
		public Result LoadByKey()
		{
			DataTable table;
			IsLoaded = false;
			m_Schedule.Clear();
			Result result = Query("SELECT TaskName, TaskType, Moniker FROM Task WHERE TaskKey = @p0", out table, TaskKey);
			if (!result.IsSuccess) return result;
			if (table.Rows.Count == 0) return Result.NoDataFound;
			TaskName = Converter.CastToString(table.Rows[0]["TaskName"]);
			TaskType = Converter.CastToString(table.Rows[0]["TaskType"]);
			Moniker = Converter.CastToString(table.Rows[0]["Moniker"]);
			IsLoaded = true;
			result += Query("SELECT * FROM Schedule WHERE TaskKey = @p0 ORDER BY ScheduleKey", out table, TaskKey);
			foreach (DataRow row in table.Rows)
			{
				Schedule schedule = new Schedule(this) { CurrentUser = CurrentUser };
				schedule.Fill(row);
				m_Schedule.Add(schedule);
			}
			return result;
		}

		/// <summary>Inserts a task not yet stored, else updates it.</summary>
		public Result Save()
		{
			if (TaskKey > 1)
			{
				return Execute("UPDATE Task SET TaskName = @p0, TaskType = @p1, Moniker = @p2 WHERE TaskKey = @p3", TaskName, TaskType, Moniker, TaskKey);
			}
			Result result = Execute("INSERT INTO Task (TaskName, TaskType, Moniker) VALUES (@p0, @p1, @p2)", TaskName, TaskType, Moniker);
			if (result.IsSuccess)
			{
				TaskKey = LastInsertKey();
				IsLoaded = true;
			}
			return result;
		}

		/// <summary>Sets the schedule to start at the given time and saves it. The import schedule key
		/// is only for the task run, which nothing here performs.</summary>
		public Result ScheduleToRun(DateTime p_Start, int p_ReadingImportScheduleKey, ISchedule p_Schedule)
		{
			if (p_Schedule == null) return new Result(this, 10, ResultSeverity.Error, "No schedule to run.");
			p_Schedule.TimeSchedule.StartingDate = p_Start;
			return p_Schedule.Save();
		}
	}

	/// <summary>A schedule of a batch task (table Schedule); keys of 1 or less are not stored.</summary>
	public class Schedule : Component, ISchedule
	{
		private ITask m_Task;
		private readonly Server m_Server = new Server();
		private readonly TimeSchedule m_TimeSchedule = new TimeSchedule();

		public Schedule() { }

		internal Schedule(ITask p_Task) { m_Task = p_Task; }

		public int ScheduleKey { get; set; }
		public IServer Server { get { return m_Server; } }
		public ITask Task { get { return m_Task ?? (m_Task = new Task { CurrentUser = CurrentUser }); } }
		public TimeSchedule TimeSchedule { get { return m_TimeSchedule; } }

		internal void Fill(DataRow p_Row)
		{
			ScheduleKey = Converter.CastToInt(p_Row["ScheduleKey"]);
			m_Server.ServerKey = Converter.CastToInt(p_Row["ServerKey"]);
			m_TimeSchedule.StartingDate = Converter.CastToDateTime(p_Row["StartingDate"]);
			m_TimeSchedule.ScheduleType = (TimeScheduleType)Converter.CastToInt(p_Row["ScheduleType"]);
			m_TimeSchedule.WeekOfMonth = (WeekOfMonth)Converter.CastToInt(p_Row["WeekOfMonth"]);
			IsLoaded = true;
		}

		/// <summary>Loads the schedule and its task (whose schedule list then holds this one).</summary>
		public Result LoadByKey()
		{
			DataTable table;
			IsLoaded = false;
			Result result = Query("SELECT * FROM Schedule WHERE ScheduleKey = @p0", out table, ScheduleKey);
			if (!result.IsSuccess) return result;
			if (table.Rows.Count == 0) return Result.NoDataFound;
			Fill(table.Rows[0]);
			Task.TaskKey = Converter.CastToInt(table.Rows[0]["TaskKey"]);
			result += Task.LoadByKey();
			for (int i = 0; i < Task.Schedule.Count; i++)
			{
				if (Task.Schedule[i].ScheduleKey == ScheduleKey) Task.Schedule[i] = this;
			}
			return result;
		}

		/// <summary>Inserts a schedule not yet stored (its task first, when that is new too), else
		/// updates it.</summary>
		public Result Save()
		{
			Result result = Result.Success;
			if (Task.TaskKey <= 1) result += Task.Save();
			if (!result.IsSuccess) return result;
			if (ScheduleKey > 1)
			{
				return result + Execute("UPDATE Schedule SET TaskKey = @p0, ServerKey = @p1, StartingDate = @p2, ScheduleType = @p3, WeekOfMonth = @p4 WHERE ScheduleKey = @p5",
					Task.TaskKey, m_Server.ServerKey, m_TimeSchedule.StartingDate, m_TimeSchedule.ScheduleType, m_TimeSchedule.WeekOfMonth, ScheduleKey);
			}
			result += Execute("INSERT INTO Schedule (TaskKey, ServerKey, StartingDate, ScheduleType, WeekOfMonth) VALUES (@p0, @p1, @p2, @p3, @p4)",
				Task.TaskKey, m_Server.ServerKey, m_TimeSchedule.StartingDate, m_TimeSchedule.ScheduleType, m_TimeSchedule.WeekOfMonth);
			if (result.IsSuccess)
			{
				ScheduleKey = LastInsertKey();
				Task.Schedule.Add(this);
				IsLoaded = true;
			}
			return result;
		}

		/// <summary>Deletes the schedule, and its task when no other schedule has that task.</summary>
		public Result Delete()
		{
			Result result = Execute("DELETE FROM Schedule WHERE ScheduleKey = @p0", ScheduleKey);
			if (result.IsSuccess)
			{
				result += Execute("DELETE FROM Task WHERE TaskKey = @p0 AND NOT EXISTS (SELECT 1 FROM Schedule WHERE TaskKey = @p0)", Task.TaskKey);
				Task.Schedule.Remove(this);
				IsLoaded = false;
			}
			return result;
		}
	}
}

namespace Welririx.Core.ConfigurationNew.Derived.BatchManager
{
	public static class BatchManagerConfig
	{
		/// <summary>The batch manager's default server named in the settings; null when none is.</summary>
		public static IServer GetDefaultServer(IUser p_User)
		{
			int serverKey = Settings.Current.DefaultBatchServer;
			return serverKey == 0 ? null : new Server { ServerKey = serverKey };
		}
	}
}
