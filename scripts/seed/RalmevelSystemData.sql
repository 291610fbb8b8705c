-- Seed of the system catalog for scripts/start-site.sh: one account set (ZT) whose data is in DemoZT.
CREATE TABLE Belrator_ZT (Nub INTEGER PRIMARY KEY AUTOINCREMENT, ZTCode varchar(100) DEFAULT '', ZTname varchar(100) DEFAULT '', EditionType varchar(100) DEFAULT '', EditionName varchar(100) DEFAULT '', ShowEditionName varchar(100) DEFAULT '', SqlDatatBase varchar(100) DEFAULT '', Virtual varchar(1000) DEFAULT '', State varchar(100) DEFAULT '0');
INSERT INTO Belrator_ZT (ZTCode, ZTname, EditionType, EditionName, ShowEditionName, SqlDatatBase, Virtual, State) VALUES ('001', '演示账套', '2', 'FZSIIV30', '服装S', 'DemoZT', '', '0');
-- The install is not registered and its 15-day trial is long over, so PhoneChecked answers ServerExpire.
CREATE TABLE Belrator_Data (FirstStartTime varchar(50) DEFAULT '', RegisterTime varchar(50) DEFAULT '', RegisterEndTime varchar(50) DEFAULT '', RegisterUsercount varchar(50) DEFAULT '', RegisterHardWareInfo varchar(200) DEFAULT '', PCHardWareInfo varchar(200) DEFAULT '', Type varchar(50) DEFAULT '', IsStop varchar(50) DEFAULT '0', Virtual varchar(100) DEFAULT '');
INSERT INTO Belrator_Data (FirstStartTime, Virtual) VALUES ('2020-01-01', '');
