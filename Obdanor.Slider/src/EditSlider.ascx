<%@ Control Language="C#" AutoEventWireup="false" Inherits="Obdanor.Slider.EditSlider" %>
<asp:HiddenField ID="hdTemplatePath" runat="server" />
<div class="Normal">
    <input id="my_file_element" type="file" runat="server" />
    <div id="files_list"></div>
    <script type="text/javascript">
        new MultiFile(document.getElementById('files_list')).addElement($('input[type=file][id$=my_file_element]')[0]);
    </script>
    <asp:LinkButton ID="lbImageUpload" runat="server" CssClass="CommandButton" Text="Upload Images" OnClick="lbImageUpload_Click" />
</div>
<br />
<asp:Panel ID="Panel1" runat="server">
    <asp:GridView ID="gvItemList" runat="server" AutoGenerateColumns="false" CssClass="Normal" EmptyDataText="No items yet."
        OnRowEditing="gvItemList_RowEditing" OnRowCancelingEdit="gvItemList_RowCancelingEdit" OnRowUpdating="gvItemList_RowUpdating" OnRowDeleting="gvItemList_RowDeleting">
        <Columns>
            <asp:TemplateField HeaderText="Id">
                <ItemTemplate>
                    <asp:Label ID="lblItemId" runat="server" Text='<%# Eval("ItemId") %>' />
                    <asp:Label ID="lblModuleId" runat="server" Text='<%# Eval("ModuleId") %>' Visible="false" />
                </ItemTemplate>
                <EditItemTemplate>
                    <asp:Label ID="lblItemId" runat="server" Text='<%# Eval("ItemId") %>' />
                    <asp:Label ID="lblModuleId" runat="server" Text='<%# Eval("ModuleId") %>' Visible="false" />
                </EditItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Title">
                <ItemTemplate><%# Server.HtmlEncode((string)Eval("ItemTitle")) %></ItemTemplate>
                <EditItemTemplate><asp:TextBox ID="tbItemTitle" runat="server" Text='<%# Eval("ItemTitle") %>' /></EditItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Summary">
                <ItemTemplate><%# Server.HtmlEncode((string)Eval("ItemSummary")) %></ItemTemplate>
                <EditItemTemplate><asp:TextBox ID="tbItemSummary" runat="server" Text='<%# Eval("ItemSummary") %>' /></EditItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Description">
                <ItemTemplate><%# Server.HtmlEncode((string)Eval("ItemDescription")) %></ItemTemplate>
                <EditItemTemplate><asp:TextBox ID="tbItemDescription" runat="server" TextMode="MultiLine" Text='<%# Eval("ItemDescription") %>' /></EditItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Image">
                <ItemTemplate><asp:Image ID="imgItem" runat="server" Width="60" ImageUrl='<%# TemplateSourceDirectory + "/../Images/" + Eval("ItemPath") %>' /></ItemTemplate>
                <EditItemTemplate><asp:FileUpload ID="fuImageEdit" runat="server" /></EditItemTemplate>
            </asp:TemplateField>
            <asp:CommandField ShowEditButton="true" ShowDeleteButton="true" />
        </Columns>
    </asp:GridView>
</asp:Panel>
<br />
<asp:LinkButton ID="lbNewItem" runat="server" CssClass="CommandButton" Text="Add New Item" OnClick="lbNewItem_Click" />
<asp:LinkButton ID="lbReturn" runat="server" CssClass="CommandButton" Text="Return" OnClick="lbReturn_Click" />
