<%@ Control Language="C#" AutoEventWireup="true" Inherits="Welririx.MeterManagement.Water.WaterMeterImportInfoviewerRoutesToSchedule" %>
<wx:GroupArea ID="gaRoutesSection" Title="Routes" runat="server">
  <wx:CheckBox ID="chkConcatenateRoutesToOneFile" Title="Concatenate routes to one file" DataField="ReadingImportSchedule.ReadingExportSchedule.IsConcatRoutesToOneFile" Enabled="false" runat="server" />
  <wx:Grid ID="gdRoute" KeyColumn="gcRouteKey" runat="server">
    <wx:GridColumn ID="gcRouteKey" Title="Route Key" runat="server" />
    <wx:GridColumn ID="gcRouteId" Title="Route" runat="server" />
    <wx:GridColumn ID="gcExportFileName" Title="Export File" runat="server" />
    <wx:GridColumn ID="gcImportFileName" Title="Import File" runat="server" />
    <wx:GridColumn ID="Status" DataField="gcStatus" Title="Status" runat="server" />
    <wx:GridColumn ID="gcImportedMeters" Title="Imported Meters" Method="OnClickShowLatestActivityRouteBasedImportedMetersDetail" runat="server" />
    <wx:GridColumn ID="gcExcepMeters" Title="Exception Meters" Method="OnClickShowLatestActivityRouteBasedExceptionMetersDetail" runat="server" />
    <wx:GridColumn ID="gcSelectImportFile" Title="Select File" Method="OnClickOpenImportFilePopup" runat="server" />
  </wx:Grid>
  <wx:Label ID="lblSelect" Text="Select All" Method="OnClickSelectRoutesToSchedule" runat="server" />
  <wx:Label ID="lblClear" Text="Clear All" Method="OnClickDeSelectedRoutesToSchedule" runat="server" />
</wx:GroupArea>
