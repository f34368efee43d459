// Host stand-in: plays the web platform's part for the module. It reads commands from standard
// input (or the file named on the command line) and prints the screen after each one. A new
// database gets the module's schema and stubs/SampleData.sql. Not the real web platform.
using System;
using System.IO;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.UI.Web;

namespace Welririx.Host
{
	public static class Program
	{
		public static int Main(string[] p_Args)
		{
			// The module's assembly is loaded so that monikers find its classes.
			System.Reflection.Assembly.Load("Welririx.MeterManagement.Water");
			bool isNew = !File.Exists(Settings.Current.DatabasePath);
			if (isNew) Database.RunScript(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SampleData.sql"));

			TextReader input = p_Args.Length > 0 ? new StreamReader(p_Args[0]) : Console.In;
			AppletDriver driver = new AppletDriver();
			Console.WriteLine("Commands: open, set, select, unselect, delete, click, call, answer, return, close, show.");
			string line;
			while ((line = input.ReadLine()) != null)
			{
				if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
				Console.WriteLine("> " + line.Trim());
				Console.WriteLine(driver.Execute(line));
			}
			return 0;
		}
	}
}
