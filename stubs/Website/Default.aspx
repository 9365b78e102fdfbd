<%@ Page Language="C#" ValidateRequest="false" Inherits="DotNetNuke.Framework.HostPage" %>
<%-- Stand-in for the DotNetNuke portal's page: the host loads the page's modules into ContentPane. --%>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Portal</title>
    <script type="text/javascript" src="js/jquery.min.js"></script>
</head>
<body>
    <form id="Form" runat="server" enctype="multipart/form-data">
        <asp:ScriptManager ID="ScriptManager" runat="server" />
        <asp:PlaceHolder ID="ContentPane" runat="server" />
    </form>
</body>
</html>
