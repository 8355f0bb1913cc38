/*
 * Searchable, sortable, paged list of fee records. Page_Load seeds ViewState with pk_Fee as the
 * sort key and descending order. Every event handler (search, paging, sorting, row command) ends
 * in GridBind, which rebuilds the filter from the controls and query string and asks AdminPager
 * for one page of View_Fee_List. RowCreated and RowDataBound then decorate each row with sort
 * marks, delete-button arguments, encrypted edit links and formatted values. Sort state lives only
 * in ViewState, so it lasts across postbacks but not across a fresh visit.
 */
using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using MojoCube.Api.Text;
using MojoCube.Api.UI;
using MojoCube.Office;
using Fee = MojoCube.Office.Fee;
using Sys = MojoCube.Office.Sys;
using String = MojoCube.Office.String;

public class Fee_List : MyPage
{
    protected HyperLink hlAdd;
    protected DropDownList ddlCommunity;
    protected TextBox txtName;
    protected GridView GridView1;
    protected HtmlGenericControl NoneDiv;
    protected Wuqi.Webdiyer.AspNetPager ListPager;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            Sql.DropDownListBind(ddlCommunity, "Community_List", "Name", "pk_Community", null, "Name", "asc", new ListItem("", ""));

            hlAdd.NavigateUrl = "Edit.aspx?active=" + Request.QueryString["active"];
            ViewState["OrderByKey"] = "pk_Fee";
            ViewState["OrderByType"] = true;
            GridBind();

            Title = "收费管理";
        }
    }

    protected void btnSearch_Click(object sender, EventArgs e)
    {
        GridBind();
    }

    protected void btnClear_Click(object sender, EventArgs e)
    {
        // A fresh GET resets the search boxes and the ViewState sort and keeps only active. Any
        // ownerId filter in the current URL is dropped as well.
        Response.Redirect("List.aspx?active=" + Request.QueryString["active"]);
    }

    protected void ListPager_PageChanged(object sender, EventArgs e)
    {
        GridBind();
    }

    private void GridBind()
    {
        AdminPager pager = new AdminPager(ListPager);
        pager.PageSize = String.PageSize();
        pager.ConnStr = Connection.ConnString();
        pager.TableName = "View_Fee_List";
        pager.strGetFields = "*";

        // Starting from 1=1 lets each condition be appended with " and " whether or not earlier
        // ones were added. For example, community 3 and the name water give 1=1 and fk_Community=3
        // and Name like '%water%'.
        string where = "1=1";
        // The blank first item means all communities. int.Parse keeps the appended value numeric.
        if (ddlCommunity.SelectedItem.Text.Trim() != "")
        {
            where = where + " and fk_Community=" + int.Parse(ddlCommunity.SelectedValue);
        }
        // CheckSql.Filter doubles each single quote, so a'b becomes a''b inside the like literal.
        if (txtName.Text.Trim() != "")
        {
            where = where + " and Name like '%" + CheckSql.Filter(txtName.Text.Trim()) + "%'";
        }
        // The owner list links here with the owner's encrypted id.
        if (!string.IsNullOrEmpty(Request.QueryString["ownerId"]))
        {
            where = where + " and fk_Owner=" + int.Parse(Security.DecryptString(Request.QueryString["ownerId"]));
        }
        pager.where = where;

        // Key and direction come from ViewState, as set by Page_Load and then toggled by
        // GridView1_Sorting.
        pager.fldName = ViewState["OrderByKey"].ToString();
        pager.OrderType = (bool)ViewState["OrderByType"];

        GridView1.DataSource = pager.GetTable();
        GridView1.DataBind();
        GridView1.AlternatingRowStyle.BackColor = System.Drawing.Color.FromArgb(16382457);

        // NoneDiv shows only when the current page returns no rows.
        NoneDiv.Visible = GridView1.Rows.Count == 0;
    }

    protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
    {
        // Clicking the column already sorted flips its direction. Clicking another column switches
        // the key but keeps the current direction.
        if (ViewState["OrderByKey"].ToString() == e.SortExpression)
        {
            ViewState["OrderByType"] = !(bool)ViewState["OrderByType"];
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

            // EncryptString uses a fresh random IV, so the same id yields a different link on each
            // bind, and Edit.aspx decrypts it back. The following lines also reformat the bound
            // text: creation time as yyyy-MM-dd HH:mm, type and status codes as their CHS names,
            // and amounts with one decimal.
            string id = Security.EncryptString(((Label)e.Row.FindControl("lblID")).Text);
            ((HyperLink)e.Row.FindControl("gvEdit")).NavigateUrl = "Edit.aspx?id=" + id + "&active=" + Request.QueryString["active"];
            ((Label)e.Row.FindControl("lblCreateDate")).Text = DateTime.Parse(((Label)e.Row.FindControl("lblCreateDate")).Text).ToString("yyyy-MM-dd HH:mm");
            ((Label)e.Row.FindControl("lblType")).Text = Sys.TypeID.GetTypeName("Fee_List", ((Label)e.Row.FindControl("lblType")).Text, "CHS");
            ((Label)e.Row.FindControl("lblStatus")).Text = Sys.StatusID.GetStatusName("Fee_List", ((Label)e.Row.FindControl("lblStatus")).Text, "CHS");
            ((Label)e.Row.FindControl("lblAmount1")).Text = String.ToDecimal(((Label)e.Row.FindControl("lblAmount1")).Text).ToString("N1");
            ((Label)e.Row.FindControl("lblAmount2")).Text = String.ToDecimal(((Label)e.Row.FindControl("lblAmount2")).Text).ToString("N1");

            String.ShowDel(e);
        }
    }

    protected void GridView1_RowCreated(object sender, GridViewRowEventArgs e)
    {
        // RowCreated runs whenever rows are recreated, including on postback, so each delete
        // button already has its row-index CommandArgument when GridView1_RowCommand fires.
        AdminGridView.SetSortingRowCreated(e, (string)ViewState["OrderByKey"], (bool)ViewState["OrderByType"], GridView1);
        AdminGridView.SetDataRow(e, new string[] { "gvDelete" });
    }

    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "_delete")
        {
            // The argument is the row index from SetDataRow, and the key is read back from that
            // row's lblID. The GridBind that follows also pulls the page index back if deleting
            // the last row of the final page removed that page.
            int index = Convert.ToInt32(e.CommandArgument);
            new Fee.List().DeleteData(int.Parse(((Label)GridView1.Rows[index].FindControl("lblID")).Text));
        }
        GridBind();
    }
}
