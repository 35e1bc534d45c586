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
    [Order] float NOT NULL DEFAULT 1.0,
    Icon image,
    isDefault bit DEFAULT 0,
    Active bit DEFAULT 1,
    ShowTestOnClick bit DEFAULT 0
);
CREATE TRIGGER Ident_TopLevelMenu AFTER INSERT ON TopLevelMenu WHEN NEW.TestID IS NULL
BEGIN UPDATE TopLevelMenu SET TestID = (SELECT IFNULL(MAX(TestID), 0) + 1 FROM TopLevelMenu) WHERE rowid = NEW.rowid; END;
-- Reliability's start-up check reads this row back.
-- The menu tree (GlobalCollection.GetMenuItems): VA with its charts, optotypes and layouts;
-- the custom tests TestPainter draws; an image album; an image test; the buttons that are not
-- tests (NonTestButtonClicked). "DropDown:" lists the items of a split button.
INSERT INTO TopLevelMenu (TestID, ParentID, Name, TestDesc, ExtraAction, BackColor, [Order], isDefault, ShowTestOnClick) VALUES
    (1, 0, 'VA', 'Visual Acuity testing', '', NULL, 1, 1, 0),
    (2, 0, 'Binocular', 'Binocular Tests', '', NULL, 2, 0, 0),
    (3, 0, 'Images', 'Image Albums', '', NULL, 3, 0, 0),
    (4, 0, 'Info', 'Patient Information', '', NULL, 4, 0, 0),
    (5, 0, 'Clarity', 'Dispensing Assistant', '', NULL, 5, 0, 0),
    (6, 0, 'Videos', 'Patient Videos', '', NULL, 6, 0, 0),
    (7, 0, 'Sequence', 'Test Sequences', 'DropDown:Stop Sequence', NULL, 7, 0, 0),
    (8, 0, 'Timer', 'Timer', '', NULL, 8, 0, 0),
    (9, 0, 'Displays', 'Displays', 'DropDown:Clone Display,Swap Displays,Displays', NULL, 9, 0, 0),
    (10, 0, 'Options', 'Options', 'DropDown:Options', NULL, 10, 0, 0),
    (11, 0, 'Help', 'Help', '', NULL, 11, 0, 0),
    (12, 0, 'Exit', 'Exit', 'DropDown:Exit Spectrum,Log Out,Minimize', NULL, 12, 0, 0),
    (13, 0, 'IxvoRix', 'Patient Mailer', '', NULL, 5.5, 0, 0),
    (14, 0, 'OcuTouch', 'OcuTouch', '', NULL, 8.5, 0, 0),
    (15, 0, 'Live Help', 'Remote Support', '', NULL, 10.5, 0, 0);
UPDATE TopLevelMenu SET Icon = X'89504E470D0A1A0A0000000D49484452000000100000001008060000001FF3FF610000001649444154789C63F84F2160183560D4805103868B01005D78FC2EAFFDE1690000000049454E44AE426082';

