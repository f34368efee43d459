// Stand-in for the platform's extension methods (Welririx.Core.Extensions): the check of a
// schedule date. Not the real platform.
using System;

namespace Welririx.Core.Extensions
{
	public static class DateTimeExtensions
	{
		/// <summary>A day before today fails; a time earlier today moves the adjusted time to now;
		/// a later time succeeds and leaves the adjusted time as it is.</summary>
		public static Result VerifyScheduleDate(this DateTime p_Date, ref DateTime p_Adjusted)
		{
			DateTime now = ServerApplication.GetDateNow();
			if (p_Date.Date < now.Date) return new Result(20, ResultSeverity.Error, "The schedule date " + p_Date + " is before today.");
			if (p_Date < now) p_Adjusted = now;
			return Result.Success;
		}
	}
}
