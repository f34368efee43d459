using System.Collections.Generic;
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;

namespace Welririx.MeterManagement.Water
{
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
		Result GetConfigItems(string p_Node, ref DataTable p_Items);
	}

	/// <summary>
	/// The default options of reading imports (table ReadingImportSetup), which new import
	/// schedules start from. A key of 1 or less is a setup not stored yet.
	/// </summary>
	public class ReadingImportSetup : Component, IReadingImportSetup
	{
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

		internal void Fill(DataRow p_Row)
		{
			ReadingImportSetupKey = Converter.CastToInt(p_Row["ReadingImportSetupKey"]);
			ImportType = (ImportType)Converter.CastToInt(p_Row["ImportType"]);
			IsShowFileOpenDialog = Converter.CastToBool(p_Row["IsShowFileOpenDialog"]);
			IsRejectNonExportedRoute = Converter.CastToBool(p_Row["IsRejectNonExportedRoute"]);
			IsForceExportSelection = Converter.CastToBool(p_Row["IsForceExportSelection"]);
			IsResolveServiceRequest = Converter.CastToBool(p_Row["IsResolveServiceRequest"]);
			IsProcessReadyToBill = Converter.CastToBool(p_Row["IsProcessReadyToBill"]);
			IsRejectPriorMeterRead = Converter.CastToBool(p_Row["IsRejectPriorMeterRead"]);
			ImportDirectoryPath = Converter.CastToString(p_Row["ImportDirectoryPath"]);
			ImportFileTemplate = Converter.CastToString(p_Row["ImportFileTemplate"]);
			SenderCode = Converter.CastToString(p_Row["SenderCode"]);
			ReceiverCode = Converter.CastToString(p_Row["ReceiverCode"]);
			IsLoaded = true;
		}

		public Result CreateReadingImportSetup()
		{
			Result result = Execute("INSERT INTO ReadingImportSetup (ImportType, IsShowFileOpenDialog, IsRejectNonExportedRoute, IsForceExportSelection, " +
				"IsResolveServiceRequest, IsProcessReadyToBill, IsRejectPriorMeterRead, ImportDirectoryPath, ImportFileTemplate, SenderCode, ReceiverCode) " +
				"VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10)", Values());
			if (result.IsSuccess)
			{
				ReadingImportSetupKey = LastInsertKey();
				IsLoaded = true;
			}
			return result;
		}

		public Result ModifyReadingImportSetup()
		{
			return Execute("UPDATE ReadingImportSetup SET ImportType = @p0, IsShowFileOpenDialog = @p1, IsRejectNonExportedRoute = @p2, IsForceExportSelection = @p3, " +
				"IsResolveServiceRequest = @p4, IsProcessReadyToBill = @p5, IsRejectPriorMeterRead = @p6, ImportDirectoryPath = @p7, ImportFileTemplate = @p8, " +
				"SenderCode = @p9, ReceiverCode = @p10 WHERE ReadingImportSetupKey = @p11", Values());
		}

		/// <summary>The columns in the order of the INSERT and UPDATE above, the key last.</summary>
		private object[] Values()
		{
			return new object[] { ImportType, IsShowFileOpenDialog, IsRejectNonExportedRoute, IsForceExportSelection, IsResolveServiceRequest,
				IsProcessReadyToBill, IsRejectPriorMeterRead, ImportDirectoryPath, ImportFileTemplate, SenderCode, ReceiverCode, ReadingImportSetupKey };
		}

		/// <summary>
		/// The values of the MeterManagement configuration's enum named by the node (for example the
		/// import file templates) as a table with the columns "id" and "value"; no rows when the
		/// configuration has no such enum.
		/// </summary>
		public Result GetConfigItems(string p_Node, ref DataTable p_Items)
		{
			DataTable items = new DataTable();
			items.Columns.Add("id", typeof(string));
			items.Columns.Add("value", typeof(string));
			IList<KeyValuePair<string, string>> values = Settings.Current.GetEnum("MeterManagement", p_Node);
			if (values != null)
			{
				foreach (KeyValuePair<string, string> value in values)
				{
					items.Rows.Add(value.Key, value.Value);
				}
			}
			p_Items = items;
			return Result.Success;
		}
	}
}
