-- Schema and data of Spectrum.dat, the program's database (SQLite; the build runs this script
-- through sqlite3 into build/Spectrum.dat). Declared types follow what the code's casts expect
-- under Mono.Data.Sqlite: int reads back as Int32, bit as Boolean, float as Double, image as byte[].
-- SQLite numbers only INTEGER PRIMARY KEY columns itself, and those read back as Int64, so an
-- identity column of type int is numbered by an AFTER INSERT trigger instead (Ident_<Table>).
-- One CREATE TABLE per table; rows follow the table they belong to.

CREATE TABLE Version (
    Version nvarchar(20),
    OriginalVersion nvarchar(20)
);
INSERT INTO Version (Version, OriginalVersion) VALUES ('5.7.1.0', '5.7.1.0');

CREATE TABLE TopLevelMenu (
    TestID int,
    ParentID int,
    Name nvarchar(100),
    TestDesc nvarchar(255),
    ExtraAction nvarchar(255),
    BackColor nvarchar(50),
    [Order] float NOT NULL DEFAULT 1.0
);
CREATE TRIGGER Ident_TopLevelMenu AFTER INSERT ON TopLevelMenu WHEN NEW.TestID IS NULL
BEGIN UPDATE TopLevelMenu SET TestID = (SELECT IFNULL(MAX(TestID), 0) + 1 FROM TopLevelMenu) WHERE rowid = NEW.rowid; END;
-- Reliability's start-up check reads this row back.
INSERT INTO TopLevelMenu (TestID, ParentID, Name, TestDesc) VALUES (1, 0, 'VA', 'VA');

CREATE TABLE SecondLevel (
    TestID int,
    ParentID int,
    Name nvarchar(100),
    TestDesc nvarchar(255),
    ExtraAction nvarchar(255),
    BackColor nvarchar(50),
    [Order] float NOT NULL DEFAULT 1.0
);
CREATE TRIGGER Ident_SecondLevel AFTER INSERT ON SecondLevel WHEN NEW.TestID IS NULL
BEGIN UPDATE SecondLevel SET TestID = (SELECT IFNULL(MAX(TestID), 0) + 1 FROM SecondLevel) WHERE rowid = NEW.rowid; END;

CREATE TABLE ThirdLevel (
    TestID int,
    ParentID int,
    Name nvarchar(100),
    TestDesc nvarchar(255),
    ExtraAction nvarchar(255),
    BackColor nvarchar(50),
    [Order] float NOT NULL DEFAULT 1.0
);
CREATE TRIGGER Ident_ThirdLevel AFTER INSERT ON ThirdLevel WHEN NEW.TestID IS NULL
BEGIN UPDATE ThirdLevel SET TestID = (SELECT IFNULL(MAX(TestID), 0) + 1 FROM ThirdLevel) WHERE rowid = NEW.rowid; END;

CREATE TABLE FourthLevel (
    TestID int,
    ParentID int,
    Name nvarchar(100),
    TestDesc nvarchar(255),
    ExtraAction nvarchar(255),
    BackColor nvarchar(50),
    [Order] float NOT NULL DEFAULT 1.0
);
CREATE TRIGGER Ident_FourthLevel AFTER INSERT ON FourthLevel WHEN NEW.TestID IS NULL
BEGIN UPDATE FourthLevel SET TestID = (SELECT IFNULL(MAX(TestID), 0) + 1 FROM FourthLevel) WHERE rowid = NEW.rowid; END;

CREATE TABLE Users (
    UserID int,
    UserName nvarchar(50),
    MonitorDistance int,
    MonSize nvarchar(20),
    WheelChairDistance int,
    PixelSize float,
    MirrorLetters bit,
    MirrorPatientScreen bit DEFAULT 0,
    isWideScrn bit,
    LightRed int,
    LightGreen int,
    DarkGreen int,
    DarkRed int,
    LastLogon bit,
    DefaultVAID int,
    DefaultTestID int,
    startWithWindows bit,
    UserLangID int,
    PatientLangID int,
    SlideTime int,
    LastLogOnDate nvarchar(30)
);
CREATE TRIGGER Ident_Users AFTER INSERT ON Users WHEN NEW.UserID IS NULL
BEGIN UPDATE Users SET UserID = (SELECT IFNULL(MAX(UserID), 0) + 1 FROM Users) WHERE rowid = NEW.rowid; END;
INSERT INTO Users (UserID, UserName, MonitorDistance, MonSize, WheelChairDistance, PixelSize, MirrorLetters, MirrorPatientScreen, isWideScrn,
    LightRed, LightGreen, DarkGreen, DarkRed, LastLogon, DefaultVAID, DefaultTestID, startWithWindows, UserLangID, PatientLangID, SlideTime, LastLogOnDate)
