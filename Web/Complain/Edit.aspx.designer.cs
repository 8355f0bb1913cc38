// The controls of Complain/Edit.aspx that its code uses (Web Application designer file).
public partial class Complain_Edit
{
    protected System.Web.UI.HtmlControls.HtmlGenericControl AlertDiv;
    protected System.Web.UI.WebControls.DropDownList ddlCommunity;
    protected System.Web.UI.WebControls.DropDownList ddlStatus;
    protected System.Web.UI.WebControls.HyperLink hlBack;
    protected System.Web.UI.WebControls.TextBox txtContact;
    protected System.Web.UI.WebControls.TextBox txtDescription;
    protected System.Web.UI.WebControls.TextBox txtName;
    protected System.Web.UI.WebControls.TextBox txtTitle;
}
