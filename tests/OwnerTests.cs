/*
 * Exercises the owner pages: the list with its per-owner counts, links, search and delete; the add
 * and edit form with its parent picker and ID number check; and the car list and car form with
 * their owner and parking pickers. The constructor empties the owner-related tables before each
 * test, so the ids in each test follow its own inserts.
 */
using System.Text.RegularExpressions;
using Xunit;

public class OwnerTests
{
    public OwnerTests()
    {
        Db.Clear("Owner_List", "Owner_Car", "Shop_List", "Parking_List", "Fee_List", "House_List");
    }

    [Fact]
    public void OwnerListShowsDetailsAndCountsAndDeletes()
    {
        Db.Execute("insert into Owner_List (Name, Contact, Sex, Birthday, TypeID, StatusID) values ('Li Lei', '138001', 0, '1990-05-06', 0, 0), ('Han Mei', '139002', 1, null, 1, 1)");
        Db.Execute("insert into Shop_List (Name, Contact) values ('Shop 1', '139002')");
        Db.Execute("insert into Parking_List (Name, Contact) values ('P1', '139002'), ('P2', '139002'), ('P3', '138001')");
        Db.Execute("insert into Owner_Car (Name, fk_Owner) values ('Car 1', 2)");
        Db.Execute("insert into Fee_List (Name, fk_Owner, StatusID, Amount1) values ('Fee A', 2, 0, 100), ('Fee B', 2, 0, 20.5), ('Fee C', 2, 1, 900)");
        Browser browser = Browser.SignedIn();
        browser.Get("Owner/List.aspx");
        // Of the five figures after status, the last four are Han Mei's shops (Shop 1 with contact
        // 139002), parking spaces (P1, P2), cars (Car 1 with fk_Owner 2) and unpaid fees: 100 +
        // 20.5 = 120.5, because Fee C has StatusID 1 and is left out.
        Assert.Contains("2 Han Mei 139002 女 家属 迁出 0 1 2 1 120.5", browser.Text);
        // Li Lei's only match is P3, so his fee total prints as 0.0, while Han Mei's null birthday
        // leaves no date in her row.
        Assert.Contains("1 Li Lei 138001 男 1990-05-06 业主 入住 0 0 1 0 0.0", browser.Text);
        // The shop, parking and car links filter by contact, while the fee link carries an owner
        // id and shows the 120.5 total.
        Assert.Contains("href=\"../Shop/List.aspx?contact=139002&active=134,140\"", browser.Source);
        Assert.Contains("href=\"../Parking/List.aspx?contact=139002&active=134,142\"", browser.Source);
        Assert.Contains("href=\"../Owner/Car.aspx?contact=139002&active=144,148\"", browser.Source);
        Assert.Matches("href=\"../Fee/List.aspx\\?ownerId=[\\w-]+&active=161,162\">120.5", browser.Source);

        // 1380 is part of 138001 and not of 139002, so only Li Lei remains.
        browser.Post(new() { ["txtContact"] = "1380" }, "btnSearch");
        Assert.Contains("Li Lei", browser.Text);
        Assert.DoesNotContain("Han Mei", browser.Text);
        browser.Post(new() { ["txtContact"] = "", ["txtName"] = "Han" }, "btnSearch");
        Assert.DoesNotContain("Li Lei", browser.Text);
        // The event target is the delete button in the grid's first data row, which after the name
        // search is Han Mei's.
        browser.Post(new(), "GridView1$ctl02$gvDelete|");
        Assert.Equal(0L, Db.Scalar("select count(*) from Owner_List where Name='Han Mei'"));
    }

    [Fact]
    public void OwnerIsAddedWithParentPickedAmongTypeZeroAndEdited()
    {
        Db.Execute("insert into Owner_List (Name, Contact, TypeID) values ('Parent Wang', '131', 0), ('Tenant Zhao', '132', 2), ('Parent Sun', '133', 0)");
        Browser browser = Browser.SignedIn();
        browser.Get("Owner/Edit.aspx");
        Assert.Contains("href=\"Receiver.aspx?type=0\"", browser.Html);
        // The picker asks for type 0, so the tenant with TypeID 2 is absent, and the keyword 131
        // then narrows the two parents to Parent Wang.
        browser.Follow("Receiver.aspx?type=0");
        Assert.Contains("Parent Wang", browser.Text);
        Assert.DoesNotContain("Tenant Zhao", browser.Text);
        browser.Post(new() { ["txtKeyword"] = "131" }, "lnbSearch|");
        Assert.DoesNotContain("Parent Sun", browser.Text);
        // The name is passed URL-encoded, with its space as %20, together with the owner id.
        Assert.Contains("javascript:setReceiver1('Parent%20Wang','1');", browser.Source);

        browser.Get("Owner/Edit.aspx");
        // Name is checked before contact: the first post blanks only the name, the second only the
        // contact.
        browser.Post(new() { ["txtName"] = "", ["txtContact"] = "1" }, "btnSave");
        Assert.Contains("请填写人员名称", browser.Text);
        browser.Post(new() { ["txtName"] = "Zhang San", ["txtContact"] = "" }, "btnSave");
        Assert.Contains("请填写联系方式", browser.Text);
        browser.Post(new()
        {
            ["txtName"] = "Zhang San", ["txtContact"] = "135", ["ddlType"] = "1", ["ddlStatus"] = "1", ["ddlSex"] = "1",
            ["txtBirthday"] = "1985-02-03", ["txtIDNumber"] = "11010519491231002X", ["txtSocialMedia"] = "zs", ["txtJob"] = "teacher",
            ["txtAddress"] = "Room 1", ["txtReceiver"] = "Parent Wang", ["txtReceiverID"] = "1"
        }, "btnSave");
        Assert.Contains("Zhang San", browser.Text);

        browser.Get("Owner/List.aspx");
        // The newest owner is listed first, so this edit link opens Zhang San rather than a seeded
        // parent.
        browser.Follow("Edit.aspx?id=");
        Assert.Equal("Zhang San", browser.Value("txtName"));
        Assert.Equal("1985-02-03", browser.Value("txtBirthday"));
        Assert.Equal("Parent Wang", browser.Value("txtReceiver"));
        Assert.Matches("<option selected=\"selected\" value=\"1\">女", browser.Html);
        browser.Post(new() { ["txtJob"] = "doctor" }, "btnSave");
        // Only the job changes; parent id 1, sex 1 and type 1 from the first save must be kept.
        Assert.Equal(1L, Db.Scalar("select count(*) from Owner_List where Name='Zhang San' and Job='doctor' and ParentID=1 and Sex=1 and TypeID=1"));
    }

