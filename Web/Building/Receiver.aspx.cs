/*
 * Lets the user pick a receiver from View_User_List, with a keyword search over user name, full
 * name and department name; Building/Edit.aspx links here through hlReceiver. GridBind builds the
 * optional filter and binds the paged, sortable grid using the sort state kept in ViewState, and
 * search, paging and sorting all call it. Each row gets an avatar and a link that passes the
 * user's full name and ID to the client function setReceiver1.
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

public class Building_Receiver : MyPage, System.Web.SessionState.IRequiresSessionState
{
    protected HyperLink hlRemove;
    protected TextBox txtKeyword;
    protected LinkButton lnbSearch;
    protected GridView GridView1;
    protected Wuqi.Webdiyer.AspNetPager ListPager;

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
            // The remove link passes an empty name and an empty ID to setReceiver1, in the same
            // order the row links use.
            hlRemove.NavigateUrl = "javascript:setReceiver1('','');";

            ViewState["OrderByKey"] = "pk_User";
            ViewState["OrderByType"] = true;
            GridBind();

            Page.Title = "接收人";
        }
    }


    protected void lnbSearch_Click(object sender, EventArgs e)
    {
        GridBind();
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

        pager.TableName = "View_User_List";
        pager.strGetFields = "*";
        // With no keyword, no where text is assigned, and the pager's own setting stands. The
        // keyword is filtered once and reused for all three columns.
        if (txtKeyword.Text.Trim() != "")
        {
            string keyword = CheckSql.Filter(txtKeyword.Text.Trim());
            pager.where = "(UserName like '%" + keyword + "%' or FullName like '%" + keyword + "%' or DepartmentName like '%" + keyword + "%')";
        }

        pager.fldName = ViewState["OrderByKey"].ToString();
        pager.OrderType = (bool)ViewState["OrderByType"];

        GridView1.DataSource = pager.GetTable();
        GridView1.DataBind();
    }

    protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
    {
        string orderByKey = e.SortExpression;
        // Same toggle as the list pages: a repeated key flips the direction flag, and a new key
        // keeps it.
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
            // A non-empty thumbnail path is encrypted and served through Files.aspx. The link
            // opens the full image in a fancybox gallery, and the img asks for a 50,50 cut shown
            // at 25 pixels; the full name is attribute-encoded for the title. Users without a path
            // get the default user.png.
            if (((Label)e.Row.FindControl("lblThumbnail")).Text != "")
            {
                string _imgpath = "../Files.aspx?image=" + Security.EncryptString(((Label)e.Row.FindControl("lblThumbnail")).Text);
                ((Label)e.Row.FindControl("lblThumbnail")).Text = "<a href=\"" + _imgpath + "\" class=\"fancybox fancybox.image\" data-fancybox-group=\"gallery\" title=\"" + HttpUtility.HtmlAttributeEncode(((Label)e.Row.FindControl("lblFullName")).Text) + "\"><img src=\"" + _imgpath + "&cut=50,50\" class=\"img-circle\" style=\"width:25px; height:25px;\" /></a>";
            }
            else
            {
                ((Label)e.Row.FindControl("lblThumbnail")).Text = "<a href=\"#\"><img src=\"../Images/user.png\" class=\"img-circle\" style=\"width:25px; height:25px;\" /></a>";
            }

            HyperLink gvAdd = (HyperLink)e.Row.FindControl("gvAdd");
            // The name is first JavaScript-string encoded for the quoted argument, then
            // percent-encoded, because it sits inside a javascript: URL that the browser decodes
            // before running. The ID is placed as bound.
            gvAdd.NavigateUrl = "javascript:setReceiver1('" + Uri.EscapeDataString(HttpUtility.JavaScriptStringEncode(((Label)e.Row.FindControl("lblFullName")).Text)) + "','" + ((Label)e.Row.FindControl("lblID")).Text + "');";
        }
    }
}
