/*
 * Lists owner records in a paged, sortable grid, filtered by the name and contact text boxes.
 * Page_Load stores a default sort key and direction in ViewState and binds once. Search, paging,
 * sorting and row commands all rebind through GridBind, which builds a where clause and reads rows
 * through an AdminPager. RowDataBound then rewrites each data row: it formats dates, maps codes to
 * names, and turns related-record counts and a fee total into links. OrderByKey and OrderByType
 * must be in ViewState before any bind, because GridBind, GridView1_Sorting and
 * GridView1_RowCreated cast them directly.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Drawing;

public class Owner_List : MojoCube.Api.UI.MyPage, System.Web.SessionState.IRequiresSessionState
{
    protected HyperLink hlAdd;
    protected Label Label9;
    protected TextBox txtName;
    protected Label Label1;
    protected TextBox txtContact;
    protected Button btnSearch;
    protected Button btnClear;
    protected GridView GridView1;
    protected HtmlGenericControl NoneDiv;
    protected Wuqi.Webdiyer.AspNetPager ListPager;

    #region Load
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs only on the first request. On postbacks the sort state survives in ViewState and
        // the event handlers do the rebinding.
        if (!IsPostBack)
        {
            // Carries the incoming active query value over to the add link.
            hlAdd.NavigateUrl = "Edit.aspx?active=" + Request.QueryString["active"];
            this.ViewState["OrderByKey"] = "pk_Owner";
            // true is the starting direction stored beside the key, and GridView1_Sorting flips it
            // when the same column is clicked again.
            this.ViewState["OrderByType"] = true;
            GridBind();
            this.Title = "人员管理";
        }
    }
    #endregion

    #region 事件
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        GridBind();
    }

    protected void btnClear_Click(object sender, EventArgs e)
    {
        // Redirecting to a fresh URL drops the posted text box values and the ViewState, so the
        // filter and the sort return to their defaults.
        Response.Redirect("List.aspx?active=" + Request.QueryString["active"]);
    }

    protected void ListPager_PageChanged(object sender, EventArgs e)
    {
        // No page index is read here; GridBind hands ListPager to the AdminPager, which is left to
        // pick up the current page.
        GridBind();
    }

    private void GridBind()
    {
        //实例化
        MojoCube.Api.UI.AdminPager pager = new MojoCube.Api.UI.AdminPager(this.ListPager);
        pager.PageSize = MojoCube.Office.String.PageSize();
        pager.ConnStr = MojoCube.Office.Connection.ConnString();
        pager.TableName = "Owner_List";
        pager.strGetFields = "*";
        // With "1=1" as the base, each filter can be appended with " and ..." whether or not an
        // earlier one was added. When both boxes are empty, the where clause stays "1=1".
        string strSqlWhere = "1=1"; // -- 查找条件
        //组建查找条件
        #region Where
        if (txtName.Text.Trim() != "")
        {
            // Trimmed input goes through CheckSql.Filter and is then placed between % wildcards,
            // giving a substring match on Name.
            strSqlWhere = strSqlWhere + " and Name like '%" +
                MojoCube.Api.Text.CheckSql.Filter(txtName.Text.Trim()) + "%'";
        }

        if (txtContact.Text.Trim() != "")
        {
            strSqlWhere = strSqlWhere + " and Contact like '%" +
                MojoCube.Api.Text.CheckSql.Filter(txtContact.Text.Trim()) + "%'";
        }
        #endregion
        pager.where = strSqlWhere;

        // Sort column and direction come from ViewState, so they persist across paging and other
        // postbacks.
        pager.fldName = this.ViewState["OrderByKey"].ToString();
        pager.OrderType = ((bool)this.ViewState["OrderByType"]);
        GridView1.DataSource = pager.GetTable();
        GridView1.DataBind();

        GridView1.AlternatingRowStyle.BackColor = Color.FromArgb(16382457); // 设置交替色;
        // NoneDiv is shown when the bound page has no rows, for example when a filter matches
        // nothing.
        if (GridView1.Rows.Count == 0)
        {
            NoneDiv.Visible = true;
        }
        else
        {
            NoneDiv.Visible = false;
        }
    }

    protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
    {
        string sortExpression;
        sortExpression = e.SortExpression;

        // Clicking the current sort column toggles the direction, e.g. pk_Owner with true becomes
        // false. Clicking another column changes only the key and keeps the previous direction.
        if (this.ViewState["OrderByKey"].ToString() == sortExpression)
        {
            if ((bool)this.ViewState["OrderByType"] == true)
            {
                this.ViewState["OrderByType"] = false;
            }
            else
            {
                this.ViewState["OrderByType"] = true;
            }
        }
        else
        {
            this.ViewState["OrderByKey"] = e.SortExpression;
        }

        GridBind();
    }

    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        #region 事件

        // 添加事件
        if (e.Row.RowType == DataControlRowType.DataRow) //是数据行
        {
            // Row clicks call client-side selectRow with the row's ClientID. The ID is encrypted
            // for the edit and fee links, while the fee query below uses the raw ID.
            e.Row.Attributes.Add("onclick", "selectRow('" + e.Row.ClientID + "')");

            //修改地址
            String ID = MojoCube.Api.Text.Security.EncryptString(
                ((Label)e.Row.FindControl("lblID")).Text);
            ((HyperLink)e.Row.FindControl("gvEdit")).NavigateUrl =
                "Edit.aspx?id=" + ID + "&active=" + Request.QueryString["active"];

            // Birthday may be empty, so it is reformatted only when present. CreateDate is parsed
            // without that check, so it must hold a parsable date. Sex "0" shows as 男 and any
            // other value as 女.
            if (((Label)e.Row.FindControl("lblBirthday")).Text != "")
            {
                ((Label)e.Row.FindControl("lblBirthday")).Text = DateTime.Parse(
                    ((Label)e.Row.FindControl("lblBirthday")).Text).ToString("yyyy-MM-dd");
            }

            ((Label)e.Row.FindControl("lblCreateDate")).Text = DateTime.Parse(
                ((Label)e.Row.FindControl("lblCreateDate")).Text).ToString("yyyy-MM-dd HH:mm");

            // 类型
            ((Label)e.Row.FindControl("lblType")).Text =
                MojoCube.Office.Sys.TypeID.GetTypeName("Owner_List",
                    ((Label)e.Row.FindControl("lblType")).Text, "CHS");

            // 状态
            ((Label)e.Row.FindControl("lblStatus")).Text =
                MojoCube.Office.Sys.StatusID.GetStatusName("Owner_List",
                    ((Label)e.Row.FindControl("lblStatus")).Text, "CHS");

            // 性别
            if (((Label)e.Row.FindControl("lblSex")).Text == "0")
            {
                ((Label)e.Row.FindControl("lblSex")).Text = "男";
            }
            else
            {
                ((Label)e.Row.FindControl("lblSex")).Text = "女";
            }
            // The contact is URL-encoded for the links. The count filters instead double single
            // quotes inside a SQL literal, so O'Neil becomes O''Neil. GetResultCount is called
            // four times per data row.
            string contactQuery = HttpUtility.UrlEncode(((Label)e.Row.FindControl("lblContact")).Text);
            //House
            int houseCount = MojoCube.Office.Sql.GetResultCount("House_List", "Contact='" + ((Label)e.Row.FindControl("lblContact")).Text.Replace("'", "''") + "'");
            ((Label)e.Row.FindControl("lblHouse")).Text = "<a href=\"../House/List.aspx?contact=" + contactQuery + "&active=134,138" + "\">" + houseCount + "</a>";
            //Shop
            int shopCount = MojoCube.Office.Sql.GetResultCount("Shop_List", "Contact='" + ((Label)e.Row.FindControl("lblContact")).Text.Replace("'", "''") + "'");
            ((Label)e.Row.FindControl("lblShop")).Text = "<a href=\"../Shop/List.aspx?contact=" + contactQuery + "&active=134,140" + "\">" + shopCount + "</a>";
            //Parking
            int parkingCount = MojoCube.Office.Sql.GetResultCount("Parking_List", "Contact='" + ((Label)e.Row.FindControl("lblContact")).Text.Replace("'", "''") + "'");
            ((Label)e.Row.FindControl("lblParking")).Text = "<a href=\"../Parking/List.aspx?contact=" + contactQuery + "&active=134,142" + "\">" + parkingCount + "</a>";
            //Car
            int carCount = MojoCube.Office.Sql.GetResultCount("View_Owner_Car", "Contact='" + ((Label)e.Row.FindControl("lblContact")).Text.Replace("'", "''") + "'");
            ((Label)e.Row.FindControl("lblCar")).Text = "<a href=\"../Owner/Car.aspx?contact=" + contactQuery + "&active=144,148" + "\">" + carCount + "</a>";
            // Sums Amount1 over Fee_List rows with this owner's raw ID and StatusID 0. The total
            // is shown with N1, so 1234.5 appears as 1,234.5 under a culture that uses comma
            // grouping.
            decimal feeSum = MojoCube.Office.Sql.GetResultSum("Fee_List", "Amount1",
                "fk_Owner=" + ((Label)e.Row.FindControl("lblID")).Text + " and StatusID=0");
            
            ((Label)e.Row.FindControl("lblFee")).Text = "<a href=\"../Fee/List.aspx?ownerId=" + ID  +
                                                    "&active=161,162" + "\">" + feeSum.ToString("N1") + "</a>";

            // 删除标示色
            MojoCube.Office.String.ShowDel(e);
        }
        #endregion
    }

    protected void GridView1_RowCreated(object sender, GridViewRowEventArgs e)
    {
        // Runs for every created row, header included, and passes the current ViewState sort state
        // to the helper.
        MojoCube.Api.UI.AdminGridView.SetSortingRowCreated(e,
            (string)this.ViewState["OrderByKey"], (bool)this.ViewState["OrderByType"], GridView1);
        MojoCube.Api.UI.AdminGridView.SetDataRow(e, new string[] { "gvDelete" });
    }

    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        MojoCube.Office.Owner.List list = new MojoCube.Office.Owner.List();
        int rowIndex = 0;
        //事件中的删除操作
        if (e.CommandName == "_delete")
        {
            // CommandArgument is taken as the row index within the current grid page, and that
            // row's lblID text is the ID passed to DeleteData.
            rowIndex = Convert.ToInt32(e.CommandArgument);
            list.DeleteData(int.Parse(
                ((Label)GridView1.Rows[rowIndex].FindControl("lblID")).Text));
        }
        // Rebinds after any command, not only _delete, so the grid reflects the change.
        GridBind();
    }
    #endregion
}
