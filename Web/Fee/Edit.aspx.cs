/*
 * Add-and-edit form for a single fee record. On the first request, Page_Load fills the community,
 * type and status lists. When the query string carries an encrypted id, it decrypts that id into
 * ViewState["pk_Fee"] and copies the stored record into the controls. On postback, btnSave_Click
 * reads the same ViewState key to decide between updating the loaded record and inserting a new
 * one, so the key survives postbacks only through ViewState. Save and cancel both return to
 * List.aspx and pass the active query value through unchanged.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Security;
using MojoCube.Office;
using Fee = MojoCube.Office.Fee;
using Owner = MojoCube.Office.Owner;
using MojoCube.Api.UI;
using MojoCube.Api.Text;
using String = MojoCube.Office.String;

public class Fee_Edit : MyPage
{
    protected HtmlGenericControl AlertDiv;
    protected HyperLink hlBack;
    protected Label Label11;
    protected DropDownList ddlCommunity;
    protected Label Label9;
    protected TextBox txtName;
    protected Label Label29;
    protected DropDownList ddlType;
    protected Label Label30;
    protected DropDownList ddlStatus;
    protected Label Label4;
    protected TextBox txtAmount1;
    protected Label Label6;
    protected TextBox txtAmount2;
    protected Label Label2;
    protected TextBox txtStartDate;
    protected Label Label5;
    protected TextBox txtEndDate;
    protected Label Label8;
    protected TextBox txtDescription;
    protected Label Label10;
    protected TextBox txtReceiver;
    /// <summary>
    /// Holds the owner key as text: Page_Load fills it from fk_Owner and btnSave_Click reads it
    /// back, while txtReceiver only shows the owner's name.
    /// </summary>
    protected TextBox txtReceiverID;
    protected HyperLink hlReceiver;
    protected Button btnSave;
    protected Button btnCancel;

    #region 页面加载

    protected void Page_Load(object sender, EventArgs e)
    {
        // List binding and record loading run only on the first request, because a rebind on
        // postback would reset the selections the user made before pressing save.
        if (!IsPostBack)
        {
            // Rendering the amount boxes as type=number lets the browser limit them to numeric
            // input. The server still converts them with String.ToDecimal on save.
            this.txtAmount1.Attributes.Add("type", "number");
            this.txtAmount2.Attributes.Add("type", "number");

            hlBack.NavigateUrl = "List.aspx?" + "active=" + Request.QueryString["active"];
            hlReceiver.NavigateUrl = "../Owner/Receiver.aspx";
            // Only the community list gets a blank first item, which btnSave_Click treats as no
            // community chosen. Type and status have no blank entry, so their first row is
            // selected by default.
            Sql.DropDownListBind(ddlCommunity, "Community_List", "Name", "pk_Community", null, "Name", "asc", new ListItem("", ""));
            Sql.DropDownListBind(ddlType, "Sys_TypeID", "TypeName_CHS", "ID", "TableName='Fee_List'", "ID", "asc");
            Sql.DropDownListBind(ddlStatus, "Sys_StatusID", "StatusName_CHS", "ID", "TableName='Fee_List'", "ID", "asc");

            if (Request.QueryString["id"] != null)
            {//修改：判断是否为修改，修改情况下加载旧数据

                // The id arrives encrypted by Security.EncryptString in the list page's edit link.
                // It is kept decrypted so btnSave_Click can parse it directly as the key.
                ViewState["pk_Fee"] = Security.DecryptString(Request.QueryString["id"]);

                Fee.List fee = new Fee.List();
                // If no row has this key, GetData returns without touching the fields, and the
                // form shows the entity's default values.
                fee.GetData(int.Parse(ViewState["pk_Fee"].ToString()));

                Sql.ddlFindByValue(ddlCommunity, fee.fk_Community.ToString());
                Sql.ddlFindByValue(ddlType, fee.TypeID.ToString());
                Sql.ddlFindByValue(ddlStatus, fee.StatusID.ToString());

                txtName.Text = fee.Name;
                txtAmount1.Text = fee.Amount1.ToString();
                txtAmount2.Text = fee.Amount2.ToString();
                // The entity reads a NULL date back as "", which must be skipped because
                // DateTime.Parse would throw on it. Stored timestamps are cut to the yyyy-MM-dd
                // text the date boxes use.
                if (fee.StartDate != "")
                {
                    txtStartDate.Text = DateTime.Parse(fee.StartDate).ToString("yyyy-MM-dd");
                }
                if (fee.EndDate != "")
                {
                    txtEndDate.Text = DateTime.Parse(fee.EndDate).ToString("yyyy-MM-dd");
                }
                txtDescription.Text = fee.Description;

                txtReceiverID.Text = fee.fk_Owner.ToString();
                // GetData turns a NULL fk_Owner into 0, so "0" means no owner and the name lookup
                // is skipped.
                if (txtReceiverID.Text.Trim() != "" && txtReceiverID.Text.Trim() != "0")
                {
                    Owner.List owner = new Owner.List();
                    owner.GetData(int.Parse(txtReceiverID.Text.Trim()));
                    txtReceiver.Text = owner.Name;
                }

                this.Title = "收费编辑：" + txtName.Text.Trim();
            }
            else
            {
                this.Title = "收费编辑";
            }
        }
    }

    #endregion

    #region Button点击事件

    /// <summary>
    /// 按钮 - 保存
    /// </summary>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // GetResultCount with "1=1" counts the whole Fee_List table. Saving therefore stops once
        // it holds ten or more rows, for edits of existing records as well as for new ones.
        if (Sql.GetResultCount("Fee_List", "1=1") > 9)
        {
            Script.RunScript(this, "alert('免费版用户限制为10个，请前往官网购买无限制版。官网地址：http://wuye.example/')");
            return;
        }
        // The blank first item from Page_Load has empty text, so this catches a missing community
        // before int.Parse reads SelectedValue below.
        if (ddlCommunity.SelectedItem.Text.Trim() == "")
        {
            this.AlertDiv.InnerHtml = String.ShowAlert("danger", "请选择所属小区");
            return;
        }
        if (txtName.Text.Trim() == "")
        {
            this.AlertDiv.InnerHtml = String.ShowAlert("danger", "请填写收费项目");
            return;
        }

        Fee.List fee = new Fee.List();

        // ViewState["pk_Fee"] exists only when the page was opened with an id, so its presence
        // selects update over insert.
        if (ViewState["pk_Fee"] != null)
        {//修改

            // The stored row is reloaded first because UpdateData writes every public field back.
            // Without it, columns this form doesn't touch, such as fk_User, Number and the create
            // fields, would be overwritten with defaults.
            fee.GetData(int.Parse(ViewState["pk_Fee"].ToString()));
            fee.fk_Community = int.Parse(ddlCommunity.SelectedValue);
            fee.fk_Owner = String.ToInt(txtReceiverID.Text.Trim());
            fee.TypeID = int.Parse(ddlType.SelectedValue);
            fee.StatusID = int.Parse(ddlStatus.SelectedValue);
            fee.Name = txtName.Text.Trim();
            fee.Description = txtDescription.Text.Trim();
            // Dates are saved as the typed text. When writing, the entity stores "" as NULL and
            // parses any other text with DateTime.Parse, which throws on text it can't read.
            fee.StartDate = txtStartDate.Text.Trim();
            fee.EndDate = txtEndDate.Text.Trim();
            fee.Amount1 = String.ToDecimal(this.txtAmount1.Text.Trim());
            fee.Amount2 = String.ToDecimal(this.txtAmount2.Text.Trim());
            // Login stores UserID in the session, and MyPage redirects any request that lacks it,
            // so the value is present here.
            fee.ModifyUser = int.Parse(Session["UserID"].ToString());
            fee.ModifyDate = DateTime.Now.ToString();
            // fee.pk_Fee was filled by GetData, so it equals the decrypted key from ViewState.
            fee.UpdateData(fee.pk_Fee);
        }
        else
        {//新增

            fee.fk_Community = int.Parse(ddlCommunity.SelectedValue);
            fee.fk_User = int.Parse(Session["UserID"].ToString());
            fee.fk_Department = int.Parse(Session["DepartmentID"].ToString());
            fee.fk_Owner = String.ToInt(txtReceiverID.Text.Trim());
            fee.TypeID = int.Parse(ddlType.SelectedValue);
            fee.StatusID = int.Parse(ddlStatus.SelectedValue);
            // The number is FE followed by fourteen digits of year, month, day, hour, minute and
            // second. Two inserts within the same second receive the same number.
            fee.Number = "FE" + DateTime.Now.ToString("yyyyMMddHHmmss");
            fee.Name = txtName.Text.Trim();
            fee.Description = txtDescription.Text.Trim();
            fee.StartDate = txtStartDate.Text.Trim();
            fee.EndDate = txtEndDate.Text.Trim();
            fee.Amount1 = String.ToDecimal(this.txtAmount1.Text.Trim());
            fee.Amount2 = String.ToDecimal(this.txtAmount2.Text.Trim());
            fee.CreateUser = int.Parse(Session["UserID"].ToString());
            fee.CreateDate = DateTime.Now.ToString();
            // A new record starts with ModifyUser 0 and a ModifyDate equal to its creation time.
            fee.ModifyUser = 0;
            fee.ModifyDate = DateTime.Now.ToString();
            fee.InsertData();
        }

        Response.Redirect("List.aspx?" + "active=" + Request.QueryString["active"]);
    }


    /// <summary>
    /// 按钮 - 取消
    /// </summary>
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        // Leaves without saving and keeps the list's active value, like the redirect after a save.
        Response.Redirect("List.aspx?" + "active=" + Request.QueryString["active"]);
    }

    #endregion

}
