<%@ Control Language="C#" AutoEventWireup="true" Inherits="Welririx.MeterManagement.Water.WaterMeterImportCreateScheduleSelfImportTab" %>
<wx:GroupArea ID="gaRoutesSection" runat="server">
  <wx:Label ID="lblImportFileName" runat="server" Text="Import File" />
  <wx:Button ID="btImportFile" runat="server" Text="..." Method="OnClickImportFileWhenSelfImport" />
  <wx:Label ID="lblFileName" runat="server" />
  <wx:EditBox ID="ebSchduleDate" runat="server" LabelText="Schedule Date" Title="Schedule Date" Required="true" />
  <wx:Button ID="btSchedule" runat="server" Text="Schedule" Method="OnClickScheduleButtonWhenSelfImport" />
</wx:GroupArea>
