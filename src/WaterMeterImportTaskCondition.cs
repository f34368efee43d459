namespace Welririx.MeterManagement.Water
{
	/// <summary>
	/// The condition of a meter import batch task, kept as the task's configuration string in the
	/// XmlSerializer's form: the import options to run with, and the schedule being processed.
	/// </summary>
	public class WaterMeterImportTaskCondition
	{
		#region Public Properties
		public string ImportDirectoryPath { get; set; }
		public string ImportFileTemplate { get; set; }
		public bool RejectPriorMeterRead { get; set; }
		public bool ResolveServiceRequest { get; set; }
		public bool IsCycleBased { get; set; }
		public bool IsProcessing { get; set; }
		public int ReadingImportScheduleKey { get; set; }
		#endregion
	}
}
