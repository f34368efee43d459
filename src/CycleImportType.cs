namespace Welririx.MeterManagement.Water
{
	/// <summary>
	/// How a route's file is imported. Grids hold the member names as text ("Auto", "Manual") and
	/// parse them back, so the names must stay as they are. None is a route with no type yet.
	/// </summary>
	public enum CycleImportType
	{
		None,
		Auto,
		Manual,
		Import,
		ImportAndDelete,
		Virtual
	}
}
