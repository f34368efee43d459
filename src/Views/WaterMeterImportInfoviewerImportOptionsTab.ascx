<%@ Control Language="C#" AutoEventWireup="true" Inherits="Welririx.MeterManagement.Water.WaterMeterImportInfoviewerImportOptionsTab" %>
<wx:GroupArea ID="gaFile" Title="File" runat="server">
  <wx:EditBox ID="ebImportDirectoryPath" LabelText="Import Directory" DataField="ReadingImportSchedule.ImportDirectoryPath" Method="OnClickExportDirectoryPath" runat="server" />
  <wx:DropDownBox ID="ddImportFileTemplate" Title="Import File Template" DataField="ReadingImportSchedule.ImportFileTemplate" runat="server" />
  <wx:EditBox ID="ebSenderCode" LabelText="Sender Code" DataField="ReadingImportSchedule.SenderCode" runat="server" />
  <wx:EditBox ID="ebReceiverCode" LabelText="Receiver Code" DataField="ReadingImportSchedule.ReceiverCode" runat="server" />
</wx:GroupArea>
<wx:GroupArea ID="gaProcessOptions" Title="Process Options" runat="server">
  <wx:CheckBox ID="chkResolveServiceRequest" Title="Resolve service requests" DataField="ReadingImportSchedule.IsResolveServiceRequest" runat="server" />
  <wx:CheckBox ID="chkDoNotFlagMeters" Title="Do not flag meters" DataField="ReadingImportSchedule.IsRejectNonExportedRoute" runat="server" />
</wx:GroupArea>
<wx:GroupArea ID="gaExceptionMeters" Title="Exception Meters" runat="server">
  <wx:CheckBox ID="chkRejectMeters" Title="Reject meters with a prior reading" DataField="ReadingImportSchedule.IsRejectPriorMeterRead" runat="server" />
</wx:GroupArea>
