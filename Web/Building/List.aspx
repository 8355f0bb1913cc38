<%@ Page Language="C#" Inherits="Building_List" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><link rel="stylesheet" href="../site.css" /><script src="../site.js"></script></head>
<body>
<form id="form1" runat="server">
    <p><a href="../Default.aspx">首页</a> | <asp:HyperLink ID="hlAdd" runat="server" Text="添加" /></p>
    <p>所属小区 <asp:DropDownList ID="ddlCommunity" runat="server" /> 楼栋名称 <asp:TextBox ID="txtName" runat="server" />
        <asp:Button ID="btnSearch" runat="server" Text="搜索" OnClick="btnSearch_Click" />
        <asp:Button ID="btnClear" runat="server" Text="重置" OnClick="btnClear_Click" /></p>
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" AllowSorting="true" OnSorting="GridView1_Sorting"
        OnRowDataBound="GridView1_RowDataBound" OnRowCreated="GridView1_RowCreated" OnRowCommand="GridView1_RowCommand">
        <Columns>
            <asp:TemplateField HeaderText="编号" SortExpression="pk_Building"><ItemTemplate><asp:Label ID="lblID" runat="server" Text='<%# Eval("pk_Building") %>' /></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="所属小区" SortExpression="CommunityName"><ItemTemplate><%# Eval("CommunityName") %></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="楼栋名称" SortExpression="Name"><ItemTemplate><%# Eval("Name") %></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="单元" SortExpression="Unit"><ItemTemplate><%# Eval("Unit") %></ItemTemplate></asp:TemplateField>
            <asp:TemplateField HeaderText="户数" SortExpression="Owners"><ItemTemplate><%# Eval("Owners") %></ItemTemplate></asp:TemplateField>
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
