/*
 * Checks sign-in end to end: without a session, a list page redirects to the login page; a wrong
 * password stays there with an error alert; and the right one reaches the home page, which links
 * to all ten module lists.
 */
using System.Collections.Generic;
using Xunit;

public class SignInTests
{
    [Fact]
    public void WrongPasswordStaysRightOneReachesTheLinksAndNoSessionGoesToLogin()
    {
        Browser browser = new Browser();
        browser.Get("Community/List.aspx");
        Assert.EndsWith("/Login.aspx", browser.Url);

        browser.Post(new() { ["txtUserName"] = "admin", ["txtPassword"] = "wrong" }, "btnLogin");
        Assert.EndsWith("/Login.aspx", browser.Url);
        Assert.Contains("用户名或密码错误", browser.Text);

        browser.Post(new() { ["txtUserName"] = "admin", ["txtPassword"] = "admin123" }, "btnLogin");
        Assert.EndsWith("/Default.aspx", browser.Url);
        foreach (string list in new[] { "Community", "Building", "Owner", "Parking", "Shop", "Fee", "Complain", "Repair", "Device", "Activity" })
        {
            Assert.Contains("href=\"" + list + "/List.aspx\"", browser.Html);
        }
    }
}
