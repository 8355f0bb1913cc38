/*
 * Lists devices from View_Device_List in a paged, sortable grid, filtered by community and by a
 * fragment of the name. Page_Load binds the community drop-down and seeds the sort column and
 * direction in ViewState before the first GridBind. Searching, paging, sorting and deleting all
 * rebind through GridBind, which rebuilds the WHERE clause from the controls each time. RowCreated
 * marks the sort column, RowDataBound fills in edit links and formats dates and prices, and
 * RowCommand deletes by row index.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Drawing;

using Wuqi.Webdiyer;

using MojoCube.Api.Text;
using MojoCube.Api.UI;
using MojoCube.Office;
using Device = MojoCube.Office.Device;

public class Device_List : MyPage
{
    protected HyperLink hlAdd;
    protected Label Label10;
    protected DropDownList ddlCommunity;
    protected Label Label9;
    protected TextBox txtName;
    protected Button btnSearch;
    protected Button btnClear;
    protected GridView GridView1;
    protected HtmlGenericControl NoneDiv;
    protected AspNetPager ListPager;

    /// <summary>
    /// 页面初始化
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // The blank first item stands for all communities, because GridBind skips the
            // community filter when its text is empty.
            Sql.DropDownListBind(ddlCommunity, "Community_List", "Name", "pk_Community", null, "Name", "asc", new ListItem("", ""));

            hlAdd.NavigateUrl = "Edit.aspx?active=" + Request.QueryString["active"];
            // pk_Device is the first sort column; GridView1_Sorting and RowCreated both read these
            // two ViewState keys, so they must be set before any postback.
            ViewState["OrderByKey"] = "pk_Device";
            ViewState["OrderByType"] = true;

            //数据初始化
            GridBind();

            Title = "设备管理";
        }
    }

    /// <summary>
    /// 查询按钮
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        GridBind();
    }

    /// <summary>
    /// 清除按钮
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnClear_Click(object sender, EventArgs e)
    {
        Response.Redirect("List.aspx?active=" + Request.QueryString["active"]);
    }

    /// <summary>
    /// 分页处理
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void ListPager_PageChanged(object sender, EventArgs e)
    {
        GridBind();
    }

    /// <summary>
    /// 数据绑定
    /// </summary>
    private void GridBind()
    {
        //分页控件数据传递处理
        AdminPager pager = new AdminPager(ListPager);
        pager.PageSize = MojoCube.Office.String.PageSize();
        pager.ConnStr = Connection.ConnString();
        pager.TableName = "View_Device_List";
        pager.strGetFields = "*";
        // Starting with 1=1 lets each filter be appended with a leading and.
        string strWhere = "1=1";
        if (ddlCommunity.SelectedItem.Text.Trim() != "")
        {
            // int.Parse lets only a number into the clause and throws if the selected value is not
            // one.
            strWhere = strWhere + " and fk_Community=" + int.Parse(ddlCommunity.SelectedValue);
        }
        if (txtName.Text.Trim() != "")
        {
            // LikeContains returns the whole quoted pattern, wildcards included, so no quotes are
            // added here.
            strWhere = strWhere + " and Name like " + LikeContains(txtName.Text.Trim());
        }
        pager.where = strWhere;
        pager.fldName = ViewState["OrderByKey"].ToString();
        pager.OrderType = (bool)ViewState["OrderByType"];

        //GirdView数据传递处理
        GridView1.DataSource = pager.GetTable();
        GridView1.DataBind();
        //表格间隔色
        GridView1.AlternatingRowStyle.BackColor = Color.FromArgb(16382457);

        // NoneDiv shows the empty-result message when the current page has no rows.
        if (GridView1.Rows.Count == 0)
        {
            NoneDiv.Visible = true;
        }
        else
        {
            NoneDiv.Visible = false;
        }
    }

    /// <summary>
    /// 模糊查询字符串
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    private static string LikeContains(string value)
    {
        // The order matters: [ is escaped before % and _, so the brackets added for those are not
        // escaped again. For example, 50%_a' becomes N'%50[%][_]a''%', where % and _ match only
        // themselves and the quote is doubled.
        string strEscaped = value.Replace("'", "''").Replace("[", "[[]").Replace("%", "[%]").Replace("_", "[_]");
        // The N prefix makes a Unicode literal, so names in non-Latin scripts such as Chinese are
        // compared as typed.
        return "N'%" + strEscaped + "%'";
    }

    /// <summary>
    /// 标题排序处理
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
    {
        //当前字段名称
        string strNewName = e.SortExpression;
        //标题排序处理
        //与旧字段名称相同
        if (ViewState["OrderByKey"].ToString() == strNewName)
        {
            //旧排序方式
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
            // A different column is stored with the direction unchanged, so it sorts in whichever
            // direction the previous column used.
            ViewState["OrderByKey"] = e.SortExpression;
        }

        GridBind();
    }

    /// <summary>
    /// 行绑定处理
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        //行绑定时事件
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Clicking anywhere in the row calls the client-side selectRow with this row's client
            // id.
            e.Row.Attributes.Add("onclick", "selectRow('" + e.Row.ClientID + "')");
            // Device/Edit.aspx passes this value through Security.DecryptString into
            // ViewState["pk_Device"], which makes its save an update rather than an insert.
            string strEncodeID = Security.EncryptString(((Label)e.Row.FindControl("lblID")).Text);
            ((HyperLink)e.Row.FindControl("gvEdit")).NavigateUrl = "Edit.aspx?id=" + strEncodeID + "&active=" + Request.QueryString["active"];
            // The purchase date may be empty, so only a non-empty value is reformatted to
            // yyyy-MM-dd. The price then shows one decimal place in the current culture, for
            // example 1234.56 as 1,234.6 under en-US, and the creation date as yyyy-MM-dd HH:mm.
            if (((Label)e.Row.FindControl("lblBuyDate")).Text != "")
            {
                ((Label)e.Row.FindControl("lblBuyDate")).Text = DateTime.Parse(((Label)e.Row.FindControl("lblBuyDate")).Text).ToString("yyyy-MM-dd");
            }
            ((Label)e.Row.FindControl("lblPrice")).Text = MojoCube.Office.String.ToDecimal(((Label)e.Row.FindControl("lblPrice")).Text).ToString("N1");
            ((Label)e.Row.FindControl("lblCreateDate")).Text = DateTime.Parse(((Label)e.Row.FindControl("lblCreateDate")).Text).ToString("yyyy-MM-dd HH:mm");

            //删除确认
            MojoCube.Office.String.ShowDel(e);
        }
    }

    /// <summary>
    /// 标题排序图标
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void GridView1_RowCreated(object sender, GridViewRowEventArgs e)
    {
        //标题排序图标显示
        AdminGridView.SetSortingRowCreated(e, (string)ViewState["OrderByKey"], (bool)ViewState["OrderByType"], GridView1);
        //删除列
        AdminGridView.SetDataRow(e, new string[] { "gvDelete" });
    }

    /// <summary>
    /// 删除处理
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        Device.List device = new Device.List();
        int intRow = 0;
        if (e.CommandName == "_delete")
        {
            //删除处理
            intRow = Convert.ToInt32(e.CommandArgument);
            // CommandArgument is the index within the rows of the page now shown, so it selects
            // from GridView1.Rows. The hidden lblID label supplies the database key.
            device.DeleteData(int.Parse(((Label)GridView1.Rows[intRow].FindControl("lblID")).Text));
        }

        // Rebinds after any command, so a deleted row disappears and NoneDiv reflects the new row
        // count.
        GridBind();
    }
}
