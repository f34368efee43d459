// Stand-in for the platform's resources (Welririx.Resources): each applet's message texts come from
// the resource file compiled from <AppletClass>.resx beside it. Not the real platform.
using System;
using System.Resources;
using Welririx.Core;

namespace Welririx.Resources
{
	public enum WeekOfMonth { First = 1 }

	public class Strings
	{
		private static string Find(object p_Owner, string p_Id)
		{
			if (p_Owner == null || string.IsNullOrEmpty(p_Id)) return null;
			Type type = p_Owner as Type ?? p_Owner.GetType();
			try
			{
				return new ResourceManager(type.FullName, type.Assembly).GetString(p_Id);
			}
			catch (MissingManifestResourceException)
			{
				return null;
			}
		}

		/// <summary>Fills the text of the owner's message id; fails for an id it does not have.</summary>
		public Result LoadLocalString(ref string p_Text, object p_Owner, string p_Id)
		{
			string text = Find(p_Owner, p_Id);
			if (text == null) return new Result(p_Owner, 404, ResultSeverity.Error, "No text for message id " + p_Id);
			p_Text = text;
			return Result.Success;
		}

		/// <summary>The owner's text for the id, or the id itself when it has none.</summary>
		public static string LoadLocalString(string p_Id, object p_Owner)
		{
			return Find(p_Owner, p_Id) ?? p_Id;
		}
	}
}
