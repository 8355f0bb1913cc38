/*
 * Shows repair records from View_Repair_List in a paged, sortable grid, filtered by community and
 * title text. GridBind is the single path that builds the where clause and sort order from the
 * controls and ViewState and rebinds the grid. First load, search, page change, sorting and row
 * commands all end by calling it. The sort column and direction live in ViewState and must be set
 * in Page_Load before the first bind, because GridBind, RowCreated and Sorting all read them. Each
 * row gets an edit link with its encrypted id, and delete removes a row by the id in its lblID
 * label.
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
using MojoCube.Office.Repair;
using MojoCube.Api.Text;
using MojoCube.Api.UI;
using Wuqi.Webdiyer;

public class Repair_List : MyPage, System.Web.SessionState.IRequiresSessionState
{
    protected HyperLink hlAdd;
    protected Label Label10;
    protected DropDownList ddlCommunity;
    protected Label Label9;
    protected TextBox txtTitle;
    protected Button btnSearch;
    protected Button btnClear;
    protected GridView GridView1;
    protected HtmlGenericControl NoneDiv;
    protected AspNetPager ListPager;

    protected System.Web.Profile.DefaultProfile Profile { get { return (System.Web.Profile.DefaultProfile)Context.Profile; } }
    protected HttpApplication ApplicationInstance { get { return Context.ApplicationInstance; } }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            Sql.DropDownListBind(ddlCommunity, "Community_List", "Name", "pk_Community", null, "Name", "asc", new ListItem("", ""));
            hlAdd.NavigateUrl = "Edit.aspx?active=" + Request.QueryString["active"];
            // Initial sort is by primary key with OrderByType true; these values persist across
            // postbacks.
            ViewState["OrderByKey"] = "pk_Repair";
            ViewState["OrderByType"] = true;
            GridBind();
            Title = "维修管理"; 
        }
    }

    protected void btnSearch_Click(object sender, EventArgs e)
    {
        GridBind();
    }

    protected void btnClear_Click(object sender, EventArgs e)
    {
        // A fresh GET discards ViewState and control values, so filters and sort order reset to
        // the Page_Load defaults.
        Response.Redirect("List.aspx?active=" + Request.QueryString["active"]);
    }


    protected void ListPager_PageChanged(object sender, EventArgs e)
    {
        // Rebinds with the filters currently in the controls and the stored sort state.
        GridBind();
    }

    void GridBind()
    {
        AdminPager objAdminPager = new AdminPager(ListPager);
        objAdminPager.PageSize = MojoCube.Office.String.PageSize();
        objAdminPager.ConnStr = MojoCube.Office.Connection.ConnString();

        objAdminPager.TableName = "View_Repair_List";
    
        objAdminPager.strGetFields = "*";

        // Starting from 1=1 lets each filter append with " and ", e.g. community 3 and title
        // "pump" give "1=1 and fk_Community=3 and Title like '%pump%'" when Filter leaves the text
        // unchanged.
        string sWhere = "1=1";

        if (ddlCommunity.SelectedItem.Text.Trim() != "")
        {
            // The blank item is skipped by the text test above, so int.Parse only sees real
            // community keys.
            sWhere = sWhere + " and fk_Community=" + int.Parse(ddlCommunity.SelectedValue);
        }

         if (txtTitle.Text.Trim() != "")
        {
            sWhere = sWhere + " and Title like '%" + CheckSql.Filter(txtTitle.Text.Trim()) + "%'";
        }

        objAdminPager.where = sWhere;
        objAdminPager.fldName = ViewState["OrderByKey"].ToString();
        objAdminPager.OrderType = (bool)ViewState["OrderByType"];

        GridView1.DataSource = objAdminPager.GetTable();
        GridView1.DataBind();

        GridView1.AlternatingRowStyle.BackColor = System.Drawing.Color.FromArgb(16382457);

        // NoneDiv is shown only when the bound page has no rows.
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
        string sortExpression = e.SortExpression;

        // Clicking the current sort column flips OrderByType; clicking another column switches to
        // it and keeps the existing direction.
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
            ViewState["OrderByKey"] = e.SortExpression;
        }

        GridBind();
    }

    protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Clicking anywhere on a row passes its client id to selectRow.
            e.Row.Attributes.Add("onclick", "selectRow('" + e.Row.ClientID + "')");

            // The id is encrypted here and decrypted by Edit.aspx before int.Parse.
            string encryptID = Security.EncryptString(((Label)e.Row.FindControl("lblID")).Text);

            //编辑链接
            ((HyperLink)e.Row.FindControl("gvEdit")).NavigateUrl = "Edit.aspx?id=" + encryptID + "&active=" + Request.QueryString["active"];


             ((Label)e.Row.FindControl("lblCreateDate")).Text = DateTime.Parse(((Label)e.Row.FindControl("lblCreateDate")).Text).ToString("yyyy-MM-dd HH:mm");

             ((Label)e.Row.FindControl("lblStatus")).Text = MojoCube.Office.Sys.StatusID.GetStatusName("Repair_List", ((Label)e.Row.FindControl("lblStatus")).Text, "CHS");

            //删除按钮提示
            MojoCube.Office.String.ShowDel(e);
        }
    }

    protected void GridView1_RowCreated(object sender, GridViewRowEventArgs e)
    {
        // RowCreated fires for every row type, so the header can show the current sort column and
        // direction.
        AdminGridView.SetSortingRowCreated(e, (string)ViewState["OrderByKey"], (bool)ViewState["OrderByType"], GridView1);
        AdminGridView.SetDataRow(e, new string[] { "gvDelete" });
    }


    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        MojoCube.Office.Repair.List objRepair_List = new MojoCube.Office.Repair.List();
        int index = 0;

        //删除
        if (e.CommandName == "_delete")
        {
            // CommandArgument is taken as the row's index within the grid's current rows, which
            // locates the lblID label holding the key.
            index = Convert.ToInt32(e.CommandArgument);
            objRepair_List.DeleteData(int.Parse(((Label)GridView1.Rows[index].FindControl("lblID")).Text));
        }

        // The rebind runs after any command, refreshing the grid once a row is deleted.
        GridBind();
    }

}
