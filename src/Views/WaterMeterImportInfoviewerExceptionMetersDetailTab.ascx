<%@ Control Language="C#" AutoEventWireup="true" Inherits="Welririx.MeterManagement.Water.WaterMeterImportInfoviewerExceptionMetersDetailTab" %>
<wx:GroupArea ID="gaExceptionMeters" runat="server" Title="Exception Meters">
  <wx:Grid ID="gdExceptionMeters" runat="server" DataField="ExceptionMeters" KeyColumn="gcReadingImportMeterDetailKey">
    <wx:GridColumn ID="gcReadingImportMeterDetailKey" runat="server" DataField="ReadingImportMeterDetailKey" HideAlways="true" />
    <wx:GridColumn ID="gcRouteAddressIndexNo" runat="server" HideAlways="true" />
    <wx:GridColumn ID="gcAccountKey" runat="server" HideAlways="true" />
    <wx:GridColumn ID="gcAssetKey" runat="server" HideAlways="true" />
    <wx:GridColumn ID="gcMeterID" runat="server" Title="Meter ID" DataField="MeterId" />
    <wx:GridColumn ID="gcAccountNo" runat="server" Title="Account No." DataField="AccountNumber" Method="OnAccountPop" />
    <wx:GridColumn ID="gcAddress" runat="server" Title="Address" DataField="Address" />
    <wx:GridColumn ID="gcPosition" runat="server" HideAlways="true" />
    <wx:GridColumn ID="gcRouteID" runat="server" Title="Route ID" DataField="RouteId" />
    <wx:GridColumn ID="gcSequenceNo" runat="server" Title="Sequence No." DataField="SequenceNumber" />
    <wx:GridColumn ID="gcExceptionType" runat="server" Title="Exception Type" DataField="ExceptionType" />
    <wx:GridColumn ID="gcUnitType" runat="server" Title="Unit Type" DataField="UnitType" />
    <wx:GridColumn ID="gcErrDesc" runat="server" Title="Error Description" DataField="ErrorDescription" />
    <wx:GridColumn ID="gcReadingKey" runat="server" Title="Reading" DataField="ReadingKey" Method="OnClickMeterReading" />
  </wx:Grid>
</wx:GroupArea>
