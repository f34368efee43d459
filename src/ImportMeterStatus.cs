namespace Welririx.MeterManagement.Water
{
	/// <summary>
	/// Status of an import activity or of one route in it. Ready is also the status of a route
	/// that has not been imported yet.
	/// </summary>
	public enum ImportMeterStatus
	{
		Ready,
		Scheduled,
		Running,
		Complete,
		Failed,
		Declined
	}
}
