<%@ Page Language="C#" Inherits="Device_Edit" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><link rel="stylesheet" href="../site.css" /></head>
<body>
<form id="form1" runat="server">
    <p><asp:HyperLink ID="hlBack" runat="server" Text="返回列表" /></p>
    <div id="AlertDiv" runat="server"></div>
    <p>所属小区 <asp:DropDownList ID="ddlCommunity" runat="server" /></p>
    <p>设备名称 <asp:TextBox ID="txtName" runat="server" /></p>
    <p>品牌 <asp:TextBox ID="txtBrand" runat="server" /></p>
    <p>价格 <asp:TextBox ID="txtPrice" runat="server" /></p>
    <p>数量 <asp:TextBox ID="txtQty" runat="server" /></p>
    <p>购买日期 <asp:TextBox ID="txtBuyDate" runat="server" /></p>
    <p>使用年限 <asp:TextBox ID="txtUseTime" runat="server" /></p>
    <p>描述 <asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" /></p>
    <asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
    <asp:Button ID="btnCancel" runat="server" Text="取消" OnClick="btnCancel_Click" />
</form>
</body>
</html>
