/*
 * Shows a form for creating or editing one activity and saves it through Activity.List. On first
 * load it fills the community, type and status lists. When an encrypted id arrives in the query
 * string, as the list page's edit links build it, it decrypts the key into ViewState and copies
 * the stored record into the controls. On save, the presence of that ViewState key chooses between
 * reloading and updating the record or inserting a new one, after a row-count limit and two
 * required fields are checked.
 */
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
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            txtBudget.Attributes.Add("type", "number");
            hlBack.NavigateUrl = "List.aspx?active=" + Request.QueryString["active"];
            // The lists must be bound before the stored values are selected below. The community
            // list gets a blank first item, which btnSave_Click treats as no choice.
            Sql.DropDownListBind(ddlCommunity, "Community_List", "Name", "pk_Community", null, "Name", "asc", new ListItem("", ""));
            // Type and status options are only the rows tagged for Activity_List, showing their
            // CHS names. The list page uses the same lookup to turn stored IDs back into names.
            Sql.DropDownListBind(ddlType, "Sys_TypeID", "TypeName_CHS", "ID", "TableName='Activity_List'", "ID", "asc");
            Sql.DropDownListBind(ddlStatus, "Sys_StatusID", "StatusName_CHS", "ID", "TableName='Activity_List'", "ID", "asc");
            if (Request.QueryString["id"] != null)
            {
                // The decrypted key stays in ViewState across the postbacks that follow, and
                // btnSave_Click reads it to decide between update and insert.
                ViewState["pk_Activity"] = Security.DecryptString(Request.QueryString["id"]);

                Activity.List activity = new Activity.List();
                activity.GetData(int.Parse(ViewState["pk_Activity"].ToString()));

                Sql.ddlFindByValue(ddlCommunity, activity.fk_Community.ToString());
                Sql.ddlFindByValue(ddlType, activity.TypeID.ToString());
                Sql.ddlFindByValue(ddlStatus, activity.StatusID.ToString());

                txtTitle.Text = activity.Title;
                txtPlace.Text = activity.Place;
                txtBudget.Text = activity.Budget.ToString();
                txtTarget.Text = activity.Target;
                txtResult.Text = activity.Result;
                // Dates are stored as strings. An empty one leaves the box blank; any other is
                // reparsed and shown as yyyy-MM-dd, so a stored value must parse as a date.
                if (activity.StartDate != "")
                {
                    txtStartDate.Text = DateTime.Parse(activity.StartDate).ToString("yyyy-MM-dd");
                }
                if (activity.EndDate != "")
                {
                    txtEndDate.Text = DateTime.Parse(activity.EndDate).ToString("yyyy-MM-dd");
                }
                txtDescription.Text = activity.Description;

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
        // The count covers every row in Activity_List, and more than 9 means 10 or more. Because
        // this runs before the update/insert choice, once ten exist, edits of existing rows are
        // refused as well as new ones.
        if(Sql.GetResultCount("Activity_List", "1=1") > 9)
        {
            Script.RunScript(this, "alert('免费版用户限制为10个，请前往官网购买无限制版。官网地址：http://shop.example/')");
            return;
        }
        // An empty text means the blank placeholder item is still selected.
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
        
        Activity.List activity = new Activity.List();

        if (ViewState["pk_Activity"] != null)
        {
            // Reloading the stored row first keeps the fields the form does not show when
            // UpdateData writes it back, such as owner, department, image path and creation data.
            activity.GetData(int.Parse(ViewState["pk_Activity"].ToString()));

            activity.fk_Community = int.Parse(ddlCommunity.SelectedValue);
            activity.TypeID = int.Parse(ddlType.SelectedValue);
            activity.StatusID = int.Parse(ddlStatus.SelectedValue);
            activity.Title = txtTitle.Text.Trim();
            activity.Description = txtDescription.Text.Trim();
            activity.Place = txtPlace.Text.Trim();
            activity.Target = txtTarget.Text.Trim();
            activity.Budget = String.ToDecimal(txtBudget.Text.Trim());
            activity.Result = txtResult.Text.Trim();
            activity.StartDate = txtStartDate.Text.Trim();
            activity.EndDate = txtEndDate.Text.Trim();
            // Session["UserID"] must hold an integer; if the entry is missing, this line throws
            // before anything is saved.
            activity.ModifyUser = int.Parse(Session["UserID"].ToString());
            activity.ModifyDate = DateTime.Now.ToString();

            activity.UpdateData(activity.pk_Activity);
        }
        else
        {
            activity.fk_Community = int.Parse(ddlCommunity.SelectedValue);

            // A new record belongs to the signed-in user and that user's department, both taken
            // from the session.
            activity.fk_User = int.Parse(Session["UserID"].ToString());
            activity.fk_Department = int.Parse(Session["DepartmentID"].ToString());

            activity.TypeID = int.Parse(ddlType.SelectedValue);
            activity.StatusID = int.Parse(ddlStatus.SelectedValue);
            activity.Title = txtTitle.Text.Trim();
            activity.Description = txtDescription.Text.Trim();
            activity.Place = txtPlace.Text.Trim();
            activity.Target = txtTarget.Text.Trim();
            activity.Budget = String.ToDecimal(txtBudget.Text.Trim());
            activity.Result = txtResult.Text.Trim();
            activity.ImagePath = string.Empty;
            activity.StartDate = txtStartDate.Text.Trim();
            activity.EndDate = txtEndDate.Text.Trim();
            activity.CreateUser = int.Parse(Session["UserID"].ToString());
            activity.CreateDate = DateTime.Now.ToString();
            // ModifyUser 0 marks a record no one has edited yet; the edit branch later replaces it
            // with the editing user.
            activity.ModifyUser = 0;
            activity.ModifyDate = DateTime.Now.ToString();

            activity.InsertData();
        }

        // Carries the incoming active value back to the list page, as every link on these pages
        // does.
        Response.Redirect("List.aspx?active=" + Request.QueryString["active"]);
    }
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("List.aspx?active=" + Request.QueryString["active"]);
    }
}
