using System;
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.MeterManagement.Water
{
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
		private readonly ReadingImportRouteDetailCollection m_ReadingImportRouteDetails = new ReadingImportRouteDetailCollection();

		public int ReadingImportActivityKey { get; set; }
		public DateTime StartDateTime { get; set; }
		public DateTime StopDateTime { get; set; }
		public string FileName { get; set; } = NullDefault.StringDefault;
		public ImportMeterStatus Status { get; set; }
		public int RunNumber { get; set; }
		public int RerunNumber { get; set; }
		public string AddedBy { get; set; } = NullDefault.StringDefault;
		public IReadingImportRouteDetailCollection ReadingImportRouteDetails { get { return m_ReadingImportRouteDetails; } }

		/// <summary>Fills the activity from its row and loads its route details.</summary>
		internal Result Fill(DataRow p_Row)
		{
			ReadingImportActivityKey = Converter.CastToInt(p_Row["ReadingImportActivityKey"]);
			StartDateTime = Converter.CastToDateTime(p_Row["StartDateTime"]);
			StopDateTime = Converter.CastToDateTime(p_Row["StopDateTime"]);
			FileName = Converter.CastToString(p_Row["FileName"]);
			Status = (ImportMeterStatus)Converter.CastToInt(p_Row["Status"]);
			RunNumber = Converter.CastToInt(p_Row["RunNumber"]);
			RerunNumber = Converter.CastToInt(p_Row["RerunNumber"]);
			AddedBy = Converter.CastToString(p_Row["AddedBy"]);
			IsLoaded = true;
			m_ReadingImportRouteDetails.CurrentUser = CurrentUser;
			m_ReadingImportRouteDetails.ReadingImportActivity = ReadingImportActivityKey;
			return m_ReadingImportRouteDetails.Load();
		}
	}
}
