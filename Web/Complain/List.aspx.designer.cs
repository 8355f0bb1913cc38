// The controls of Complain/List.aspx that its code uses (Web Application designer file).
public partial class Complain_List
{
    protected System.Web.UI.WebControls.GridView GridView1;
    protected Wuqi.Webdiyer.AspNetPager ListPager;
    protected System.Web.UI.HtmlControls.HtmlGenericControl NoneDiv;
    protected System.Web.UI.WebControls.DropDownList ddlCommunity;
    protected System.Web.UI.WebControls.HyperLink hlAdd;
    protected System.Web.UI.WebControls.TextBox txtTitle;
}
