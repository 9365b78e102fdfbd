<%@ Control Language="C#" ClassName="LabelControl" %>
<%-- Stand-in for the DotNetNuke portal's label control: shows its text. --%>
<script runat="server">
    public string Text { get; set; }
</script>
<span class="SubHead"><%= Text %></span>
