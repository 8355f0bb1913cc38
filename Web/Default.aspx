<%@ Page Language="C#" Inherits="MojoCube.Api.UI.MyPage" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>物业管理系统</title></head>
<body>
<form id="form1" runat="server">
    <h1>物业管理系统</h1>
    <ul>
        <li><a href="Community/List.aspx">小区管理</a></li>
        <li><a href="Building/List.aspx">楼栋管理</a></li>
        <li><a href="Owner/List.aspx">人员管理</a></li>
        <li><a href="Owner/Car.aspx">车辆管理</a></li>
        <li><a href="Parking/List.aspx">车位管理</a></li>
        <li><a href="Shop/List.aspx">商铺管理</a></li>
        <li><a href="Fee/List.aspx">收费管理</a></li>
        <li><a href="Complain/List.aspx">投诉管理</a></li>
        <li><a href="Repair/List.aspx">维修管理</a></li>
        <li><a href="Device/List.aspx">设备管理</a></li>
        <li><a href="Activity/List.aspx">活动管理</a></li>
    </ul>
</form>
</body>
</html>
