/*
 * Creates or edits one community record through MojoCube.Office.Community.List, including an
 * optional receiving user picked through Receiver.aspx. On first load, an encrypted id from the
 * query string is decrypted into ViewState, and the stored record and the receiver's full name are
 * copied into the form. On save, a row-count limit and two required fields are checked, and the
 * receiver's user record supplies the user and department to store. The ViewState key then chooses
 * between updating the reloaded record and inserting a new one.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MojoCube.Api.Text;
using MojoCube.Api.UI;
using MojoCube.Office;
using String = MojoCube.Office.String;

public partial class Community_Edit : MyPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            hlBack.NavigateUrl = "List.aspx?active=" + Request.QueryString["active"];
            hlReceiver.NavigateUrl = "Receiver.aspx";

            if (Request.QueryString["id"] != null)
            {
                // Stored as a string in ViewState so btnSave_Click can tell an edit from a new
                // record on postback.
                ViewState["pk_Community"] = Security.DecryptString(Request.QueryString["id"]);
                MojoCube.Office.Community.List lst = new MojoCube.Office.Community.List();
                lst.GetData(int.Parse(ViewState["pk_Community"].ToString()));

                txtName.Text = lst.Name;
                txtAddress.Text = lst.Address;
                txtArea.Text = lst.Area;
                txtDevelopers.Text = lst.Developers;
                txtEstateCompany.Text = lst.EstateCompany;
                txtGreeningRate.Text = lst.GreeningRate;
                txtBuildings.Text = lst.Buildings;
                txtOwners.Text = lst.Owners;
                txtDescription.Text = lst.Description;

                // An unset receiver is stored as 0, which shows here as "0" and is treated as no
                // receiver by the check below.
                txtReceiverID.Text = lst.fk_User.ToString();

                if (txtReceiverID.Text.Trim() != "" && txtReceiverID.Text.Trim() != "0")
                {
                    MojoCube.Office.User.List lstReceiver = new MojoCube.Office.User.List();
                    lstReceiver.GetData(int.Parse(txtReceiverID.Text.Trim()));
                    txtReceiver.Text = lstReceiver.FullName;
                }

                Title = "小区编辑：" + txtName.Text.Trim();
            }
            else
            {
                Title = "小区编辑";
            }
        }
    }
    #region ButtonClick
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // More than 9 rows in Community_List, meaning 10 or more, blocks the save before the
        // update/insert choice. So once the count is reached, existing communities cannot be
        // edited either.
        if (Sql.GetResultCount("Community_List", "1=1") > 9)
        {
            Script.RunScript(this, "alert('免费版用户限制为10个，请前往官网购买无限制版。官网地址：http://product.example/')");
            return;
        }

        if (txtName.Text.Trim() == "")
        {
            AlertDiv.InnerHtml = String.ShowAlert("danger", "请填写小区名称");
            return;
        }
        if (txtAddress.Text.Trim() == "")
        {
            AlertDiv.InnerHtml = String.ShowAlert("danger", "请填写小区地址");
            return;
        }

        int intReceiverID = 0;
        int intDepartmentID = 0;
        // The department comes from the receiver's own user record rather than the session. With
        // no receiver, both IDs stay 0, which is also how Page_Load reads an empty receiver back.
        if (txtReceiverID.Text.Trim() != "" && txtReceiverID.Text.Trim() != "0")
        {
            MojoCube.Office.User.List lstUser = new MojoCube.Office.User.List();
            lstUser.GetData(int.Parse(txtReceiverID.Text.Trim()));
            intReceiverID = lstUser.pk_User;
            intDepartmentID = lstUser.fk_Department;
        }

        MojoCube.Office.Community.List lstModel = new MojoCube.Office.Community.List();
        if (ViewState["pk_Community"] != null)
        {
            // Fields not on the form, such as Number, ImagePath and the creation user and date,
            // keep their stored values through UpdateData.
            lstModel.GetData(int.Parse(ViewState["pk_Community"].ToString()));
            //编辑前获取原有数据

            lstModel.fk_User = intReceiverID;
            lstModel.fk_Department = intDepartmentID;
            lstModel.Name = txtName.Text.Trim();
            lstModel.Address = txtAddress.Text.Trim();
            lstModel.Area = txtArea.Text.Trim();
            lstModel.Developers = txtDevelopers.Text.Trim();
            lstModel.EstateCompany = txtEstateCompany.Text.Trim();
            lstModel.GreeningRate = txtGreeningRate.Text.Trim();
            lstModel.Buildings = txtBuildings.Text.Trim();
            lstModel.Owners = txtOwners.Text.Trim();
            lstModel.Description = txtDescription.Text.Trim();

            // Session["UserID"] must hold an integer; if the entry is missing, this line throws
            // before anything is saved.
            lstModel.ModifyUser = int.Parse(Session["UserID"].ToString());
            lstModel.ModifyDate = DateTime.Now.ToString();
            lstModel.UpdateData(lstModel.pk_Community);
        }
        else
        {
            //系统自动生成
            lstModel.fk_User = intReceiverID;
            lstModel.fk_Department = intDepartmentID;
            // The number is CM followed by a 14-digit timestamp to the second, so communities
            // created in the same second share a number.
            lstModel.Number = "CM" + DateTime.Now.ToString("yyyyMMddHHmmss");
            lstModel.Name = txtName.Text.Trim();
            lstModel.Address = txtAddress.Text.Trim();
            lstModel.Area = txtArea.Text.Trim();
            lstModel.Developers = txtDevelopers.Text.Trim();
            lstModel.EstateCompany = txtEstateCompany.Text.Trim();
            lstModel.GreeningRate = txtGreeningRate.Text.Trim();
            lstModel.Buildings = txtBuildings.Text.Trim();
            lstModel.Owners = txtOwners.Text.Trim();
            lstModel.ImagePath = string.Empty;
            lstModel.Description = txtDescription.Text.Trim();

            lstModel.CreateUser = int.Parse(Session["UserID"].ToString());
            lstModel.CreateDate = DateTime.Now.ToString();
            // ModifyUser 0 marks a community that has not been edited yet; later updates store the
            // editing user.
            lstModel.ModifyUser = 0;
            lstModel.ModifyDate = DateTime.Now.ToString();
            lstModel.InsertData();
        }
        Response.Redirect("List.aspx?active=" + Request.QueryString["active"]);
    }
    #endregion

    protected void btnCancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("List.aspx?active=" + Request.QueryString["active"]);
    }
}
