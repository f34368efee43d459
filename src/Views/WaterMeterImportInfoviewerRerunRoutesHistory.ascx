<%@ Control Language="C#" AutoEventWireup="true" Inherits="Welririx.MeterManagement.Water.WaterMeterImportInfoviewerRerunRoutesHistory" %>
<wx:GroupArea ID="gaRoutesSection" Title="Routes of the selected run" runat="server">
  <wx:Grid ID="gdRerunRoute" KeyColumn="gcRouteKey" runat="server">
    <wx:GridColumn ID="gcRouteKey" Title="Route Key" runat="server" />
    <wx:GridColumn ID="gcRouteId" Title="Route" runat="server" />
    <wx:GridColumn ID="gcExportFileName" Title="Export File" runat="server" />
    <wx:GridColumn ID="gcImportFileName" Title="Import File" runat="server" />
    <wx:GridColumn ID="Status" DataField="gcStatus" Title="Status" runat="server" />
    <wx:GridColumn ID="gcImportedMeters" Title="Imported Meters" Method="OnClickShowRouteBasedImportedMetersDetail" runat="server" />
    <wx:GridColumn ID="gcExcepMeters" Title="Exception Meters" Method="OnClickShowRouteBasedExceptionMetersDetail" runat="server" />
    <wx:GridColumn ID="gcSelectImportFile" Title="Select File" HideAlways="true" runat="server" />
  </wx:Grid>
</wx:GroupArea>
