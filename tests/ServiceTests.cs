/*
 * Drives the complaint, repair, device and activity pages through adding, listing, searching and
 * editing. It then checks the rules that the edit pages share: a required estate and a required
 * title or name, and a cap of ten rows per module table. Before each test the constructor empties
 * the module tables and recreates estates North as 1 and South as 2.
 */
using Xunit;

public class ServiceTests
{
    public ServiceTests()
    {
        Db.Clear("Community_List", "Complain_List", "Repair_List", "Device_List", "Activity_List", "Building_List",
            "Owner_List", "Parking_List", "Shop_List", "Fee_List");
        Db.Execute("insert into Community_List (Name, Address) values ('North', 'Road'), ('South', 'Road')");
    }

    [Fact]
    public void ComplaintIsAddedListedByEstateAndTitleAndEdited()
    {
        Db.Execute("insert into Complain_List (fk_Community, Title, StatusID) values (2, 'Lift broken', 2)");
        Browser browser = Browser.SignedIn();
        browser.Get("Complain/Edit.aspx");
        browser.Post(new() { ["ddlCommunity"] = "1", ["ddlStatus"] = "1", ["txtTitle"] = "Noise at night", ["txtDescription"] = "loud",
            ["txtName"] = "Li", ["txtContact"] = "138" }, "btnSave");
        // The save lands on the list, which shows the new complaint and the seeded South one;
        // status 1 shows as its label.
        Assert.Contains("North Noise at night Li 138 处理中", browser.Text);
        Assert.Contains("South Lift broken", browser.Text);
        // The title search keeps only the lift row; clearing the title and picking estate 1 then
        // keeps only the new complaint.
        browser.Post(new() { ["txtTitle"] = "Lift" }, "btnSearch");
        Assert.DoesNotContain("Noise", browser.Text);
        Assert.Contains("已处理", browser.Text);
        browser.Post(new() { ["txtTitle"] = "", ["ddlCommunity"] = "1" }, "btnSearch");
        Assert.DoesNotContain("Lift", browser.Text);

        browser.Follow("Edit.aspx?id=");
        Assert.Equal("138", browser.Value("txtContact"));
        browser.Post(new() { ["ddlStatus"] = "2" }, "btnSave");
        Assert.Equal(1L, Db.Scalar("select count(*) from Complain_List where Title='Noise at night' and StatusID=2 and Description='loud'"));
    }

    [Fact]
    public void RepairIsAddedListedAndEdited()
    {
        Browser browser = Browser.SignedIn();
        browser.Get("Repair/Edit.aspx");
        browser.Post(new() { ["ddlCommunity"] = "2", ["ddlStatus"] = "1", ["txtTitle"] = "Leaking pipe", ["txtDescription"] = "room 3" }, "btnSave");
        Assert.Contains("South Leaking pipe 维修中", browser.Text);
        // Estate 1 has no repairs, so the grid shows its empty-data text.
        browser.Post(new() { ["ddlCommunity"] = "1" }, "btnSearch");
        Assert.Contains("暂无数据", browser.Text);

        browser.Get("Repair/List.aspx");
        browser.Follow("Edit.aspx?id=");
        Assert.Contains("room 3", browser.Html);
        browser.Post(new() { ["ddlStatus"] = "2", ["txtTitle"] = "Leaking pipe fixed" }, "btnSave");
        Assert.Contains("Leaking pipe fixed 已完成", browser.Text);
    }

