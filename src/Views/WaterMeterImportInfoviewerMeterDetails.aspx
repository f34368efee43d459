<%@ Page Language="C#" AutoEventWireup="true" Inherits="Welririx.MeterManagement.Water.WaterMeterImportInfoviewerMeterDetails" %>
<wx:TabPane ID="tpMeterDetails" runat="server">
  <wx:TabPage ID="tbpImportedMeters" runat="server" Title="Imported Meters" Method="OnClickImportedMeters" />
  <wx:TabPage ID="tbpExceptionMeters" runat="server" Title="Exception Meters" Method="OnClickExceptionMeters" />
</wx:TabPane>
<wx:NavigationBar ID="nbImportedMeterAndRoutes" runat="server">
  <wx:Button ID="btnPrevious" runat="server" Text="Previous" Method="InfoPreviousButtonClicked" />
  <wx:Button ID="btnNext" runat="server" Text="Next" Method="InfoNextButtonClicked" />
  <wx:Button ID="btnSpacer" runat="server" />
  <wx:Button ID="btnClose" runat="server" Text="Close" Method="InfoCloseButtonClicked" />
</wx:NavigationBar>
