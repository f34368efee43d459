<%@ Control Language="C#" AutoEventWireup="true" Inherits="Welririx.MeterManagement.Water.TaskManagerReadyToBillReadings" %>
<wx:GroupArea ID="gaBlank" runat="server">
  <wx:Label ID="lblMessage" runat="server" />
</wx:GroupArea>
