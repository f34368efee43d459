<%@ Page Language="C#" AutoEventWireup="true" Inherits="Welririx.MeterManagement.Water.WaterMeterImportSetup" %>
<%@ Register TagPrefix="uc" TagName="WaterMeterImportSetupTabPane" Src="WaterMeterImportSetupTabPane.ascx" %>
<uc:WaterMeterImportSetupTabPane ID="ucImportSetupTabPane" runat="server" />
<wx:Button ID="btnSave" Text="Save" Method="DefaultSaveRule" runat="server" />