VALUES (1, 'User', 6000, '22inch', 3000, 0.28, 0, 0, 0, -65536, -16711936, -16744448, -7667712, 0, 1, 1, 0, 0, 0, 1, '');

-- DataLoader creates this table with these columns and first rows when it is missing.
CREATE TABLE UserSettings (
    SettingID int,
    UserID int NOT NULL,
    SettingName nvarchar(50) NOT NULL,
    SettingValue nvarchar(50) NOT NULL
);
CREATE TRIGGER Ident_UserSettings AFTER INSERT ON UserSettings WHEN NEW.SettingID IS NULL
BEGIN UPDATE UserSettings SET SettingID = (SELECT IFNULL(MAX(SettingID), 0) + 1 FROM UserSettings) WHERE rowid = NEW.rowid; END;
INSERT INTO UserSettings (UserID, SettingName, SettingValue) VALUES (1, 'TooltipFont', 'Calibri,20.25,Bold,DarkBlue');
INSERT INTO UserSettings (UserID, SettingName, SettingValue) VALUES (1, 'ShowTooltips', '1');

-- Column order matters: the code inserts rows without a column list.
CREATE TABLE VADefaults (
    UserID int,
    VAID int,
    DefaultOptotypeID int,
    LeftNotationID int,
    RightNotationID int,
    Mask nvarchar(255),
    DefaultLayout nvarchar(50),
    SmallestLinePos int,
    ShowLefttNotation nvarchar(10),
    ShowRightNotation nvarchar(10),
    WideText ntext,
    NarrowText ntext,
    EText ntext,
    RingsText ntext,
    SymbolsText ntext,
    NumbersText ntext,
    PicturesText ntext
);
-- The rows UserProfiles writes for a new user, for user 1.
INSERT INTO VADefaults VALUES (1,1,1,1,2,'','Full',1,'True','True','RDZKO,DZVSR,NVOHD,ZKSRC,HCNKS,KORDZ,RCZNS,HDNKO,NSRCZ,NKOHC,ZKOHD,VSRCZ,HCNKS,RCZVS,DNKOH,CZVS,SRD,DZV,KO,NK,D,H,K','DEHRV,HRZNU,RFNEP,ZFDUH,FNUHR,VFDEH,UHRZD,EPRFD,UHVZN,PVFNE,ZDEHR,UHRFN,ZNEPR,HVFDE,DEPRF,FDEH,HRZ,VFN,PR,UH,R,D,E','ABCDA,BCABD,CDBCA,DACDB,ABACD,BADBC,CBACD,DBDAC,BACDA,DBABC,CACBD,DBABC,CABDA,DBAC,DBAC,DCAD,BCA,ACD,AC,BA,C,D,A','ADBFC,HFBAD,DAGEB,FCDGA,HBDCE,FABED,HDBEA,CGAEF,GCDFA,BEGAC,BHDAG,BDEFA,BHDF,FCAB,GEA,DAB,HB,DA,E,F','ABCDA,BCABD,CDBCA,DACDB,ABACD,BADBC,CBACD,DBDAC,BACDA,DBABC,CACBD,DBABC,CABD,DBAC,DBAC,DCAD,BCA,ACD,AC,BA,C,D,A','83621,42103,93741,64193,79024,83192,72849,51042,37241,52078,09461,82531,5397,1836,702,438,69,31,7,4','AIBFC,HFBAD,DAGEB,FCDIA,HBDCE,FIBED,HDBEA,CGAEF,GCDFI,BEGAC,BHDAG,BDIFA,BHDF,FCAB,GIA,DAB,IB,DA,E,F');
INSERT INTO VADefaults VALUES (1,2,1,1,2,'','Full',1,'True','True','DZKSRCNV,HDNZORC,NKORD,KSHC,RDZ,ZKO,RC,N','DZKSRCNV,HDNZORC,NKORD,KSHC,RDZ,ZKO,RC,N','ACDBADBC,DBCABCD,ADBCA,DBCA,CAD,BCA,DC,A','ADGFECBC,DBCHFCA,FGDCB,GFBE,GDA,FCE,GB,A','ACDBADBC,DBCABCD,ADBCA,DBCA,CAD,BCA,DC,A','16378094,5386201,49628,7531,905,725,84,3','AIGFECBC,DBCHFCA,FGDCI,GFBE,GDA,FIE,GB,A');
INSERT INTO VADefaults VALUES (1,3,1,1,2,'','Full',1,'True','True','RDZKO,DZVSR,NVOHD,ZKSRC,HCNKS,KORDZ,RCZNS,HDNKO,NSRCZ,NKOHC,ZKOHD,VSRCZ,HCNKS,RCZVS,DNKOH,CZVS,SRD,DZV,KO,NK,D,H,K','DEHRV,HRZNU,RFNEP,ZFDUH,FNUHR,VFDEH,UHRZD,EPRFD,UHVZN,PVFNE,ZDEHR,UHRFN,ZNEPR,HVFDE,DEPRF,FDEH,HRZ,VFN,PR,UH,R,D,E','ABCDA,BCABD,CDBCA,DACDB,ABACD,BADBC,CBACD,DBDAC,BACDA,DBABC,CACBD,DBABC,CABDA,DBAC,DBAC,DCAD,BCA,ACD,AC,BA,C,D,A','ADBFC,HFBAD,DAGEB,FCDGA,HBDCE,FABED,HDBEA,CGAEF,GCDFA,BEGAC,BHDAG,BDEFA,BHDF,FCAB,GEA,DAB,HB,DA,E,F','ABCDA,BCABD,CDBCA,DACDB,ABACD,BADBC,CBACD,DBDAC,BACDA,DBABC,CACBD,DBABC,CABD,DBAC,DBAC,DCAD,BCA,ACD,AC,BA,C,D,A','83621,42103,93741,64193,79024,83192,72849,51042,37241,52078,09461,82531,5397,1836,702,438,69,31,7,4','AIBFC,HFBAD,DAGEB,FCDIA,HBDCE,FIBED,HDBEA,CGAEF,GCDFI,BEGAC,BHDAG,BDIFA,BHDF,FCAB,GIA,DAB,IB,DA,E,F');

