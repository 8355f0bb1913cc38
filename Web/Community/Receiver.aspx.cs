/*
 * Shows a paged, sortable list of users from View_User_List. Each row's add link passes the user's
 * full name and id to the client-side setReceiver1 function, and the remove link calls it with two
 * empty strings to clear the choice. One keyword is matched against user name, full name and
 * department name. Sort column and direction are kept in ViewState, and every search, page change
 * and sort rebinds the grid through GridBind.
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
using String = MojoCube.Office.String;

public partial class Community_Receiver : MyPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            hlRemove.NavigateUrl = "javascript:setReceiver1('','');";
            ViewState["OrderByKey"] = "pk_User";
            ViewState["OrderByType"] = true;
            GridBind();
            Title = "接收人";
        }
    }
    #region ButtonClick
    protected void lnbSearch_Click(object sender, EventArgs e)
    {
        GridBind();
    }
    #endregion

    protected void ListPager_PageChanged(object sender, EventArgs e)
    {
        GridBind();
    }
    //数据绑定函数
    private void GridBind()
    {
        AdminPager pager = new AdminPager(ListPager);
        pager.PageSize = String.PageSize();
        pager.ConnStr = Connection.ConnString();

        pager.TableName = "View_User_List";
        pager.strGetFields = "*";

        // With no keyword, pager.where is not set here at all, so whatever the pager holds by
        // default applies.
        if (txtKeyword.Text.Trim() != "")
        {
            // Quotes are doubled once, and the result is reused in all three LIKE clauses.
            string strKeyword = SqlLiteral(txtKeyword.Text.Trim());  
            pager.where = "(UserName like '%" + strKeyword + "%' or FullName like '%" + strKeyword + "%' or DepartmentName like '%" + strKeyword + "%')";
        }

        pager.fldName = ViewState["OrderByKey"].ToString();
        pager.OrderType = (bool)ViewState["OrderByType"];
        GridView1.DataSource = pager.GetTable();
        GridView1.DataBind();       
    }

    private static string SqlLiteral(string value)
    {
        return value.Replace("'", "''");
    }
   

    #region GirdEvent
    protected void GridView1_Sorting(object sender, GridViewSortEventArgs e)
    {
        string strSortExpression = e.SortExpression;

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
            // lblThumbnail arrives holding the stored image path and is replaced by HTML markup. A
            // non-empty path becomes a fancybox gallery link, and an empty one becomes the default
            // user icon.
            if (((Label)e.Row.FindControl("lblThumbnail")).Text != "")
            {
                // The path passes through Security.EncryptString before it enters the Files.aspx
                // query string. The same URL with &cut=50,50 appended serves the 25-pixel
                // thumbnail, and the full name is attribute-encoded for the title.
                string strImage = "../Files.aspx?image=" + Security.EncryptString(((Label)e.Row.FindControl("lblThumbnail")).Text);
                ((Label)e.Row.FindControl("lblThumbnail")).Text = "<a href=\"" + strImage + "\" class=\"fancybox fancybox.image\" data-fancybox-group=\"gallery\" title=\"" + HttpUtility.HtmlAttributeEncode(((Label)e.Row.FindControl("lblFullName")).Text) + "\"><img src=\"" + strImage + "&cut=50,50\" class=\"img-circle\" style=\"width:25px; height:25px;\" /></a>";
            }
            else
            {
                ((Label)e.Row.FindControl("lblThumbnail")).Text = "<a href=\"#\"><img src=\"../Images/user.png\" class=\"img-circle\" style=\"width:25px; height:25px;\" /></a>";
            }

            HyperLink hlAdd = (HyperLink)e.Row.FindControl("gvAdd");
            // The name is first made safe for a single-quoted JavaScript string, then
            // percent-encoded because the browser decodes a javascript: URL before running it. For
            // example, Li Ming becomes Li%20Ming in the href and Li Ming again in the call. The id
            // is inserted as bound.
            hlAdd.NavigateUrl = "javascript:setReceiver1('" + Uri.EscapeDataString(HttpUtility.JavaScriptStringEncode(((Label)e.Row.FindControl("lblFullName")).Text)) + "','" + ((Label)e.Row.FindControl("lblID")).Text + "');";
            
        }
    }
    #endregion
}
