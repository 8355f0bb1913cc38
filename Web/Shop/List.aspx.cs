/*
 * Paged, sortable list of shops read from View_Shop_List, filtered by community, name and a
 * contact query value. Page_Load fills the community list, stores sort key pk_Shop with order flag
 * true in ViewState, and binds. Search, page change, sorting and delete all rebind through
 * GridBind, which reads that state. Each bound row gets an encrypted edit link, a formatted date,
 * type and status names, and rent text. GridView1_RowCommand handles the delete command.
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
using Sys = MojoCube.Office.Sys;
using MojoCube.Api.Text;
using MojoCube.Api.UI;
using String = MojoCube.Office.String;

using Wuqi.Webdiyer; 
public partial class Shop_List : MojoCube.Api.UI.MyPage
{

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            //下拉列表初始化
            Sql.DropDownListBind(this.ddlCommunity,
                "Community_List", "Name", "pk_Community", null, "Name", "asc",
                new ListItem("", ""));

            // The add link carries no id, so Edit.aspx inserts a new shop.
            hlAdd.NavigateUrl = "Edit.aspx?active=" + Request.QueryString["active"];
            this.ViewState["OrderByKey"] = "pk_Shop";
            this.ViewState["OrderByType"] = true;
            GridBind();

            this.Title = "商铺管理";
        }
    }

    protected void btnSearch_Click(object sender, EventArgs e)
    {
        GridBind();
    }
    protected void btnClear_Click(object sender, EventArgs e)
    {
        // Clearing reloads the page with a fresh GET. This empties the filters and puts the sort
        // back to pk_Shop.
        Response.Redirect("List.aspx?active=" + Request.QueryString["active"]);
    }
    protected void ListPager_PageChanged(object sender, EventArgs e)
    {
        GridBind();
    }

    private void GridBind()
    {
        AdminPager ap = new AdminPager(ListPager);
        ap.PageSize = String.PageSize();
        ap.ConnStr = Connection.ConnString();
        ap.TableName = "View_Shop_List";
        ap.strGetFields = "*";

        string strWhere = "1=1";
        // The community filter applies only when a non-blank item is chosen. Its value goes
        // through int.Parse before it is joined into the SQL text.
        if (ddlCommunity.SelectedItem.Text.Trim() != "")
        {
            strWhere = strWhere + " and fk_Community=" + int.Parse(ddlCommunity.SelectedValue);
        }

        if (txtName.Text.Trim() != "")
        {
            // The name matches anywhere in Name; the text passes through CheckSql.Filter first.
            strWhere = strWhere + " and Name like '%" + CheckSql.Filter(txtName.Text.Trim()) + "%'";
        }

        if (Request.QueryString["contact"] != "")
        {
            strWhere = strWhere + " and Contact like '%" + CheckSql.Filter(Request.QueryString["contact"]) + "%'";
        }

        ap.where = strWhere;
        ap.fldName = this.ViewState["OrderByKey"].ToString();
        ap.OrderType = (bool)this.ViewState["OrderByType"];
        GridView1.DataSource = ap.GetTable();
        GridView1.DataBind();
        GridView1.AlternatingRowStyle.BackColor = System.Drawing.Color.FromArgb(16382457);

        // NoneDiv appears only when the bound page has no rows.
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
        string fldName = e.SortExpression;
        // Example: with the key at pk_Shop, clicking Name switches the key and keeps the flag.
        // Clicking Name again flips the flag.
        if (this.ViewState["OrderByKey"].ToString() == fldName)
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
        if (e.Row.RowType ==
        DataControlRowType.DataRow)
        {
            // Clicking anywhere in the row calls the page script selectRow with the row's client
            // ID.
            e.Row.Attributes.Add("onclick", "selectRow('" + e.Row.ClientID + "')");
            // The row ID is encrypted for the edit link, and Edit.aspx decrypts it back into its
            // key.
            string id = Security.EncryptString(((Label)e.Row.FindControl("lblID")).Text);
            ((HyperLink)e.Row.FindControl("gvEdit")).NavigateUrl = "Edit.aspx?id=" + id + "&active=" + Request.QueryString["active"];

            ((Label)e.Row.FindControl("lblCreateDate")).Text
                = DateTime.Parse(((Label)e.Row.FindControl("lblCreateDate")).Text
                ).ToString("yyyy-MM-dd HH:mm");

            ((Label)e.Row.FindControl("lblType")).Text = Sys.TypeID.GetTypeName("Shop_List", ((Label)e.Row.FindControl("lblType")).Text, "CHS");
            ((Label)e.Row.FindControl("lblStatus")).Text = Sys.StatusID.GetStatusName("Shop_List", ((Label)e.Row.FindControl("lblStatus")).Text, "CHS");
            ((Label)e.Row.FindControl("lblRent")).Text = String.ToDecimal(((Label)e.Row.FindControl("lblRent")).Text).ToString("N0");
            
            String.ShowDel(e);
        }
    }


    protected void GridView1_RowCreated(object sender, GridViewRowEventArgs e)
    {
        // Runs for every created row, including the header. It receives the current sort key and
        // flag from ViewState.
        AdminGridView.SetSortingRowCreated(e, (string)this.ViewState["OrderByKey"],
            (bool)this.ViewState["OrderByType"], this.GridView1);

        AdminGridView.SetDataRow(e, new string[] { "gvDelete" });

    }

    /// <summary>
    /// "_delete" carries the index of the row within the current page. The key is read from that
    /// row's lblID label. Any command rebinds the grid afterwards.
    /// </summary>
    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        Shop.List sl = new Shop.List();

        int rowIndex = 0;
        if (e.CommandName == "_delete")
        {
            rowIndex = Convert.ToInt32(e.CommandArgument);
            sl.DeleteData(int.Parse(((Label)GridView1.Rows[rowIndex].FindControl("lblID")).Text));
        }
        GridBind();
    }

}
