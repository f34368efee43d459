// Stand-in for the billing module's account (Welririx.Billing.Account): found by its number in
// the stand-in table Account. Not the real module.
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.Billing
{
	public interface IAccount : IComponent
	{
		string Number { get; set; }
		int AccountKey { get; }
		Result LoadByID();
	}

	public class Account : Component, IAccount
	{
		public string Number { get; set; } = NullDefault.StringDefault;
		public int AccountKey { get; private set; }

		/// <summary>Loads the account with the Number set; NoDataFound when there is none.</summary>
		public Result LoadByID()
		{
			DataTable table;
			IsLoaded = false;
			Result result = Query("SELECT AccountKey FROM Account WHERE Number = @p0", out table, Number);
			if (!result.IsSuccess) return result;
			if (table.Rows.Count == 0) return Result.NoDataFound;
			AccountKey = Converter.CastToInt(table.Rows[0]["AccountKey"]);
			IsLoaded = true;
			return result;
		}
	}
}
