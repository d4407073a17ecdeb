-- Church database for the Jet stand-in (stubs/OleDb): SQLite DDL with a few rows.
--   sqlite3 church.mdb < schema/church.sql
-- Yes/No columns are declared YESNO and hold 1 for true, 0 for false.

CREATE TABLE General (SupportID TEXT);
INSERT INTO General VALUES ('CPH-10001');

CREATE TABLE ParishInfo (ChurchName TEXT, ChurchCity TEXT, ChurchState TEXT, CustomerWebToken TEXT, Finance TEXT, FinanceCheckedOutBy TEXT, FinanceCheckedOutDTG TEXT, DatabaseGUID TEXT);
INSERT INTO ParishInfo VALUES ('Grace Church', 'Springfield', 'IL', 'TOKEN-10001', ' ', NULL, NULL, '{6F1C2A3B-4D5E-4F60-8A9B-0C1D2E3F4A5B}');

CREATE TABLE UserDefinedField (FieldID INTEGER PRIMARY KEY, DisplayText TEXT);
INSERT INTO UserDefinedField VALUES (1, 'Worship');
INSERT INTO UserDefinedField VALUES (2, 'Sunday School');
INSERT INTO UserDefinedField VALUES (3, 'Choir');
INSERT INTO UserDefinedField VALUES (4, 'Youth Group');
INSERT INTO UserDefinedField VALUES (5, 'Bible Study');
INSERT INTO UserDefinedField VALUES (6, 'Shirt Size');

CREATE TABLE Household (HouseID INTEGER PRIMARY KEY, Name TEXT, PictureFile TEXT);
INSERT INTO Household VALUES (1, 'Adams, John & Mary', 'H-CPH-1-{6F1C2A3B-4D5E-4F60-8A9B-0C1D2E3F4A5B}.jpg');
INSERT INTO Household VALUES (2, 'Baker, Ruth', NULL);
INSERT INTO Household VALUES (3, 'Clark, Peter', NULL);

CREATE TABLE Person (PersonID INTEGER PRIMARY KEY, HouseID INTEGER, FirstName TEXT, MiddleName TEXT, Nickname TEXT, LastName TEXT, NameSuffix TEXT, Sequence INTEGER, SundaySchoolGrade TEXT, IsMember YESNO, Sex TEXT, RemovedBy TEXT, MemberParticipation TEXT, IsWebSyncRequired YESNO, PictureFile TEXT);
INSERT INTO Person VALUES (1, 1, 'John', 'Q', 'Jack', 'Adams', 'Jr', 1, '', 1, 'M', '', 'M', 1, 'P-CPH-1-{6F1C2A3B-4D5E-4F60-8A9B-0C1D2E3F4A5B}.png');
INSERT INTO Person VALUES (2, 1, 'Mary', NULL, NULL, 'Adams', NULL, 2, '', 1, 'F', NULL, 'M', 1, 'P-CPH-2-{6F1C2A3B-4D5E-4F60-8A9B-0C1D2E3F4A5B}.png');
INSERT INTO Person VALUES (3, 1, 'Tim', NULL, NULL, 'Adams', NULL, 3, '4', 0, 'M', NULL, 'V', 1, NULL);
INSERT INTO Person VALUES (4, 2, 'Ruth', 'Ann', NULL, 'Baker', NULL, 1, '', 1, 'F', 'Moved', 'M', 1, NULL);
INSERT INTO Person VALUES (5, 3, 'Peter', NULL, 'Pete', 'Clark', 'Sr', 1, '', 0, 'M', NULL, 'V', 0, NULL);

-- Images: the file names under the Photos folder beside the database (P-, H-, I-CPH-<id>-<key>),
-- attachments under the Attachments folder.
CREATE TABLE SchedulerInventory (InventoryID INTEGER PRIMARY KEY, ItemName TEXT, PictureFile TEXT);
INSERT INTO SchedulerInventory VALUES (1, 'Projector', 'I-CPH-1-church.png');
INSERT INTO SchedulerInventory VALUES (2, 'Folding tables', NULL);

