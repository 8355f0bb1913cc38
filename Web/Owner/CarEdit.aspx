<%@ Page Language="C#" Inherits="Owner_CarEdit" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><link rel="stylesheet" href="../site.css" /></head>
<body>
<form id="form1" runat="server">
    <p><asp:HyperLink ID="hlBack" runat="server" Text="返回列表" /></p>
    <div id="AlertDiv" runat="server"></div>
    <p>类型 <asp:DropDownList ID="ddlType" runat="server" /></p>
    <p>状态 <asp:DropDownList ID="ddlStatus" runat="server" /></p>
    <p>车辆名称 <asp:TextBox ID="txtName" runat="server" /></p>
    <p>车牌号码 <asp:TextBox ID="txtPlateNumber" runat="server" /></p>
    <p>颜色 <asp:TextBox ID="txtColor" runat="server" /></p>
    <p>描述 <asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" /></p>
    <p>车主 <asp:TextBox ID="txtReceiver" runat="server" /><asp:TextBox ID="txtReceiverID" runat="server" style="display:none" /> <asp:HyperLink ID="hlReceiver" runat="server" Target="_blank" rel="opener" Text="选择" /></p>
    <p>车位 <asp:TextBox ID="txtParking" runat="server" /><asp:TextBox ID="txtParkingID" runat="server" style="display:none" /> <asp:HyperLink ID="hlParking" runat="server" Target="_blank" rel="opener" Text="选择" /></p>
    <asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
    <asp:Button ID="btnCancel" runat="server" Text="取消" OnClick="btnCancel_Click" />
</form>
</body>
</html>
