// The controls of Owner/Car.aspx that its code uses (Web Application designer file).
public partial class Owner_Car
{
    protected System.Web.UI.WebControls.GridView GridView1;
    protected Wuqi.Webdiyer.AspNetPager ListPager;
    protected System.Web.UI.HtmlControls.HtmlGenericControl NoneDiv;
    protected System.Web.UI.WebControls.HyperLink hlAdd;
    protected System.Web.UI.WebControls.TextBox txtName;
    protected System.Web.UI.WebControls.TextBox txtPlateNumber;
}