CREATE TABLE Attachment (AttachmentID INTEGER PRIMARY KEY, Description TEXT, AttachmentFile TEXT);

CREATE TABLE Event (EventID INTEGER PRIMARY KEY, EventName TEXT, Type1 TEXT, Type2 TEXT, Type3 TEXT, Type4 TEXT, Type5 TEXT, IsActive YESNO, IsWebSyncRequired YESNO, IsEnrolleeWebSyncRequired YESNO);
INSERT INTO Event VALUES (1, 'Sunday Worship', 'Worship', NULL, NULL, NULL, NULL, 1, 1, 1);
INSERT INTO Event VALUES (2, 'Adult Choir', 'Choir', NULL, NULL, NULL, NULL, 1, 1, 1);
INSERT INTO Event VALUES (3, 'Vacation Bible School', 'Sunday School', 'Youth Group', NULL, NULL, NULL, 0, 1, 0);

CREATE TABLE EventEnrollee (EventID INTEGER, EnrolleeID INTEGER);
INSERT INTO EventEnrollee VALUES (1, 1);
INSERT INTO EventEnrollee VALUES (1, 2);
INSERT INTO EventEnrollee VALUES (2, 2);
INSERT INTO EventEnrollee VALUES (2, 4);
INSERT INTO EventEnrollee VALUES (3, 3);

CREATE TABLE Contributor (Envelope INTEGER, EnvelopeName TEXT);
INSERT INTO Contributor VALUES (101, 'John & Mary Adams');
INSERT INTO Contributor VALUES (102, 'Ruth Baker');
INSERT INTO Contributor VALUES (103, 'Peter Clark');

CREATE TABLE ContributionFund (FundID INTEGER PRIMARY KEY, FundNumber TEXT, Name TEXT, IsInactive YESNO, IsWebSyncRequired YESNO);
INSERT INTO ContributionFund VALUES (1, '100', 'General Fund', 0, 1);
INSERT INTO ContributionFund VALUES (2, '200', 'Building Fund', 0, 1);
INSERT INTO ContributionFund VALUES (3, '300', 'Missions', 1, 1);

CREATE TABLE UserSecurity (UserID TEXT, Password TEXT, FirstName TEXT, LastName TEXT, IsActive YESNO, AccessAttendance INTEGER, AccessContributions INTEGER, IsWebSyncRequired YESNO);
INSERT INTO UserSecurity VALUES ('admin', 'secret', 'Ruth', 'Baker', 1, 1, 3, 1);
INSERT INTO UserSecurity VALUES ('clerk', 'clerk1', 'Mary', 'Adams', 1, 0, 16, 1);
INSERT INTO UserSecurity VALUES ('old', 'old1', 'Peter', 'Clark', 0, 1, 0, 1);

CREATE TABLE WebToolsDeletions (DeletionID INTEGER PRIMARY KEY, RecordID INTEGER, IDType TEXT, IsWebSyncRequired YESNO);
INSERT INTO WebToolsDeletions VALUES (1, 6, 'PID', 1);
INSERT INTO WebToolsDeletions VALUES (2, 4, 'EventID', 1);

-- Finance: the tables checked out and brought back by the finance-only restore.
CREATE TABLE Account (AccountID INTEGER PRIMARY KEY, AccountNumber TEXT, Name TEXT, AccountType TEXT, Balance CURRENCY);
INSERT INTO Account VALUES (1, '1000', 'Checking', 'Asset', 5200.50);
INSERT INTO Account VALUES (2, '4000', 'Offerings', 'Income', 0);
INSERT INTO Account VALUES (3, '5000', 'Utilities', 'Expense', 0);

CREATE TABLE Journal (JournalID INTEGER PRIMARY KEY, JournalDate DATETIME, Memo TEXT);
INSERT INTO Journal VALUES (1, '2026-11-01', 'Sunday offering');

CREATE TABLE JournalDetail (DetailID INTEGER PRIMARY KEY, JournalID INTEGER, AccountID INTEGER, Amount CURRENCY);
INSERT INTO JournalDetail VALUES (1, 1, 1, 850.00);
INSERT INTO JournalDetail VALUES (2, 1, 2, -850.00);
