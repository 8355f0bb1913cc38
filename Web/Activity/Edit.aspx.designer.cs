// The controls of Activity/Edit.aspx that its code uses (Web Application designer file).
public partial class Activity_Edit
{
    protected System.Web.UI.HtmlControls.HtmlGenericControl AlertDiv;
    protected System.Web.UI.WebControls.DropDownList ddlCommunity;
    protected System.Web.UI.WebControls.DropDownList ddlStatus;
    protected System.Web.UI.WebControls.DropDownList ddlType;
    protected System.Web.UI.WebControls.HyperLink hlBack;
    protected System.Web.UI.WebControls.TextBox txtBudget;
    protected System.Web.UI.WebControls.TextBox txtDescription;
    protected System.Web.UI.WebControls.TextBox txtEndDate;
    protected System.Web.UI.WebControls.TextBox txtPlace;
    protected System.Web.UI.WebControls.TextBox txtResult;
    protected System.Web.UI.WebControls.TextBox txtStartDate;
    protected System.Web.UI.WebControls.TextBox txtTarget;
    protected System.Web.UI.WebControls.TextBox txtTitle;
}
