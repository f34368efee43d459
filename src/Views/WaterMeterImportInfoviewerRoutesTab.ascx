<%@ Control Language="C#" AutoEventWireup="true" Inherits="Welririx.MeterManagement.Water.WaterMeterImportInfoviewerRoutesTab" %>
<wx:GroupArea ID="GroupRoute" runat="server">
  <wx:GroupArea ID="gaSummarySection" Title="Summary" runat="server">
    <wx:Label ID="lblCurrentStatus" Text="Current Status:" runat="server" />
    <wx:Label ID="lblStatus" Text="Scheduled" runat="server" />
    <wx:Label ID="lblScheduleRun" Text="Reschedule Run:" runat="server" />
    <wx:EditBox ID="ebScheduleStartDateTime" DataField="ReadingImportSchedule.Schedule.TimeSchedule.StartingDate" runat="server" />
    <wx:Button ID="btnOk" Text="Reschedule" Method="OnReScheduleImport" runat="server" />
    <wx:Button ID="btnDelete" Text="Delete" Method="OnDeleteImportSchedule" runat="server" />
  </wx:GroupArea>
  <wx:UserControlContainer ID="uccReadingImportRoutes" runat="server" />
</wx:GroupArea>
