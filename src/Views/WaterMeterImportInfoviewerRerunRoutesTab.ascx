<%@ Control Language="C#" AutoEventWireup="true" Inherits="Welririx.MeterManagement.Water.WaterMeterImportInfoviewerRerunRoutesTab" %>
<wx:GroupArea ID="GroupRoute" runat="server">
  <wx:GroupArea ID="gaSummarySection" Title="Summary" runat="server">
    <wx:Label ID="lblCurrentStatus" Text="Current Status:" runat="server" />
    <wx:Label ID="lblCurrentStatusValue" runat="server" />
    <wx:Label ID="lblRunDuration" Text="Run Duration: " runat="server" />
    <wx:Label ID="lblRerunCounter" Text="Run / Rerun:" runat="server" />
    <wx:Label ID="lblRunCounterValue" runat="server" />
    <wx:Label ID="lblRerunCounterValue" runat="server" />
    <wx:Label ID="lblImportedMeters" runat="server" />
    <wx:Label ID="lblImportedMetersValue" runat="server" />
    <wx:Label ID="lblExceptionMeters" runat="server" />
    <wx:Label ID="lblExceptionMetersValue" runat="server" />
    <wx:CheckBox ID="chkIsRerun" Title="Rerun" DataField="ReadingImportSchedule.IsRerun" Enabled="false" runat="server" />
    <wx:EditBox ID="ebScheduleStartDateTime" runat="server" />
    <wx:Button ID="btnRerun" Text="Rerun" Method="OnRerunClick" runat="server" />
    <wx:Button ID="btnReschedule" Text="Reschedule" Method="OnRescheduleClick" runat="server" />
  </wx:GroupArea>
  <wx:GroupArea ID="gaRoutes" runat="server">
    <wx:TabPane ID="tpRerunRoutes" runat="server">
      <wx:TabPage ID="tabRoutes" Title="Routes" Method="OnClickRerunRoutesGridTab" runat="server" />
    </wx:TabPane>
  </wx:GroupArea>
</wx:GroupArea>
