<%@ Control Language="C#" AutoEventWireup="true" Inherits="Welririx.MeterManagement.Water.WaterMeterImportInfoviewerRerunHistoryTab" %>
<wx:GroupArea ID="gaRerunHistory" runat="server">
  <wx:GroupArea ID="gaImportProcessHistory" Title="Import Process History" runat="server">
    <wx:Grid ID="gdImportProcessHistory" KeyColumn="gcReadingImportActivityKey" Method="onActivitySelectShowImportRouteDetails" runat="server">
      <wx:GridColumn ID="gcReadingImportActivityKey" Title="Activity" runat="server" />
      <wx:GridColumn ID="gcStartDateTime" Title="Started" runat="server" />
      <wx:GridColumn ID="gcStopDateTime" Title="Stopped" runat="server" />
      <wx:GridColumn ID="gcRunDuration" Title="Run Duration" runat="server" />
      <wx:GridColumn ID="gcImportFileName" DataField="gcImportActFileName" Title="Import File" runat="server" />
      <wx:GridColumn ID="gcActivityStatus" Title="Status" runat="server" />
      <wx:GridColumn ID="gcRerunNumber" Title="Rerun" runat="server" />
      <wx:GridColumn ID="gcNoOfImportedMeters" Title="Imported Meters" Method="OnClickShowActivityBasedImportedMetersDetail" runat="server" />
      <wx:GridColumn ID="gcNoOfExcepMeters" Title="Exception Meters" Method="OnClickShowActivityBasedExceptionMetersDetail" runat="server" />
      <wx:GridColumn ID="gcAddedBy" Title="Added By" runat="server" />
    </wx:Grid>
  </wx:GroupArea>
  <wx:UserControlContainer ID="uccReadingImportRerunRoutes" runat="server" />
</wx:GroupArea>
