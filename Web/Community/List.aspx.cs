/*
 * Lists residential-community rows from Community_List in a paged, sortable grid, filtered by name
 * and address text. Page_Load stores the first sort column and direction in ViewState. Every
 * search, page change, sort and delete then ends in GridBind, which rebuilds the WHERE clause from
 * the text boxes and reads that ViewState each time. RowCreated and RowDataBound set up each row,
 * and RowCommand deletes a row by reading its hidden id label.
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
using System.Drawing;
using String = MojoCube.Office.String;

public partial class Community_List : MyPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // The active query value is passed on to every page this list links or redirects to.
            hlAdd.NavigateUrl = "Edit.aspx?active=" + Request.QueryString["active"];
            ViewState["OrderByKey"] = "pk_Community";
            ViewState["OrderByType"] = true;
            GridBind();
            Title = "小区管理";
        }
    }
    #region ButtonClick
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        GridBind();
    }
    protected void btnClear_Click(object sender, EventArgs e)
    {
        Response.Redirect("List.aspx?active=" + Request.QueryString["active"]);
    }
    #endregion

    protected void ListPager_PageChanged(object sender, EventArgs e)
    {
        GridBind();
    }
    private void GridBind()
    {
        AdminPager pager = new AdminPager(ListPager);
        pager.PageSize = String.PageSize();
        pager.ConnStr = Connection.ConnString();

        pager.TableName = "Community_List";
        pager.strGetFields = "*";

        // Starting with 1=1 lets each filter be appended with a leading and, whether or not an
        // earlier filter was added.
        string strWhere = "1=1";
        if (txtName.Text.Trim() != "")
        {
            // SqlLiteral keeps the typed text inside the quoted literal; a % or _ typed by the
            // user still acts as a LIKE wildcard.
            strWhere += " and Name like '%" + SqlLiteral(txtName.Text.Trim()) + "%'";
        }
        if (txtAddress.Text.Trim() != "")
        {
            strWhere += " and Address like '%" + SqlLiteral(txtAddress.Text.Trim()) + "%'";
        }
        pager.where = strWhere;

        pager.fldName = ViewState["OrderByKey"].ToString();
        pager.OrderType = (bool)ViewState["OrderByType"];
        GridView1.DataSource = pager.GetTable();
        GridView1.DataBind();
        GridView1.AlternatingRowStyle.BackColor = Color.FromArgb(16382457);
        // NoneDiv shows the empty-result message when the page now bound has no rows.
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
    /// Doubles every single quote, so O'Neil becomes O''Neil and SQL Server reads it back as the
    /// original text inside the literal.
    /// </summary>
    private static string SqlLiteral(string value)
    {
        return value.Replace("'", "''");
    }
    #region GirdEvent
    protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
    {
        string strSortExpression = e.SortExpression;

        // Clicking a different column keeps the current direction: with OrderByType true, clicking
        // Name sorts by Name with OrderByType still true, and clicking Name again sets it to
        // false.
        if (ViewState["OrderByKey"].ToString() == strSortExpression)
        {
            //如果排序列未发生变化，则切换排序方式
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
            ViewState["OrderByKey"] = e.SortExpression;
        }
        GridBind();
    }

    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            e.Row.Attributes.Add("onclick", "selectRow('" + e.Row.ClientID + "')");
            // The row id goes into the edit link only after passing through
            // Security.EncryptString.
            string strID = Security.EncryptString(((Label)e.Row.FindControl("lblID")).Text);
            HyperLink hlEdit = (HyperLink)e.Row.FindControl("gvEdit");
            hlEdit.NavigateUrl = "Edit.aspx?id=" + strID + "&active=" + Request.QueryString["active"];

            //创建日期
            Label lblCreateDate = (Label)e.Row.FindControl("lblCreateDate");
            // DateTime.Parse throws if the bound creation date is empty or not a date.
            lblCreateDate.Text = DateTime.Parse(lblCreateDate.Text).ToString("yyyy-MM-dd HH:mm");

            String.ShowDel(e);
        }
    }
    protected void GridView1_RowCreated(object sender, GridViewRowEventArgs e)
    {
        // Runs for every created row, header included, and marks the sort column and direction
        // held in ViewState.
        AdminGridView.SetSortingRowCreated(e, (string)ViewState["OrderByKey"], (bool)ViewState["OrderByType"], GridView1);
        AdminGridView.SetDataRow(e, new string[] { "gvDelete" });

    }
    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        MojoCube.Office.Community.List lstModel = new MojoCube.Office.Community.List();
        int intIndex = 0;
        if (e.CommandName == "_delete")
        {
            // CommandArgument is the row's index within the page now shown, so it picks the row
            // from GridView1.Rows and is not a database key.
            intIndex = Convert.ToInt32(e.CommandArgument); //标识行的行号
            lstModel.DeleteData(int.Parse(((Label)GridView1.Rows[intIndex].FindControl("lblID")).Text));
        }

        // Rebinds after any command, so a deleted row disappears from the current page.
        GridBind();
    }
    #endregion
}
