/*
 * Lists buildings from View_Building_List in a paged, sortable grid with a community filter and a
 * name search, and deletes rows on request. GridBind assembles the WHERE text, applies the sort
 * key and direction kept in ViewState, and binds the grid; page load, search, paging, sorting and
 * row commands all end in it. The two ViewState sort entries are set in Page_Load before the first
 * GridBind, because GridBind and GridView1_RowCreated cast them directly. Each data row gets an
 * encrypted edit link that Building/Edit.aspx decrypts.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using MojoCube.Api.UI;
using MojoCube.Api.Text;
using MojoCube.Office;
using MojoCube.Office.Building;

public class Building_List : MyPage, System.Web.SessionState.IRequiresSessionState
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
    protected Wuqi.Webdiyer.AspNetPager ListPager;

    /// <summary>
    /// Hides the base member and returns the current context's profile cast to DefaultProfile.
    /// </summary>
    protected new System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)Context.Profile;
        }
    }
    protected new HttpApplication ApplicationInstance
    {
        get
        {
            return Context.ApplicationInstance;
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            Sql.DropDownListBind(ddlCommunity, "Community_List", "Name", "pk_Community", null, "Name", "asc", new ListItem("", ""));

            hlAdd.NavigateUrl = "Edit.aspx?active=" + Request.QueryString["active"];
            ViewState["OrderByKey"] = "pk_Building";
            ViewState["OrderByType"] = true;
            GridBind();

            Page.Title = "楼栋管理";
        }
    }

    protected void btnSearch_Click(object sender, EventArgs e)
    {
        GridBind();
    }
    /// <summary>
    /// Redirecting reloads the page without its postback state, so the filters clear and the sort
    /// returns to pk_Building.
    /// </summary>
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
        AdminPager pager = new AdminPager(ListPager);
        pager.PageSize = MojoCube.Office.String.PageSize();
        pager.ConnStr = Connection.ConnString();

        pager.TableName = "View_Building_List";
        pager.strGetFields = "*";

        string where = "1=1";
        // The blank first item means all communities. Otherwise the value is parsed to int before
        // it joins the SQL text.
        if (ddlCommunity.SelectedItem.Text.Trim() != "")
        {
            where = where + " and fk_Community=" + int.Parse(ddlCommunity.SelectedValue);
        }
        // The name is passed through CheckSql.Filter and matched anywhere in Name with LIKE.
        if (txtName.Text.Trim() != "")
        {
            where = where + " and Name like '%" + CheckSql.Filter(txtName.Text.Trim()) + "%'";
        }
        pager.where = where;

        pager.fldName = ViewState["OrderByKey"].ToString();
        pager.OrderType = (bool)ViewState["OrderByType"];

        GridView1.DataSource = pager.GetTable();
        GridView1.DataBind();

        GridView1.AlternatingRowStyle.BackColor = System.Drawing.Color.FromArgb(16382457);

        #region 没有数据时，显示提示
        if (GridView1.Rows.Count == 0)
        {
            NoneDiv.Visible = true;
        }
        else
        {
            NoneDiv.Visible = false;
        }
        #endregion
    }
    protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
    {
        string orderByKey = e.SortExpression;
        // The same key flips the direction flag, while a new key keeps the current flag. So the
        // first click on a new column sorts it in whatever direction was last used.
        if (ViewState["OrderByKey"].ToString() == orderByKey)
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
    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            e.Row.Attributes.Add("onclick", "selectRow('" + e.Row.ClientID + "')");

            // The key is encrypted before it goes into the edit link. The creation date is then
            // reformatted, so it must parse as a date.
            string pk = Security.EncryptString(((Label)e.Row.FindControl("lblID")).Text);
            ((HyperLink)e.Row.FindControl("gvEdit")).NavigateUrl = "Edit.aspx?id=" + pk + "&active=" + Request.QueryString["active"];
            ((Label)e.Row.FindControl("lblCreateDate")).Text = DateTime.Parse(((Label)e.Row.FindControl("lblCreateDate")).Text).ToString("yyyy-MM-dd HH:mm");
            MojoCube.Office.String.ShowDel(e);
        }
    }
    protected void GridView1_RowCreated(object sender, GridViewRowEventArgs e)
    {
        // Runs for every row, including the header, and passes the current sort key and direction
        // from ViewState.
        AdminGridView.SetSortingRowCreated(e, (string)ViewState["OrderByKey"], (bool)ViewState["OrderByType"], GridView1);
        AdminGridView.SetDataRow(e, new string[] { "gvDelete" });
    }

    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        List list = new List();

        int Index = 0;
        if (e.CommandName == "_delete")
        {
            // The command argument is the row's index among the rows on the current page, and its
            // lblID gives the key to delete. Every command, delete or not, ends in a rebind.
            Index = Convert.ToInt32(e.CommandArgument);
            list.DeleteData(Int32.Parse(((Label)GridView1.Rows[Index].FindControl("lblID")).Text));
        }

        GridBind();
    }
}
