namespace Welririx.MeterManagement.WaterExport
{
	/// <summary>
	/// What a reading export sent out; an import file name starts "RM" for meter readings.
	/// </summary>
	public enum ExportType
	{
		MeterReading,
		Disconnect,
		Reconnect
	}
}