    [Fact]
    public void DeviceIsAddedWithItsNumbersListedAndEdited()
    {
        Db.Execute("insert into Device_List (fk_Community, Name, Price) values (1, 'Pump_2', 10)");
        Browser browser = Browser.SignedIn();
        browser.Get("Device/Edit.aspx");
        // An unparsable buy date is refused with an alert, and the count stays at the one seeded
        // row.
        browser.Post(new() { ["ddlCommunity"] = "1", ["txtName"] = "Lift motor", ["txtBuyDate"] = "next spring" }, "btnSave");
        Assert.Contains("请填写正确的购买日期", browser.Text);
        Assert.Equal(1L, Db.Scalar("select count(*) from Device_List"));
        // An unparsable use time does not block the save; it is stored as 0, as the edit form
        // later shows. Price 1234.56 lists as 1,234.6.
        browser.Post(new() { ["ddlCommunity"] = "1", ["txtName"] = "Lift motor", ["txtBrand"] = "Acme", ["txtPrice"] = "1234.56",
            ["txtQty"] = "2", ["txtBuyDate"] = "2025-03-04", ["txtUseTime"] = "not a number" }, "btnSave");
        Assert.Contains("North Lift motor Acme 1,234.6 2 2025-03-04", browser.Text);
        browser.Post(new() { ["txtName"] = "motor" }, "btnSearch");
        Assert.DoesNotContain("Pump", browser.Text);

        browser.Follow("Edit.aspx?id=");
        Assert.Equal("0", browser.Value("txtUseTime"));
        Assert.Equal("2025-03-04", browser.Value("txtBuyDate"));
        // A blank buy date is stored as null, while price and quantity stay as saved.
        browser.Post(new() { ["txtUseTime"] = "8", ["txtBuyDate"] = "" }, "btnSave");
        Assert.Equal(1L, Db.Scalar("select count(*) from Device_List where UseTime=8 and BuyDate is null and Price=1234.56 and Qty=2"));
    }

    [Fact]
    public void ActivityIsAddedListedSortedAndEdited()
    {
        Db.Execute("insert into Activity_List (fk_Community, Title, Budget) values (2, 'Autumn fair', 50)");
        Browser browser = Browser.SignedIn();
        browser.Get("Activity/Edit.aspx");
        browser.Post(new() { ["ddlCommunity"] = "1", ["ddlType"] = "1", ["ddlStatus"] = "2", ["txtTitle"] = "Spring party", ["txtPlace"] = "Hall",
            ["txtBudget"] = "1500", ["txtTarget"] = "all", ["txtResult"] = "fun", ["txtStartDate"] = "2026-04-01", ["txtEndDate"] = "2026-04-02" }, "btnSave");
        // Budget 1500 lists as 1,500.0, and type 1 and status 2 as their labels.
        Assert.Contains("North Spring party Hall 2026-04-01 2026-04-02 1,500.0 节日活动 已结束", browser.Text);

        browser.Post(new(), "GridView1|Sort$Title");   // a new key keeps the descending order
        Assert.Matches("Spring party.*Autumn fair", browser.Text);
        // Sorting by the same key again flips the order to ascending.
        browser.Post(new(), "GridView1|Sort$Title");
        Assert.Matches("Autumn fair.*Spring party", browser.Text);
        browser.AllowErrors = true;
        browser.Post(new(), "GridView1|Sort$Password");   // not one of the grid's columns: refused
        Assert.Contains("Invalid postback or callback argument", browser.Text);
        browser.AllowErrors = false;
        // The list is reloaded because the refused postback left an error page rather than the
        // form.
        browser.Get("Activity/List.aspx");
        browser.Post(new() { ["txtTitle"] = "Spring" }, "btnSearch");
        Assert.DoesNotContain("Autumn", browser.Text);

        browser.Follow("Edit.aspx?id=");
        Assert.Equal("Hall", browser.Value("txtPlace"));
        Assert.Equal("2026-04-02", browser.Value("txtEndDate"));
        browser.Post(new() { ["txtResult"] = "great" }, "btnSave");
        Assert.Equal(1L, Db.Scalar("select count(*) from Activity_List where Result='great' and Budget=1500 and Target='all' and TypeID=1"));
    }

