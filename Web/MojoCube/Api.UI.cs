/*
 * Shared web helpers for the admin pages. MyPage gates signed-in pages, and AdminPager runs the
 * count and page queries against PostgreSQL for an AspNetPager. AdminGridView adds sort marks and
 * row-index arguments while a GridView creates its rows, and Script queues a startup script.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using Npgsql;
using Wuqi.Webdiyer;

namespace MojoCube.Api.UI
{
    /// <summary>
    /// Base of every signed-in page: a request without Session["UserID"] goes to the sign-in page.
    /// </summary>
    public class MyPage : Page
    {
        protected override void OnPreInit(EventArgs e)
        {
            // Response.Redirect with one argument ends the request, so base.OnPreInit and the
            // page's own handlers don't run for a visitor without a session.
            if (Session["UserID"] == null)
            {
                Response.Redirect("~/Login.aspx");
            }
            base.OnPreInit(e);
        }
    }

    /// <summary>
    /// Fills an AspNetPager from a table or view: counts the rows into RecordCount and returns the current page.
    /// </summary>
    public class AdminPager
    {
        /// <summary>
        /// The caller's pager control: GetTable writes RecordCount, PageSize and CurrentPageIndex
        /// straight back into it.
        /// </summary>
        private readonly AspNetPager pager;

        public int PageSize;
        public string ConnStr;
        public string TableName;
        public string strGetFields;
        public string where;
        public string fldName;
        public bool OrderType;   // true = descending

        public AdminPager(AspNetPager pager)
        {
            this.pager = pager;
        }

        public DataTable GetTable()
        {
            // An empty where adds no clause, so the count and page queries cover the whole table.
            string whereText = string.IsNullOrEmpty(where) ? "" : " where " + where;
            DataTable table = new DataTable();
            using (NpgsqlConnection conn = new NpgsqlConnection(ConnStr))
            {
                conn.Open();
                using (NpgsqlCommand count = new NpgsqlCommand("select count(*) from " + TableName + whereText, conn))
                {
                    // The count and page size are given to the pager before its PageCount is
                    // compared with the current index below.
                    pager.RecordCount = Convert.ToInt32(count.ExecuteScalar());
                }
                pager.PageSize = PageSize;
                // The index is pulled back when rows have disappeared. With 21 rows at 10 per
                // page, deleting one row while on page 3 leaves 2 pages, so the index becomes 2.
                if (pager.CurrentPageIndex > pager.PageCount)
                {
                    pager.CurrentPageIndex = pager.PageCount;
                }
                string sql = "select " + strGetFields + " from " + TableName + whereText
                    + " order by " + fldName + (OrderType ? " desc" : " asc")
                    + " limit @limit offset @offset";
                using (NpgsqlCommand cmd = new NpgsqlCommand(sql, conn))
                {
                    cmd.Parameters.AddWithValue("limit", PageSize);
                    // The offset skips all earlier pages: page 3 at size 10 gives offset 20, which
                    // returns rows 21 to 30.
                    cmd.Parameters.AddWithValue("offset", (pager.CurrentPageIndex - 1) * PageSize);
                    using (NpgsqlDataAdapter adapter = new NpgsqlDataAdapter(cmd))
                    {
                        adapter.Fill(table);
                    }
                }
            }
            return table;
        }
    }

    public static class AdminGridView
    {
        /// <summary>Marks the header of the sorted column with the sort direction.</summary>
        public static void SetSortingRowCreated(GridViewRowEventArgs e, string key, bool type, GridView grid)
        {
            // Only the header row gets sort marks, and other row types return at once.
            if (e.Row.RowType != DataControlRowType.Header)
            {
                return;
            }
            // Both bounds are checked so a column without a matching header cell is never indexed.
            for (int i = 0; i < grid.Columns.Count && i < e.Row.Cells.Count; i++)
            {
                if (grid.Columns[i].SortExpression != "" && grid.Columns[i].SortExpression == key)
                {
                    // When type is true (descending) the header gets ▼, otherwise ▲.
                    e.Row.Cells[i].Controls.Add(new Literal { Text = type ? " ▼" : " ▲" });
                }
            }
        }

        /// <summary>Gives each named button of a data row the row index as its CommandArgument.</summary>
        public static void SetDataRow(GridViewRowEventArgs e, string[] names)
        {
            if (e.Row.RowType != DataControlRowType.DataRow)
            {
                return;
            }
            foreach (string name in names)
            {
                IButtonControl button = e.Row.FindControl(name) as IButtonControl;
                if (button != null)
                {
                    // The index is stored as text, and GridView1_RowCommand converts it back with
                    // Convert.ToInt32.
                    button.CommandArgument = e.Row.RowIndex.ToString();
                }
            }
        }
    }

    public static class Script
    {
        public static void RunScript(Page page, string js)
        {
            // Every call uses the key "RunScript" with the page's type, so a second call in the
            // same request is ignored. The true argument wraps the code in script tags.
            page.ClientScript.RegisterStartupScript(page.GetType(), "RunScript", js, true);
        }
    }
}
