// The entity classes of each module: one row of the module's table, with the fields its pages set and read.
namespace MojoCube.Office.Community
{
    /// <summary>
    /// One row of Community_List. Its fields map that table's columns, and CreateUser and
    /// ModifyUser hold user ids. Every class in this file has the same shape: public fields, plus a
    /// constructor that names the table and its key column.
    /// </summary>
    public class List : DataEntity
    {
        public int pk_Community, fk_User, fk_Department, CreateUser, ModifyUser;
        public string Number, Name, Address, Area, Developers, EstateCompany, GreeningRate, Buildings, Owners,
            ImagePath, Description, CreateDate, ModifyDate;
        /// <summary>
        /// The first argument is the table name and the second is the key column, which matches the
        /// pk_Community field above. The other entities below pass their own pair in the same way.
        /// </summary>
        public List() : base("Community_List", "pk_Community") { }
    }
}

namespace MojoCube.Office.Building
{
    public class List : DataEntity
    {
        public int pk_Building, fk_Community, fk_User, fk_Department, CreateUser, ModifyUser;
        public string Number, Name, Unit, Owners, ImagePath, Description, CreateDate, ModifyDate;
        public List() : base("Building_List", "pk_Building") { }
    }
}

namespace MojoCube.Office.User
{
    public class List : DataEntity
    {
        /// <summary>
        /// Only three columns of User_List are mapped here: the key, the department and FullName.
        /// </summary>
        public int pk_User, fk_Department;
        public string FullName;
        public List() : base("User_List", "pk_User") { }
    }
}

namespace MojoCube.Office.Owner
{
    public class List : DataEntity
    {
        /// <summary>
        /// ParentID holds another Owner_List key, with 0 meaning none; Owner/Edit.aspx loads that
        /// row to show its Name. Sex, TypeID and StatusID hold the numeric values of the edit
        /// page's drop-down lists.
        /// </summary>
        public int pk_Owner, fk_User, fk_Department, TypeID, StatusID, ParentID, Sex, CreateUser, ModifyUser;
        public bool IsLogin;
        /// <summary>
        /// Birthday is a string; the edit page stores the raw text box value and reformats it to
        /// yyyy-MM-dd only when it is not empty. Password gets a fixed default on insert and is not
        /// touched on update.
        /// </summary>
        public string Number, Name, Contact, Birthday, IDNumber, SocialMedia, Job, Address, ImagePath, Description,
            Password, CreateDate, ModifyDate;
        /// <summary>
        /// Owner_List is also the TableName the edit page uses to pick rows from Sys_TypeID and
        /// Sys_StatusID.
        /// </summary>
        public List() : base("Owner_List", "pk_Owner") { }
    }

    public class Car : DataEntity
    {
        /// <summary>
        /// fk_Owner and fk_Parking hold Owner_List and Parking_List keys. CarEdit stores 0 when its
        /// hidden id box is empty or not a number, and it skips the name lookup for 0.
        /// </summary>
        public int pk_Car, fk_User, fk_Department, fk_Owner, fk_Parking, TypeID, StatusID, CreateUser, ModifyUser;
        /// <summary>
        /// On insert, Number is CA followed by the time as yyyyMMddHHmmss. StartDate is set to now
        /// and EndDate to ten years later. All dates are strings from DateTime.Now.ToString(), so
        /// their format follows the server culture.
        /// </summary>
        public string Number, Name, PlateNumber, Color, ImagePath, Description, StartDate, EndDate, CreateDate, ModifyDate;
        public Car() : base("Owner_Car", "pk_Car") { }
    }
}

namespace MojoCube.Office.Fee
{
    public class List : DataEntity
    {
        /// <summary>
        /// fk_Community and fk_Owner are int keys like those in the other entities; 0 is what
        /// String.ToInt yields for an empty or non-numeric box.
        /// </summary>
        public int pk_Fee, fk_Community, fk_User, fk_Department, fk_Owner, TypeID, StatusID, CreateUser, ModifyUser;
        public decimal Amount1, Amount2;
        public string Number, Name, Description, StartDate, EndDate, CreateDate, ModifyDate;
        public List() : base("Fee_List", "pk_Fee") { }
    }
}

namespace MojoCube.Office.Complain
{
    public class List : DataEntity
    {
        public int pk_Complain, fk_Community, fk_User, fk_Department, TypeID, StatusID, CreateUser, ModifyUser;
        public string Title, Description, Note, Name, Contact, ImagePath, CreateDate, ModifyDate;
        public List() : base("Complain_List", "pk_Complain") { }
    }
}

namespace MojoCube.Office.Repair
{
    public class List : DataEntity
    {
        public int pk_Repair, fk_Community, fk_User, fk_Department, TypeID, StatusID, CreateUser, ModifyUser;
        public string Title, Description, Note, ImagePath, CreateDate, ModifyDate;
        public List() : base("Repair_List", "pk_Repair") { }
    }
}

namespace MojoCube.Office.Device
{
    public class List : DataEntity
    {
        public int pk_Device, fk_Community, fk_User, fk_Department, TypeID, StatusID, Qty, UseTime, CreateUser, ModifyUser;
        public decimal Price;
        public string Number, Name, Brand, BuyDate, ImagePath, Description, CreateDate, ModifyDate;
        public List() : base("Device_List", "pk_Device") { }
    }
}

namespace MojoCube.Office.Activity
{
    public class List : DataEntity
    {
        public int pk_Activity, fk_Community, fk_User, fk_Department, TypeID, StatusID, CreateUser, ModifyUser;
        public decimal Budget;
        public string Title, Description, Place, Target, Result, ImagePath, StartDate, EndDate, CreateDate, ModifyDate;
        public List() : base("Activity_List", "pk_Activity") { }
    }
}

namespace MojoCube.Office.Parking
{
    public class List : DataEntity
    {
        /// <summary>
        /// Owner/Parking.aspx lists these rows and searches Name, Owner and Contact. Its row links
        /// hand Name and pk_Parking to the script setParking.
        /// </summary>
        public int pk_Parking, fk_Community, fk_Building, fk_User, fk_Department, TypeID, StatusID, CreateUser, ModifyUser;
        public decimal Area, Rent;
        public string Number, Name, Owner, Contact, Floor, ImagePath, Description, CreateDate, ModifyDate;
        public List() : base("Parking_List", "pk_Parking") { }
    }
}

namespace MojoCube.Office.Shop
{
    public class List : DataEntity
    {
        /// <summary>
        /// Shop_List has the same layout as Parking_List, with a second area field and an extra
        /// decimal Fee.
        /// </summary>
        public int pk_Shop, fk_Community, fk_Building, fk_User, fk_Department, TypeID, StatusID, CreateUser, ModifyUser;
        public decimal Area1, Area2, Fee, Rent;
        public string Number, Name, Owner, Contact, Floor, ImagePath, Description, CreateDate, ModifyDate;
        public List() : base("Shop_List", "pk_Shop") { }
    }
}
