<%@ Control Language="C#" AutoEventWireup="true" Inherits="Welririx.MeterManagement.Water.WaterMeterImportCreateScheduleRoutesTab" %>
<wx:GroupArea ID="gaRoutesSection" runat="server">
  <wx:CheckBox ID="chkConcatenateRoutesToOneFile" runat="server" Title="Concatenate Routes To One File" Enabled="false" DataField="ReadingImportSchedule.ReadingExportSchedule.IsConcatRoutesToOneFile" />
  <wx:Grid ID="gdRoute" runat="server" KeyColumn="gcRouteKey">
    <wx:GridColumn ID="gcImportExportRouteKey" runat="server" Title="Export Route" />
    <wx:GridColumn ID="gcRouteKey" runat="server" Title="Route Key" />
    <wx:GridColumn ID="gcRouteId" runat="server" Title="Route" />
    <wx:GridColumn ID="gcExportFileName" runat="server" Title="Export File" />
    <wx:GridColumn ID="gcImportFileName" runat="server" Title="Import File" />
    <wx:GridColumn ID="gcStatus" runat="server" Title="Status" />
    <wx:GridColumn ID="gcSelectImportFile" runat="server" Title="Select" Method="OnClickOpenImportFilePopup" />
    <wx:GridColumn ID="gcIsExcludeFromImport" runat="server" HideAlways="true" />
    <wx:GridColumn ID="gcCycleImportType" runat="server" Title="Type" />
    <wx:GridColumn ID="gcDirectoryPath" runat="server" Title="Directory" />
  </wx:Grid>
  <wx:Label ID="lblSelect" runat="server" Text="Select All" Method="OnClickSelectRoutesToSchedule" />
  <wx:Label ID="lblClear" runat="server" Text="Clear All" Method="OnClickDeSelectedRoutesToSchedule" />
  <wx:EditBox ID="ebSchduleDate" runat="server" LabelText="Schedule Date" Title="Schedule Date" Required="true" />
  <wx:Button ID="btSchedule" runat="server" Text="Schedule" Method="OnClickScheduleButton" />
</wx:GroupArea>
