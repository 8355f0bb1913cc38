/*
 * Lists activities from View_Activity_List in a paged, sortable grid, filtered by community and by
 * a title fragment. GridBind is the one place that builds the filter, reads the sort key and
 * direction from ViewState and binds the grid; page load, search, paging, sorting and row commands
 * all end by calling it. Page_Load must store both sort entries before the first GridBind, because
 * GridBind and GridView1_RowCreated cast them without checks. Each data row is reformatted as it
 * binds and gets an edit link whose id is encrypted for Edit.aspx to decrypt.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using MojoCube.Office;
using Activity = MojoCube.Office.Activity;
using Sys = MojoCube.Office.Sys;
using MojoCube.Api.UI;
using MojoCube.Api.Text;
using String = MojoCube.Office.String;

public partial class Activity_List : MojoCube.Api.UI.MyPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            Sql.DropDownListBind(ddlCommunity, "Community_List", "Name", "pk_Community", null, "Name", "asc", new ListItem("", ""));

            hlAdd.NavigateUrl = "Edit.aspx?active=" + Request.QueryString["active"];

            ViewState["OrderByKey"] = "pk_Activity";
            ViewState["OrderByType"] = true;
            GridBind();
            Title = "活动管理";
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
    private void GridBind()
    {
        AdminPager aspPager = new AdminPager(ListPager);
        aspPager.PageSize = String.PageSize();
        aspPager.ConnStr = Connection.ConnString();
        aspPager.TableName = "View_Activity_List";
        aspPager.strGetFields = "*";

        string Where = "1=1";
        if (ddlCommunity.SelectedItem.Text.Trim() != "")
        {
            // The value is parsed to int before it is joined into the filter, so only a number
            // reaches the SQL text.
            Where += " and fk_Community=" + int.Parse(ddlCommunity.SelectedValue);
        }
        if (txtTitle.Text.Trim() != "")
        {
            // The title goes into an N'' literal for a LIKE match on any part of the title;
            // QuoteLiteral keeps the text inside the quotes.
            Where += " and Title like N'%" + QuoteLiteral(txtTitle.Text.Trim()) + "%'";
        }

        aspPager.where = Where;
        aspPager.fldName = ViewState["OrderByKey"].ToString();
        aspPager.OrderType = (bool)ViewState["OrderByType"];
        GridView1.DataSource = aspPager.GetTable();
        GridView1.DataBind();
        GridView1.AlternatingRowStyle.BackColor = System.Drawing.Color.FromArgb(0xF9F9F9);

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
    /// Doubles each single quote so the text cannot close the SQL literal early. For example,
    /// O'Neil becomes O''Neil, which SQL reads back as O'Neil.
    /// </summary>
    private static string QuoteLiteral(string value)
    {
        return value.Replace("'", "''");
    }
    /// <summary>
    /// Accepts a key only when it matches the SortExpression of one of the grid's columns; null or
    /// empty keys are rejected.
    /// </summary>
    private bool IsSortableColumn(string key)
    {
        if (string.IsNullOrEmpty(key))
        {
            return false;
        }
        foreach (DataControlField field in GridView1.Columns)
        {
            if (field.SortExpression == key)
            {
                return true;
            }
        }
        return false;
    }
    protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
    {
        string sortBy = e.SortExpression;
        // A sort expression not declared on any column is ignored, and the grid is rebound in its
        // current order. This way fldName only ever holds one of the columns' own sort
        // expressions.
        if (!IsSortableColumn(sortBy))
        {
            GridBind();
            return;
        }
        // Clicking the current key flips the direction flag; clicking another key keeps the flag
        // as it is. For example, when sorted by pk_Activity with the flag true, clicking Title
        // sorts by Title with true, and clicking Title again makes it false.
        if (ViewState["OrderByKey"].ToString() == sortBy)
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
            ViewState["OrderByKey"] = e.SortExpression;
        }
        GridBind();
    }

    #region GridView事件

    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            e.Row.Attributes.Add("onclick", "selectRow('" + e.Row.ClientID + "')");
            
            Label lblID = (Label)e.Row.FindControl("lblID");
            // The key is encrypted for the query string, and Edit.aspx decrypts it with
            // Security.DecryptString.
            string ID = Security.EncryptString(lblID.Text);
            HyperLink hlEdit = (HyperLink)e.Row.FindControl("gvEdit");
            hlEdit.NavigateUrl = "Edit.aspx?id=" + ID + "&active=" + Request.QueryString["active"];
            
            Label lblStartDate = (Label)e.Row.FindControl("lblStartDate");
            // Start and end dates may be empty and are then left as they are. The creation date
            // below is always parsed, so it must hold a valid date.
            if (lblStartDate.Text != "")
            {
                lblStartDate.Text = DateTime.Parse(lblStartDate.Text).ToString("yyyy-MM-dd");
            }

            Label lblEndDate = (Label)e.Row.FindControl("lblEndDate");
            if (lblEndDate.Text != "")
            {
                lblEndDate.Text = DateTime.Parse(lblEndDate.Text).ToString("yyyy-MM-dd");
            }

            Label lblBudget = (Label)e.Row.FindControl("lblBudget");
            // Shows the budget with one decimal and group separators; for example, 1234.56 shows
            // as 1,234.6 under an English culture.
            lblBudget.Text = String.ToDecimal(lblBudget.Text).ToString("N1");

            Label lblCreateDate = (Label)e.Row.FindControl("lblCreateDate");
            lblCreateDate.Text = DateTime.Parse(lblCreateDate.Text).ToString("yyyy-MM-dd HH:mm");

            Label lblType = (Label)e.Row.FindControl("lblType");
            // Replaces the stored type and status IDs with their CHS names for Activity_List,
            // matching the options Edit.aspx offers.
            lblType.Text = Sys.TypeID.GetTypeName("Activity_List", lblType.Text, "CHS");

            Label lblStatus = (Label)e.Row.FindControl("lblStatus");
            lblStatus.Text = Sys.StatusID.GetStatusName("Activity_List", lblStatus.Text, "CHS");
            
            String.ShowDel(e);
        }
    }
    protected void GridView1_RowCreated(object sender, GridViewRowEventArgs e)
    {
        // RowCreated fires for every row, header included, so the sort state is read from
        // ViewState here as well.
        AdminGridView.SetSortingRowCreated(e, (string)ViewState["OrderByKey"], (bool)ViewState["OrderByType"], GridView1);
        AdminGridView.SetDataRow(e, new string[] { "gvDelete" });
    }
    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        Activity.List activity = new Activity.List();
        int RowIndex = 0;
        if (e.CommandName == "_delete")
        {
            // For _delete, the argument is the row's index within the rows of the current page,
            // and the key comes from that row's lblID label. Every command ends with a rebind.
            RowIndex = Convert.ToInt32(e.CommandArgument);
            activity.DeleteData(int.Parse(((Label)GridView1.Rows[RowIndex].FindControl("lblID")).Text));
        }
        GridBind();
    }

    #endregion

}
