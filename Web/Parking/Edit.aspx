<%@ Page Language="C#" Inherits="Parking_Edit" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><link rel="stylesheet" href="../site.css" /></head>
<body>
<form id="form1" runat="server">
    <p><asp:HyperLink ID="hlBack" runat="server" Text="返回列表" /></p>
    <div id="AlertDiv" runat="server"></div>
    <p>所属小区 <asp:DropDownList ID="ddlCommunity" runat="server" /></p>
    <p>类型 <asp:DropDownList ID="ddlType" runat="server" /></p>
    <p>状态 <asp:DropDownList ID="ddlStatus" runat="server" /></p>
    <p>车位名称 <asp:TextBox ID="txtName" runat="server" /></p>
    <p>业主 <asp:TextBox ID="txtOwner" runat="server" /></p>
    <p>联系方式 <asp:TextBox ID="txtContact" runat="server" /></p>
    <p>楼层 <asp:TextBox ID="txtFloor" runat="server" /></p>
    <p>面积 <asp:TextBox ID="txtAera" runat="server" /></p>
    <p>租金 <asp:TextBox ID="txtRent" runat="server" /></p>
    <p>描述 <asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" /></p>
    <asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
    <asp:Button ID="btnCancel" runat="server" Text="取消" OnClick="btnCancel_Click" />
</form>
</body>
</html>
