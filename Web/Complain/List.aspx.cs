/*
 * Lists complaints from View_Complain_List in a paged, sortable grid, filterable by community and
 * by title text. Page_Load fills the community drop-down and seeds the sort column and direction
 * in ViewState before the first GridBind. Search, page change, sort and delete all call GridBind
 * again, and it rebuilds the filter from the current controls each time. Each data row gets an
 * encrypted edit link, a formatted creation date and a status name looked up from its status id.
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
using System.Drawing;
using MojoCube.Api.Text;
using MojoCube.Api.UI;

using MojoCube.Office;
using Complain = MojoCube.Office.Complain;
using Sys = MojoCube.Office.Sys;

public partial class Complain_List : MyPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // The blank first item means all communities, because GridBind skips the filter when
            // the selected text is empty.
            Sql.DropDownListBind(ddlCommunity, "Community_List", "Name", "pk_Community", null, "Name", "asc", new ListItem("", ""));

            hlAdd.NavigateUrl = "Edit.aspx?active=" + Request.QueryString["active"];

            ViewState["OrderByKey"] = "pk_Complain";
            ViewState["OrderByType"] = true;

            GridBind();

            Page.Title = "投诉管理";
        }
    }

    protected void btnSearch_Click(object sender, EventArgs e)
    {
        GridBind();
    }
    protected void btnClear_Click(object sender, EventArgs e)
    {
        Response.Redirect("List.aspx?active=" + Request.QueryString["active"]);
    }

    protected void ListPager_PageChanged(object sender, EventArgs e)
    {
        GridBind();
    }

    #region -- GridBind --
    private void GridBind()
    {
        AdminPager ap = new AdminPager(ListPager);
        ap.PageSize = MojoCube.Office.String.PageSize();

        ap.ConnStr = Connection.ConnString();
        ap.TableName = "View_Complain_List";
        ap.strGetFields = "*";

        // Starting with 1=1 lets each filter be appended with a leading and.
        string strWhere = "1=1";

        //所属小区
        if (ddlCommunity.SelectedItem.Text.Trim() != "")
        {
            // int.Parse lets only a number into the clause and throws if the selected value is not
            // one.
            strWhere = strWhere + " and fk_Community=" + int.Parse(ddlCommunity.SelectedValue);
        }

        //标题
        if (txtTitle.Text.Trim() != "")
        {
            // The title text passes through CheckSql.Filter before it is placed inside the quoted
            // LIKE pattern.
            strWhere = strWhere + " and Title like '%" + CheckSql.Filter(txtTitle.Text.Trim()) + "%'";
        }

        ap.where = strWhere;

        ap.fldName = this.ViewState["OrderByKey"].ToString();
        ap.OrderType = (bool)this.ViewState["OrderByType"];

        //绑定
        GridView1.DataSource = ap.GetTable();
        GridView1.DataBind();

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
    #endregion

    #region -- GridView1 事件 --
    protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
    {
        string SortExpr = e.SortExpression;
        // A repeated click on the same column flips OrderByType. A different column is stored with
        // the direction left as it was.
        if (this.ViewState["OrderByKey"].ToString() == SortExpr)
        {
            if ((bool)this.ViewState["OrderByType"])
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
        // Only data rows are changed. lblStatus arrives holding the status id and is replaced by
        // its CHS name for Complain_List, and lblCreateDate is reformatted as yyyy-MM-dd HH:mm,
        // where DateTime.Parse throws if the value is not a date.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            e.Row.Attributes.Add("onclick", "selectRow('" + e.Row.ClientID + "')");

            // Complain/Edit.aspx passes this value through Security.DecryptString back into
            // ViewState["pk_Complain"], which makes its save an update.
            string encryptID = Security.EncryptString(((Label)e.Row.FindControl("lblID")).Text);
            ((HyperLink)e.Row.FindControl("gvEdit")).NavigateUrl = "Edit.aspx?id=" + encryptID + "&active=" + Request.QueryString["active"];

            ((Label)e.Row.FindControl("lblCreateDate")).Text = DateTime.Parse(((Label)e.Row.FindControl("lblCreateDate")).Text).ToString("yyyy-MM-dd HH:mm");

            //状态名称
            ((Label)e.Row.FindControl("lblStatus")).Text = Sys.StatusID.GetStatusName("Complain_List", ((Label)e.Row.FindControl("lblStatus")).Text, "CHS");

            //权限：拥有删除权限
            MojoCube.Office.String.ShowDel(e);
        }
    }
    protected void GridView1_RowCreated(object sender, GridViewRowEventArgs e)
    {
        //绑定表头排序
        AdminGridView.SetSortingRowCreated(e, ViewState["OrderByKey"].ToString(), (bool)ViewState["OrderByType"], GridView1);

        //附加行ToolTip全局提示
        AdminGridView.SetDataRow(e, new string[] { "gvDelete" });
    }

    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        Complain.List com = new Complain.List();

        int index = 0;
        if (e.CommandName == "_delete")
        {
            // CommandArgument is the index within the rows of the page now shown, so it selects
            // from GridView1.Rows and is not a database key.
            index = Convert.ToInt32(e.CommandArgument);
            com.DeleteData(Int32.Parse(((Label)GridView1.Rows[index].FindControl("lblID")).Text));
        }

        // Rebinds after any command, so a deleted row disappears and NoneDiv is updated.
        GridBind();
    }
    #endregion
}
