<%@ Page Language="C#" AutoEventWireup="true" Inherits="Welririx.MeterManagement.Water.WaterMeterImportInfoViewer" %>
<wx:GroupArea ID="gaCycleReadingImport" Title="Cycle Meter Reading Import" runat="server">
  <wx:TabPane ID="tpCycleMeterImport" runat="server">
    <wx:TabPage ID="tabRoutes" Title="Routes" Method="OnClickRoutesTab" runat="server" />
    <wx:TabPage ID="tabImportOptions" Title="Import Options" Method="OnClickImportOptionsTab" runat="server" />
  </wx:TabPane>
</wx:GroupArea>
<wx:NavigationBar ID="nbReadingImportRoutes" runat="server">
  <wx:Button ID="btnPrevious" Text="Previous" Method="InfoPreviousButtonClicked" runat="server" />
  <wx:Button ID="btnNext" Text="Next" Method="InfoNextButtonClicked" runat="server" />
  <wx:Button ID="btnClose" Text="Close" Method="InfoCloseButtonClicked" runat="server" />
</wx:NavigationBar>
