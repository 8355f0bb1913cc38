<%@ Page Language="C#" Inherits="Owner_Edit" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><link rel="stylesheet" href="../site.css" /></head>
<body>
<form id="form1" runat="server">
    <p><asp:HyperLink ID="hlBack" runat="server" Text="返回列表" /></p>
    <div id="AlertDiv" runat="server"></div>
    <p>类型 <asp:DropDownList ID="ddlType" runat="server" /></p>
    <p>状态 <asp:DropDownList ID="ddlStatus" runat="server" /></p>
    <p>姓名 <asp:TextBox ID="txtName" runat="server" /></p>
    <p>联系方式 <asp:TextBox ID="txtContact" runat="server" /></p>
    <p>性别 <asp:DropDownList ID="ddlSex" runat="server"><asp:ListItem Value="0" Text="男" /><asp:ListItem Value="1" Text="女" /></asp:DropDownList></p>
    <p>生日 <asp:TextBox ID="txtBirthday" runat="server" /></p>
    <p>身份证号 <asp:TextBox ID="txtIDNumber" runat="server" /></p>
    <p>社交账号 <asp:TextBox ID="txtSocialMedia" runat="server" /></p>
    <p>职业 <asp:TextBox ID="txtJob" runat="server" /></p>
    <p>地址 <asp:TextBox ID="txtAddress" runat="server" /></p>
    <p>描述 <asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" /></p>
    <p>上级业主 <asp:TextBox ID="txtReceiver" runat="server" /><asp:TextBox ID="txtReceiverID" runat="server" style="display:none" /> <asp:HyperLink ID="hlReceiver" runat="server" Target="_blank" rel="opener" Text="选择" /></p>
    <asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
    <asp:Button ID="btnCancel" runat="server" Text="取消" OnClick="btnCancel_Click" />
</form>
</body>
</html>