    /// <summary>
    /// Each number breaks one rule that the valid 11010519491231002X used above keeps, so the save
    /// is refused even though name and contact are filled.
    /// </summary>
    [Theory]
    [InlineData("11010519491231002Y")]   // not a check character
    [InlineData("110105194912310021")]   // wrong check digit
    [InlineData("11010519490231002X")]   // no 31 February
    [InlineData("1101051949123100")]     // too short
    public void OwnerWithAnInvalidIdNumberIsRefused(string number)
    {
        Browser browser = Browser.SignedIn();
        browser.Get("Owner/Edit.aspx");
        browser.Post(new() { ["txtName"] = "Zhang San", ["txtContact"] = "135", ["txtIDNumber"] = number }, "btnSave");
        Assert.Contains("请填写正确的18位身份证号", browser.Text);
        Assert.Equal(0L, Db.Scalar("select count(*) from Owner_List"));
    }

    [Fact]
    public void CarListFiltersByNamePlateAndOwnerContact()
    {
        Db.Execute("insert into Owner_List (Name, Contact) values ('Li Lei', '138001')");
        // Truck's owner id 0 has no owner row, yet the car is listed unfiltered; the contact
        // filter later drops it.
        Db.Execute("insert into Owner_Car (Name, PlateNumber, fk_Owner) values ('Sedan', 'A12345', 1), ('Truck', 'B67890', 0)");
        Browser browser = Browser.SignedIn();
        browser.Get("Owner/Car.aspx");
        Assert.Contains("Sedan", browser.Text);
        Assert.Contains("Truck", browser.Text);
        browser.Post(new() { ["txtPlateNumber"] = "B67" }, "btnSearch");
        Assert.DoesNotContain("Sedan", browser.Text);
        browser.Post(new() { ["txtPlateNumber"] = "", ["txtName"] = "Sed" }, "btnSearch");
        Assert.DoesNotContain("Truck", browser.Text);
        // A contact in the query string filters cars through their owner, and each row shows that
        // owner's name and contact.
        browser.Get("Owner/Car.aspx?contact=138001");
        Assert.Contains("Sedan A12345 Li Lei 138001", browser.Text);
        Assert.DoesNotContain("Truck", browser.Text);
    }

    [Fact]
    public void CarIsSavedWithOwnerAndParkingFromThePickers()
    {
        Db.Execute("insert into Owner_List (Name, Contact) values ('Li Lei', '138001')");
        Db.Execute("insert into Parking_List (Name, Owner, Contact) values ('B1-07', 'Li Lei', '138001'), ('B1-08', 'Wang', '139')");
        Browser browser = Browser.SignedIn();
        browser.Get("Owner/Parking.aspx");
        browser.Post(new() { ["txtKeyword"] = "138001" }, "lnbSearch|");
        Assert.DoesNotContain("B1-08", browser.Text);
        Assert.Contains("javascript:setParking('B1-07','1');", browser.Source);
        Assert.Contains("function setParking(name, id)", browser.Html);
        Assert.Contains("decodeURIComponent(name)", browser.Html);

        browser.Get("Owner/CarEdit.aspx");
        browser.Post(new() { ["txtName"] = "Sedan", ["txtPlateNumber"] = "" }, "btnSave");
        Assert.Contains("请填写车牌号码", browser.Text);
        // Owner and parking arrive as hidden ids, 1 each, as the pickers would set them; the list
        // then shows Li Lei's name and contact and the B1-07 space.
        browser.Post(new() { ["txtName"] = "Sedan", ["txtPlateNumber"] = "A12345", ["txtColor"] = "red", ["txtReceiverID"] = "1", ["txtParkingID"] = "1" }, "btnSave");
        Assert.EndsWith("/Owner/Car.aspx?active=", browser.Url);
        Assert.Contains("Sedan A12345 Li Lei 138001 B1-07", browser.Text);

        browser.Follow("CarEdit.aspx?id=");
        Assert.Equal("Li Lei", browser.Value("txtReceiver"));
        Assert.Equal("B1-07", browser.Value("txtParking"));
        browser.Post(new() { ["txtColor"] = "blue" }, "btnSave");
        Assert.Equal(1L, Db.Scalar("select count(*) from Owner_Car where Color='blue' and fk_Owner=1 and fk_Parking=1"));
    }
}
