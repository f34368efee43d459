<%@ Control Language="C#" Inherits="Welririx.MeterManagement.Water.LookupInstructionCode" %>
<wx:GroupArea ID="gaSearch" Title="Instruction Code" runat="server">
  <wx:EditBox ID="SearchEdit_ebInstructionCode" LabelText="Code" runat="server" />
  <wx:EditBox ID="SearchEdit_ebDescription" LabelText="Description" runat="server" />
  <wx:CheckBox ID="SearchCheck_ckEffectiveOnly" Title="Effective only" runat="server" />
  <wx:Button ID="btnSearch" Text="Search" Method="PerformSearch" runat="server" />
</wx:GroupArea>
<wx:Grid ID="grdInstruction" KeyColumn="Code" Method="OnEditInstructionCode" runat="server">
  <wx:GridColumn ID="Code" DataField="Code" Title="Code" runat="server" />
  <wx:GridColumn ID="Description" DataField="Description" Title="Description" runat="server" />
  <wx:GridColumn ID="EffectiveDate" DataField="EffectiveDate" Title="Effective" runat="server" />
  <wx:GridColumn ID="ExpireDate" DataField="ExpireDate" Title="Expires" runat="server" />
</wx:Grid>
<wx:Button ID="btnAdd" Text="Add" Method="OnAddInstructionCode" runat="server" />
<wx:Button ID="btnDelete" Text="Delete" Method="OnDeleteInstructionCode" runat="server" />
