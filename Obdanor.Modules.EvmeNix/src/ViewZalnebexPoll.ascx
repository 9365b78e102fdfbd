<%@ Control Language="C#" AutoEventWireup="true" Inherits="Obdanor.Modules.EvmeNix.ViewZalnebexPoll" %>
<%@ Register TagPrefix="dnn" Assembly="DotNetNuke" Namespace="DotNetNuke.UI.WebControls" %>
<%@ Register TagPrefix="evmenix" TagName="MathCaptcha" Src="MathCaptcha.ascx" %>
<asp:UpdatePanel ID="up1" runat="server">
    <ContentTemplate>
        <asp:HiddenField ID="hdUnauth" runat="server" />
        <asp:HiddenField ID="hdMsg" runat="server" />
        <table id="tblSurvey" runat="server" cellpadding="2" cellspacing="0" border="0" width="100%">
            <tr>
                <td>
                    <asp:Panel ID="panelQues" runat="server">
                        <asp:Label ID="lblPollTitle" runat="server" CssClass="Head" /><br />
                        <asp:Label ID="lblQuetion" runat="server" CssClass="Normal" />
                    </asp:Panel>
                    <asp:Panel ID="panelVote" runat="server">
                        <table cellpadding="2" cellspacing="0" border="0">
                            <tr><td id="tdAns" runat="server"></td></tr>
                            <tr id="trPlz" runat="server"><td><asp:Label ID="lblPlz" runat="server" CssClass="Normal" Text="Please answer the check below before you vote." /></td></tr>
                            <tr id="trCaptcha" runat="server"><td><dnn:CaptchaControl ID="ctlCaptcha" runat="server" /></td></tr>
                            <tr id="trMathCaptcha" runat="server"><td><evmenix:MathCaptcha ID="MathCaptcha1" runat="server" /></td></tr>
                        </table>
                    </asp:Panel>
                    <asp:Panel ID="panelComment" runat="server" Visible="false">
                        <table cellpadding="2" cellspacing="0" border="0">
                            <tr id="trCommentLabel" runat="server"><td><asp:Label ID="lblComment" runat="server" CssClass="SubHead" Text="Your Comment:" /></td></tr>
                            <tr id="trComment" runat="server"><td><asp:Panel ID="panelCommentDetail" runat="server"><asp:TextBox ID="tbMsg" runat="server" TextMode="MultiLine" Rows="3" Width="250" /></asp:Panel></td></tr>
                            <tr id="trName" runat="server"><td class="Normal">Name: <asp:TextBox ID="tbName" runat="server" /></td></tr>
                            <tr id="trEmail" runat="server"><td class="Normal">Email: <asp:TextBox ID="tbEmail" runat="server" /></td></tr>
                            <tr id="trLocation" runat="server"><td class="Normal">Location: <asp:TextBox ID="tbLocation" runat="server" /></td></tr>
                        </table>
                    </asp:Panel>
                    <table cellpadding="2" cellspacing="0" border="0">
                        <tr id="trCommentPost" runat="server"><td><asp:LinkButton ID="lbValidateCaptcha" runat="server" CssClass="CommandButton" Text="Vote" OnClick="lbValidateCaptcha_Click" /></td></tr>
                    </table>
                    <asp:Panel ID="panelResult" runat="server" Visible="false">
                        <asp:Label ID="lbPollResult" runat="server" CssClass="SubHead" Text="Results" />
                        <table cellpadding="2" cellspacing="0" border="0" width="100%">
                            <tr id="tr1" runat="server"><td><asp:Label ID="lblVoteRatio" runat="server" CssClass="Normal" /></td></tr>
                            <tr id="trlblCommentHeader" runat="server" visible="false"><td><asp:Label ID="lblCommentHeader" runat="server" CssClass="SubHead" Text="Your Comment:" /></td></tr>
                            <tr id="trlblComment" runat="server" visible="false"><td><asp:Label ID="lblCommentData" runat="server" CssClass="Normal" /></td></tr>
                        </table>
                    </asp:Panel>
                </td>
            </tr>
        </table>
    </ContentTemplate>
</asp:UpdatePanel>
