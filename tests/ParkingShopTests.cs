/*
 * Covers the parking and shop list and edit pages: list labels and number formats, filters by
 * estate, name and contact, the order of validation, and values kept across edits. Before each
 * test the constructor recreates two estates, North as 1 and South as 2.
 */
using Xunit;

public class ParkingShopTests
{
    public ParkingShopTests()
    {
        Db.Clear("Community_List", "Parking_List", "Shop_List");
        Db.Execute("insert into Community_List (Name, Address) values ('North', 'Road'), ('South', 'Road')");
    }

    [Fact]
    public void ParkingListFiltersByEstateNameAndContact()
    {
        Db.Execute("insert into Community_List (Name, Address) values ('South Gate', 'Road')");
        Db.Execute("insert into Parking_List (fk_Community, Name, Owner, Contact, TypeID, StatusID, Rent) values (1, 'N-01', 'Li', '138', 1, 2, 300), (2, 'S-01', 'Wang', '139', 0, 0, 0), (2, 'S-02', '', '', 0, 0, 0), (3, 'G-01', '', '', 0, 0, 0)");
        Browser browser = Browser.SignedIn();
        browser.Get("Parking/List.aspx");
        // Type 1 and status 2 show as their labels, and rent 300 prints with no decimals.
        Assert.Contains("N-01 Li 138 300 地下车位 出售", browser.Text);
        Assert.Contains("S-02", browser.Text);
        browser.Post(new() { ["ddlCommunity"] = "2" }, "btnSearch");
        Assert.DoesNotContain("N-01", browser.Text);
        Assert.DoesNotContain("G-01", browser.Text);   // South Gate holds the name South, but is another estate
        browser.Post(new() { ["txtName"] = "02" }, "btnSearch");
        Assert.DoesNotContain("S-01", browser.Text);
        Assert.Contains("S-02", browser.Text);

        // Contact 139 in the query string keeps Wang's S-01; S-02, whose contact is empty, is
        // dropped.
        browser.Get("Parking/List.aspx?contact=139");
        Assert.Contains("S-01", browser.Text);
        Assert.DoesNotContain("N-01", browser.Text);
        Assert.DoesNotContain("S-02", browser.Text);
    }

    [Fact]
    public void ParkingSpaceIsAddedAndEdited()
    {
        Browser browser = Browser.SignedIn();
        browser.Get("Parking/Edit.aspx");
        // Carriage returns are stripped from both sides, so the title check holds whatever line
        // endings the page uses.
        Assert.Contains("<title>\r\n\t车位编辑\r\n</title>".Replace("\r", ""), browser.Html.Replace("\r", ""));
        browser.Post(new() { ["ddlCommunity"] = "1", ["ddlType"] = "1", ["ddlStatus"] = "1", ["txtName"] = "N-07", ["txtOwner"] = "Li",
            ["txtContact"] = "138", ["txtFloor"] = "B1", ["txtAera"] = "12.5", ["txtRent"] = "450", ["txtDescription"] = "corner" }, "btnSave");
        Assert.Contains("N-07 Li 138 450 地下车位 出租", browser.Text);

        browser.Follow("Edit.aspx?id=");
        Assert.Contains("车位编辑：N-07", browser.Text);
        // The area posted as 12.5 loads back with two decimals, as 12.50.
        Assert.Equal("12.50", browser.Value("txtAera"));
        Assert.Contains("corner", browser.Html);
        // Only rent changes; floor and estate from the first save must be kept.
        browser.Post(new() { ["txtRent"] = "500" }, "btnSave");
        Assert.Equal(1L, Db.Scalar("select count(*) from Parking_List where Name='N-07' and Rent=500 and Floor='B1' and fk_Community=1"));
    }

    [Fact]
    public void ParkingSpaceAndShopWithoutRequiredFieldsAreRefused()
    {
        // Both forms check in the same order: estate, name, owner, contact; each post fixes the
        // last failing field and blanks the next one.
        foreach (string page in new[] { "Parking/Edit.aspx", "Shop/Edit.aspx" })
        {
            Browser browser = Browser.SignedIn();
            browser.Get(page);
            browser.Post(new() { ["txtName"] = "X", ["txtOwner"] = "Li", ["txtContact"] = "138" }, "btnSave");
            Assert.Contains("请选择所属小区", browser.Text);
            browser.Post(new() { ["ddlCommunity"] = "1", ["txtName"] = "" }, "btnSave");
            Assert.Contains(page.StartsWith("Parking") ? "请填写车位名称" : "请填写商铺名称", browser.Text);
            browser.Post(new() { ["txtName"] = "X", ["txtOwner"] = "" }, "btnSave");
            Assert.Contains("请填写业主名称", browser.Text);
            browser.Post(new() { ["txtOwner"] = "Li", ["txtContact"] = "" }, "btnSave");
            Assert.Contains("请填写联系方式", browser.Text);
        }
        // The sum over both tables proves that none of the refused posts stored a row.
        Assert.Equal(0L, Db.Scalar("select (select count(*) from Parking_List) + (select count(*) from Shop_List)"));
    }

    [Fact]
    public void ShopListShowsWholeRentAndFiltersByContact()
    {
        Db.Execute("insert into Shop_List (fk_Community, Name, Owner, Contact, TypeID, StatusID, Rent) values (1, 'Bakery', 'Li', '138', 1, 1, 1234.56), (2, 'Florist', 'Wang', '139', 0, 0, 80)");
        Browser browser = Browser.SignedIn();
        browser.Get("Shop/List.aspx");
        // Rent 1234.56 is rounded to a whole number with a thousands separator: 1,235.
        Assert.Contains("Bakery Li 138 1,235 写字楼 出租", browser.Text);
        browser.Post(new() { ["ddlCommunity"] = "2" }, "btnSearch");
        Assert.DoesNotContain("Bakery", browser.Text);
        browser.Get("Shop/List.aspx?contact=138");
        Assert.DoesNotContain("Florist", browser.Text);
        Assert.Contains("Bakery", browser.Text);
    }

    [Fact]
    public void ShopIsAddedAndEdited()
    {
        Browser browser = Browser.SignedIn();
        browser.Get("Shop/Edit.aspx");
        browser.Post(new() { ["ddlCommunity"] = "2", ["ddlStatus"] = "2", ["txtName"] = "Bakery", ["txtOwner"] = "Li", ["txtContact"] = "138",
            ["txtFloor"] = "1F", ["txtAera1"] = "80", ["txtAera2"] = "60.5", ["txtFee"] = "300", ["txtRent"] = "5000" }, "btnSave");
        // Estate 2 shows as South, status 2 as its label, and rent 5000 as 5,000; no type is
        // posted, yet a type label is still shown.
        Assert.Contains("South Bakery Li 138 5,000 商铺 出售", browser.Text);

        browser.Follow("Edit.aspx?id=");
        Assert.Equal("60.50", browser.Value("txtAera2"));
        Assert.Equal("300.00", browser.Value("txtFee"));
        // Changing only the fee must keep both areas, the rent and the estate; areas and fee load
        // with two decimals, as 60.50 and 300.00.
        browser.Post(new() { ["txtFee"] = "320" }, "btnSave");
        Assert.Equal(1L, Db.Scalar("select count(*) from Shop_List where Fee=320 and Area1=80 and Area2=60.5 and Rent=5000 and fk_Community=2"));
    }
}