CREATE TABLE SecondLevel (
    TestID int,
    ParentID int,
    Name nvarchar(100),
    TestDesc nvarchar(255),
    ExtraAction nvarchar(255),
    BackColor nvarchar(50),
    [Order] float NOT NULL DEFAULT 1.0,
    Icon image,
    isDefault bit DEFAULT 0,
    Active bit DEFAULT 1,
    ShowTestOnClick bit DEFAULT 0
);
CREATE TRIGGER Ident_SecondLevel AFTER INSERT ON SecondLevel WHEN NEW.TestID IS NULL
BEGIN UPDATE SecondLevel SET TestID = (SELECT IFNULL(MAX(TestID), 0) + 1 FROM SecondLevel) WHERE rowid = NEW.rowid; END;
INSERT INTO SecondLevel (TestID, ParentID, Name, TestDesc, ExtraAction, BackColor, [Order], isDefault, ShowTestOnClick) VALUES
    (1, 1, 'Logmar', 'Logmar Chart', 'SetLayout:Logmar', NULL, 1, 1, 1),
    (2, 1, 'Snellen', 'Snellen Chart', 'SetLayout:Snellen', NULL, 2, 0, 1),
    (3, 1, '3 Line', '3 Line Chart', 'SetLayout:3 Line', NULL, 3, 0, 1),
    (4, 1, 'Contrast', 'Contrast Chart', 'SetLayout:Contrast', NULL, 4, 0, 1),
    (5, 1, 'ETDRS', 'ETDRS Chart', 'ETDRS:Chart1', NULL, 5, 0, 1),
    (6, 2, 'Aneisokonia', 'Aniseikonia Test', 'Custom:Aneisokonia;Rotate', 'Black', 1, 1, 1),
    (7, 2, 'RG8', 'RG8 Test', 'Custom:RG8', 'Black', 2, 0, 1),
    (8, 2, 'Duo Test', 'Duochrome Test', 'Custom:Duo Test', 'Black', 3, 0, 1),
    (9, 2, 'Fixation Disparity', 'Fixation Disparity', '', NULL, 4, 0, 0),
    (10, 2, 'HESS', 'Hess Screen Test', '', NULL, 5, 0, 0),
    (11, 3, 'Targets', 'Targets', '', NULL, 1, 1, 0),
    (12, 4, 'Eye Anatomy', 'Eye Anatomy', 'scroll;ShowPrint', 'none', 1, 1, 1),
    -- The leaflets the dispensing assistant prints (frmSpectrum's PrintImageRequested: the
    -- test of that description, its second picture).
    (13, 4, 'Single Vision', 'Single Vision', 'scroll;ShowPrint', 'none', 2, 0, 1),
    (14, 4, 'Bifocal', 'Bifocal', 'scroll;ShowPrint', 'none', 3, 0, 1),
    (15, 4, 'Multifocal', 'Multifocal', 'scroll;ShowPrint', 'none', 4, 0, 1),
    (16, 4, 'Progressive', 'Progressive reader and office lenses', 'scroll;ShowPrint', 'none', 5, 0, 1),
    (17, 4, 'ARC', 'Anti reflex coating', 'scroll;ShowPrint', 'none', 6, 0, 1),
    (18, 2, 'Contrast Sensitivity', 'Contrast Sensitivity Test', 'Custom:VAContrast;LoadContrastButtons', NULL, 6, 0, 1);
UPDATE SecondLevel SET Icon = X'89504E470D0A1A0A0000000D49484452000000100000001008060000001FF3FF610000001649444154789C63F84F2160183560D4805103868B01005D78FC2EAFFDE1690000000049454E44AE426082';

