/*
 * Adds or edits one complaint record. On first load it fills the community and status lists. When
 * an encrypted id is in the query string, it decrypts that id into ViewState and loads the record
 * into the form. btnSave updates the record when that ViewState key is set, inserts a new one
 * otherwise, and then returns to the list.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using MojoCube.Api.Text;
using MojoCube.Api.UI;
using MojoCube.Office;
using Complain = MojoCube.Office.Complain;

public partial class Complain_Edit : MyPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            hlBack.NavigateUrl = "List.aspx?active=" + Request.QueryString["active"];

            // The lists must be bound before ddlFindByValue below can select the stored values.
            // The community list starts with a blank item that the save check treats as no choice.
            Sql.DropDownListBind(ddlCommunity, "Community_List", "Name", "pk_Community", null, "Name", "asc", new ListItem("", ""));
            // Only status rows whose TableName is Complain_List are offered.
            Sql.DropDownListBind(ddlStatus, "Sys_StatusID", "StatusName_CHS", "ID", "TableName='Complain_List'", "ID", "asc");
            
            //判块：检查request
            if (Request.QueryString["id"] != null)
            {
                // The presence of this key later decides update versus insert, and Int32.Parse
                // below throws if the decrypted text is not a whole number.
                ViewState["pk_Complain"] = Security.DecryptString(Request.QueryString["id"]);

                Complain.List com = new Complain.List();
                com.GetData(Int32.Parse(ViewState["pk_Complain"].ToString()));

                Sql.ddlFindByValue(ddlCommunity, com.fk_Community.ToString());
                Sql.ddlFindByValue(ddlStatus, com.StatusID.ToString());
                txtTitle.Text = com.Title;
                txtDescription.Text = com.Description;
                txtName.Text = com.Name;
                txtContact.Text = com.Contact;

                Page.Title = "投诉编辑：" + txtTitle.Text.Trim();
            }
            else
            {
                Page.Title = "投诉编辑";
            }

            
        }
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Saving stops once Complain_List holds ten or more rows. This check runs before
        // validation and applies to updates as well as inserts.
        if (MojoCube.Office.Sql.GetResultCount("Complain_List", "1=1") > 9)
        {
            Script.RunScript(this, "alert('免费版用户限制为10个，请前往官网购买无限制版。官网地址：http://shop.example/')");
            return;
        }

        //验证值域
        if (ddlCommunity.SelectedItem.Text.Trim() == "")
        {
            // The blank first item has empty text, so this catches a community that was never
            // chosen.
            AlertDiv.InnerHtml = MojoCube.Office.String.ShowAlert("danger", "请选择所属小区");
            return;
        }
        if (txtTitle.Text.Trim() == "")
        {
            AlertDiv.InnerHtml = MojoCube.Office.String.ShowAlert("danger", "请填写投诉标题");
            return;
        }

        Complain.List com = new Complain.List();
        if (ViewState["pk_Complain"] != null)
        {
            // The stored record is loaded first, so fields the form does not show, such as
            // fk_User, Note and ImagePath, keep their values through UpdateData.
            com.GetData(Int32.Parse(ViewState["pk_Complain"].ToString()));

            com.fk_Community = int.Parse(ddlCommunity.SelectedValue);
            com.StatusID = int.Parse(ddlStatus.SelectedValue);
            com.Title = txtTitle.Text.Trim();
            com.Description = txtDescription.Text.Trim();
            com.Name = txtName.Text.Trim();
            com.Contact = txtContact.Text.Trim();
            // Session UserID must hold a number, or int.Parse throws.
            com.ModifyUser = int.Parse(Session["UserID"].ToString());
            com.ModifyDate = DateTime.Now.ToString();

            com.UpdateData(com.pk_Complain);
        }
        else
        {
            com.fk_Community = int.Parse(ddlCommunity.SelectedValue);
            com.fk_User = int.Parse(Session["UserID"].ToString());
            com.fk_Department = int.Parse(Session["DepartmentID"].ToString());
            // A new complaint starts with TypeID 0, empty Note and ImagePath, and ModifyUser 0,
            // while ModifyDate gets the creation time.
            com.TypeID = 0;
            com.StatusID = int.Parse(ddlStatus.SelectedValue);
            com.Title = txtTitle.Text.Trim();
            com.Description = txtDescription.Text.Trim();
            com.Note = string.Empty;
            com.Name = txtName.Text.Trim();
            com.Contact = txtContact.Text.Trim();
            com.ImagePath = string.Empty;
            com.CreateUser = int.Parse(Session["UserID"].ToString());
            com.CreateDate = DateTime.Now.ToString();
            com.ModifyUser = 0;
            com.ModifyDate = DateTime.Now.ToString();

            com.InsertData();
        }

        // Reached only after an insert or update; validation failures return earlier and leave the
        // form on screen.
        Response.Redirect("List.aspx?active=" + Request.QueryString["active"]);


    }
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("List.aspx?active=" + Request.QueryString["active"]);
    }
}
