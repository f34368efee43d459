namespace Welririx.MeterManagement.Water
{
	/// <summary>
	/// The kind of reading import a setup or schedule is for. The screens call the one water meter
	/// import by different names, so every name has the same value and finds the same setup.
	/// </summary>
	public enum ImportType
	{
		Water = 1,
		Bill = Water,
		Actual = Water,
		CycleMetersImport = Water
	}
}
