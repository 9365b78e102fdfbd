<%@ Control Language="C#" AutoEventWireup="false" Inherits="Obdanor.Slider.ViewSlider" %>
<asp:UpdatePanel ID="up1" runat="server">
    <ContentTemplate>
        <asp:Label ID="sliderContent" runat="server" CssClass="easySlider" />
        <asp:HiddenField ID="hd" runat="server" />
        <asp:Button ID="Button1" runat="server" Text="Show" style="display:none" />
        <script type="text/javascript">
            function showItem(id) {
                document.getElementById('<%= hd.ClientID %>').value = id;
                document.getElementById('<%= Button1.ClientID %>').click();
            }
            Sys.Application.add_load(function () { $('#<%= sliderContent.ClientID %>').easySlider(); });
        </script>
    </ContentTemplate>
</asp:UpdatePanel>
