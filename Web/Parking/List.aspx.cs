/*
 * Shows parking records in a paged, sortable grid with a community filter, a name filter and a
 * contact filter. GridBind builds a SQL WHERE string from these filters. It passes that string,
 * together with the sort key and direction held in ViewState, to an AdminPager that reads
 * View_Parking_List. Searching, paging, sorting and deleting all end by calling GridBind again.
 * Row events format each row, add sort markers and build encrypted edit links that Edit.aspx
 * decrypts. OrderByKey and OrderByType must be set on first load, because GridBind reads them
 * directly.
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
using System.Data.SqlClient;
using Wuqi.Webdiyer;

public partial class Parking_List : MojoCube.Api.UI.MyPage
{
    /// <summary>
    /// 页面加载事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!this.IsPostBack)
        {
            //绑定查询条件下拉框
            MojoCube.Office.Sql.DropDownListBind(ddlCommunity, "Community_List", "Name", "pk_Community", null, "Name", "asc", new ListItem("", ""));
            //页面元素初始化
            hlAdd.NavigateUrl = "Edit.aspx?active=" + Request.QueryString["active"];
            // The default sort is by primary key; both keys must exist before GridBind, which
            // calls ToString and a bool cast on them.
            ViewState["OrderByKey"] = "pk_Parking";
            ViewState["OrderByType"] = true;
            GridBind();
            this.Title = "车位管理";
        }
    }
    /// <summary>
    /// 数据绑定
    /// </summary>
    private void GridBind()
    {
        //此页面使用列表视图来展示数据
        MojoCube.Api.UI.AdminPager ap = new MojoCube.Api.UI.AdminPager(ListPager);
        ap.PageSize = MojoCube.Office.String.PageSize();
        ap.ConnStr = MojoCube.Office.Connection.ConnString();
        ap.TableName = "View_Parking_List";
        ap.strGetFields = "*";
        // Starting with "1=1" lets every filter append " and ..." the same way, whether or not an
        // earlier filter was added.
        string strWhere = "1=1";
        if (ddlCommunity.SelectedItem.Text.Trim() != "")
        {
            // The community id is parsed to int before it is concatenated into the SQL.
            strWhere = strWhere + " and fk_Community=" + int.Parse(ddlCommunity.SelectedValue);
        }
        if (txtName.Text.Trim() != "")
        {
            // The N prefix makes a Unicode literal; a name such as O'Neil becomes Name like
            // N'%O''Neil%'.
            strWhere = strWhere + " and Name like N'%" + SqlLiteralText(txtName.Text.Trim()) + "%'";
        }
        // The contact filter comes from the query string, not from a control on this page.
        if (Request.QueryString["contact"] != "")
        {
            strWhere = strWhere + " and Contact like N'%" + SqlLiteralText(Request.QueryString["contact"]) + "%'";
        }
        ap.where = strWhere;
        // The sort field and direction go to the pager, which uses them for its query.
        ap.fldName = ViewState["OrderByKey"].ToString();
        ap.OrderType = (bool)ViewState["OrderByType"];
        GridView1.DataSource = ap.GetTable();
        GridView1.DataBind();
        GridView1.AlternatingRowStyle.BackColor = Color.FromArgb(0xF9F9F9);

        //处理数据为空的情况
        if (GridView1.Rows.Count == 0)
        {
            // NoneDiv is shown only when the current page has no rows.
            NoneDiv.Visible = true;
        }
        else
        {
            NoneDiv.Visible = false;
        }
    }
    /// <summary>
    /// 将文本转换为 SQL 字符串常量内容（单引号成对转义）
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    private static string SqlLiteralText(string value)
    {
        if (value == null)
        {
            return string.Empty;
        }
        // Each single quote is doubled so the text stays inside the quoted literal: "a'b" becomes
        // "a''b".
        return value.Replace("'", "''");
    }
    /// <summary>
    /// 搜索事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSearch_Click(object sender, System.EventArgs e)
    {
        // Rebinds with whatever filters are currently entered.
        GridBind();
    }
    /// <summary>
    /// 重置事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnClear_Click(object sender, EventArgs e)
    {
        // Redirecting starts a fresh request, which clears the filters and resets the sort to its
        // defaults.
        Response.Redirect("List.aspx?active=" + Request.QueryString["active"]);
    }
    /// <summary>
    /// 翻页控件事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ListPager_PageChanged(object sender, System.EventArgs e)
    {
        // GridBind wraps ListPager again, so the newly chosen page is loaded.
        GridBind();
    }
    /// <summary>
    /// 列表排序事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
    {
        string sortExpression = e.SortExpression;
        // Clicking the column already sorted flips the direction.
        if (ViewState["OrderByKey"].ToString() == sortExpression)
        {
            if ((bool)ViewState["OrderByType"])
            {
                ViewState["OrderByType"] = false;
            }
            else
            {
                ViewState["OrderByType"] = true;
            }
        }
        else
        {
            // Clicking a different column switches the key but keeps the current direction;
            // clicking that column again then flips it.
            ViewState["OrderByKey"] = e.SortExpression;
        }
        GridBind();
    }
    /// <summary>
    /// 列表数据绑定事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // A click on the row calls the client function selectRow with the row's ClientID.
            e.Row.Attributes.Add("onclick", "selectRow('" + e.Row.ClientID + "')");
            //循环赋值链接
            string pkID = MojoCube.Api.Text.Security.EncryptString(((Label)e.Row.FindControl("lblID")).Text);
            ((HyperLink)e.Row.FindControl("gvEdit")).NavigateUrl = "Edit.aspx?id=" + pkID + "&active=" + Request.QueryString["active"];
            ((Label)e.Row.FindControl("lblCreateDate")).Text = DateTime.Parse(((Label)e.Row.FindControl("lblCreateDate")).Text).ToString("yyyy-MM-dd HH:mm");
            ((Label)e.Row.FindControl("lblType")).Text = MojoCube.Office.Sys.TypeID.GetTypeName("Parking_List", ((Label)e.Row.FindControl("lblType")).Text, "CHS");
            ((Label)e.Row.FindControl("lblStatus")).Text = MojoCube.Office.Sys.StatusID.GetStatusName("Parking_List", ((Label)e.Row.FindControl("lblStatus")).Text, "CHS");
            ((Label)e.Row.FindControl("lblRent")).Text = MojoCube.Office.String.ToDecimal(((Label)e.Row.FindControl("lblRent")).Text).ToString("N0");
            MojoCube.Office.String.ShowDel(e);
        }
    }
    /// <summary>
    /// 列表创建事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void GridView1_RowCreated(object sender, GridViewRowEventArgs e)
    {
        // Runs for every row, including the header, so the sort markers follow the ViewState key
        // and direction.
        MojoCube.Api.UI.AdminGridView.SetSortingRowCreated(e, (string)ViewState["OrderByKey"], (bool)ViewState["OrderByType"], GridView1);
        MojoCube.Api.UI.AdminGridView.SetDataRow(e, new string[] { "gvDelete" });
    }
    /// <summary>
    /// 列表指令事件，暂时只处理删除
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        MojoCube.Office.Parking.List data = new MojoCube.Office.Parking.List();
        int rowIndex = 0;
        if (e.CommandName == "_delete")
        {
            // CommandArgument is the row index on the current page, and that row's lblID holds the
            // primary key to delete.
            rowIndex = System.Convert.ToInt32(e.CommandArgument);
            data.DeleteData(int.Parse(((Label)GridView1.Rows[rowIndex].FindControl("lblID")).Text));
        }
        // The grid is rebound after any command, so it reflects the deletion.
        GridBind();
    }
}
