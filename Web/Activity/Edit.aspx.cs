using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using MojoCube.Office;
using Activity = MojoCube.Office.Activity;
using MojoCube.Api.UI;
using MojoCube.Api.Text;
using String = MojoCube.Office.String;

public partial class Activity_Edit : MojoCube.Api.UI.MyPage
{
    /// <summary>
    /// On the first request this binds the three lists and, when an id is in the query string,
    /// fills the form from the stored activity. Postbacks keep whatever the user typed.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            txtBudget.Attributes.Add("type", "number");
            hlBack.NavigateUrl = "List.aspx?active=" + Request.QueryString["active"];
            // The blank first item means no community is chosen yet. btnSave_Click rejects it by
            // checking for empty item text.
            Sql.DropDownListBind(ddlCommunity, "Community_List", "Name", "pk_Community", null, "Name", "asc", new ListItem("", ""));
            Sql.DropDownListBind(ddlType, "Sys_TypeID", "TypeName_CHS", "ID", "TableName='Activity_List'", "ID", "asc");
            Sql.DropDownListBind(ddlStatus, "Sys_StatusID", "StatusName_CHS", "ID", "TableName='Activity_List'", "ID", "asc");
            if (Request.QueryString["id"] != null)
            {
                // The id arrives encrypted. The decrypted key is kept in ViewState, and its
                // presence is what makes a save an update rather than an insert.
                ViewState["pk_Activity"] = Security.DecryptString(Request.QueryString["id"]);

                Activity.List Models = new Activity.List();
                Models.GetData(int.Parse(ViewState["pk_Activity"].ToString()));

                Sql.ddlFindByValue(ddlCommunity, Models.fk_Community.ToString());
                Sql.ddlFindByValue(ddlType, Models.TypeID.ToString());
                Sql.ddlFindByValue(ddlStatus, Models.StatusID.ToString());

                txtTitle.Text = Models.Title;
                txtPlace.Text = Models.Place;
                txtBudget.Text = Models.Budget.ToString();
                txtTarget.Text = Models.Target;
                txtResult.Text = Models.Result;
                // Empty dates are left blank because DateTime.Parse throws on an empty string.
                if (Models.StartDate != "")
                {
                    txtStartDate.Text = DateTime.Parse(Models.StartDate).ToString("yyyy-MM-dd");
                }
                if (Models.EndDate != "")
                {
                    txtEndDate.Text = DateTime.Parse(Models.EndDate).ToString("yyyy-MM-dd");
                }
                txtDescription.Text = Models.Description;

                Title = "活动编辑：" + txtTitle.Text.Trim();
            }
            else
            {
                Title = "活动编辑";
            }
        }
    }
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // A count above 9 means ten or more rows already exist. The check runs before the
        // edit/insert branch, so once the limit is reached, edits to existing activities are
        // refused as well.
        if(Sql.GetResultCount("Activity_List", "1=1") > 9)
        {
            Script.RunScript(this, "alert('免费版用户限制为10个，请前往官网购买无限制版。官网地址：http://shop.example/')");
            return;
        }
        if (ddlCommunity.SelectedItem.Text.Trim() == "")
        {
            AlertDiv.InnerHtml = String.ShowAlert("danger", "请选择所属小区");
            return;
        }
        if (txtTitle.Text.Trim() == "")
        {
            AlertDiv.InnerHtml = String.ShowAlert("danger", "请填写活动标题");
            return;
        }
        
        Activity.List Models = new Activity.List();

        // The record is reloaded first so that columns this form does not touch, such as
        // ImagePath, fk_User and CreateDate, keep their stored values when UpdateData writes it
        // back.
        if (ViewState["pk_Activity"] != null)
        {
            Models.GetData(int.Parse(ViewState["pk_Activity"].ToString()));

            // The blank community item was rejected above, so SelectedValue parses here. Type and
            // status have no blank item.
            Models.fk_Community = int.Parse(ddlCommunity.SelectedValue);
            Models.TypeID = int.Parse(ddlType.SelectedValue);
            Models.StatusID = int.Parse(ddlStatus.SelectedValue);
            Models.Title = txtTitle.Text.Trim();
            Models.Description = txtDescription.Text.Trim();
            Models.Place = txtPlace.Text.Trim();
            Models.Target = txtTarget.Text.Trim();
            Models.Budget = String.ToDecimal(txtBudget.Text.Trim());
            Models.Result = txtResult.Text.Trim();
            Models.StartDate = txtStartDate.Text.Trim();
            Models.EndDate = txtEndDate.Text.Trim();
            // Session["UserID"] must be set, or ToString throws on null.
            Models.ModifyUser = int.Parse(Session["UserID"].ToString());
            Models.ModifyDate = DateTime.Now.ToString();

            Models.UpdateData(Models.pk_Activity);
        }
        else
        {
            Models.fk_Community = int.Parse(ddlCommunity.SelectedValue);

            // The owner and department are taken from the session once, at creation, and the
            // update branch never changes them.
            Models.fk_User = int.Parse(Session["UserID"].ToString());
            Models.fk_Department = int.Parse(Session["DepartmentID"].ToString());

            Models.TypeID = int.Parse(ddlType.SelectedValue);
            Models.StatusID = int.Parse(ddlStatus.SelectedValue);
            Models.Title = txtTitle.Text.Trim();
            Models.Description = txtDescription.Text.Trim();
            Models.Place = txtPlace.Text.Trim();
            Models.Target = txtTarget.Text.Trim();
            Models.Budget = String.ToDecimal(txtBudget.Text.Trim());
            Models.Result = txtResult.Text.Trim();
            Models.ImagePath = string.Empty;
            Models.StartDate = txtStartDate.Text.Trim();
            Models.EndDate = txtEndDate.Text.Trim();
            Models.CreateUser = int.Parse(Session["UserID"].ToString());
            Models.CreateDate = DateTime.Now.ToString();
            // Zero marks an activity that nobody has modified yet. ModifyDate still starts equal
            // to CreateDate.
            Models.ModifyUser = 0;
            Models.ModifyDate = DateTime.Now.ToString();

            Models.InsertData();
        }

        // The active value is passed back so the list page opens in the same state.
        Response.Redirect("List.aspx?active=" + Request.QueryString["active"]);
    }
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("List.aspx?active=" + Request.QueryString["active"]);
    }
}
