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

		internal void Fill(DataRow p_Row)
		{
			ReadingImportMeterDetailKey = Converter.CastToInt(p_Row["ReadingImportMeterDetailKey"]);
			MeterId = Converter.CastToString(p_Row["MeterId"]);
			AccountNumber = Converter.CastToString(p_Row["AccountNumber"]);
			Address = Converter.CastToString(p_Row["Address"]);
			RouteId = Converter.CastToString(p_Row["RouteId"]);
			SequenceNumber = Converter.CastToInt(p_Row["SequenceNumber"]);
			UnitType = Converter.CastToString(p_Row["UnitType"]);
			ExceptionType = Converter.CastToString(p_Row["ExceptionType"]);
			ErrorDescription = Converter.CastToString(p_Row["ErrorDescription"]);
			ReadingKey = Converter.CastToInt(p_Row["ReadingKey"]);
			IsLoaded = true;
		}
	}
}
