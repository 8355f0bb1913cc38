-- Tables, views and seed rows of the site. Text columns default to '' so that the lists'
-- "like '%..%'" filters match every row; date columns are timestamps, NULL when empty.

create table User_Department (
    pk_Department serial primary key,
    DepartmentName text not null default ''
);

create table User_List (
    pk_User serial primary key,
    fk_Department int not null default 0,
    UserName text not null default '',
    Password text not null default '',
    FullName text not null default '',
    ImagePath text not null default ''
);

create view View_User_List as
select u.pk_User, u.fk_Department, u.UserName, u.FullName, u.ImagePath,
       coalesce(d.DepartmentName, '') as DepartmentName
from User_List u left join User_Department d on d.pk_Department = u.fk_Department;

create table Sys_TypeID (
    pk_TypeID serial primary key,
    TableName text not null,
    ID int not null,
    TypeName_CHS text not null default ''
);

create table Sys_StatusID (
    pk_StatusID serial primary key,
    TableName text not null,
    ID int not null,
    StatusName_CHS text not null default ''
);

create table Community_List (
    pk_Community serial primary key,
    fk_User int not null default 0,
    fk_Department int not null default 0,
    Number text not null default '',
    Name text not null default '',
    Address text not null default '',
    Area text not null default '',
    Developers text not null default '',
    EstateCompany text not null default '',
    GreeningRate text not null default '',
    Buildings text not null default '',
    Owners text not null default '',
    ImagePath text not null default '',
    Description text not null default '',
    CreateUser int not null default 0,
    CreateDate timestamp not null default now(),
    ModifyUser int not null default 0,
    ModifyDate timestamp
);

create table Building_List (
    pk_Building serial primary key,
    fk_Community int not null default 0,
    fk_User int not null default 0,
    fk_Department int not null default 0,
    Number text not null default '',
    Name text not null default '',
    Unit text not null default '',
    Owners text not null default '',
    ImagePath text not null default '',
    Description text not null default '',
    CreateUser int not null default 0,
    CreateDate timestamp not null default now(),
    ModifyUser int not null default 0,
    ModifyDate timestamp
);

create table Owner_List (
    pk_Owner serial primary key,
    fk_User int not null default 0,
    fk_Department int not null default 0,
    TypeID int not null default 0,
    StatusID int not null default 0,
    ParentID int not null default 0,
    Number text not null default '',
    Name text not null default '',
    Contact text not null default '',
    Sex int not null default 0,
    Birthday timestamp,
    IDNumber text not null default '',
    SocialMedia text not null default '',
    Job text not null default '',
    Address text not null default '',
    ImagePath text not null default '',
    Description text not null default '',
    IsLogin boolean not null default false,
    Password text not null default '',
    CreateUser int not null default 0,
    CreateDate timestamp not null default now(),
    ModifyUser int not null default 0,
    ModifyDate timestamp
);

create table Owner_Car (
    pk_Car serial primary key,
    fk_User int not null default 0,
    fk_Department int not null default 0,
    fk_Owner int not null default 0,
    fk_Parking int not null default 0,
    TypeID int not null default 0,
    StatusID int not null default 0,
    Number text not null default '',
    Name text not null default '',
    PlateNumber text not null default '',
    Color text not null default '',
    ImagePath text not null default '',
    Description text not null default '',
    StartDate timestamp,
    EndDate timestamp,
    CreateUser int not null default 0,
    CreateDate timestamp not null default now(),
    ModifyUser int not null default 0,
    ModifyDate timestamp
);

create table Parking_List (
    pk_Parking serial primary key,
    fk_Community int not null default 0,
    fk_Building int not null default 0,
    fk_User int not null default 0,
    fk_Department int not null default 0,
    TypeID int not null default 0,
    StatusID int not null default 0,
    Number text not null default '',
    Name text not null default '',
    Owner text not null default '',
    Contact text not null default '',
    Floor text not null default '',
    Area numeric(18, 2) not null default 0,
    Rent numeric(18, 2) not null default 0,
    ImagePath text not null default '',
    Description text not null default '',
    CreateUser int not null default 0,
    CreateDate timestamp not null default now(),
    ModifyUser int not null default 0,
    ModifyDate timestamp
);

