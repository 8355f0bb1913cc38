/*
 * Adds or edits one device record, and the page class declares its own control fields. On first
 * load it marks quantity, price and use time as number inputs and fills the community list. Given
 * an encrypted id, it loads that device into the form and keeps the decrypted key in ViewState.
 * btnSave checks the row limit and the required fields, then updates the loaded device or inserts
 * a new one depending on that key, and returns to the list.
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
using System.Security.Cryptography;

using MojoCube.Api.Text;
using MojoCube.Api.UI;
using MojoCube.Office;
using Device = MojoCube.Office.Device;

public class Device_Edit : MyPage
{
    protected HtmlGenericControl AlertDiv;
    protected HyperLink hlBack;
    protected Label Label11;
    protected DropDownList ddlCommunity;
    protected Label Label9;
    protected TextBox txtName;
    protected Label Label10;
    protected TextBox txtBrand;
    protected Label Label6;
    protected TextBox txtPrice;
    protected Label Label1;
    protected TextBox txtQty;
    protected Label Label2;
    protected TextBox txtBuyDate;
    protected Label Label3;
    protected TextBox txtUseTime;
    protected Label Label8;
    protected TextBox txtDescription;
    protected Button btnSave;
    protected Button btnCancel;

    /// <summary>
    /// 初始化页面
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            //页面限制处理
            txtQty.Attributes.Add("type", "number");
            // type=number only shapes the browser input. On save, the server still converts these
            // values with String.ToDecimal and String.ToInt.
            txtPrice.Attributes.Add("type", "number");
            txtUseTime.Attributes.Add("type", "number");


            hlBack.NavigateUrl = "List.aspx?active=" + Request.QueryString["active"];


            // The blank first item has empty text, and btnSave treats it as no community chosen.
            Sql.DropDownListBind(ddlCommunity, "Community_List", "Name", "pk_Community", null, "Name", "asc", new ListItem("", ""));


            //编辑处理
            if (Request.QueryString["id"] != null)
            {
                // The presence of this key decides update versus insert in btnSave, and int.Parse
                // throws if the decrypted text is not a whole number.
                ViewState["pk_Device"] = Security.DecryptString(Request.QueryString["id"]);

                //数据调用处理
                Device.List device = new Device.List();
                device.GetData(int.Parse(ViewState["pk_Device"].ToString()));

                Sql.ddlFindByValue(ddlCommunity, device.fk_Community.ToString());
                txtName.Text = device.Name;
                txtBrand.Text = device.Brand;
                txtPrice.Text = device.Price.ToString();
                txtQty.Text = device.Qty.ToString();
                // BuyDate is stored as text and may be empty. Only a non-empty value is parsed and
                // shown as yyyy-MM-dd, and DateTime.Parse throws if it is not a date.
                if (device.BuyDate != "")
                {
                    txtBuyDate.Text = DateTime.Parse(device.BuyDate).ToString("yyyy-MM-dd");
                }
                txtUseTime.Text = device.UseTime.ToString();
                txtDescription.Text = device.Description;

                Title = "设备编辑：" + txtName.Text.Trim();
            }
            else
            {
                Title = "设备编辑";
            }
        }
    }

    /// <summary>
    /// 确定按钮
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        //数据验证
        //免费版用户判断
        if (Sql.GetResultCount("Device_List", "1=1") > 9)
        {
            // Shown when Device_List already holds ten or more rows. The save stops here for
            // updates as well as inserts, before any field is checked.
            Script.RunScript(this, "alert('免费版用户限制为10个，请前往官网购买无限制版。官网地址：http://shop.example/')");
            return;
        }

        // The blank first item has empty text, so this catches a community that was never chosen.
        if (ddlCommunity.SelectedItem.Text.Trim() == "")
        {
            AlertDiv.InnerHtml = MojoCube.Office.String.ShowAlert("danger", "请选择所属小区");
            return;
        }
        if (txtName.Text.Trim() == "")
        {
            AlertDiv.InnerHtml = MojoCube.Office.String.ShowAlert("danger", "请填写设备名称");
            return;
        }
        // The list and this page parse the stored purchase date again, so only a date is taken.
        DateTime buyDate;
        // An empty purchase date is allowed and saved as empty text; only a filled-in value has to
        // parse.
        if (txtBuyDate.Text.Trim() != "" && !DateTime.TryParse(txtBuyDate.Text.Trim(), out buyDate))
        {
            AlertDiv.InnerHtml = MojoCube.Office.String.ShowAlert("danger", "请填写正确的购买日期");
            return;
        }

        //变量定义
        Device.List device = new Device.List();
        // Set only by Page_Load when the page was opened with an id.
        if (ViewState["pk_Device"] != null)
        {
            //编辑处理
            //数据检索，编辑处理
            device.GetData(int.Parse(ViewState["pk_Device"].ToString()));
            // The record was just loaded, so columns the form does not show, such as Number,
            // StatusID and ImagePath, keep their stored values when UpdateData writes it back.
            device.fk_Community = int.Parse(ddlCommunity.SelectedValue);
            device.Name = txtName.Text.Trim();
            device.Brand = txtBrand.Text.Trim();
            device.Price = MojoCube.Office.String.ToDecimal(txtPrice.Text.Trim());
            device.Qty = MojoCube.Office.String.ToInt(txtQty.Text.Trim());
            // The trimmed text is saved, not the parsed DateTime; Page_Load and the list parse it
            // again for display.
            device.BuyDate = txtBuyDate.Text.Trim();
            device.UseTime = MojoCube.Office.String.ToInt(txtUseTime.Text.Trim());
            device.Description = txtDescription.Text.Trim();
            device.ModifyUser = int.Parse(Session["UserID"].ToString());
            device.ModifyDate = DateTime.Now.ToString();
            device.UpdateData(device.pk_Device);
        }
        else
        {
            //新增处理

            device.fk_Community = int.Parse(ddlCommunity.SelectedValue);
            // Session UserID and DepartmentID must hold numbers, or int.Parse throws.
            device.fk_User = int.Parse(Session["UserID"].ToString());
            device.fk_Department = int.Parse(Session["DepartmentID"].ToString());
            device.TypeID = 0;
            device.StatusID = 0;
            // The device number is DV followed by 14 digits: year, month, day, hour, minute and
            // second of the insert.
            device.Number = "DV" + DateTime.Now.ToString("yyyyMMddHHmmss");
            device.Name = txtName.Text.Trim();
            device.Brand = txtBrand.Text.Trim();
            device.Price = MojoCube.Office.String.ToDecimal(txtPrice.Text.Trim());
            device.Qty = MojoCube.Office.String.ToInt(txtQty.Text.Trim());
            device.BuyDate = txtBuyDate.Text.Trim();
            device.UseTime = MojoCube.Office.String.ToInt(txtUseTime.Text.Trim());
            device.ImagePath = string.Empty;
            device.Description = txtDescription.Text.Trim();
            device.CreateUser = int.Parse(Session["UserID"].ToString());
            device.CreateDate = DateTime.Now.ToString();
            // ModifyUser 0 marks a record that has not been edited yet, while ModifyDate still
            // gets the creation time.
            device.ModifyUser = 0;
            device.ModifyDate = DateTime.Now.ToString();
            device.InsertData();

        }

        // Reached only after a successful save; every failed check returns earlier and keeps the
        // form.
        Response.Redirect("List.aspx?active=" + Request.QueryString["active"]);
    }

    /// <summary>
    /// 取消按钮
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("List.aspx?active=" + Request.QueryString["active"]);
    }
}
