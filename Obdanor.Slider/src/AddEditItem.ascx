<%@ Control Language="C#" AutoEventWireup="true" Inherits="Obdanor.Slider.AddEditItem" %>
<table cellpadding="2" cellspacing="0" border="0">
    <tr>
        <td id="td1" runat="server">
            <table cellpadding="2" cellspacing="0" border="0">
                <tr><td class="SubHead">Title:</td><td><asp:TextBox ID="tbTitle" runat="server" Width="300" /></td></tr>
                <tr><td class="SubHead">Image:</td><td><asp:FileUpload ID="fuItem" runat="server" /></td></tr>
                <tr><td class="SubHead">Summary:</td><td><asp:TextBox ID="tbSummary" runat="server" TextMode="MultiLine" Rows="2" Width="300" /></td></tr>
                <tr><td class="SubHead">Description:</td><td><asp:TextBox ID="tbDescription" runat="server" TextMode="MultiLine" Rows="4" Width="300" /></td></tr>
            </table>
        </td>
    </tr>
</table>
<asp:Label ID="Label1" runat="server" CssClass="Normal" Text="Without a new image, a changed item keeps its image." /><br />
<asp:LinkButton ID="lbSave" runat="server" CssClass="CommandButton" Text="Save" OnClick="lbSave_Click" />
<asp:LinkButton ID="lbReturn" runat="server" CssClass="CommandButton" Text="Return" OnClick="lbReturn_Click" />
