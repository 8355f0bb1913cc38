<%@ Page Language="C#" Inherits="Community_Receiver" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><link rel="stylesheet" href="../site.css" />
<script>
function setReceiver1(name, id) {
    opener.document.getElementById("txtReceiver").value = name;
    opener.document.getElementById("txtReceiverID").value = id;
    window.close();
}
</script></head>
<body>
<form id="form1" runat="server">
    <p><asp:TextBox ID="txtKeyword" runat="server" /> <asp:LinkButton ID="lnbSearch" runat="server" Text="搜索" OnClick="lnbSearch_Click" />
        | <asp:HyperLink ID="hlRemove" runat="server" Text="移除" /></p>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" AllowSorting="true" OnSorting="GridView1_Sorting" OnRowDataBound="GridView1_RowDataBound">
        <Columns>
            <asp:TemplateField><ItemTemplate><asp:Label ID="lblThumbnail" runat="server" Text='<%# Eval("ImagePath") %>' /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="编号" SortExpression="pk_User"><ItemTemplate><asp:Label ID="lblID" runat="server" Text='<%# Eval("pk_User") %>' /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="用户名" SortExpression="UserName"><ItemTemplate><%# Eval("UserName") %></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="姓名" SortExpression="FullName"><ItemTemplate><asp:Label ID="lblFullName" runat="server" Visible="false" Text='<%# Eval("FullName") %>' /><%# HttpUtility.HtmlEncode(Eval("FullName")) %></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="部门" SortExpression="DepartmentName"><ItemTemplate><%# Eval("DepartmentName") %></ItemTemplate></asp:TemplateField>
            <asp:TemplateField><ItemTemplate><asp:HyperLink ID="gvAdd" runat="server" Text="选择" /></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    <webdiyer:AspNetPager ID="ListPager" runat="server" OnPageChanged="ListPager_PageChanged" />
</form>
</body>
</html>
