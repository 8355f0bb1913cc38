<%@ Page Language="C#" Inherits="Owner_Parking" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><link rel="stylesheet" href="../site.css" />
<script>
// The arguments arrive URI-encoded.
function setParking(name, id) {
    opener.document.getElementById("txtParking").value = decodeURIComponent(name);
    opener.document.getElementById("txtParkingID").value = decodeURIComponent(id);
    window.close();
}
</script></head>
<body>
<form id="form1" runat="server">
    <p><asp:TextBox ID="txtKeyword" runat="server" /> <asp:LinkButton ID="lnbSearch" runat="server" Text="搜索" OnClick="lnbSearch_Click" />
        | <asp:HyperLink ID="hlRemove" runat="server" Text="移除" /></p>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" AllowSorting="true" OnSorting="GridView1_Sorting" OnRowDataBound="GridView1_RowDataBound">
        <Columns>
            <asp:TemplateField HeaderText="编号" SortExpression="pk_Parking"><ItemTemplate><asp:Label ID="lblID" runat="server" Text='<%# Eval("pk_Parking") %>' /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="车位名称" SortExpression="Name"><ItemTemplate><asp:Label ID="lblName" runat="server" Text='<%# Eval("Name") %>' /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="业主" SortExpression="Owner"><ItemTemplate><%# Eval("Owner") %></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="联系方式" SortExpression="Contact"><ItemTemplate><%# Eval("Contact") %></ItemTemplate></asp:TemplateField>
            <asp:TemplateField><ItemTemplate><asp:HyperLink ID="gvAdd" runat="server" Text="选择" /></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    <webdiyer:AspNetPager ID="ListPager" runat="server" OnPageChanged="ListPager_PageChanged" />
</form>
</body>
</html>
