/*
 * Shared helpers for the office pages. Connection reads the ConnString connection string from
 * configuration and runs one-value queries on a new Npgsql connection per call. Sql builds select,
 * count and sum statements from table, field and where text supplied by the caller, and fills
 * drop-down lists. String holds the page size, alert HTML, lenient number parsing and the
 * ID-number check. TypeID and StatusID turn a numeric id into a display name through Sys_TypeID
 * and Sys_StatusID.
 */
using System;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.Web;
using System.Web.UI.WebControls;
using Npgsql;

namespace MojoCube.Office
{
    public static class Connection
    {
        public static string ConnString()
        {
            // If no connection string named ConnString is configured, the indexer returns null and
            // this line throws NullReferenceException.
            return ConfigurationManager.ConnectionStrings["ConnString"].ConnectionString;
        }

        /// <summary>
        /// Returns the first column of the first row. ExecuteScalar gives null when the query
        /// returns no rows, which TypeID.Name turns into an empty string.
        /// </summary>
        internal static object Scalar(string sql, params NpgsqlParameter[] parameters)
        {
            using (NpgsqlConnection conn = new NpgsqlConnection(ConnString()))
            using (NpgsqlCommand cmd = new NpgsqlCommand(sql, conn))
            {
                cmd.Parameters.AddRange(parameters);
                conn.Open();
                return cmd.ExecuteScalar();
            }
        }
    }

    public static class Sql
    {
        public static void DropDownListBind(DropDownList ddl, string table, string textField, string valueField,
            string where, string orderField, string orderType, ListItem firstItem = null)
        {
            // The pieces are joined verbatim, so each argument must already be valid SQL text, and
            // an empty where drops the clause. Example: Sys_TypeID, TypeName_CHS, ID,
            // TableName='Owner_Car', ID, asc gives "select TypeName_CHS, ID from Sys_TypeID where
            // TableName='Owner_Car' order by ID asc".
            string sql = "select " + textField + ", " + valueField + " from " + table
                + (string.IsNullOrEmpty(where) ? "" : " where " + where)
                + " order by " + orderField + " " + orderType;
            DataTable rows = new DataTable();
            using (NpgsqlDataAdapter adapter = new NpgsqlDataAdapter(sql, Connection.ConnString()))
            {
                adapter.Fill(rows);
            }
            // Clearing first means binding twice does not duplicate entries. firstItem, when
            // given, stays above all query rows.
            ddl.Items.Clear();
            if (firstItem != null)
            {
                ddl.Items.Add(firstItem);
            }
            foreach (DataRow row in rows.Rows)
            {
                // Column 0 becomes the visible text and column 1 the value, matching the
                // textField, valueField order of the select.
                ddl.Items.Add(new ListItem(row[0].ToString(), row[1].ToString()));
            }
        }

        public static void ddlFindByValue(DropDownList ddl, string value)
        {
            ListItem item = ddl.Items.FindByValue(value);
            // If the value is not found, the current selection is left unchanged.
            if (item != null)
            {
                // A DropDownList may not render with two items selected, so the old selection is
                // cleared before the new one is set.
                ddl.ClearSelection();
                item.Selected = true;
            }
        }

        public static int GetResultCount(string table, string where)
        {
            // where is required here; callers pass "1=1" to count every row.
            return Convert.ToInt32(Connection.Scalar("select count(*) from " + table + " where " + where));
        }

        public static decimal GetResultSum(string table, string field, string where)
        {
            // coalesce turns the null sum over zero matching rows into 0, so Convert.ToDecimal
            // receives a number.
            return Convert.ToDecimal(Connection.Scalar("select coalesce(sum(" + field + "), 0) from " + table + " where " + where));
        }
    }

    public static class String
    {
        public static int PageSize()
        {
            // int.Parse throws if the PageSize app setting is missing or not an integer.
            return int.Parse(ConfigurationManager.AppSettings["PageSize"]);
        }

