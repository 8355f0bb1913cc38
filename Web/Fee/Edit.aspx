<%@ Page Language="C#" Inherits="Fee_Edit" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><link rel="stylesheet" href="../site.css" /></head>
<body>
<form id="form1" runat="server">
    <p><asp:HyperLink ID="hlBack" runat="server" Text="返回列表" /></p>
    <div id="AlertDiv" runat="server"></div>
    <p>所属小区 <asp:DropDownList ID="ddlCommunity" runat="server" /></p>
    <p>收费项目 <asp:TextBox ID="txtName" runat="server" /></p>
    <p>类型 <asp:DropDownList ID="ddlType" runat="server" /></p>
    <p>状态 <asp:DropDownList ID="ddlStatus" runat="server" /></p>
    <p>应收金额 <asp:TextBox ID="txtAmount1" runat="server" /></p>
    <p>实收金额 <asp:TextBox ID="txtAmount2" runat="server" /></p>
    <p>开始日期 <asp:TextBox ID="txtStartDate" runat="server" /></p>
    <p>结束日期 <asp:TextBox ID="txtEndDate" runat="server" /></p>
    <p>描述 <asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" /></p>
    <p>业主 <asp:TextBox ID="txtReceiver" runat="server" /><asp:TextBox ID="txtReceiverID" runat="server" style="display:none" /> <asp:HyperLink ID="hlReceiver" runat="server" Target="_blank" rel="opener" Text="选择" /></p>
    <asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
    <asp:Button ID="btnCancel" runat="server" Text="取消" OnClick="btnCancel_Click" />
</form>
</body>
</html>
