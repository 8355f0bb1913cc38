/*
 * Edit form for one shop record. Page_Load fills the community, type and status lists. When an id
 * query value is present, it decrypts the value into ViewState["pk_Shop"] and loads that record
 * into the controls. btnSave_Click refuses to save once the shop table holds more than nine rows.
 * It then checks the required fields in turn and shows the first one missing in AlertDiv. With
 * pk_Shop in ViewState it updates the loaded record; otherwise it inserts a new one. Either way it
 * returns to List.aspx.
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
using Shop = MojoCube.Office.Shop;
using MojoCube.Api.UI;
using MojoCube.Api.Text;
using String = MojoCube.Office.String;

public partial class Shop_Edit : MojoCube.Api.UI.MyPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // The active query value is carried on every link and redirect back to List.aspx, so
            // the list page gets the value it was opened with.
            hlBack.NavigateUrl = "List.aspx?active=" + Request.QueryString["active"];

            //下拉列表初始化
            Sql.DropDownListBind(this.ddlCommunity, "Community_List",
                "Name", "pk_Community", null, "Name", "asc", 
                new ListItem("", ""));            
            
            // Type and status options are the Sys_TypeID and Sys_StatusID rows for Shop_List.
            // Unlike the community list, they get no blank first item.
            Sql.DropDownListBind(this.ddlType, "Sys_TypeID",
                "TypeName_CHS", "ID", "TableName='Shop_List'", "ID", "asc");

            Sql.DropDownListBind(this.ddlStatus, "Sys_StatusID",
                "StatusName_CHS", "ID", "TableName='Shop_List'", "ID", "asc");            
            
            if (Request.QueryString["id"] != null)
            {
                // The query id is the encrypted key written by the list page. Its decrypted form
                // stays in ViewState, and its presence there later makes btnSave_Click update
                // rather than insert.
                ViewState["pk_Shop"] =
                    Security.DecryptString(Request.QueryString["id"]);

                Shop.List sl = new Shop.List();
                sl.GetData(Int32.Parse(this.ViewState["pk_Shop"].ToString()));

                // Selects the stored community, type and status in the lists by value.
                Sql.ddlFindByValue(this.ddlCommunity, sl.fk_Community.ToString());
                Sql.ddlFindByValue(this.ddlType, sl.TypeID.ToString());
                Sql.ddlFindByValue(this.ddlStatus, sl.StatusID.ToString());

                this.txtName.Text = sl.Name;
                this.txtOwner.Text = sl.Owner;
                this.txtContact.Text = sl.Contact;
                this.txtFloor.Text = sl.Floor;
                // Area1 and Area2 are shown in txtAera1 and txtAera2.
                this.txtAera1.Text = sl.Area1.ToString();
                this.txtAera2.Text = sl.Area2.ToString();
                this.txtFee.Text = sl.Fee.ToString();
                this.txtRent.Text = sl.Rent.ToString();

                this.txtDescription.Text = sl.Description;

                this.Title = "商铺编辑：" + this.txtName.Text.Trim();
            }
            else
            {
                this.Title = "商铺编辑";
            }

        }
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        // This counts every row of Shop_List, not just this record. With ten shops, a count of 10
        // > 9, so any save, an edit included, shows an alert and returns before anything is
        // checked or written.
        if (Sql.GetResultCount("Shop_List", "1=1") > 9)
        {
            MojoCube.Api.UI.Script.RunScript(this, "alert('免费版用户限制为10个，请前往官网购买无限制版。官网地址：http://property.example/')");
            return;
        }



        // Empty text means the blank first community item is chosen. The checks run in the order
        // community, name, owner, contact, and only the first failure is shown.
        if (this.ddlCommunity.SelectedItem.Text.Trim() == "")
        {
            this.AlertDiv.InnerHtml = String.ShowAlert
                ("danger", "请选择所属小区");
        }
        else
        {
            if (this.txtName.Text.Trim() == "")
            {
                this.AlertDiv.InnerHtml = String.ShowAlert
                    ("danger", "请填写商铺名称");
            }
            else
            {
                if (this.txtOwner.Text.Trim() == "")
                {
                    this.AlertDiv.InnerHtml = String.ShowAlert
                        ("danger", "请填写业主名称");
                }
                else
                {
                    if (this.txtContact.Text.Trim() == "")
                    {
                        this.AlertDiv.InnerHtml = String.ShowAlert
                            ("danger", "请填写联系方式");
                    }
                    else
                    {
                       Shop.List sl = new Shop.List(); 

                       if (ViewState["pk_Shop"] != null)
                        {
                            // The stored record is read first, so fields this form does not set
                            // keep the values read before UpdateData is called with its key.
                            sl.GetData(Int32.Parse(this.ViewState["pk_Shop"].ToString()));

                            sl.fk_Community = Int32.Parse(this.ddlCommunity.SelectedValue);

                            sl.TypeID = Int32.Parse(this.ddlType.SelectedValue);
                            sl.StatusID = Int32.Parse(this.ddlStatus.SelectedValue);

                            sl.Name = this.txtName.Text.Trim();
                            sl.Owner = this.txtOwner.Text.Trim();
                            sl.Contact = this.txtContact.Text.Trim();
                            sl.Floor = this.txtFloor.Text.Trim();
                            sl.Area1 = String.ToDecimal(this.txtAera1.Text.Trim());
                            sl.Area2 = String.ToDecimal(this.txtAera2.Text.Trim());
                            sl.Fee = String.ToDecimal(this.txtFee.Text.Trim());
                            sl.Rent = String.ToDecimal(this.txtRent.Text.Trim());

                            sl.Description = this.txtDescription.Text.Trim();


                            // A session without UserID makes ToString throw here, so saving needs
                            // a signed-in session.
                            sl.ModifyUser = Int32.Parse(this.Session["UserID"].ToString());
                            sl.ModifyDate = DateTime.Now.ToString();
                            sl.UpdateData(sl.pk_Shop);

                            
                        }
                        else
                        {
                            sl.fk_Community = Int32.Parse(this.ddlCommunity.SelectedValue);
                            // New shops are not tied to a building.
                            sl.fk_Building = 0;
                            sl.fk_User = Int32.Parse(this.Session["UserID"].ToString());
                            sl.fk_Department = Int32.Parse(this.Session["DepartmentID"].ToString());

                            sl.TypeID = Int32.Parse(this.ddlType.SelectedValue);
                            sl.StatusID = Int32.Parse(this.ddlStatus.SelectedValue);
                            // The number is "SO" followed by 14 digits: year, month, day, hour,
                            // minute and second. Two inserts in the same second get the same
                            // number.
                            sl.Number = "SO" + DateTime.Now.ToString("yyyyMMddHHmmss");

                            sl.Name = this.txtName.Text.Trim();
                            sl.Owner = this.txtOwner.Text.Trim();
                            sl.Contact = this.txtContact.Text.Trim();
                            sl.Floor = this.txtFloor.Text.Trim();
                            sl.Area1 = String.ToDecimal(this.txtAera1.Text.Trim());
                            sl.Area2 = String.ToDecimal(this.txtAera2.Text.Trim());
                            sl.Fee = String.ToDecimal(this.txtFee.Text.Trim());
                            sl.Rent = String.ToDecimal(this.txtRent.Text.Trim());

                            sl.ImagePath = string.Empty;
                            sl.Description = this.txtDescription.Text.Trim();

                            sl.CreateUser = Int32.Parse(this.Session["UserID"].ToString());
                            sl.CreateDate = DateTime.Now.ToString();
                            // Zero stands for no modifier yet, and the modify date starts equal to
                            // the create date.
                            sl.ModifyUser = 0;
                            sl.ModifyDate = DateTime.Now.ToString();
                            sl.InsertData();

                        }

                        // Reached only after a successful update or insert. A failed check stays
                        // on the page with its alert.
                        Response.Redirect("List.aspx?active=" + Request.QueryString["active"]);
                    }
                }
            }
        }




    }
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        // Cancel leaves without saving and keeps the active value.
        Response.Redirect("List.aspx?active=" + Request.QueryString["active"]);
    }


    

}