    /// <summary>
    /// Each case posts both a title and a name, so one dictionary fits forms with either field; the
    /// estate alert comes first, then the page's own alert once estate 1 is chosen.
    /// </summary>
    [Theory]
    [InlineData("Complain/Edit.aspx", "请填写投诉标题")]
    [InlineData("Repair/Edit.aspx", "请填写维修标题")]
    [InlineData("Device/Edit.aspx", "请填写设备名称")]
    [InlineData("Activity/Edit.aspx", "请填写活动标题")]
    public void RecordWithoutEstateOrTitleIsRefused(string page, string alert)
    {
        Browser browser = Browser.SignedIn();
        browser.Get(page);
        browser.Post(new() { ["txtTitle"] = "T", ["txtName"] = "T" }, "btnSave");
        Assert.Contains("请选择所属小区", browser.Text);
        browser.Post(new() { ["ddlCommunity"] = "1", ["txtTitle"] = "", ["txtName"] = "" }, "btnSave");
        Assert.Contains(alert, browser.Text);
        // The sum over all four tables proves that no refused post stored a row in any module.
        Assert.Equal(0L, Db.Scalar("select (select count(*) from Complain_List) + (select count(*) from Repair_List) + (select count(*) from Device_List) + (select count(*) from Activity_List)"));
    }

    [Theory]
    [InlineData("Community", "Name, Address", "'C', 'R'")]
    [InlineData("Building", "fk_Community, Name", "1, 'B'")]
    [InlineData("Owner", "Name, Contact", "'O', '1'")]
    [InlineData("Parking", "fk_Community, Name, Owner, Contact", "1, 'P', 'O', '1'")]
    [InlineData("Shop", "fk_Community, Name, Owner, Contact", "1, 'S', 'O', '1'")]
    [InlineData("Fee", "fk_Community, Name", "1, 'F'")]
    [InlineData("Complain", "fk_Community, Title", "1, 'T'")]
    [InlineData("Repair", "fk_Community, Title", "1, 'T'")]
    [InlineData("Device", "fk_Community, Name", "1, 'D'")]
    [InlineData("Activity", "fk_Community, Title", "1, 'T'")]
    public void TheFreeEditionStopsAtTenRowsForNewAndEditedRows(string module, string columns, string values)
    {
        string table = module + "_List";
        // Community rows are the estates themselves, so the constructor's two are cleared; this
        // way nine seeded rows plus the tenth post make exactly ten. The other modules keep those
        // estates, so estate 1 stays selectable.
        if (module == "Community")
        {
            Db.Clear(table);
        }
        for (int i = 0; i < 9; i++)
        {
            Db.Execute($"insert into {table} ({columns}) values ({values})");
        }
        Browser browser = Browser.SignedIn();
        browser.Get(module + "/Edit.aspx");
        // The post carries every field that any of the ten forms requires, so the same dictionary
        // passes validation on each page.
        browser.Post(new() { ["ddlCommunity"] = "1", ["txtName"] = "Tenth", ["txtTitle"] = "Tenth", ["txtAddress"] = "R", ["txtOwner"] = "O", ["txtContact"] = "1" }, "btnSave");
        Assert.Equal(10L, Db.Scalar($"select count(*) from {table}"));

        browser.Get(module + "/Edit.aspx");
        browser.Post(new() { ["ddlCommunity"] = "1", ["txtName"] = "Eleventh", ["txtTitle"] = "Eleventh", ["txtAddress"] = "R", ["txtOwner"] = "O", ["txtContact"] = "1" }, "btnSave");
        Assert.Contains("alert('免费版用户限制为10个", browser.Html);
        Assert.Equal(10L, Db.Scalar($"select count(*) from {table}"));

        browser.Get(module + "/List.aspx");
        browser.Follow("Edit.aspx?id=");
        // Editing an existing row is refused too at ten rows, so the changed name or title never
        // reaches the table.
        browser.Post(new() { ["txtName"] = "Changed", ["txtTitle"] = "Changed" }, "btnSave");
        Assert.Contains("alert('免费版用户限制为10个", browser.Html);
        Assert.Equal(0L, Db.Scalar($"select count(*) from {table} where {(columns.Contains("Title") ? "Title" : "Name")}='Changed'"));
    }
}