create table Shop_List (
    pk_Shop serial primary key,
    fk_Community int not null default 0,
    fk_Building int not null default 0,
    fk_User int not null default 0,
    fk_Department int not null default 0,
    TypeID int not null default 0,
    StatusID int not null default 0,
    Number text not null default '',
    Name text not null default '',
    Owner text not null default '',
    Contact text not null default '',
    Floor text not null default '',
    Area1 numeric(18, 2) not null default 0,
    Area2 numeric(18, 2) not null default 0,
    Fee numeric(18, 2) not null default 0,
    Rent numeric(18, 2) not null default 0,
    ImagePath text not null default '',
    Description text not null default '',
    CreateUser int not null default 0,
    CreateDate timestamp not null default now(),
    ModifyUser int not null default 0,
    ModifyDate timestamp
);

-- Only counted by the owner list.
create table House_List (
    pk_House serial primary key,
    Contact text not null default ''
);

create table Fee_List (
    pk_Fee serial primary key,
    fk_Community int not null default 0,
    fk_User int not null default 0,
    fk_Department int not null default 0,
    fk_Owner int not null default 0,
    TypeID int not null default 0,
    StatusID int not null default 0,
    Number text not null default '',
    Name text not null default '',
    Description text not null default '',
    StartDate timestamp,
    EndDate timestamp,
    Amount1 numeric(18, 2) not null default 0,
    Amount2 numeric(18, 2) not null default 0,
    CreateUser int not null default 0,
    CreateDate timestamp not null default now(),
    ModifyUser int not null default 0,
    ModifyDate timestamp
);

create table Complain_List (
    pk_Complain serial primary key,
    fk_Community int not null default 0,
    fk_User int not null default 0,
    fk_Department int not null default 0,
    TypeID int not null default 0,
    StatusID int not null default 0,
    Title text not null default '',
    Description text not null default '',
    Note text not null default '',
    Name text not null default '',
    Contact text not null default '',
    ImagePath text not null default '',
    CreateUser int not null default 0,
    CreateDate timestamp not null default now(),
    ModifyUser int not null default 0,
    ModifyDate timestamp
);

create table Repair_List (
    pk_Repair serial primary key,
    fk_Community int not null default 0,
    fk_User int not null default 0,
    fk_Department int not null default 0,
    TypeID int not null default 0,
    StatusID int not null default 0,
    Title text not null default '',
    Description text not null default '',
    Note text not null default '',
    ImagePath text not null default '',
    CreateUser int not null default 0,
    CreateDate timestamp not null default now(),
    ModifyUser int not null default 0,
    ModifyDate timestamp
);

create table Device_List (
    pk_Device serial primary key,
    fk_Community int not null default 0,
    fk_User int not null default 0,
    fk_Department int not null default 0,
    TypeID int not null default 0,
    StatusID int not null default 0,
    Number text not null default '',
    Name text not null default '',
    Brand text not null default '',
    Price numeric(18, 2) not null default 0,
    Qty int not null default 0,
    BuyDate timestamp,
    UseTime int not null default 0,
    ImagePath text not null default '',
    Description text not null default '',
    CreateUser int not null default 0,
    CreateDate timestamp not null default now(),
    ModifyUser int not null default 0,
    ModifyDate timestamp
);

create table Activity_List (
    pk_Activity serial primary key,
    fk_Community int not null default 0,
    fk_User int not null default 0,
    fk_Department int not null default 0,
    TypeID int not null default 0,
    StatusID int not null default 0,
    Title text not null default '',
    Description text not null default '',
    Place text not null default '',
    Target text not null default '',
    Budget numeric(18, 2) not null default 0,
    Result text not null default '',
    ImagePath text not null default '',
    StartDate timestamp,
    EndDate timestamp,
    CreateUser int not null default 0,
    CreateDate timestamp not null default now(),
    ModifyUser int not null default 0,
    ModifyDate timestamp
);

