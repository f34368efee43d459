using System.Collections.Generic;
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.MeterManagement.Water
{
	/// <summary>
	/// The default options of reading imports, as the applets and views use them.
	/// </summary>
	public interface IReadingImportSetup : IComponent
	{
		int ReadingImportSetupKey { get; set; }
		ImportType ImportType { get; set; }
		bool IsShowFileOpenDialog { get; set; }
		bool IsRejectNonExportedRoute { get; set; }
		bool IsForceExportSelection { get; set; }
		bool IsResolveServiceRequest { get; set; }
		bool IsProcessReadyToBill { get; set; }
		bool IsRejectPriorMeterRead { get; set; }
		string ImportDirectoryPath { get; set; }
		string ImportFileTemplate { get; set; }
		string SenderCode { get; set; }
		string ReceiverCode { get; set; }
		Result CreateReadingImportSetup();
		Result ModifyReadingImportSetup();
		Result GetConfigItems(string p_sNode, ref DataTable p_dtblItems);
	}

	/// <summary>
	/// The default options of reading imports (table ReadingImportSetup), which new import
	/// schedules start from. A key of 1 or less is a setup not stored yet.
	/// </summary>
	public class ReadingImportSetup : Component, IReadingImportSetup
	{
		#region Public Properties
		public int ReadingImportSetupKey { get; set; }
		public ImportType ImportType { get; set; }
		public bool IsShowFileOpenDialog { get; set; }
		public bool IsRejectNonExportedRoute { get; set; }
		public bool IsForceExportSelection { get; set; }
		public bool IsResolveServiceRequest { get; set; }
		public bool IsProcessReadyToBill { get; set; }
		public bool IsRejectPriorMeterRead { get; set; }
		public string ImportDirectoryPath { get; set; } = NullDefault.StringDefault;
		public string ImportFileTemplate { get; set; } = NullDefault.StringDefault;
		public string SenderCode { get; set; } = NullDefault.StringDefault;
		public string ReceiverCode { get; set; } = NullDefault.StringDefault;
		#endregion

		#region Public Methods
		/// <summary>
		/// Stores the setup as a new row and takes the new key.
		/// </summary>
		public Result CreateReadingImportSetup()
		{
			Result results = Result.Success;
			results += Execute("INSERT INTO ReadingImportSetup (ImportType, IsShowFileOpenDialog, IsRejectNonExportedRoute, IsForceExportSelection, " +
				"IsResolveServiceRequest, IsProcessReadyToBill, IsRejectPriorMeterRead, ImportDirectoryPath, ImportFileTemplate, SenderCode, ReceiverCode) " +
				"VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10)", Values());
			if (results.IsSuccess)
			{
				ReadingImportSetupKey = LastInsertKey();
				IsLoaded = true;
			}
			return results;
		}

		/// <summary>
		/// Saves the setup over its stored row.
		/// </summary>
		public Result ModifyReadingImportSetup()
		{
			Result results = Result.Success;
			results += Execute("UPDATE ReadingImportSetup SET ImportType = @p0, IsShowFileOpenDialog = @p1, IsRejectNonExportedRoute = @p2, IsForceExportSelection = @p3, " +
				"IsResolveServiceRequest = @p4, IsProcessReadyToBill = @p5, IsRejectPriorMeterRead = @p6, ImportDirectoryPath = @p7, ImportFileTemplate = @p8, " +
				"SenderCode = @p9, ReceiverCode = @p10 WHERE ReadingImportSetupKey = @p11", Values());
			return results;
		}

		/// <summary>
		/// The values of the MeterManagement configuration's enum named by the node (for example the
		/// import file templates) as a table with the columns "id" and "value"; no rows when the
		/// configuration has no such enum.
		/// </summary>
		public Result GetConfigItems(string p_sNode, ref DataTable p_dtblItems)
		{
			Result results = Result.Success;
			DataTable items = new DataTable();
			items.Columns.Add("id", typeof(string));
			items.Columns.Add("value", typeof(string));
			IList<KeyValuePair<string, string>> values = Settings.Current.GetEnum("MeterManagement", p_sNode);
			if (values != null)
			{
				foreach (KeyValuePair<string, string> value in values)
				{
					items.Rows.Add(value.Key, value.Value);
				}
			}
			p_dtblItems = items;
			return results;
		}
		#endregion

		#region Internal Methods
		/// <summary>
		/// Fills the setup from a row of table ReadingImportSetup and marks it loaded.
		/// </summary>
		internal void Fill(DataRow p_drRow)
		{
			ReadingImportSetupKey = Converter.CastToInt(p_drRow["ReadingImportSetupKey"]);
			ImportType = (ImportType)Converter.CastToInt(p_drRow["ImportType"]);
			IsShowFileOpenDialog = Converter.CastToBool(p_drRow["IsShowFileOpenDialog"]);
			IsRejectNonExportedRoute = Converter.CastToBool(p_drRow["IsRejectNonExportedRoute"]);
			IsForceExportSelection = Converter.CastToBool(p_drRow["IsForceExportSelection"]);
			IsResolveServiceRequest = Converter.CastToBool(p_drRow["IsResolveServiceRequest"]);
			IsProcessReadyToBill = Converter.CastToBool(p_drRow["IsProcessReadyToBill"]);
			IsRejectPriorMeterRead = Converter.CastToBool(p_drRow["IsRejectPriorMeterRead"]);
			ImportDirectoryPath = Converter.CastToString(p_drRow["ImportDirectoryPath"]);
			ImportFileTemplate = Converter.CastToString(p_drRow["ImportFileTemplate"]);
			SenderCode = Converter.CastToString(p_drRow["SenderCode"]);
			ReceiverCode = Converter.CastToString(p_drRow["ReceiverCode"]);
			IsLoaded = true;
		}
		#endregion

		#region Private Methods
		/// <summary>
		/// The columns in the order of the INSERT and UPDATE above, the key last.
		/// </summary>
		private object[] Values()
		{
			return new object[] { ImportType, IsShowFileOpenDialog, IsRejectNonExportedRoute, IsForceExportSelection, IsResolveServiceRequest,
				IsProcessReadyToBill, IsRejectPriorMeterRead, ImportDirectoryPath, ImportFileTemplate, SenderCode, ReceiverCode, ReadingImportSetupKey };
		}
		#endregion
	}
}
