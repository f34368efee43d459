<%@ Control Language="C#" AutoEventWireup="true" Inherits="WaterMeterImportApplet.WaterMeterImportSetupTabPane" %>
<%@ Register TagPrefix="uc" TagName="WaterMeterImportSetupExceptionsTab" Src="WaterMeterImportSetupExceptionsTab.ascx" %>
<wx:TabPane ID="tpImportSetup" runat="server">
  <wx:TabPage ID="tpageImportOptions" Title="Import Options" runat="server">
    <wx:UserControlContainer ID="uccImportOptions" runat="server" />
  </wx:TabPage>
  <wx:TabPage ID="tpageExceptions" Title="Exceptions" runat="server">
    <uc:WaterMeterImportSetupExceptionsTab ID="ucExceptions" runat="server" />
  </wx:TabPage>
</wx:TabPane>
