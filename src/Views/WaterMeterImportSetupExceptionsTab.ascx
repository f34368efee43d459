<%@ Control Language="C#" AutoEventWireup="true" Inherits="WaterMeterImportApplet.WaterMeterImportSetupExceptionsTab" %>
<wx:CheckBox ID="chkRejectNonExportedRoute" Title="Reject Routes Not Exported" DataField="ReadingImportSetup.IsRejectNonExportedRoute" runat="server" />
<wx:CheckBox ID="chkRejectPriorMeterRead" Title="Reject Readings Prior To The Last Meter Read" DataField="ReadingImportSetup.IsRejectPriorMeterRead" runat="server" />