CREATE TABLE Optotype (
    OptotypeID int,
    Description nvarchar(50)
);
CREATE TRIGGER Ident_Optotype AFTER INSERT ON Optotype WHEN NEW.OptotypeID IS NULL
BEGIN UPDATE Optotype SET OptotypeID = (SELECT IFNULL(MAX(OptotypeID), 0) + 1 FROM Optotype) WHERE rowid = NEW.rowid; END;

CREATE TABLE TestDefaults (
    UserID int,
    TestID int,
    TestTable nvarchar(50),
    TestDefaultChildID int
);

CREATE TABLE Sequence (
    SeqNum int,
    UserID int,
    SeqName nvarchar(100),
    SeqOrder ntext
);
CREATE TRIGGER Ident_Sequence AFTER INSERT ON Sequence WHEN NEW.SeqNum IS NULL
BEGIN UPDATE Sequence SET SeqNum = (SELECT IFNULL(MAX(SeqNum), 0) + 1 FROM Sequence) WHERE rowid = NEW.rowid; END;

CREATE TABLE Groups (
    GroupID int,
    GroupName nvarchar(100),
    GroupIcon image,
    GroupURL nvarchar(255),
    ExtraInfo1 nvarchar(255),
    ExtraInfo2 nvarchar(255),
    Visible bit
);
CREATE TRIGGER Ident_Groups AFTER INSERT ON Groups WHEN NEW.GroupID IS NULL
BEGIN UPDATE Groups SET GroupID = (SELECT IFNULL(MAX(GroupID), 0) + 1 FROM Groups) WHERE rowid = NEW.rowid; END;

-- The other columns of Features and GroupImages are the field lists that group content sends.
CREATE TABLE Features (
    GroupID int,
    Icon image
);

CREATE TABLE GroupImages (
    GroupID int,
    ImageID int,
    Image image,
    ImageDesc nvarchar(255)
);

CREATE TABLE Images (
    ImageID int,
    ImageDesc nvarchar(255),
    Image image
);
CREATE TRIGGER Ident_Images AFTER INSERT ON Images WHEN NEW.ImageID IS NULL
BEGIN UPDATE Images SET ImageID = (SELECT IFNULL(MAX(ImageID), 0) + 1 FROM Images) WHERE rowid = NEW.rowid; END;

CREATE TABLE ManualCode (
    UnlockCode nvarchar(100)
);

-- Spoken instructions: VAVoice is looked up by VoiceName, Voice by FourthLvlID.
CREATE TABLE Voice (
    FourthLvlID int
);

CREATE TABLE VAVoice (
    VoiceName nvarchar(100)
);
