<%@ Control Language="C#" AutoEventWireup="true" Inherits="WaterMeterImportApplet.WaterMeterImportSetupOptionsTab" %>
<wx:EditBox ID="ebImportDirectoryPath" LabelText="Import Directory" DataField="ReadingImportSetup.ImportDirectoryPath" runat="server" />
<wx:Button ID="btnImportDirectoryPath" Text="..." Method="OnClickExportDirectoryPath" runat="server" />
<wx:DropDownBox ID="ddImportFileTemplate" Title="Import File Template" DataField="ReadingImportSetup.ImportFileTemplate" runat="server" />
<wx:EditBox ID="ebSenderCode" LabelText="Sender Code" DataField="ReadingImportSetup.SenderCode" runat="server" />
<wx:EditBox ID="ebReceiverCode" LabelText="Receiver Code" DataField="ReadingImportSetup.ReceiverCode" runat="server" />
<wx:CheckBox ID="chkShowFileOpenDialog" Title="Show File Open Dialog" DataField="ReadingImportSetup.IsShowFileOpenDialog" runat="server" />
<wx:CheckBox ID="chkForceExportSelection" Title="Force Export Selection" DataField="ReadingImportSetup.IsForceExportSelection" runat="server" />
<wx:CheckBox ID="chkResolveServiceRequest" Title="Resolve Service Requests" DataField="ReadingImportSetup.IsResolveServiceRequest" runat="server" />
<wx:CheckBox ID="chkProcessReadyToBill" Title="Process Ready To Bill" DataField="ReadingImportSetup.IsProcessReadyToBill" runat="server" />
