using System.Data;
using Welririx.Core.Business;

namespace Welririx.MeterManagement.Water
{
	/// <summary>
	/// One meter of an imported file (table ReadingImportMeterDetail): imported, or rejected with
	/// an exception type and error. ReadingKey is the reading it made (0 when none).
	/// </summary>
	public class ReadingImportMeterDetail : Component
	{
		#region Public Properties
		public int ReadingImportMeterDetailKey { get; set; }
		public string MeterId { get; set; } = NullDefault.StringDefault;
		public string AccountNumber { get; set; } = NullDefault.StringDefault;
		public string Address { get; set; } = NullDefault.StringDefault;
		public string RouteId { get; set; } = NullDefault.StringDefault;
		public int SequenceNumber { get; set; }
		public string UnitType { get; set; } = NullDefault.StringDefault;
		public string ExceptionType { get; set; } = NullDefault.StringDefault;
		public string ErrorDescription { get; set; } = NullDefault.StringDefault;
		public int ReadingKey { get; set; }
		#endregion

		#region Internal Methods
		/// <summary>
		/// Fills the meter detail from its row.
		/// </summary>
		internal void Fill(DataRow p_drRow)
		{
			ReadingImportMeterDetailKey = Converter.CastToInt(p_drRow["ReadingImportMeterDetailKey"]);
			MeterId = Converter.CastToString(p_drRow["MeterId"]);
			AccountNumber = Converter.CastToString(p_drRow["AccountNumber"]);
			Address = Converter.CastToString(p_drRow["Address"]);
			RouteId = Converter.CastToString(p_drRow["RouteId"]);
			SequenceNumber = Converter.CastToInt(p_drRow["SequenceNumber"]);
			UnitType = Converter.CastToString(p_drRow["UnitType"]);
			ExceptionType = Converter.CastToString(p_drRow["ExceptionType"]);
			ErrorDescription = Converter.CastToString(p_drRow["ErrorDescription"]);
			ReadingKey = Converter.CastToInt(p_drRow["ReadingKey"]);
			IsLoaded = true;
		}
		#endregion
	}
}
