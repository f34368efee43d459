using System;
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.MeterManagement.Water
{
	/// <summary>
	/// One run of a reading import schedule.
	/// </summary>
	public interface IReadingImportActivity : IComponent
	{
		int ReadingImportActivityKey { get; }
		DateTime StartDateTime { get; }
		DateTime StopDateTime { get; }
		string FileName { get; }
		ImportMeterStatus Status { get; }
		int RunNumber { get; }
		int RerunNumber { get; }
		string AddedBy { get; }
		IReadingImportRouteDetailCollection ReadingImportRouteDetails { get; }
	}

	/// <summary>
	/// One run of a reading import schedule (table ReadingImportActivity), written by the import
	/// task: when it ran, its status, the export run it imported (RunNumber), which rerun of it this
	/// was (RerunNumber, 0 for the first), and what it did with each route.
	/// </summary>
	public class ReadingImportActivity : Component, IReadingImportActivity
	{
		#region Declarations
		private readonly ReadingImportRouteDetailCollection m_ReadingImportRouteDetails = new ReadingImportRouteDetailCollection();
		#endregion

		#region Public Properties
		public int ReadingImportActivityKey { get; set; }
		public DateTime StartDateTime { get; set; }
		public DateTime StopDateTime { get; set; }
		public string FileName { get; set; } = NullDefault.StringDefault;
		public ImportMeterStatus Status { get; set; }
		public int RunNumber { get; set; }
		public int RerunNumber { get; set; }
		public string AddedBy { get; set; } = NullDefault.StringDefault;
		public IReadingImportRouteDetailCollection ReadingImportRouteDetails
		{
			get
			{
				return m_ReadingImportRouteDetails;
			}
		}
		#endregion

		#region Internal Methods
		/// <summary>
		/// Fills the activity from its row and loads its route details.
		/// </summary>
		internal Result Fill(DataRow p_drRow)
		{
			Result results = Result.Success;
			ReadingImportActivityKey = Converter.CastToInt(p_drRow["ReadingImportActivityKey"]);
			StartDateTime = Converter.CastToDateTime(p_drRow["StartDateTime"]);
			StopDateTime = Converter.CastToDateTime(p_drRow["StopDateTime"]);
			FileName = Converter.CastToString(p_drRow["FileName"]);
			Status = (ImportMeterStatus)Converter.CastToInt(p_drRow["Status"]);
			RunNumber = Converter.CastToInt(p_drRow["RunNumber"]);
			RerunNumber = Converter.CastToInt(p_drRow["RerunNumber"]);
			AddedBy = Converter.CastToString(p_drRow["AddedBy"]);
			IsLoaded = true;
			m_ReadingImportRouteDetails.CurrentUser = CurrentUser;
			m_ReadingImportRouteDetails.ReadingImportActivity = ReadingImportActivityKey;
			results += m_ReadingImportRouteDetails.Load();
			return results;
		}
		#endregion
	}
}
