<%@ Control Language="C#" AutoEventWireup="true" Inherits="Welririx.MeterManagement.Water.WaterMeterImportCreateScheduleOptionTab" %>
<wx:GroupArea ID="gaFile" runat="server" Title="File">
  <wx:EditBox ID="ebImportDirectoryPath" runat="server" LabelText="Import Directory Path" DataField="ReadingImportSchedule.ImportDirectoryPath" />
  <wx:Button ID="btnImportDirectoryPath" runat="server" Text="..." Method="OnClickExportDirectoryPath" />
  <wx:DropDownBox ID="ddImportFileTemplate" runat="server" Title="Import File Template" DataField="ReadingImportSchedule.ImportFileTemplate" />
  <wx:EditBox ID="ebSenderCode" runat="server" LabelText="Sender Code" DataField="ReadingImportSchedule.SenderCode" />
  <wx:EditBox ID="ebReceiverCode" runat="server" LabelText="Receiver Code" DataField="ReadingImportSchedule.ReceiverCode" />
</wx:GroupArea>
<wx:GroupArea ID="gaProcessOptions" runat="server" Title="Process Options">
  <wx:CheckBox ID="chkCycleBased" runat="server" Title="Cycle Based" DataField="ReadingImportSchedule.IsCycleBased" />
  <wx:CheckBox ID="chkResolveServiceRequest" runat="server" Title="Resolve Service Requests" DataField="ReadingImportSchedule.IsResolveServiceRequest" />
  <wx:CheckBox ID="chkDoNotFlagMeters" runat="server" Title="Do Not Flag Meters Of Routes Not Exported" DataField="ReadingImportSchedule.IsRejectNonExportedRoute" />
</wx:GroupArea>
<wx:GroupArea ID="gaExceptionMeters" runat="server" Title="Exception Meters">
  <wx:CheckBox ID="chkRejectMeters" runat="server" Title="Reject Meters Read Before Their Prior Reading" DataField="ReadingImportSchedule.IsRejectPriorMeterRead" />
</wx:GroupArea>
