<%@ Control Language="C#" AutoEventWireup="true" Inherits="Obdanor.Modules.EvmeNix.ViewEvmeNix" %>
<%@ Register TagPrefix="dnn" TagName="Label" Src="~/controls/LabelControl.ascx" %>
<asp:UpdatePanel ID="up1" runat="server">
    <ContentTemplate>
        <dnn:Label ID="lblPermission" runat="server" Text="Vote Permissions" />
        <asp:Label ID="lblPermissionMsg" runat="server" />
        <asp:Panel ID="pnlVotePermissions" runat="server">
            <asp:GridView ID="gvVotePermissions" runat="server" AutoGenerateColumns="false" CssClass="Normal">
                <Columns>
                    <asp:TemplateField HeaderText="Role Id">
                        <ItemTemplate><asp:Label ID="lblVotePermissionID" runat="server" Text='<%# Eval("RoleID") %>' /></ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="Role">
                        <ItemTemplate><%# Server.HtmlEncode((string)Eval("RoleName")) %></ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="May Vote">
                        <ItemTemplate><asp:CheckBox ID="chkIsVotePermission" runat="server" /></ItemTemplate>
                    </asp:TemplateField>
                </Columns>
            </asp:GridView>
        </asp:Panel>
        <asp:LinkButton ID="lbSavePermission" runat="server" CssClass="CommandButton" Text="Save Permissions" OnClick="lbSavePermission_Click" />
        <br /><br />
        <asp:LinkButton ID="lbNewPoll" runat="server" CssClass="CommandButton" Text="New Poll" OnClick="lbNewPoll_Click" />
        <dnn:Label ID="lblPollList" runat="server" Text="Polls" />
        <asp:Panel ID="Panel1" runat="server">
            <asp:GridView ID="gvPollList" runat="server" AutoGenerateColumns="false" CssClass="Normal" EmptyDataText="No polls yet."
                OnRowEditing="gvPollList_RowEditing" OnRowDeleting="gvPollList_RowDeleting" OnSelectedIndexChanged="gvPollList_SelectedIndexChanged">
                <Columns>
                    <asp:TemplateField HeaderText="Id">
                        <ItemTemplate>
                            <asp:Label ID="lblItemId" runat="server" Text='<%# Eval("ItemId") %>' />
                            <asp:Label ID="lblModuleId" runat="server" Text='<%# Eval("ModuleId") %>' Visible="false" />
                        </ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="Title">
                        <ItemTemplate><%# Server.HtmlEncode((string)Eval("PollTitle")) %></ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="Question">
                        <ItemTemplate><%# Server.HtmlEncode((string)Eval("Question")) %></ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="Start Date">
                        <ItemTemplate><%# Eval("StartDate", "{0:M/d/yyyy}") %></ItemTemplate>
                    </asp:TemplateField>
                    <asp:TemplateField HeaderText="End Date">
                        <ItemTemplate><%# Eval("EndDate", "{0:M/d/yyyy}") %></ItemTemplate>
                    </asp:TemplateField>
                    <asp:CommandField ShowEditButton="true" ShowSelectButton="true" SelectText="Results" ShowDeleteButton="true" />
                </Columns>
            </asp:GridView>
        </asp:Panel>
        <asp:LinkButton ID="lbReturn" runat="server" CssClass="CommandButton" Text="Return" OnClick="lbReturn_Click" />
    </ContentTemplate>
</asp:UpdatePanel>
