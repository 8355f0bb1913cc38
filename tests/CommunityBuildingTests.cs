/*
 * Browser-driven tests of the estate (Community) and building pages. Each test signs in as admin,
 * posts forms the way the pages do, and checks both the rendered text and the stored rows through
 * Db. The constructor empties Community_List and Building_List with identity restart. Since xUnit
 * creates a new instance for each test, every test starts with no estates or buildings, and rows
 * inserted in a test get keys from 1.
 */
using System.Net;
using System.Text.Json;
using System.Text.RegularExpressions;
using Xunit;

public class CommunityBuildingTests
{
    public CommunityBuildingTests()
    {
        // Restarting identity lets tests name keys 1 and 2 directly.
        Db.Clear("Community_List", "Building_List");
    }

    [Fact]
    public void EstateListSearchesSortsPagesAndResets()
    {
        // Eleven estates plus O'Neil Garden make 12 rows. At ten a page, newest first, page 1
        // holds O'Neil Garden and Estate 11 down to 03, and page 2 holds 02 and 01.
        for (int i = 1; i <= 11; i++)
        {
            Db.Execute($"insert into Community_List (Name, Address) values ('Estate {i:00}', 'Road {i:00}')");
        }
        // The doubled quote stores a single apostrophe, which the name search must later match.
        Db.Execute("insert into Community_List (Name, Address) values ('O''Neil Garden', 'Harbour Street')");
        Browser browser = Browser.SignedIn();
        browser.Get("Community/List.aspx");
        Assert.Matches("O'Neil Garden.*Estate 11.*Estate 03", browser.Text);   // newest first, ten a page
        Assert.DoesNotContain("Estate 02", browser.Text);

        // Posts __EVENTTARGET ListPager with argument 2, which moves the pager to page 2.
        browser.Post(new(), "ListPager|2");
        Assert.Contains("Estate 01", browser.Text);
        Assert.DoesNotContain("Estate 05", browser.Text);

        browser.Post(new() { ["txtName"] = "O'Neil" }, "btnSearch");
        Assert.Contains("O'Neil Garden", browser.Text);
        Assert.DoesNotContain("Estate 11", browser.Text);

        browser.Post(new() { ["txtName"] = "", ["txtAddress"] = "Road 07" }, "btnSearch");
        Assert.Matches("Estate 07", browser.Text);
        Assert.DoesNotContain("Estate 08", browser.Text);

        browser.Post(new() { ["txtAddress"] = "" }, "GridView1|Sort$Name");    // a new key keeps the direction
        Assert.Matches("O'Neil Garden.*Estate 11", browser.Text);
        browser.Post(new(), "GridView1|Sort$Name");                          // the same key again reverses it
        Assert.Matches("Estate 01.*Estate 10", browser.Text);

        browser.Post(new() { ["txtName"] = "nothing like this" }, "btnSearch");
        Assert.Contains("暂无数据", browser.Text);
        browser.Post(new(), "btnClear");
        Assert.Equal("", browser.Value("txtName"));
        Assert.Contains("O'Neil Garden", browser.Text);
    }

    [Fact]
    public void EstateIsAddedWithItsResponsibleUserAndEdited()
    {
        Browser browser = Browser.SignedIn();
        browser.Get("Community/Receiver.aspx");
        // A trailing bar posts the link button as a postback target with an empty argument.
        browser.Post(new() { ["txtKeyword"] = "物业管理部" }, "lnbSearch|");
        // The source is percent-decoded first, because the row links are percent-encoded.
        Assert.Contains("javascript:setReceiver1('管理员','1');", System.Uri.UnescapeDataString(browser.Source));
        Assert.Contains("href=\"javascript:setReceiver1('','');\"", browser.Source);

        browser.Get("Community/Edit.aspx");
        Assert.Contains("<a id=\"hlReceiver\" rel=\"opener\" href=\"Receiver.aspx\" target=\"_blank\">", browser.Html);   // the picker writes into its opener
        // Receiver ID 1 must be stored as fk_User 1, and fk_Department 1 is checked with it.
        browser.Post(new() { ["txtName"] = "Sunny Estate", ["txtAddress"] = "1 Main Road", ["txtReceiver"] = "管理员", ["txtReceiverID"] = "1" }, "btnSave");
        Assert.Contains("/Community/List.aspx", browser.Url);
        Assert.Equal(1L, Db.Scalar("select count(*) from Community_List where Name='Sunny Estate' and fk_User=1 and fk_Department=1"));

        // Follows the first encrypted edit link in the list.
        browser.Follow("Edit.aspx?id=");
        Assert.Equal("1 Main Road", browser.Value("txtAddress"));
        Assert.Equal("管理员", browser.Value("txtReceiver"));
        browser.Post(new() { ["txtName"] = "Sunny Estate II" }, "btnSave");
        Assert.Contains("Sunny Estate II", browser.Text);
        // One row after the second save shows it updated the estate instead of inserting another.
        Assert.Equal(1L, Db.Scalar("select count(*) from Community_List"));
    }

