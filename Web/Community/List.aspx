<%@ Page Language="C#" Inherits="Community_List" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><link rel="stylesheet" href="../site.css" /><script src="../site.js"></script></head>
<body>
<form id="form1" runat="server">
    <p><a href="../Default.aspx">首页</a> | <asp:HyperLink ID="hlAdd" runat="server" Text="添加小区" /></p>
    <p>小区名称 <asp:TextBox ID="txtName" runat="server" /> 小区地址 <asp:TextBox ID="txtAddress" runat="server" />
        <asp:Button ID="btnSearch" runat="server" Text="搜索" OnClick="btnSearch_Click" />
        <asp:Button ID="btnClear" runat="server" Text="重置" OnClick="btnClear_Click" /></p>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" AllowSorting="true" OnSorting="GridView1_Sorting"
        OnRowDataBound="GridView1_RowDataBound" OnRowCreated="GridView1_RowCreated" OnRowCommand="GridView1_RowCommand">
        <Columns>
            <asp:TemplateField HeaderText="编号" SortExpression="pk_Community"><ItemTemplate><asp:Label ID="lblID" runat="server" Text='<%# Eval("pk_Community") %>' /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="小区名称" SortExpression="Name"><ItemTemplate><%# Eval("Name") %></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="小区地址" SortExpression="Address"><ItemTemplate><%# Eval("Address") %></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="楼栋数"><ItemTemplate><%# Eval("Buildings") %></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="创建时间" SortExpression="CreateDate"><ItemTemplate><asp:Label ID="lblCreateDate" runat="server" Text='<%# Eval("CreateDate") %>' /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="操作"><ItemTemplate><asp:HyperLink ID="gvEdit" runat="server" Text="编辑" />
                <asp:LinkButton ID="gvDelete" runat="server" CommandName="_delete" Text="删除" /></ItemTemplate></asp:TemplateField>
        </Columns>
    </asp:GridView>
    <div id="NoneDiv" runat="server" visible="false">暂无数据</div>
    <webdiyer:AspNetPager ID="ListPager" runat="server" OnPageChanged="ListPager_PageChanged" />
</form>
</body>
</html>