CREATE TABLE ThirdLevel (
    TestID int,
    ParentID int,
    Name nvarchar(100),
    TestDesc nvarchar(255),
    ExtraAction nvarchar(255),
    BackColor nvarchar(50),
    [Order] float NOT NULL DEFAULT 1.0,
    Icon image,
    isDefault bit DEFAULT 0,
    Active bit DEFAULT 1,
    ShowTestOnClick bit DEFAULT 0
);
CREATE TRIGGER Ident_ThirdLevel AFTER INSERT ON ThirdLevel WHEN NEW.TestID IS NULL
BEGIN UPDATE ThirdLevel SET TestID = (SELECT IFNULL(MAX(TestID), 0) + 1 FROM ThirdLevel) WHERE rowid = NEW.rowid; END;
INSERT INTO ThirdLevel (TestID, ParentID, Name, TestDesc, ExtraAction, BackColor, [Order], isDefault, ShowTestOnClick) VALUES
    (1, 1, 'Wide', 'Spectrum Wide', 'SetFont:Spectrum Wide', NULL, 1, 1, 1),
    (2, 1, 'Narrow', 'Spectrum Narrow', 'SetFont:Spectrum Narrow', NULL, 2, 0, 1),
    (3, 1, 'E''s', 'Spectrum E', 'SetFont:Spectrum E', NULL, 3, 0, 1),
    (4, 1, 'Rings', 'Spectrum C', 'SetFont:Spectrum C', NULL, 4, 0, 1),
    (5, 1, 'Pictures', 'Spectrum Pictures', 'SetFont:Spectrum Pictures', NULL, 5, 0, 1),
    (6, 1, 'Symbols', 'Spectrum Symbols', 'SetFont:Spectrum Symbols', NULL, 6, 0, 1),
    (7, 1, 'Numbers', 'Spectrum Numbers', 'SetFont:Spectrum Numbers', NULL, 7, 0, 1),
    (8, 5, 'Chart 1', 'ETDRS Chart 1', 'ETDRS:Chart1', NULL, 1, 1, 1),
    (9, 5, 'Chart 2', 'ETDRS Chart 2', 'ETDRS:Chart2', NULL, 2, 0, 1),
    (10, 5, 'Chart R', 'ETDRS Chart R', 'ETDRS:ChartR', NULL, 3, 0, 1),
    (11, 9, 'FD H White', 'Fixation Disparity Horizontal White', 'Custom:FD H White', 'White', 1, 1, 1),
    (12, 9, 'FD H Black', 'Fixation Disparity Horizontal Black', 'Custom:FD H Black', 'Black', 2, 0, 1),
    (13, 9, 'FD V White', 'Fixation Disparity Vertical White', 'Custom:FD V White', 'White', 3, 0, 1),
    (14, 9, 'FD V Black', 'Fixation Disparity Vertical Black', 'Custom:FD V Black', 'Black', 4, 0, 1),
    (15, 11, 'Targets Album', 'Targets Album', 'Slideshow:0:3;Display:Zoom;Order:Asc;scroll;LoadImagesFromFolder', 'Black', 1, 1, 1),
    (16, 11, 'Rotating Target', 'Rotating Target', 'Rotate', 'White', 2, 0, 1);
UPDATE ThirdLevel SET Icon = X'89504E470D0A1A0A0000000D49484452000000100000001008060000001FF3FF610000001649444154789C63F84F2160183560D4805103868B01005D78FC2EAFFDE1690000000049454E44AE426082';

CREATE TABLE FourthLevel (
    TestID int,
    ParentID int,
    Name nvarchar(100),
    TestDesc nvarchar(255),
    ExtraAction nvarchar(255),
    BackColor nvarchar(50),
    [Order] float NOT NULL DEFAULT 1.0,
    Icon image,
    isDefault bit DEFAULT 0,
    Active bit DEFAULT 1,
    ShowTestOnClick bit DEFAULT 0
);
CREATE TRIGGER Ident_FourthLevel AFTER INSERT ON FourthLevel WHEN NEW.TestID IS NULL
BEGIN UPDATE FourthLevel SET TestID = (SELECT IFNULL(MAX(TestID), 0) + 1 FROM FourthLevel) WHERE rowid = NEW.rowid; END;
INSERT INTO FourthLevel (TestID, ParentID, Name, TestDesc, ExtraAction, BackColor, [Order], isDefault, ShowTestOnClick) VALUES
    (1, 1, 'Full', 'Full Chart', 'Full', NULL, 1, 1, 1),
    (2, 1, 'Row', 'Single Row', 'LimitLines:1', NULL, 2, 0, 1),
    (3, 1, 'Column', 'Single Column', 'LetterLimit:1', NULL, 3, 0, 1),
    (4, 1, 'Single', 'Single Letter', 'LimitLines:1;LetterLimit:1', NULL, 4, 0, 1),
    (5, 1, 'Duoch', 'Duochrome', 'SetDuo', NULL, 5, 0, 1),
    (6, 1, 'Space', 'Double Spacing', 'SetDoubleSpace', NULL, 6, 0, 1),
    (7, 1, 'Rand', 'Randomize', 'Rand', NULL, 7, 0, 1);