    [Fact]
    public void PickersShowAndPassAUsersFullNameAsText()
    {
        // The name holds a double quote, HTML tags, an apostrophe and %27. Each of these would
        // change under missing HTML, script or percent encoding.
        const string name = "Li \"<b>Bo</b>' 100%27";
        Db.Execute("delete from User_List where UserName='quoted'");
        Db.Execute("insert into User_List (fk_Department, UserName, FullName, ImagePath) values (1, 'quoted', 'Li \"<b>Bo</b>'' 100%27', 'face.png')");
        try
        {
            foreach (string page in new[] { "Community/Receiver.aspx", "Building/Receiver.aspx" })
            {
                Browser browser = Browser.SignedIn();
                browser.Get(page);
                // No raw tag may reach the page; the name must appear only as text.
                Assert.DoesNotContain("<b>", browser.Html);
                Assert.Contains(name, browser.Text);
                Assert.Equal(name, WebUtility.HtmlDecode(Regex.Match(browser.Html, "title=\"([^\"]*)\"").Groups[1].Value));
                // A javascript: link is percent-decoded by the browser, then run as script.
                string script = System.Uri.UnescapeDataString(Regex.Match(browser.Source, "javascript:setReceiver1\\('[^\"]*(?=\">选择</a>)").Value);
                // Captures the single-quoted script argument, allowing backslash escapes, and a
                // numeric ID.
                Match call = Regex.Match(script, "^javascript:setReceiver1\\('((?:[^'\\\\]|\\\\.)*)','(\\d+)'\\);$");
                Assert.True(call.Success, script);
                // Reading the captured escapes as a JSON string recovers the text the script
                // receives.
                Assert.Equal(name, JsonSerializer.Deserialize<string>("\"" + call.Groups[1].Value + "\""));
            }
        }
        finally
        {
            // The added user is removed even when an assertion fails.
            Db.Execute("delete from User_List where UserName='quoted'");
        }
    }

    [Fact]
    public void EstateWithoutNameOrAddressIsRefused()
    {
        Browser browser = Browser.SignedIn();
        browser.Get("Community/Edit.aspx");
        // Each missing field is refused with its own message.
        browser.Post(new() { ["txtName"] = "", ["txtAddress"] = "somewhere" }, "btnSave");
        Assert.Contains("请填写小区名称", browser.Text);
        browser.Post(new() { ["txtName"] = "Estate", ["txtAddress"] = "" }, "btnSave");
        Assert.Contains("请填写小区地址", browser.Text);
        // Neither refused post may store a row.
        Assert.Equal(0L, Db.Scalar("select count(*) from Community_List"));
    }

    [Fact]
    public void EstateIsDeletedFromTheList()
    {
        Db.Execute("insert into Community_List (Name, Address) values ('Old Estate', 'Road')");
        Browser browser = Browser.SignedIn();
        browser.Get("Community/List.aspx");
        Assert.Contains("return confirm(", browser.Html);
        // Posts the delete link of the first data row directly; the confirm prompt only runs in a
        // browser.
        browser.Post(new(), "GridView1$ctl02$gvDelete|");
        Assert.Contains("暂无数据", browser.Text);
        Assert.Equal(0L, Db.Scalar("select count(*) from Community_List"));
    }

    [Fact]
    public void BuildingIsAddedInItsEstateListedAndEdited()
    {
        // North and South get keys 1 and 2, so South Tower belongs to South.
        Db.Execute("insert into Community_List (Name, Address) values ('North', 'Road'), ('South', 'Road')");
        Db.Execute("insert into Building_List (fk_Community, Name) values (2, 'South Tower')");
        Browser browser = Browser.SignedIn();
        browser.Get("Building/Receiver.aspx");
        Assert.Contains("javascript:setReceiver1('管理员','1');", System.Uri.UnescapeDataString(browser.Source));

        browser.Get("Building/Edit.aspx");
        // Without a community chosen, the save is refused before the name is checked.
        browser.Post(new() { ["txtName"] = "Block A" }, "btnSave");
        Assert.Contains("请选择所属小区", browser.Text);
        browser.Post(new() { ["ddlCommunity"] = "1", ["txtName"] = "" }, "btnSave");
        Assert.Contains("请填写楼栋名称", browser.Text);
        browser.Post(new() { ["ddlCommunity"] = "1", ["txtName"] = "Block A", ["txtUnit"] = "3", ["txtOwners"] = "60", ["txtReceiverID"] = "1" }, "btnSave");
        Assert.Equal(1L, Db.Scalar("select count(*) from Building_List where Name='Block A' and fk_Community=1 and Unit='3' and fk_User=1 and fk_Department=1"));

        // Filtering on estate 1 must show Block A and hide South Tower.
        browser.Post(new() { ["ddlCommunity"] = "1" }, "btnSearch");
        Assert.Contains("Block A", browser.Text);
        Assert.DoesNotContain("South Tower", browser.Text);

        browser.Follow("Edit.aspx?id=");
        Assert.Equal("60", browser.Value("txtOwners"));
        Assert.Equal("管理员", browser.Value("txtReceiver"));
        // The edit form must reselect the building's estate.
        Assert.Matches("<option selected=\"selected\" value=\"1\">North", browser.Html);
        browser.Post(new() { ["txtUnit"] = "4" }, "btnSave");
        // The second save changes the unit and does not add a second row.
        Assert.Equal(1L, Db.Scalar("select count(*) from Building_List where Name='Block A' and Unit='4'"));
    }
}
