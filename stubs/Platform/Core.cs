// Stand-in for the application platform's core (Welririx.Core): results, the server application
// that creates components by moniker, and the current user. Not the real platform.
using System;
using System.Linq;
using System.Reflection;
using Welririx.Core.Business;
using Welririx.Resources;

namespace Welririx.Core
{
	public enum ResultSeverity { Success = 0, Info = 1, Warning = 2, Error = 3, Critical = 4 }

	/// <summary>Outcome of an operation; + keeps the worse of the two.</summary>
	public class Result
	{
		public const long NoDataFoundCode = 1;
		public long Code { get; private set; }
		public ResultSeverity Severity { get; private set; }
		public string Message { get; private set; }
		public bool IsNoDataFound { get; private set; }

		public Result(object p_Source, long p_Code, ResultSeverity p_Severity, string p_Message)
		{
			Code = p_Code; Severity = p_Severity; Message = p_Message ?? "";
		}

		public Result(long p_Code, ResultSeverity p_Severity, string p_Message) : this(null, p_Code, p_Severity, p_Message) { }

		public static Result Success { get { return new Result(0, ResultSeverity.Success, ""); } }

		/// <summary>A success that found no row.</summary>
		public static Result NoDataFound { get { return new Result(NoDataFoundCode, ResultSeverity.Success, "No data found") { IsNoDataFound = true }; } }

		public bool IsSuccess { get { return Severity < ResultSeverity.Error; } }

		public static Result operator +(Result p_First, Result p_Second)
		{
			if (p_First == null) return p_Second;
			if (p_Second == null) return p_First;
			if (p_Second.Severity > p_First.Severity) return p_Second;
			if (p_First.Severity == p_Second.Severity && p_Second.IsNoDataFound && !p_First.IsNoDataFound) return p_Second;
			return p_First;
		}

		public void Assert()
		{
			if (!IsSuccess) throw new InvalidOperationException("Result " + Code + ": " + Message);
		}

		public override string ToString() { return Severity + " " + Code + (Message.Length > 0 ? ": " + Message : ""); }
	}

	/// <summary>The signed-in user; the rights come from the settings.</summary>
	public interface IUser
	{
		string UserName { get; }
		bool HasAccess(int p_Right);
	}

	public class User : IUser
	{
		public string UserName { get; set; }
		public bool HasAccess(int p_Right) { return Settings.Current.Rights.Contains(p_Right); }
	}

	/// <summary>Creates components by moniker and hands out the platform's services.</summary>
	public static class ServerApplication
	{
		public static Strings Strings { get; } = new Strings();

		/// <summary>The user of this process, named in the settings.</summary>
		public static IUser CurrentUser { get { return new User { UserName = Settings.Current.UserName }; } }

		public static DateTime GetDateNow() { return DateTime.Now; }

		public static IComponent NewComponent(string p_Moniker, object p_Key, IUser p_User)
		{
			Type type = FindType(p_Moniker);
			if (type == null || !typeof(IComponent).IsAssignableFrom(type)) return null;
			IComponent component = (IComponent)Activator.CreateInstance(type);
			component.CurrentUser = p_User ?? CurrentUser;
			return component;
		}

		public static IComponent NewComponent(string p_Moniker, IUser p_User) { return NewComponent(p_Moniker, null, p_User); }

		/// <summary>Creates the one class that implements the interface.</summary>
		public static T NewComponent<T>() where T : class
		{
			Type type = AllTypes().FirstOrDefault(t => typeof(T).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface);
			return type == null ? null : NewComponent(type.FullName, null, null) as T;
		}

		/// <summary>A moniker is the full name of a class in a loaded assembly.</summary>
		public static Type FindType(string p_Moniker)
		{
			if (string.IsNullOrEmpty(p_Moniker)) return null;
			return AllTypes().FirstOrDefault(t => t.FullName == p_Moniker);
		}

		internal static Type[] AllTypes()
		{
			return AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic && a.GetName().Name.StartsWith("Welririx"))
				.SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
				.ToArray();
		}
	}
}
