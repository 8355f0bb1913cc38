/*
 * Drives the fee pages through a signed-in Browser. The constructor, which xUnit runs before each
 * test, resets the tables to one estate and two owners, Li Lei as id 1 and Han Mei as id 2. One
 * test validates, saves and re-edits a fee; the other follows an owner's link to a fee list
 * filtered to that owner.
 */
using Xunit;

public class FeeTests
{
    public FeeTests()
    {
        Db.Clear("Community_List", "Owner_List", "Fee_List");
        Db.Execute("insert into Community_List (Name, Address) values ('North', 'Road')");
        Db.Execute("insert into Owner_List (Name, Contact) values ('Li Lei', '138'), ('Han Mei', '139')");
    }

    [Fact]
    public void FeeIsAddedWithItsOwnerAndEdited()
    {
        Browser browser = Browser.SignedIn();
        browser.Get("Fee/Edit.aspx");
        Assert.Contains("href=\"../Owner/Receiver.aspx\"", browser.Html);
        // No estate is chosen, so the estate alert comes before the name check; the next post
        // picks estate 1 but blanks the name to reach that second check.
        browser.Post(new() { ["txtName"] = "Water" }, "btnSave");
        Assert.Contains("请选择所属小区", browser.Text);
        browser.Post(new() { ["ddlCommunity"] = "1", ["txtName"] = "" }, "btnSave");
        Assert.Contains("请填写收费项目", browser.Text);
        browser.Post(new() { ["ddlCommunity"] = "1", ["txtName"] = "Water", ["ddlType"] = "1", ["ddlStatus"] = "1", ["txtAmount1"] = "88.5",
            ["txtAmount2"] = "80", ["txtStartDate"] = "2026-01-01", ["txtEndDate"] = "2026-12-31", ["txtDescription"] = "year", ["txtReceiverID"] = "2" }, "btnSave");
        Assert.EndsWith("/Fee/List.aspx?active=", browser.Url);
        // Amount2 posted as 80 lists as 80.0, and type 1 and status 1 show as their labels.
        Assert.Contains("North Water Han Mei 88.5 80.0 停车费 已缴", browser.Text);

        browser.Follow("Edit.aspx?id=");
        Assert.Equal("2026-12-31", browser.Value("txtEndDate"));
        Assert.Equal("Han Mei", browser.Value("txtReceiver"));
        Assert.Equal("88.50", browser.Value("txtAmount1"));
        // Only these two fields change; the count below shows that owner id 2 and type 1, loaded
        // into the form, survive the save, and that the blank start date is stored as null.
        browser.Post(new() { ["txtAmount2"] = "88.5", ["txtStartDate"] = "" }, "btnSave");
        Assert.Equal(1L, Db.Scalar("select count(*) from Fee_List where Amount2=88.5 and StartDate is null and fk_Owner=2 and TypeID=1"));
    }

    [Fact]
    public void FeeListOpenedFromAnOwnerShowsOnlyThatOwnersFees()
    {
        Db.Execute("insert into Fee_List (fk_Community, Name, fk_Owner, Amount1) values (1, 'Gas', 1, 10), (1, 'Power', 2, 20), (1, 'Heating', 2, 30)");
        Browser browser = Browser.SignedIn();
        browser.Get("Fee/List.aspx");
        Assert.Contains("Gas", browser.Text);
        Assert.Contains("Power", browser.Text);

        browser.Get("Owner/List.aspx");
        browser.Follow("../Fee/List.aspx?ownerId=");   // the first row is the newest owner, Han Mei
        Assert.Contains("Heating", browser.Text);
        Assert.Contains("Power", browser.Text);
        Assert.DoesNotContain("Gas", browser.Text);
    }
}
