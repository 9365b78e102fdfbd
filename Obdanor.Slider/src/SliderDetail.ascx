<%@ Control Language="C#" AutoEventWireup="true" Inherits="Obdanor.Slider.SliderDetail" %>
<asp:UpdatePanel ID="up1" runat="server">
    <ContentTemplate>
        <asp:Label ID="lblTitle" runat="server" CssClass="Head" /><br />
        <asp:Image ID="imgItem" runat="server" Width="200" Visible="false" /><br />
        <asp:Label ID="lblDescription" runat="server" CssClass="Normal" />
    </ContentTemplate>
</asp:UpdatePanel>
