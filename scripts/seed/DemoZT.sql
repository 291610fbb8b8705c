-- Seed of the account set DemoZT for scripts/start-site.sh: one operator (demo / 123) with two menu rights.
CREATE TABLE Belrator_User (Num INTEGER PRIMARY KEY AUTOINCREMENT, SysType int DEFAULT 0, STypeID_ varchar(100) DEFAULT '', LoginID varchar(100) DEFAULT '', LoginName nvarchar(60) DEFAULT '', TypeID_ varchar(120) DEFAULT '', PassWord nvarchar(120) DEFAULT '', FullName nvarchar(120) DEFAULT '', IsStop int DEFAULT 0, Deleted int DEFAULT 0);
INSERT INTO Belrator_User (SysType, LoginID, LoginName, TypeID_, PassWord, FullName) VALUES (1, 'demo', '演示', 'E001', '123', '演示');
CREATE TABLE Belrator_UserLimitModel (SysID INTEGER PRIMARY KEY AUTOINCREMENT, TeamID varchar(100) DEFAULT '', LimitID varchar(100) DEFAULT '', LimitName varchar(100) DEFAULT '', SortNum int DEFAULT 0);
INSERT INTO Belrator_UserLimitModel (TeamID, LimitID, LimitName, SortNum) VALUES ('000010000100001', 'WLTGY_Server_Main_UserConfig', '用户管理', 1);
INSERT INTO Belrator_UserLimitModel (TeamID, LimitID, LimitName, SortNum) VALUES ('000010000100002', 'WLTGY_Server_Main_PhotoQuery', '照片明细', 2);
CREATE TABLE Belrator_UserLimitMain (SysID INTEGER PRIMARY KEY AUTOINCREMENT, LoginID varchar(100) NOT NULL DEFAULT '', LimitID varchar(100) NOT NULL DEFAULT '', LimitName varchar(100) DEFAULT '', Main int DEFAULT 0);
INSERT INTO Belrator_UserLimitMain (LoginID, LimitID, LimitName, Main) VALUES ('demo', 'WLTGY_Server_Main_UserConfig', '用户管理', 1);
INSERT INTO Belrator_UserLimitMain (LoginID, LimitID, LimitName, Main) VALUES ('demo', 'WLTGY_Server_Main_PhotoQuery', '照片明细', 1);
CREATE TABLE Belrator_SysData (Num INTEGER PRIMARY KEY AUTOINCREMENT, TypeName varchar(100) DEFAULT '', TypeValues varchar(100) DEFAULT '', XiWaMaxTime varchar(50) DEFAULT '');
INSERT INTO Belrator_SysData (TypeName, TypeValues) VALUES ('SerVer', '7.6');
INSERT INTO Belrator_SysData (TypeName, TypeValues) VALUES ('SerEdition', '2021-11-11');
INSERT INTO Belrator_SysData (TypeName, TypeValues) VALUES ('UserPower', 'ON');
INSERT INTO Belrator_SysData (TypeName, TypeValues) VALUES ('RetailNotPay', 'OFF');
CREATE TABLE numberconfig (typename varchar(50), digits int);
INSERT INTO numberconfig VALUES ('qty', 2);
INSERT INTO numberconfig VALUES ('price', 2);
INSERT INTO numberconfig VALUES ('discount', 2);
INSERT INTO numberconfig VALUES ('total', 2);
CREATE TABLE Belrator_PricePriority (NUM INTEGER PRIMARY KEY AUTOINCREMENT, PRICEKEY varchar(50), PRICENAME nvarchar(50), SORT int);
INSERT INTO Belrator_PricePriority (PRICEKEY, PRICENAME, SORT) VALUES ('RetailPrice', '零售价', 1);
INSERT INTO Belrator_PricePriority (PRICEKEY, PRICENAME, SORT) VALUES ('TradePrice', '批发价', 2);
CREATE TABLE Belrator_PtypeImage (Nub INTEGER PRIMARY KEY AUTOINCREMENT, PtypeID_ varchar(3000) DEFAULT '', NubCount varchar(100) DEFAULT '', Image blob, xiwamaxtime nvarchar(1000) DEFAULT '', ImageUrl varchar(300) DEFAULT '');
CREATE TABLE Belrator_ManageNotice (Num INTEGER PRIMARY KEY AUTOINCREMENT, NoticeID_ varchar(100) DEFAULT '', NoticeTitle varchar(160) DEFAULT '', Content varchar(3500) DEFAULT '', NoticeTime varchar(100) DEFAULT '', Time varchar(100) DEFAULT '', EmployeeID varchar(100) DEFAULT '', EmployeeName varchar(100) DEFAULT '', Comment varchar(200) DEFAULT '', obligate varchar(200) DEFAULT '', obligate1 varchar(200) DEFAULT '', obligate2 varchar(200) DEFAULT '', DeleteD varchar(200) DEFAULT '0');
-- Phones registered for this account set (none yet).
CREATE TABLE Belrator_RegisterUser (Num INTEGER PRIMARY KEY AUTOINCREMENT, Guid varchar(50) DEFAULT '', Loginid varchar(100) DEFAULT '', UserName varchar(100) DEFAULT '', Imie varchar(100) DEFAULT '', PhoneType varchar(100) DEFAULT '', PhoneTel varchar(100) DEFAULT '', UsePeople varchar(100) DEFAULT '', logindate varchar(50) DEFAULT '', Virtual varchar(100) DEFAULT '', Deleted varchar(10) DEFAULT '0', IsStop varchar(10) DEFAULT '0', UpID varchar(100) DEFAULT '');
