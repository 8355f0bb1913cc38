<%@ Page Language="C#" Inherits="Login" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /></head>
<body>
<form id="form1" runat="server">
    <h1>物业管理系统</h1>
    <div id="AlertDiv" runat="server"></div>
    <p>用户名 <asp:TextBox ID="txtUserName" runat="server" /></p>
    <p>密码 <asp:TextBox ID="txtPassword" runat="server" TextMode="Password" /></p>
    <asp:Button ID="btnLogin" runat="server" Text="登录" OnClick="btnLogin_Click" />
</form>
</body>
</html>
