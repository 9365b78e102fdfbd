<%@ Control Language="C#" AutoEventWireup="true" Inherits="Obdanor.Modules.EvmeNix.EditZalnebexPoll" %>
<asp:UpdatePanel ID="up1" runat="server">
    <ContentTemplate>
        <asp:Label ID="lbPollResult" runat="server" CssClass="Head" Text="Poll Results" />
        <table cellpadding="2" cellspacing="0" border="0" width="100%">
            <tr id="tr1" runat="server"><td><asp:Label ID="lblVoteRatio" runat="server" CssClass="Normal" /></td></tr>
        </table>
        <asp:Label ID="lblComment" runat="server" CssClass="SubHead" Text="Comments" />
        <table cellpadding="2" cellspacing="0" border="0" width="100%">
            <tr id="tr2" runat="server">
                <td>
                    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" CssClass="Normal" EmptyDataText="No comments.">
                        <Columns>
                            <asp:BoundField DataField="Name" HeaderText="Name" />
                            <asp:BoundField DataField="Email" HeaderText="Email" />
                            <asp:BoundField DataField="Location" HeaderText="Location" />
                            <asp:BoundField DataField="Message" HeaderText="Comment" />
                        </Columns>
                    </asp:GridView>
                </td>
            </tr>
        </table>
        <asp:LinkButton ID="lbReturn" runat="server" CssClass="CommandButton" Text="Return" OnClick="lbReturn_Click" />
    </ContentTemplate>
</asp:UpdatePanel>
