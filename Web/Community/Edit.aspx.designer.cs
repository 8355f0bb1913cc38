// The controls of Community/Edit.aspx that its code uses (Web Application designer file).
public partial class Community_Edit
{
    protected System.Web.UI.HtmlControls.HtmlGenericControl AlertDiv;
    protected System.Web.UI.WebControls.HyperLink hlBack;
    protected System.Web.UI.WebControls.HyperLink hlReceiver;
    protected System.Web.UI.WebControls.TextBox txtAddress;
    protected System.Web.UI.WebControls.TextBox txtArea;
    protected System.Web.UI.WebControls.TextBox txtBuildings;
    protected System.Web.UI.WebControls.TextBox txtDescription;
    protected System.Web.UI.WebControls.TextBox txtDevelopers;
    protected System.Web.UI.WebControls.TextBox txtEstateCompany;
    protected System.Web.UI.WebControls.TextBox txtGreeningRate;
    protected System.Web.UI.WebControls.TextBox txtName;
    protected System.Web.UI.WebControls.TextBox txtOwners;
    protected System.Web.UI.WebControls.TextBox txtReceiver;
    protected System.Web.UI.WebControls.TextBox txtReceiverID;
}
