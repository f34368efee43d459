<%@ Page Language="C#" Inherits="Welririx.MeterManagement.Water.ManageInstructionCode" %>
<wx:GroupArea ID="gaInstruction" Title="Instruction Code" runat="server">
  <wx:EditBox ID="ebCode" LabelText="Code" Title="Code" DataField="InstructionCode.Code" Required="true" runat="server" />
  <wx:EditBox ID="ebDescription" LabelText="Description" Title="Description" DataField="InstructionCode.Description" Required="true" runat="server" />
  <wx:EditBox ID="ebEffectiveDate" LabelText="Effective date" Title="Effective date" DataField="InstructionCode.EffectiveDate" Required="true" runat="server" />
  <wx:EditBox ID="ebExpireDate" LabelText="Expire date" Title="Expire date" DataField="InstructionCode.ExpireDate" runat="server" />
</wx:GroupArea>
<wx:NavigationBar ID="NavBarInstruction" runat="server">
  <wx:Button ID="btnSave" Text="Save" Method="OnSaveInstructionCode" runat="server" />
  <wx:Button ID="btnClose" Text="Close" Method="OnCloseWindow" runat="server" />
</wx:NavigationBar>
