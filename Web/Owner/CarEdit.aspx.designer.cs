// The controls of Owner/CarEdit.aspx that its code uses (Web Application designer file).
public partial class Owner_CarEdit
{
    protected System.Web.UI.HtmlControls.HtmlGenericControl AlertDiv;
    protected System.Web.UI.WebControls.DropDownList ddlStatus;
    protected System.Web.UI.WebControls.DropDownList ddlType;
    protected System.Web.UI.WebControls.HyperLink hlBack;
    protected System.Web.UI.WebControls.HyperLink hlParking;
    protected System.Web.UI.WebControls.HyperLink hlReceiver;
    protected System.Web.UI.WebControls.TextBox txtColor;
    protected System.Web.UI.WebControls.TextBox txtDescription;
    protected System.Web.UI.WebControls.TextBox txtName;
    protected System.Web.UI.WebControls.TextBox txtParking;
    protected System.Web.UI.WebControls.TextBox txtParkingID;
    protected System.Web.UI.WebControls.TextBox txtPlateNumber;
    protected System.Web.UI.WebControls.TextBox txtReceiver;
    protected System.Web.UI.WebControls.TextBox txtReceiverID;
}
