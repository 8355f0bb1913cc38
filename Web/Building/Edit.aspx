<%@ Page Language="C#" Inherits="Building_Edit" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><link rel="stylesheet" href="../site.css" /></head>
<body>
<form id="form1" runat="server">
    <p><asp:HyperLink ID="hlBack" runat="server" Text="返回列表" /></p>
    <div id="AlertDiv" runat="server"></div>
    <p>所属小区 <asp:DropDownList ID="ddlCommunity" runat="server" /></p>
    <p>楼栋名称 <asp:TextBox ID="txtName" runat="server" /></p>
    <p>单元 <asp:TextBox ID="txtUnit" runat="server" /></p>
    <p>户数 <asp:TextBox ID="txtOwners" runat="server" /></p>
    <p>描述 <asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" /></p>
    <p>负责人 <asp:TextBox ID="txtReceiver" runat="server" /><asp:TextBox ID="txtReceiverID" runat="server" style="display:none" /> <asp:HyperLink ID="hlReceiver" runat="server" Target="_blank" rel="opener" Text="选择" /></p>
    <asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
    <asp:Button ID="btnCancel" runat="server" Text="取消" OnClick="btnCancel_Click" />
</form>
</body>
</html>
