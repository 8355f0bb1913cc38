/*
 * Edits or creates one repair record. On first load the page fills the community and status
 * drop-downs, and if the query string carries an encrypted id, it decrypts the id into ViewState
 * and loads that record into the form. Saving checks a row-count cap and two required fields, then
 * either updates the loaded record or inserts a new one stamped with the session user and
 * department. ViewState["pk_Repair"] is the only link between load and save, so its presence alone
 * decides update versus insert. Save and cancel both return to List.aspx, carrying the incoming
 * active value through unchanged.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MojoCube.Office;
using MojoCube.Office.Repair;
using MojoCube.Api.Text;
using MojoCube.Api.UI;

public class Repair_Edit : MyPage, System.Web.SessionState.IRequiresSessionState
{
    protected HtmlGenericControl AlertDiv;
    protected HyperLink hlBack;
    protected Label Label11;
    protected DropDownList ddlCommunity;
    protected Label Label9;
    protected TextBox txtTitle;
    protected Label Label30;
    protected DropDownList ddlStatus;
    protected Label Label8;
    protected TextBox txtDescription;
    protected Button btnSave;
    protected Button btnCancel;

    protected System.Web.Profile.DefaultProfile Profile { get { return (System.Web.Profile.DefaultProfile)Context.Profile; } }
    protected HttpApplication ApplicationInstance { get { return Context.ApplicationInstance; } }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            hlBack.NavigateUrl = "List.aspx?active=" + Request.QueryString["active"];

            // The blank first item leaves no community selected by default, which the save check
            // treats as missing.
            Sql.DropDownListBind(ddlCommunity, "Community_List", "Name", "pk_Community", null, "Name", "asc", new ListItem("", ""));
            // The filter keeps only status rows belonging to Repair_List, and with no blank item
            // some status is always selected.
            Sql.DropDownListBind(ddlStatus, "Sys_StatusID", "StatusName_CHS", "ID", "TableName='Repair_List'", "ID", "asc");

            if (Request.QueryString["id"] != null)
            {

                // The decrypted key is kept in ViewState so it survives the save postback;
                // int.Parse throws if decryption does not yield a number.
                ViewState["pk_Repair"] = Security.DecryptString(Request.QueryString["id"]);

                MojoCube.Office.Repair.List objRepair_List = new MojoCube.Office.Repair.List();
                objRepair_List.GetData(int.Parse(ViewState["pk_Repair"].ToString()));

                // Selects the drop-down items matching the stored community and status values.
                Sql.ddlFindByValue(ddlCommunity, objRepair_List.fk_Community.ToString());
                Sql.ddlFindByValue(ddlStatus, objRepair_List.StatusID.ToString());

                txtTitle.Text = objRepair_List.Title;
                txtDescription.Text = objRepair_List.Description;

                Title = "维修编辑：" + txtTitle.Text.Trim();
               
            }
            else
            {
                Title = "维修编辑";
            }

        }
    }


    protected void btnSave_Click(object sender, EventArgs e)
    {
        //数量
        if (Sql.GetResultCount("Repair_List", "1=1") > 9)
        {
            // Runs when the table already holds 10 or more rows, and before the edit/add branch,
            // so updates are stopped as well as inserts.
            Script.RunScript(this, "alert('免费版用户限制为10个，请前往官网购买无限制版。官网地址：http://www.vendor.example/')");
            return;
        }

        //小区
        if (ddlCommunity.SelectedItem.Text.Trim() == "")
        {
            // Only the visible text is tested, so the blank first item added in Page_Load lands
            // here.
            AlertDiv.InnerHtml = MojoCube.Office.String.ShowAlert("danger", "请选择所属小区");
            return;
        }

        //标题
        if (txtTitle.Text.Trim() == "")
        {
            AlertDiv.InnerHtml = MojoCube.Office.String.ShowAlert("danger", "请填写维修标题");
            return;
        }

        MojoCube.Office.Repair.List objRepair_List = new MojoCube.Office.Repair.List();
       
        //修改
        if (ViewState["pk_Repair"] != null)
        {

            // Reloading the stored row first keeps fields the form does not show, such as fk_User,
            // Note and CreateDate, before the edited fields are overwritten and written back under
            // the row's own key.
            objRepair_List.GetData(int.Parse(ViewState["pk_Repair"].ToString()));
            objRepair_List.fk_Community = int.Parse(ddlCommunity.SelectedValue);
            objRepair_List.StatusID = int.Parse(ddlStatus.SelectedValue);
            objRepair_List.Title = txtTitle.Text.Trim();
            objRepair_List.Description = txtDescription.Text.Trim();
            // Session["UserID"] must be present; a missing value throws here and nothing is saved.
            objRepair_List.ModifyUser = int.Parse(Session["UserID"].ToString());
            objRepair_List.ModifyDate = DateTime.Now.ToString();
            objRepair_List.UpdateData(objRepair_List.pk_Repair);
        }
        //添加
        else
        {
            objRepair_List.fk_Community = int.Parse(ddlCommunity.SelectedValue);
            objRepair_List.fk_User = int.Parse(Session["UserID"].ToString());
            objRepair_List.fk_Department = int.Parse(Session["DepartmentID"].ToString());
            // New records start with TypeID 0 and empty Note and ImagePath.
            objRepair_List.TypeID = 0;
            objRepair_List.StatusID = int.Parse(ddlStatus.SelectedValue);
 
            objRepair_List.Title = txtTitle.Text.Trim();
            objRepair_List.Description = txtDescription.Text.Trim();
            objRepair_List.Note = string.Empty;
            objRepair_List.ImagePath = string.Empty;
            
            objRepair_List.CreateUser = int.Parse(Session["UserID"].ToString());
            objRepair_List.CreateDate = DateTime.Now.ToString();
            
            // A new row gets ModifyUser 0 and a ModifyDate equal to its creation time.
            objRepair_List.ModifyUser = 0;
            objRepair_List.ModifyDate = DateTime.Now.ToString();
            objRepair_List.InsertData();

        }

        // Reached only after a successful update or insert; validation failures return earlier and
        // keep the user on the form.
        Response.Redirect("List.aspx?active=" + Request.QueryString["active"]);
    }

    protected void btnCancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("List.aspx?active=" + Request.QueryString["active"]);
    }

}
