<%@ Control Language="C#" AutoEventWireup="true" Inherits="Obdanor.Slider.Settings" %>
<%@ Register TagPrefix="dnn" TagName="Label" Src="~/controls/LabelControl.ascx" %>
<table cellspacing="0" cellpadding="2" border="0">
    <tr>
        <td class="SubHead" width="150"><dnn:Label ID="lblTemplate" runat="server" Text="Template:" /></td>
        <td valign="bottom"><asp:TextBox ID="txtTemplate" CssClass="NormalTextBox" Width="390" Columns="30" TextMode="MultiLine" Rows="10" MaxLength="2000" runat="server" /></td>
    </tr>
</table>