create view View_Building_List as
select b.*, coalesce(c.Name, '') as CommunityName
from Building_List b left join Community_List c on c.pk_Community = b.fk_Community;

create view View_Owner_Car as
select a.*, coalesce(o.Name, '') as OwnerName, coalesce(o.Contact, '') as Contact,
       coalesce(p.Name, '') as ParkingName
from Owner_Car a left join Owner_List o on o.pk_Owner = a.fk_Owner
     left join Parking_List p on p.pk_Parking = a.fk_Parking;

create view View_Parking_List as
select p.*, coalesce(c.Name, '') as CommunityName
from Parking_List p left join Community_List c on c.pk_Community = p.fk_Community;

create view View_Shop_List as
select s.*, coalesce(c.Name, '') as CommunityName
from Shop_List s left join Community_List c on c.pk_Community = s.fk_Community;

create view View_Fee_List as
select f.*, coalesce(c.Name, '') as CommunityName, coalesce(o.Name, '') as OwnerName
from Fee_List f left join Community_List c on c.pk_Community = f.fk_Community
     left join Owner_List o on o.pk_Owner = f.fk_Owner;

create view View_Complain_List as
select m.*, coalesce(c.Name, '') as CommunityName
from Complain_List m left join Community_List c on c.pk_Community = m.fk_Community;

create view View_Repair_List as
select r.*, coalesce(c.Name, '') as CommunityName
from Repair_List r left join Community_List c on c.pk_Community = r.fk_Community;

create view View_Device_List as
select d.*, coalesce(c.Name, '') as CommunityName
from Device_List d left join Community_List c on c.pk_Community = d.fk_Community;

create view View_Activity_List as
select a.*, coalesce(c.Name, '') as CommunityName
from Activity_List a left join Community_List c on c.pk_Community = a.fk_Community;

-- Seed: a department, the user to sign in with (admin / admin123), and the types and statuses.
insert into User_Department (DepartmentName) values ('物业管理部');
insert into User_List (fk_Department, UserName, Password, FullName) values (1, 'admin', md5('admin123'), '管理员');

insert into Sys_TypeID (TableName, ID, TypeName_CHS) values
    ('Fee_List', 0, '物业费'), ('Fee_List', 1, '停车费'),
    ('Owner_List', 0, '业主'), ('Owner_List', 1, '家属'), ('Owner_List', 2, '租户'),
    ('Owner_Car', 0, '轿车'), ('Owner_Car', 1, '货车'),
    ('Parking_List', 0, '地上车位'), ('Parking_List', 1, '地下车位'),
    ('Shop_List', 0, '商铺'), ('Shop_List', 1, '写字楼'),
    ('Activity_List', 0, '社区活动'), ('Activity_List', 1, '节日活动');

insert into Sys_StatusID (TableName, ID, StatusName_CHS) values
    ('Fee_List', 0, '未缴'), ('Fee_List', 1, '已缴'),
    ('Owner_List', 0, '入住'), ('Owner_List', 1, '迁出'),
    ('Owner_Car', 0, '正常'), ('Owner_Car', 1, '停用'),
    ('Parking_List', 0, '空置'), ('Parking_List', 1, '出租'), ('Parking_List', 2, '出售'),
    ('Shop_List', 0, '空置'), ('Shop_List', 1, '出租'), ('Shop_List', 2, '出售'),
    ('Activity_List', 0, '筹备中'), ('Activity_List', 1, '进行中'), ('Activity_List', 2, '已结束'),
    ('Complain_List', 0, '待处理'), ('Complain_List', 1, '处理中'), ('Complain_List', 2, '已处理'),
    ('Repair_List', 0, '待维修'), ('Repair_List', 1, '维修中'), ('Repair_List', 2, '已完成');