UPDATE FourthLevel SET Icon = X'89504E470D0A1A0A0000000D49484452000000100000001008060000001FF3FF610000001649444154789C63F84F2160183560D4805103868B01005D78FC2EAFFDE1690000000049454E44AE426082';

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
-- The lab bridge of the dispensing assistant (frmSpectrum hands it to SetServerAddress): its stand-in.
INSERT INTO UserSettings (UserID, SettingName, SettingValue) VALUES (-1, 'DispensingAssistantServerAddress', '127.0.0.1');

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
-- VADefaults name the default optotype by ID; E's and Rings are stored as E and C.
INSERT INTO Optotype (OptotypeID, Description) VALUES (1, 'Wide'), (2, 'Narrow'), (3, 'E'), (4, 'C'), (5, 'Pictures'), (6, 'Symbols'), (7, 'Numbers');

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
-- SeqOrder: the items as Number,TestID,TestName,TestTable,ShowTestDuration,ExtraOption, separated by ';'.
INSERT INTO Sequence (SeqNum, UserID, SeqName, SeqOrder) VALUES (1, 1, 'Quick Check', '1,1,VA: Logmar|Wide|Full,SecondLevel,10,3;2,12,Eye Anatomy,SecondLevel,10,none');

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
    Name nvarchar(100),
    TestDesc nvarchar(255),
    TestTable nvarchar(50),
    ParentID int,
    ExtraAction nvarchar(255),
    Icon image
);

CREATE TABLE GroupImages (
    GroupID int,
    ImageID int,
    Image image,
    ImageDesc nvarchar(255),
    ImageOrder int
);

CREATE TABLE Images (
    ImageID int,
    ImageDesc nvarchar(255),
    Image image,
    TestTable nvarchar(50),
    TestID int,
    ImageOrder int,
    ImageOverlay nvarchar(255)
);
CREATE TRIGGER Ident_Images AFTER INSERT ON Images WHEN NEW.ImageID IS NULL
BEGIN UPDATE Images SET ImageID = (SELECT IFNULL(MAX(ImageID), 0) + 1 FROM Images) WHERE rowid = NEW.rowid; END;
-- The two pictures of the Eye Anatomy test (SecondLevel 12), placeholders.
INSERT INTO Images (ImageID, ImageDesc, Image, TestTable, TestID, ImageOrder, ImageOverlay) VALUES
    (1, 'Eye Front', X'89504E470D0A1A0A0000000D49484452000000100000001008060000001FF3FF610000001649444154789C63F84F2160183560D4805103868B01005D78FC2EAFFDE1690000000049454E44AE426082', 'SecondLevel', 12, 1, 'none'),
    (2, 'Eye Back', X'89504E470D0A1A0A0000000D49484452000000100000001008060000001FF3FF610000001649444154789C63F84F2160183560D4805103868B01005D78FC2EAFFDE1690000000049454E44AE426082', 'SecondLevel', 12, 2, 'ShowLabel,Retina');
-- Two pictures of each dispensing leaflet (SecondLevel 13 to 17), placeholders.
INSERT INTO Images (ImageID, ImageDesc, TestTable, TestID, ImageOrder, ImageOverlay) VALUES
    (3, 'Front', 'SecondLevel', 13, 1, 'none'), (4, 'Back', 'SecondLevel', 13, 2, 'none'),
    (5, 'Front', 'SecondLevel', 14, 1, 'ShowPixelSeperation,10;ImagePause,200'), (6, 'Back', 'SecondLevel', 14, 2, 'none'),
    (7, 'Front', 'SecondLevel', 15, 1, 'none'), (8, 'Back', 'SecondLevel', 15, 2, 'none'),
    (9, 'Front', 'SecondLevel', 16, 1, 'none'), (10, 'Back', 'SecondLevel', 16, 2, 'none'),
    (11, 'Front', 'SecondLevel', 17, 1, 'none'), (12, 'Back', 'SecondLevel', 17, 2, 'none'),
    (13, 'Target', 'ThirdLevel', 16, 1, 'none');
