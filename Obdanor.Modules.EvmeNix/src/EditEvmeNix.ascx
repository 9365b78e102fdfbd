<%@ Control Language="C#" AutoEventWireup="true" Inherits="Obdanor.Modules.EvmeNix.EditEvmeNix" %>
<%@ Register TagPrefix="dnn" TagName="Label" Src="~/controls/LabelControl.ascx" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajaxToolkit" %>
<asp:UpdatePanel ID="up1" runat="server">
    <ContentTemplate>
        <asp:HiddenField ID="hdLink" runat="server" />
        <script type="text/javascript">
            $(document).on('click', '#<%= cbIsGraph.ClientID %>', function () { $('#<%= trMaxGraphWidth.ClientID %>').toggle(this.checked); });
            $(document).on('click', '#<%= cbIsCaptcha.ClientID %>', function () { $('#<%= trCaptchaType.ClientID %>').toggle(this.checked); });
        </script>
        <table cellpadding="4" cellspacing="0" border="0" width="100%">
            <tr>
                <td class="SubHead">
                    <asp:LinkButton ID="lbQuestionLink" runat="server" Text="Question" OnClick="lbQuestionLink_Click" /> |
                    <asp:LinkButton ID="lbSettingLink" runat="server" Text="Settings" OnClick="lbSettingLink_Click" /> |
                    <asp:LinkButton ID="lbAnswerLink" runat="server" Text="Answers" OnClick="lbAnswerLink_Click" />
                </td>
            </tr>
            <tr>
                <td id="td1" runat="server">
                    <asp:Panel ID="panelTotal1" runat="server">
                        <table cellpadding="2" cellspacing="0" border="0">
                            <tr><td><dnn:Label ID="lblPollTitle" runat="server" Text="Poll Title:" /></td><td><asp:TextBox ID="tbPollTitle" runat="server" Width="300" /></td></tr>
                            <tr><td><dnn:Label ID="lblStartDate" runat="server" Text="Start Date (M/d/yyyy):" /></td><td><asp:TextBox ID="tbStartDate" runat="server" /><ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="tbStartDate" Format="M/d/yyyy" /></td></tr>
                            <tr><td><dnn:Label ID="lblEndDate" runat="server" Text="End Date (M/d/yyyy):" /></td><td><asp:TextBox ID="tbEndDate" runat="server" /><ajaxToolkit:CalendarExtender ID="CalendarExtender2" runat="server" TargetControlID="tbEndDate" Format="M/d/yyyy" /></td></tr>
                            <tr><td><dnn:Label ID="lblQuestion" runat="server" Text="Question:" /></td><td><asp:TextBox ID="tbQuestion" runat="server" TextMode="MultiLine" Rows="3" Width="300" /></td></tr>
                            <tr><td><dnn:Label ID="lblInformation" runat="server" Text="Information:" /></td><td><asp:TextBox ID="tbInformation" runat="server" TextMode="MultiLine" Rows="3" Width="300" /></td></tr>
                        </table>
                    </asp:Panel>
                    <asp:Label ID="lblMsgQstn" runat="server" />
                    <table cellpadding="4"><tr>
                        <td><asp:LinkButton ID="lbReturn1" runat="server" Text="Return" OnClick="lbReturn_Click" /></td>
                        <td><asp:LinkButton ID="LinkButton1" runat="server" Text="Back" Enabled="false" /></td>
                        <td><asp:LinkButton ID="lbNext1" runat="server" Text="Next" OnClick="lbSettingLink_Click" /></td>
                        <td><asp:LinkButton ID="LinkButton2" runat="server" Text="Save" OnClick="lbSave_Click" /></td>
                        <td id="tdUpdatePoll" runat="server"><asp:LinkButton ID="lbUpdatePoll" runat="server" Text="Update Question" OnClick="lbUpdatePoll_Click" /></td>
                    </tr></table>
                </td>
            </tr>
            <tr>
                <td id="td2" runat="server" visible="false">
                    <asp:Panel ID="panelTotal2" runat="server">
                        <table cellpadding="2" cellspacing="0" border="0">
                            <tr><td><dnn:Label ID="lblSelectionType" runat="server" Text="Selection Type:" /></td><td>
                                <asp:RadioButtonList ID="rblSelectionType" runat="server" RepeatDirection="Horizontal">
                                    <asp:ListItem Value="0" Selected="True">Single answer</asp:ListItem>
                                    <asp:ListItem Value="1">Multiple answers</asp:ListItem>
                                </asp:RadioButtonList></td></tr>
                            <tr><td><dnn:Label ID="lblDisplayOption" runat="server" Text="Show Results To:" /></td><td>
                                <asp:RadioButtonList ID="rblDisplayOption" runat="server" RepeatDirection="Horizontal">
                                    <asp:ListItem Value="0" Selected="True">Everyone</asp:ListItem>
                                    <asp:ListItem Value="1">Administrators only</asp:ListItem>
                                </asp:RadioButtonList></td></tr>
                            <tr><td><dnn:Label ID="lblGraph" runat="server" Text="Show Result Bars:" /></td><td><asp:CheckBox ID="cbIsGraph" runat="server" /></td></tr>
                            <tr id="trMaxGraphWidth" runat="server"><td><dnn:Label ID="lblGraphWidth" runat="server" Text="Max Bar Graph Width:" /></td><td><asp:DropDownList ID="ddlMaxBarGraphWidth" runat="server" /></td></tr>
                            <tr><td><dnn:Label ID="lblPostComment" runat="server" Text="Allow Comments:" /></td><td><asp:CheckBox ID="cbIsPostComment" runat="server" /></td></tr>
                            <tr><td><dnn:Label ID="lblCaptcha1" runat="server" Text="Use Captcha:" /></td><td><asp:CheckBox ID="cbIsCaptcha" runat="server" /></td></tr>
                            <tr id="trCaptchaType" runat="server"><td><dnn:Label ID="lblCaptcha2" runat="server" Text="Captcha Type:" /></td><td>
                                <asp:RadioButtonList ID="rblCaptchaType" runat="server" RepeatDirection="Horizontal">
                                    <asp:ListItem Value="0" Selected="True">Math</asp:ListItem>
                                    <asp:ListItem Value="1">Image</asp:ListItem>
                                </asp:RadioButtonList></td></tr>
                        </table>
                    </asp:Panel>
                    <asp:Label ID="lblMsg" runat="server" />
                    <table cellpadding="4"><tr>
                        <td><asp:LinkButton ID="lbReturn2" runat="server" Text="Return" OnClick="lbReturn_Click" /></td>
                        <td><asp:LinkButton ID="lbBack1" runat="server" Text="Back" OnClick="lbQuestionLink_Click" /></td>
                        <td><asp:LinkButton ID="lbNext2" runat="server" Text="Next" OnClick="lbAnswerLink_Click" /></td>
                        <td><asp:LinkButton ID="LinkButton3" runat="server" Text="Save" OnClick="lbSave_Click" /></td>
                        <td id="tdUpdateSetting" runat="server"><asp:LinkButton ID="lbUpdateSetting" runat="server" Text="Update Settings" OnClick="lbUpdateSetting_Click" /></td>
                    </tr></table>
                </td>
            </tr>
            <tr>
                <td id="td3" runat="server" visible="false">
                    <asp:Panel ID="panelTotal3" runat="server">
                        <dnn:Label ID="lblAnswer" runat="server" Text="Answer:" />
                        <asp:TextBox ID="tbAnswer" runat="server" Width="300" />
                        <asp:LinkButton ID="lbAdd" runat="server" Text="Add Answer" OnClick="lbAdd_Click" />
                        <asp:Panel ID="panelAns" runat="server">
                            <asp:GridView ID="gvAnsList" runat="server" AutoGenerateColumns="false" CssClass="Normal" OnRowDeleting="gvAnsList_RowDeleting">
                                <Columns>
                                    <asp:BoundField DataField="Answer" HeaderText="Answer" />
                                    <asp:CommandField ShowDeleteButton="true" />
                                </Columns>
                            </asp:GridView>
                        </asp:Panel>
                    </asp:Panel>
                    <asp:Label ID="lblMsgAns" runat="server" />
                    <table cellpadding="4"><tr>
                        <td><asp:LinkButton ID="lbReturn3" runat="server" Text="Return" OnClick="lbReturn_Click" /></td>
                        <td><asp:LinkButton ID="lbBack2" runat="server" Text="Back" OnClick="lbSettingLink_Click" /></td>
                        <td><asp:LinkButton ID="LinkButton4" runat="server" Text="Next" Enabled="false" /></td>
                        <td><asp:LinkButton ID="lbSave" runat="server" Text="Save" OnClick="lbSave_Click" /></td>
                        <td id="tdUpdateAnswer" runat="server"><asp:LinkButton ID="lbUpdateAnswer" runat="server" Text="Update Answers" OnClick="lbUpdateAnswer_Click" /></td>
                    </tr></table>
                </td>
            </tr>
        </table>
    </ContentTemplate>
</asp:UpdatePanel>
