<%@ Control Language="C#" AutoEventWireup="true" Inherits="Obdanor.Modules.EvmeNix.MathCaptcha" %>
<asp:HiddenField ID="HiddenField1" runat="server" />
<asp:HiddenField ID="HiddenField2" runat="server" />
<span class="Normal">
    <asp:Label ID="Label2" runat="server" /> <asp:Label ID="Label3" runat="server" Text="+" /> <asp:Label ID="Label4" runat="server" />
    <asp:Label ID="Label5" runat="server" Text="=" />
    <asp:TextBox ID="TextBox1" runat="server" Width="40" />
    <asp:Label ID="Label6" runat="server" Text="(add the two numbers)" />
</span>
<asp:Label ID="Label7" runat="server" CssClass="NormalRed" Text="Wrong answer, please try again." Visible="false" />