UPDATE Images SET Image = X'89504E470D0A1A0A0000000D49484452000000100000001008060000001FF3FF610000001649444154789C63F84F2160183560D4805103868B01005D78FC2EAFFDE1690000000049454E44AE426082' WHERE Image IS NULL;

CREATE TABLE ManualCode (
    UnlockCode nvarchar(100)
);

-- Spoken instructions: VAVoice is looked up by VoiceName, Voice by FourthLvlID.
CREATE TABLE Voice (
    FourthLvlID int,
    VoiceNum int,
    Tooltip nvarchar(255),
    Audio image
);

CREATE TABLE VAVoice (
    VoiceName nvarchar(100),
    VoiceNum int,
    Tooltip nvarchar(255),
    Audio image
);
-- The first prompt of the Wide letters, a short silent WAV.
INSERT INTO VAVoice (VoiceName, VoiceNum, Tooltip, Audio) VALUES ('Spectrum Wide', 0, 'Read the letters', X'524946462C00000057415645666D74201000000001000100401F0000401F00000100080064617461080000008080808080808080');

CREATE TABLE Language (
    LangID int,
    LanguageName nvarchar(50),
    Icon image
);
INSERT INTO Language (LangID, LanguageName, Icon) VALUES (0, 'English', X'89504E470D0A1A0A0000000D49484452000000100000001008060000001FF3FF610000001649444154789C63F84F2160183560D4805103868B01005D78FC2EAFFDE1690000000049454E44AE426082');

-- The VA charts (GlobalCollection.GetVAList), in the order of the VA menu's second level, and the
-- notation of each line per notation type; the first type gives the line sizes (6/x).
CREATE TABLE VA (
    VAID int,
    VAName nvarchar(50)
);
INSERT INTO VA (VAID, VAName) VALUES (1, 'Logmar'), (2, 'Snellen'), (3, '3 Line'), (4, 'Contrast'), (5, 'ETDRS');

CREATE TABLE VANotationType (
    NotationID int,
    NotationTypeName nvarchar(50)
);
INSERT INTO VANotationType (NotationID, NotationTypeName) VALUES (1, 'UK Metric'), (2, 'US Feet'), (3, 'Decimal');

CREATE TABLE VANotation (
    VAID int,
    NotationID int,
    LinePos int,
    NotationMetricID nvarchar(10),
    Notation nvarchar(20)
);
INSERT INTO VANotation (VAID, NotationID, LinePos, NotationMetricID, Notation) VALUES
    (1, 1, 1, '1', '6/60'), (1, 1, 2, '1', '6/36'), (1, 1, 3, '1', '6/24'), (1, 1, 4, '1', '6/18'), (1, 1, 5, '1', '6/12'),
    (1, 1, 6, '1', '6/9'), (1, 1, 7, '1', '6/6'), (1, 1, 8, '1', '6/5'), (1, 1, 9, '1', '6/4'),
    (1, 2, 1, '1', '20/200'), (1, 2, 2, '1', '20/120'), (1, 2, 3, '1', '20/80'), (1, 2, 4, '1', '20/60'), (1, 2, 5, '1', '20/40'),
    (1, 2, 6, '1', '20/30'), (1, 2, 7, '1', '20/20'), (1, 2, 8, '1', '20/16'), (1, 2, 9, '1', '20/13'),
    (1, 3, 1, '1', '0.10'), (1, 3, 2, '1', '0.17'), (1, 3, 3, '1', '0.25'), (1, 3, 4, '1', '0.33'), (1, 3, 5, '1', '0.50'),
    (1, 3, 6, '1', '0.67'), (1, 3, 7, '1', '1.00'), (1, 3, 8, '1', '1.20'), (1, 3, 9, '1', '1.50');
-- The other charts use the same sizes.
INSERT INTO VANotation SELECT VA.VAID, NotationID, LinePos, NotationMetricID, Notation FROM VANotation, VA WHERE VANotation.VAID = 1 AND VA.VAID > 1;
