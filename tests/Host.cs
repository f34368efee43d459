using System;
using System.IO;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.UI.Web;

// Every Host switches the one process-wide settings and database, so test classes must not run at once.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Welririx.MeterManagement.Water.Tests
{
	/// <summary>A fresh database with the schema and the sample data, and a driver as the host has it.</summary>
	public class Host : IDisposable
	{
		private readonly string m_Folder = Path.Combine(Path.GetTempPath(), "wx-" + Guid.NewGuid().ToString("N"));

		public AppletDriver Driver { get; } = new AppletDriver();

		public Host(string p_Rights = "42594,8427,8428")
		{
			Directory.CreateDirectory(m_Folder);
			string baseDir = AppDomain.CurrentDomain.BaseDirectory;
			string settings = Path.Combine(m_Folder, "Settings.xml");
			File.WriteAllText(settings, File.ReadAllText(Path.Combine(baseDir, "Settings.xml"))
				.Replace("path=\"water.db\" schema=\"Schema.sql\"", "path=\"test.db\" schema=\"" + Path.Combine(baseDir, "Schema.sql") + "\"")
				.Replace("rights=\"42594,8427,8428\"", "rights=\"" + p_Rights + "\""));
			Database.Close();
			Settings.Current = Settings.Load(settings);
			Database.RunScript(Path.Combine(baseDir, "SampleData.sql"));
			System.Reflection.Assembly.Load("Welririx.MeterManagement.Water");
		}

		public string Run(string p_Line) { return Driver.Execute(p_Line); }

		public void Dispose()
		{
			Database.Close();
			Directory.Delete(m_Folder, true);
		}
	}
}
