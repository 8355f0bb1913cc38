/*
 * Sign-in page built on Page rather than MyPage, so it stays reachable without a session.
 * btnLogin_Click looks up the user with parameters for the name and for the MD5 hash of the typed
 * password. On a match it stores the two ids that MyPage and the edit pages read from the session.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Npgsql;
using MojoCube.Office;

/// <summary>
/// Sign-in: checks the user name and password against User_List and keeps the user and department in the session.
/// </summary>
public class Login : Page
{
    protected HtmlGenericControl AlertDiv;
    protected TextBox txtUserName;
    protected TextBox txtPassword;

    protected void Page_Load(object sender, EventArgs e)
    {
        Title = "登录";
    }

    protected void btnLogin_Click(object sender, EventArgs e)
    {
        using (NpgsqlConnection conn = new NpgsqlConnection(Connection.ConnString()))
        using (NpgsqlCommand cmd = new NpgsqlCommand(
            "select pk_User, fk_Department from User_List where UserName=@name and Password=md5(@password)", conn))
        {
            // The name is trimmed but the password is not, so leading or trailing spaces count as
            // part of the password.
            cmd.Parameters.AddWithValue("name", txtUserName.Text.Trim());
            cmd.Parameters.AddWithValue("password", txtPassword.Text);
            conn.Open();
            using (NpgsqlDataReader reader = cmd.ExecuteReader())
            {
                // A wrong name and a wrong password give the same message, since both simply
                // return no row.
                if (!reader.Read())
                {
                    AlertDiv.InnerHtml = MojoCube.Office.String.ShowAlert("danger", "用户名或密码错误");
                    return;
                }
                Session["UserID"] = reader.GetInt32(0);
                Session["DepartmentID"] = reader.GetInt32(1);
            }
        }
        // The redirect runs only after the using blocks have closed the reader and the connection.
        Response.Redirect("Default.aspx");
    }
}
