<%@ Page Language="C#" Inherits="Activity_Edit" %>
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
    <p>活动标题 <asp:TextBox ID="txtTitle" runat="server" /></p>
    <p>地点 <asp:TextBox ID="txtPlace" runat="server" /></p>
    <p>预算 <asp:TextBox ID="txtBudget" runat="server" /></p>
    <p>目标 <asp:TextBox ID="txtTarget" runat="server" /></p>
    <p>结果 <asp:TextBox ID="txtResult" runat="server" /></p>
    <p>开始日期 <asp:TextBox ID="txtStartDate" runat="server" /></p>
    <p>结束日期 <asp:TextBox ID="txtEndDate" runat="server" /></p>
    <p>描述 <asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" /></p>
    <asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
    <asp:Button ID="btnCancel" runat="server" Text="取消" OnClick="btnCancel_Click" />
</form>
</body>
</html>
