<%@ Page Language="C#" AutoEventWireup="true" Inherits="Welririx.MeterManagement.Water.WaterMeterImportCreateSchedule" %>
<wx:GroupArea ID="gaTabPane" runat="server">
  <wx:TabPane ID="tpCreateSchedule" runat="server">
    <wx:TabPage ID="tpageRoutes" runat="server" Title="Routes" Method="OnClickRoutesTab" />
    <wx:TabPage ID="tpageImportOptions" runat="server" Title="Import Options" Method="OnClickImportOptionTab" />
  </wx:TabPane>
</wx:GroupArea>