        public static string ShowAlert(string type, string text)
        {
            // Only the message text is HTML-encoded. type becomes part of the CSS class, so
            // callers pass a fixed word; ShowAlert("danger", "a<b") yields <div class="alert
            // alert-danger">a&lt;b</div>.
            return "<div class=\"alert alert-" + type + "\">" + HttpUtility.HtmlEncode(text) + "</div>";
        }

        /// <summary>Asks for a confirmation before the row's delete button posts back.</summary>
        public static void ShowDel(GridViewRowEventArgs e)
        {
            // The as cast and null check skip rows that have no gvDelete control. The confirm
            // returns false on cancel, which stops the click from posting back.
            WebControl delete = e.Row.FindControl("gvDelete") as WebControl;
            if (delete != null)
            {
                delete.Attributes["onclick"] = "return confirm('确定要删除吗？');";
            }
        }

        public static int ToInt(string text)
        {
            int value;
            // Null, empty or non-numeric text gives 0, so ToInt("abc") is 0 and ToInt("12") is 12.
            // The edit pages rely on this to store 0 for an unset link.
            return int.TryParse(text, out value) ? value : 0;
        }

        public static decimal ToDecimal(string text)
        {
            decimal value;
            // Parsing uses the current culture, so the decimal separator follows the server;
            // failure gives 0.
            return decimal.TryParse(text, out value) ? value : 0;
        }

        /// <summary>An 18-character mainland ID number: 17 digits, a real birth date at 7-14, and the check digit (0-9 or X).</summary>
        public static bool CheckChinaIDCardNumberFormat(string number)
        {
            // Null or wrong length is rejected before any character is indexed.
            if (number == null || number.Length != 18)
            {
                return false;
            }
            int[] weights = { 7, 9, 10, 5, 8, 4, 2, 1, 6, 3, 7, 9, 10, 5, 8, 4, 2 };
            int sum = 0;
            for (int i = 0; i < 17; i++)
            {
                if (number[i] < '0' || number[i] > '9')
                {
                    return false;
                }
                // Each of the first 17 characters must be a digit; each digit is multiplied by its
                // weight and added to sum. The first non-digit ends the check.
                sum += (number[i] - '0') * weights[i];
            }
            DateTime birth;
            // Characters 6 to 13 must parse exactly as yyyyMMdd in the invariant culture, so a
            // month 13 or a 30th of February fails.
            if (!DateTime.TryParseExact(number.Substring(6, 8), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out birth))
            {
                return false;
            }
            // sum % 11 indexes the check string. Seventeen '1' digits give a weighted sum of 100,
            // and 100 % 11 = 1, so the 18th character must be '0'. A lower-case x is accepted
            // because of ToUpperInvariant.
            return char.ToUpperInvariant(number[17]) == "10X98765432"[sum % 11];
        }
    }
}

namespace MojoCube.Office.Sys
{
    public static class TypeID
    {
        public static string GetTypeName(string table, string id, string language)
        {
            // language picks the column suffix, so CHS reads TypeName_CHS; table and id go as
            // parameters.
            return Name("select TypeName_" + language + " from Sys_TypeID where TableName=@table and ID=@id", table, id);
        }

        internal static string Name(string sql, string table, string id)
        {
            object name = Connection.Scalar(sql, new Npgsql.NpgsqlParameter("table", table),
                new Npgsql.NpgsqlParameter("id", MojoCube.Office.String.ToInt(id)));
            // With no matching row the result is null and becomes ""; a DBNull name also prints as
            // "".
            return name == null ? "" : name.ToString();
        }
    }

    public static class StatusID
    {
        public static string GetStatusName(string table, string id, string language)
        {
            // Reuses TypeID.Name, which works for any query that selects one name column and takes
            // @table and @id.
            return TypeID.Name("select StatusName_" + language + " from Sys_StatusID where TableName=@table and ID=@id", table, id);
        }
    }
}
