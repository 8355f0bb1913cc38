/*
 * Creates or edits one building record through MojoCube.Office.Building.List, with a community and
 * an optional receiving user. The page declares its own control fields and hides the base Profile
 * and ApplicationInstance members with versions that read from the current HttpContext. On first
 * load it binds the community list; when an encrypted id is given, it stores the decrypted key in
 * ViewState, fills the form and looks up the receiver's full name. On save, the ViewState key
 * chooses update or insert, and the receiver's user record supplies both the stored user and the
 * department.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using MojoCube.Api.UI;
using MojoCube.Api.Text;
using MojoCube.Office;
using MojoCube.Office.Building;

public class Building_Edit : MyPage, System.Web.SessionState.IRequiresSessionState
{
    protected HtmlGenericControl AlertDiv;
    protected HyperLink hlBack;
    protected Label Label11;
    protected DropDownList ddlCommunity;
    protected Label Label9;
    protected TextBox txtName;
    protected Label Label10;
    protected TextBox txtUnit;
    protected Label Label6;
    protected TextBox txtOwners;
    protected Label Label8;
    protected TextBox txtDescription;
    protected Label Label7;
    protected TextBox txtReceiver;
    /// <summary>
    /// Holds the receiver's user ID as text. Empty or 0 means no receiver, and both Page_Load and
    /// btnSave_Click test it that way.
    /// </summary>
    protected TextBox txtReceiverID;
    protected HyperLink hlReceiver;
    protected Button btnSave;
    protected Button btnCancel;

    /// <summary>
    /// new hides the inherited member, and the cast assumes the context profile is a
    /// DefaultProfile.
    /// </summary>
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)Context.Profile;
        }
    }
    protected new HttpApplication ApplicationInstance
    {
        get
        {
            return Context.ApplicationInstance;
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            hlBack.NavigateUrl = "List.aspx?active=" + Request.QueryString["active"];
            // Receiver.aspx is the picker page, whose rows call setReceiver1 with a user's name
            // and ID.
            hlReceiver.NavigateUrl = "Receiver.aspx";

            // Must be bound before ddlFindByValue below, which can only select an item that
            // already exists. The blank first item stands for no community.
            Sql.DropDownListBind(ddlCommunity, "Community_List", "Name", "pk_Community", null, "Name", "asc", new ListItem("", ""));

            if (Request.QueryString["id"] != null)
            {
                ViewState["pk_Building"] = Security.DecryptString(Request.QueryString["id"]);

                List list = new List();
                list.GetData(Int32.Parse(ViewState["pk_Building"].ToString()));
                Sql.ddlFindByValue(ddlCommunity, list.fk_Community.ToString());
                txtName.Text = list.Name;
                txtUnit.Text = list.Unit;
                txtOwners.Text = list.Owners;
                txtDescription.Text = list.Description;
                // A stored fk_User of 0 shows as "0", which the check below treats as no receiver,
                // leaving the name box empty.
                txtReceiverID.Text = list.fk_User.ToString();
                if (txtReceiverID.Text.Trim() != "" && txtReceiverID.Text.Trim() != "0")
                {
                    MojoCube.Office.User.List l = new MojoCube.Office.User.List();
                    l.GetData(Int32.Parse(txtReceiverID.Text.Trim()));
                    txtReceiver.Text = l.FullName;
                }

                Page.Title = "楼栋编辑：" + txtName.Text.Trim();
            }
            else
            {
                Page.Title = "楼栋编辑";
            }
        }
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {

        // More than 9 rows, that is 10 or more, stops the save before the update/insert branch, so
        // edits are refused as well as inserts.
        int count = Sql.GetResultCount("Building_List", "1=1");   //免费版限制楼栋个数
        if (count>9)
        {
            Script.RunScript(this, "alert('免费版用户限制为10个，请前往官网购买无限制版。官网地址：http://www.vendor.example/')");

            return;
        }

        if (ddlCommunity.SelectedItem.Text.Trim() == "")
        {
            AlertDiv.InnerHtml = MojoCube.Office.String.ShowAlert("danger", "请选择所属小区");
            return;
        }

        if (txtName.Text.Trim() == "")
        {
            AlertDiv.InnerHtml = MojoCube.Office.String.ShowAlert("danger", "请填写楼栋名称");
            return;
        }

        int _fk_User = 0;
        int _fk_Department = 0;
        // The department saved with the building is the chosen receiver's department, not the
        // signed-in user's. With no receiver, both stay 0.
        if (txtReceiverID.Text.Trim() != "" && txtReceiverID.Text.Trim() != "0")
        {
            MojoCube.Office.User.List l = new MojoCube.Office.User.List();
            l.GetData(Int32.Parse(txtReceiverID.Text.Trim()));
            _fk_User = l.pk_User;
            _fk_Department = l.fk_Department;
        }

        List list = new List();
        if (ViewState["pk_Building"] != null)
        {
            // Loading the stored row first keeps Number, ImagePath and the creation fields
            // unchanged when UpdateData writes it back.
            list.GetData(Int32.Parse(ViewState["pk_Building"].ToString()));
            list.fk_Community = Int32.Parse(ddlCommunity.SelectedValue);
            list.fk_User = _fk_User;
            list.fk_Department = _fk_Department;
            list.Name = txtName.Text.Trim();
            list.Unit = txtUnit.Text.Trim();
            list.Owners = txtOwners.Text.Trim();
            list.Description = txtDescription.Text.Trim();
            list.ModifyUser = Int32.Parse(Session["UserID"].ToString());
            list.ModifyDate = System.DateTime.Now.ToString();
            list.UpdateData(list.pk_Building);
        }
        else
        {
            list.fk_Community = Int32.Parse(ddlCommunity.SelectedValue);
            list.fk_User = _fk_User;
            list.fk_Department = _fk_Department;
            // The number is BD followed by a 14-digit timestamp to the second, so two buildings
            // created in the same second get the same number.
            list.Number = "BD" + System.DateTime.Now.ToString("yyyyMMddHHmmss");
            list.Name = txtName.Text.Trim();
            list.Unit = txtUnit.Text.Trim();
            list.Owners = txtOwners.Text.Trim();
            list.ImagePath = "";
            list.Description = txtDescription.Text.Trim();
            list.CreateUser = Int32.Parse(Session["UserID"].ToString());
            list.CreateDate = System.DateTime.Now.ToString();
            // ModifyUser 0 marks a building that has not been edited yet; the update branch stores
            // the editing user instead.
            list.ModifyUser = 0;
            list.ModifyDate = System.DateTime.Now.ToString();
            list.InsertData();
        }



        Response.Redirect("List.aspx?active=" + Request.QueryString["active"]);
    }

    protected void btnCancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("List.aspx?active=" + Request.QueryString["active"]);
    }
}
