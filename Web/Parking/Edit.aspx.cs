/*
 * Lets a user create a new parking record or edit an existing one, then returns to the list page
 * with the same "active" query value. On first load it binds the community, type and status
 * dropdowns; if an encrypted "id" is in the query string, it decrypts it, keeps it in ViewState
 * and fills the controls from the stored record. Saving first checks the total record count, then
 * the required fields. It then updates the loaded record when ViewState["pk_Parking"] exists, or
 * inserts a new one otherwise.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;

public partial class Parking_Edit : MojoCube.Api.UI.MyPage
{
    /// <summary>
    /// 页面加载事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Binding and filling run only on the first request; repeating them on postback would
        // reset the user's selections and text before btnSave_Click reads them.
        if (!this.IsPostBack)
        {
            //返回链接
            hlBack.NavigateUrl = "List.aspx?active=" + Request.QueryString["active"];
            //绑定下拉框数据
            MojoCube.Office.Sql.DropDownListBind(ddlCommunity, "Community_List", "Name", "pk_Community", null, "Name", "asc", new ListItem("", ""));
            // Type and status options are limited to rows tagged for Parking_List; unlike the
            // community list, this call passes no blank ListItem.
            MojoCube.Office.Sql.DropDownListBind(ddlType, "Sys_TypeID", "TypeName_CHS", "ID", "TableName='Parking_List'", "ID", "asc");
            MojoCube.Office.Sql.DropDownListBind(ddlStatus, "Sys_StatusID", "StatusName_CHS", "ID", "TableName='Parking_List'", "ID", "asc");
            //页面元素初始化
            if (Request.QueryString["id"] != null)
            {
                // The List page encrypts the id in its edit links, so it is decrypted here;
                // keeping it in ViewState lets it survive postbacks and tells btnSave_Click to
                // update instead of insert.
                ViewState["pk_Parking"] = MojoCube.Api.Text.Security.DecryptString(Request.QueryString["id"]);
                MojoCube.Office.Parking.List data = new MojoCube.Office.Parking.List();
                data.GetData(int.Parse(ViewState["pk_Parking"].ToString()));
                //初始化下拉框数据
                MojoCube.Office.Sql.ddlFindByValue(ddlCommunity, data.fk_Community.ToString());
                MojoCube.Office.Sql.ddlFindByValue(ddlType, data.TypeID.ToString());
                MojoCube.Office.Sql.ddlFindByValue(ddlStatus, data.StatusID.ToString());
                //初始化文本框数据
                txtName.Text = data.Name;
                txtOwner.Text = data.Owner;
                txtContact.Text = data.Contact;
                txtFloor.Text = data.Floor;
                txtAera.Text = data.Area.ToString();
                txtRent.Text = data.Rent.ToString();
                txtDescription.Text = data.Description;
                this.Title = "车位编辑：" + txtName.Text.Trim();
            }
            else
            {
                this.Title = "车位编辑";
            }
        }
    }
    /// <summary>
    /// 免费用户10条记录判断
    /// 非空检查
    /// 添加或修改操作
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        //免费记录检查
        int count = MojoCube.Office.Sql.GetResultCount("Parking_List", "1=1");
        // Counts every row in Parking_List on both the insert and update paths; with 10 rows, 10 >
        // 9 stops the save, while with 9 rows it continues.
        if (count > 9)
        {
            // The message is shown through a client-side alert and nothing is saved.
            MojoCube.Api.UI.Script.RunScript(this, "alert('免费版用户限制为10个，请前往官网购买无限制版。官网地址：http://vendor.example/')");
            return;
        }
        //非空检查
        if (ddlCommunity.SelectedItem.Text.Trim() == "")
        {
            // Empty text means the blank ListItem added at bind time is still selected; the
            // message goes into AlertDiv and the save stops.
            AlertDiv.InnerHtml = MojoCube.Office.String.ShowAlert("danger", "请选择所属小区");
            return;
        }
        if (txtName.Text.Trim() == "")
        {
            AlertDiv.InnerHtml = MojoCube.Office.String.ShowAlert("danger", "请填写车位名称");
            return;
        }
        if (txtOwner.Text.Trim() == "")
        {
            AlertDiv.InnerHtml = MojoCube.Office.String.ShowAlert("danger", "请填写业主名称");
            return;
        }
        if (txtContact.Text.Trim() == "")
        {
            AlertDiv.InnerHtml = MojoCube.Office.String.ShowAlert("danger", "请填写联系方式");
            return;
        }
        //添加或修改数据
        MojoCube.Office.Parking.List data = new MojoCube.Office.Parking.List();
        // The key exists only when the page was opened with an id, so its presence chooses update
        // over insert.
        if (ViewState["pk_Parking"] != null)
        {
            //修改数据
            data.GetData(int.Parse(ViewState["pk_Parking"].ToString()));
            // Fields are overwritten on the loaded record, so columns this form does not edit
            // (Number, ImagePath, CreateUser, fk_User) keep their stored values.
            data.fk_Community = int.Parse(ddlCommunity.SelectedValue);
            data.TypeID = int.Parse(ddlType.SelectedValue);
            data.StatusID = int.Parse(ddlStatus.SelectedValue);
            data.Name = txtName.Text.Trim();
            data.Owner = txtOwner.Text.Trim();
            data.Contact = txtContact.Text.Trim();
            data.Floor = txtFloor.Text.Trim();
            data.Area = MojoCube.Office.String.ToDecimal(txtAera.Text.Trim());
            data.Rent = MojoCube.Office.String.ToDecimal(txtRent.Text.Trim());
            data.Description = txtDescription.Text.Trim();
            // Session["UserID"] must hold an integer string, or int.Parse throws.
            data.ModifyUser = int.Parse(Session["UserID"].ToString());
            data.ModifyDate = DateTime.Now.ToString();
            // The update is keyed by the primary key read back by GetData.
            data.UpdateData(data.pk_Parking);
        }
        else
        {
            //添加数据
            data.fk_Community = int.Parse(ddlCommunity.SelectedValue);
            // New records get no building.
            data.fk_Building = 0;
            data.fk_User = int.Parse(Session["UserID"].ToString());
            data.fk_Department = int.Parse(Session["DepartmentID"].ToString());
            data.TypeID = int.Parse(ddlType.SelectedValue);
            data.StatusID = int.Parse(ddlStatus.SelectedValue);
            // The number is "PK" followed by the 14-digit local timestamp down to the second, such
            // as "PK" plus yyyyMMdd plus "140509" for 14:05:09.
            data.Number = "PK" + DateTime.Now.ToString("yyyyMMddHHmmss");
            data.Name = txtName.Text.Trim();
            data.Owner = txtOwner.Text.Trim();
            data.Contact = txtContact.Text.Trim();
            data.Floor = txtFloor.Text.Trim();
            data.Area = MojoCube.Office.String.ToDecimal(txtAera.Text.Trim());
            data.Rent = MojoCube.Office.String.ToDecimal(txtRent.Text.Trim());
            data.ImagePath = string.Empty;
            data.Description = txtDescription.Text.Trim();
            data.CreateUser = int.Parse(Session["UserID"].ToString());
            data.CreateDate = DateTime.Now.ToString();
            // New records get ModifyUser 0 and a ModifyDate equal to their creation time.
            data.ModifyUser = 0;
            data.ModifyDate = DateTime.Now.ToString();
            data.InsertData();
        }
        // After either path, the user returns to the list with the same "active" value.
        Response.Redirect("List.aspx?active=" + Request.QueryString["active"]);
    }
    /// <summary>
    /// 取消事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        // Leaves without saving; the data entered on the form is discarded.
        Response.Redirect("List.aspx?active=" + Request.QueryString["active"]);
    }
}
