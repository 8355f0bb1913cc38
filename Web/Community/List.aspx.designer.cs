// The controls of Community/List.aspx that its code uses (Web Application designer file).
public partial class Community_List
{
    protected System.Web.UI.WebControls.GridView GridView1;
    protected Wuqi.Webdiyer.AspNetPager ListPager;
    protected System.Web.UI.HtmlControls.HtmlGenericControl NoneDiv;
    protected System.Web.UI.WebControls.HyperLink hlAdd;
    protected System.Web.UI.WebControls.TextBox txtAddress;
    protected System.Web.UI.WebControls.TextBox txtName;
}
