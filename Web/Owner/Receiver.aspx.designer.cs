// The controls of Owner/Receiver.aspx that its code uses (Web Application designer file).
public partial class Owner_Receiver
{
    protected System.Web.UI.WebControls.GridView GridView1;
    protected Wuqi.Webdiyer.AspNetPager ListPager;
    protected System.Web.UI.WebControls.HyperLink hlRemove;
    protected System.Web.UI.WebControls.TextBox txtKeyword;
}
