// The controls of Owner/Edit.aspx that its code uses (Web Application designer file).
public partial class Owner_Edit
{
    protected System.Web.UI.HtmlControls.HtmlGenericControl AlertDiv;
    protected System.Web.UI.WebControls.DropDownList ddlSex;
    protected System.Web.UI.WebControls.DropDownList ddlStatus;
    protected System.Web.UI.WebControls.DropDownList ddlType;
    protected System.Web.UI.WebControls.HyperLink hlBack;
    protected System.Web.UI.WebControls.HyperLink hlReceiver;
    protected System.Web.UI.WebControls.TextBox txtAddress;
    protected System.Web.UI.WebControls.TextBox txtBirthday;
    protected System.Web.UI.WebControls.TextBox txtContact;
    protected System.Web.UI.WebControls.TextBox txtDescription;
    protected System.Web.UI.WebControls.TextBox txtIDNumber;
    protected System.Web.UI.WebControls.TextBox txtJob;
    protected System.Web.UI.WebControls.TextBox txtName;
    protected System.Web.UI.WebControls.TextBox txtReceiver;
    protected System.Web.UI.WebControls.TextBox txtReceiverID;
    protected System.Web.UI.WebControls.TextBox txtSocialMedia;
}
