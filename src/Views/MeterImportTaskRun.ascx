<%@ Control Language="C#" AutoEventWireup="true" Inherits="Welririx.MeterManagement.Water.MeterImportTaskRun" %>
<wx:CheckBox ID="chkCycleBased" runat="server" Title="Cycle Based" />
<wx:DropDownBox ID="ddImportFileTemplate" runat="server" Title="Import File Template" DataField="ReadingImportSetup.ImportFileTemplate" />
<wx:EditBox ID="ebImportDirectoryPath" runat="server" LabelText="Import Directory Path" DataField="ReadingImportSetup.ImportDirectoryPath" />
<wx:Button ID="btImportDirectoryPath" runat="server" Text="..." Method="OnClickExportDirectoryPath" />
<wx:CheckBox ID="chkRejectPriorMeterRead" runat="server" Title="Reject Prior Meter Read" DataField="ReadingImportSetup.IsRejectPriorMeterRead" />
<wx:CheckBox ID="chkResolveServiceRequest" runat="server" Title="Resolve Service Request" DataField="ReadingImportSetup.IsResolveServiceRequest" />
<wx:Label ID="lblMessage" runat="server" />
<wx:GroupArea ID="gaBlank" runat="server" />
