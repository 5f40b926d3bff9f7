-- Topics, custom fields, system messages, refresh services, SEO settings and irregular news.
-- Column order matters where the data classes read by ordinal (XY_Topic, u_sysmessage).

CREATE TABLE XY_TopicClass (
    ID smallint IDENTITY(1,1) PRIMARY KEY,
    Name nvarchar(50) NOT NULL
)
GO

CREATE TABLE XY_Topic (
    ID int IDENTITY(1,1) PRIMARY KEY,
    CName nvarchar(200) NOT NULL,
    EName nvarchar(200) NOT NULL,
    TCID smallint NOT NULL,
    TemplatePath nvarchar(255) NOT NULL,
    URL nvarchar(255) NOT NULL,
    Flag bit NOT NULL,
    ShowNum int NOT NULL DEFAULT 0,
    State bit NOT NULL DEFAULT 0,
    Commend bit NOT NULL,
    AddTime datetime NOT NULL DEFAULT getdate()
)
GO

-- Custom fields of a category (TypeId) in a module; their values live in b_FieldContent{module}{TypeId}.
CREATE TABLE XY_Field (
    Id bigint IDENTITY(1,1) PRIMARY KEY,
    TypeId bigint NOT NULL,
    ModuleName nvarchar(50) NOT NULL,
    EName nvarchar(50) NOT NULL,
    CName nvarchar(50) NOT NULL,
    Type nvarchar(20) NOT NULL,
    Description nvarchar(500) NULL,
    SelectValue nvarchar(max) NULL,
    IsUnique bit NOT NULL,
    IsNotNull bit NOT NULL,
    IsTag bit NOT NULL
)
GO

CREATE TABLE u_sysmessage (
    SM_ID int IDENTITY(1,1) PRIMARY KEY,
    SM_Type smallint NOT NULL,
    SM_Title nvarchar(200) NOT NULL,
    SM_Content nvarchar(max) NOT NULL
)
GO

CREATE TABLE XY_InfoRefreshSet (
    R_ID int IDENTITY(1,1) PRIMARY KEY,
    U_ID bigint NOT NULL,
    S_ID bigint NOT NULL,
    S_Type nvarchar(50) NOT NULL,
    S_Tnum int NOT NULL,
    S_Cnum int NOT NULL,
    S_Bdate datetime NOT NULL,
    S_Edate datetime NOT NULL
)
GO

CREATE TABLE b_SEOInfo (
    SO_ID int IDENTITY(1,1) PRIMARY KEY,
    ModuleName nvarchar(50) NOT NULL,
    SO_ListTitle nvarchar(200) NULL,
    SO_ListTitleIsMaching bit NOT NULL,
    SO_ListDSP nvarchar(max) NULL,
    SO_ListDSPIsMaching bit NOT NULL,
    SO_ListKW nvarchar(255) NULL,
    SO_ListKWIsMaching bit NOT NULL,
    SO_InfoTitle nvarchar(200) NULL,
    SO_InfoTitleIsMaching bit NOT NULL,
    SO_InfoDSP nvarchar(max) NULL,
    SO_InfoDSPIsMaching bit NOT NULL,
    SO_InfoKW nvarchar(255) NULL,
    SO_InfoKWIsMaching bit NOT NULL
)
GO

CREATE TABLE b_IndexSEO (
    IS_ID int IDENTITY(1,1) PRIMARY KEY,
    ModuleName nvarchar(50) NOT NULL,
    IS_Title nvarchar(200) NULL,
    IS_DSP nvarchar(max) NULL,
    IS_KW nvarchar(255) NULL,
    IS_Robots bit NOT NULL,
    IS_Nav nvarchar(max) NULL
)
GO

-- Irregular news: several titles and links joined by "|" in one row.
CREATE TABLE n_AnomulyNewsInfo (
    AI_ID bigint IDENTITY(1,1) PRIMARY KEY,
    AI_Title nvarchar(2000) NOT NULL,
    AI_Link nvarchar(2000) NOT NULL,
    AI_AddTime datetime NOT NULL DEFAULT getdate(),
    AI_IsCommend bit NOT NULL
)
GO

CREATE PROCEDURE XYP_InsertTopic
    @ID int OUTPUT,
    @CName nvarchar(200),
    @EName nvarchar(200),
    @TCID smallint,
    @TemplatePath nvarchar(255),
    @URL nvarchar(255),
    @Flag bit,
    @Commend bit
AS
BEGIN
    INSERT INTO XY_Topic (CName, EName, TCID, TemplatePath, URL, Flag, Commend)
    VALUES (@CName, @EName, @TCID, @TemplatePath, @URL, @Flag, @Commend)
    SET @ID = SCOPE_IDENTITY()
END
GO

CREATE PROCEDURE XYP_UpdateTopic
    @ID int,
    @CName nvarchar(200),
    @EName nvarchar(200),
    @TCID smallint,
    @TemplatePath nvarchar(255),
    @URL nvarchar(255),
    @Flag bit,
    @Commend bit
AS
BEGIN
    UPDATE XY_Topic SET CName = @CName, EName = @EName, TCID = @TCID, TemplatePath = @TemplatePath,
        URL = @URL, Flag = @Flag, Commend = @Commend
    WHERE ID = @ID
END
GO

-- Adds a field: the first field of a category creates its content table, each field adds a column.
CREATE PROCEDURE XYP_InsertField
    @TypeId bigint,
    @ModuleName nvarchar(50),
    @EName nvarchar(50),
    @CName nvarchar(50),
    @Type nvarchar(20),
    @Description nvarchar(500),
    @SelectValue nvarchar(max),
    @IsUnique bit,
    @IsNotNull bit,
    @IsTag bit
AS
BEGIN
    DECLARE @table nvarchar(200)
    DECLARE @sql nvarchar(max)
    SET @table = REPLACE('b_FieldContent' + @ModuleName + CAST(@TypeId AS nvarchar(20)), ']', ']]')
    IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 'b_FieldContent' + @ModuleName + CAST(@TypeId AS nvarchar(20)))
    BEGIN
        SET @sql = 'create table [' + @table + '] (C_ID bigint IDENTITY(1,1) PRIMARY KEY)'
        EXEC(@sql)
    END
    SET @sql = 'alter table [' + @table + '] add [' + REPLACE(@EName, ']', ']]') + '] nvarchar(max) NULL'
    EXEC(@sql)
    INSERT INTO XY_Field (TypeId, ModuleName, EName, CName, Type, Description, SelectValue, IsUnique, IsNotNull, IsTag)
    VALUES (@TypeId, @ModuleName, @EName, @CName, @Type, @Description, @SelectValue, @IsUnique, @IsNotNull, @IsTag)
END
GO

CREATE PROCEDURE XYP_GetField
    @TypeID bigint,
    @ModuleName nvarchar(50)
AS
BEGIN
    SELECT * FROM XY_Field WHERE TypeId = @TypeID AND ModuleName = @ModuleName ORDER BY Id
END
GO

-- @PID: the category whose content table holds the fields of this category, 0 when it has none.
CREATE PROCEDURE XYP_GetFieldFromPID
    @TypeId bigint,
    @ModuleName nvarchar(50),
    @PID bigint OUTPUT
AS
BEGIN
    SET @PID = 0
    IF EXISTS (SELECT Id FROM XY_Field WHERE TypeId = @TypeId AND ModuleName = @ModuleName)
    BEGIN
        SET @PID = @TypeId
    END
END
GO

CREATE PROCEDURE XYP_InsertSysmessage
    @SM_Type smallint,
    @SM_Title nvarchar(200),
    @SM_Content nvarchar(max)
AS
BEGIN
    INSERT INTO u_sysmessage (SM_Type, SM_Title, SM_Content) VALUES (@SM_Type, @SM_Title, @SM_Content)
END
GO

CREATE PROCEDURE XYP_UpdateSysmessage
    @SM_ID int,
    @SM_Type smallint,
    @SM_Title nvarchar(200),
    @SM_Content nvarchar(max)
AS
BEGIN
    UPDATE u_sysmessage SET SM_Type = @SM_Type, SM_Title = @SM_Title, SM_Content = @SM_Content WHERE SM_ID = @SM_ID
END
GO

CREATE PROCEDURE XYP_InsertRefreshSet
    @U_ID bigint,
    @S_ID bigint,
    @S_Type nvarchar(50),
    @S_Tnum int,
    @S_Cnum int,
    @S_Bdate datetime,
    @S_Edate datetime
AS
BEGIN
    INSERT INTO XY_InfoRefreshSet (U_ID, S_ID, S_Type, S_Tnum, S_Cnum, S_Bdate, S_Edate)
    VALUES (@U_ID, @S_ID, @S_Type, @S_Tnum, @S_Cnum, @S_Bdate, @S_Edate)
END
GO

CREATE PROCEDURE XYP_UpdateRefreshSet
    @R_ID int,
    @U_ID bigint,
    @S_ID bigint,
    @S_Type nvarchar(50),
    @S_Tnum int,
    @S_Cnum int,
    @S_Bdate datetime,
    @S_Edate datetime
AS
BEGIN
    UPDATE XY_InfoRefreshSet SET U_ID = @U_ID, S_ID = @S_ID, S_Type = @S_Type, S_Tnum = @S_Tnum,
        S_Cnum = @S_Cnum, S_Bdate = @S_Bdate, S_Edate = @S_Edate
    WHERE R_ID = @R_ID
END
GO

-- The caller reads the rows-affected count: the member's refresh services of this kind that
-- have not ended are touched (unchanged), so the count says how many it holds.
CREATE PROCEDURE XYP_GetRefresh
    @U_ID bigint,
    @S_ID bigint,
    @Type nvarchar(50)
AS
BEGIN
    UPDATE XY_InfoRefreshSet SET S_Type = S_Type
    WHERE U_ID = @U_ID AND S_ID = @S_ID AND S_Type = @Type AND S_Edate >= getdate()
END
GO

-- One row per module: a second insert for a module changes nothing (the caller gets -1).
CREATE PROCEDURE XYP_InsertSEOInfo
    @ModuleName nvarchar(50),
    @SO_ListTitle nvarchar(200),
    @SO_ListTitleIsMaching bit,
    @SO_ListDSP nvarchar(max),
    @SO_ListDSPIsMaching bit,
    @SO_ListKW nvarchar(255),
    @SO_ListKWIsMaching bit,
    @SO_InfoTitle nvarchar(200),
    @SO_InfoTitleIsMaching bit,
    @SO_InfoDSP nvarchar(max),
    @SO_InfoDSPIsMaching bit,
    @SO_InfoKW nvarchar(255),
    @SO_InfoKWIsMaching bit
AS
BEGIN
    IF NOT EXISTS (SELECT SO_ID FROM b_SEOInfo WHERE ModuleName = @ModuleName)
    BEGIN
        INSERT INTO b_SEOInfo (ModuleName, SO_ListTitle, SO_ListTitleIsMaching, SO_ListDSP, SO_ListDSPIsMaching,
            SO_ListKW, SO_ListKWIsMaching, SO_InfoTitle, SO_InfoTitleIsMaching, SO_InfoDSP, SO_InfoDSPIsMaching,
            SO_InfoKW, SO_InfoKWIsMaching)
        VALUES (@ModuleName, @SO_ListTitle, @SO_ListTitleIsMaching, @SO_ListDSP, @SO_ListDSPIsMaching,
            @SO_ListKW, @SO_ListKWIsMaching, @SO_InfoTitle, @SO_InfoTitleIsMaching, @SO_InfoDSP, @SO_InfoDSPIsMaching,
            @SO_InfoKW, @SO_InfoKWIsMaching)
    END
END
GO

CREATE PROCEDURE XYP_UpdateSEOInfo
    @SO_ID int,
    @ModuleName nvarchar(50),
    @SO_ListTitle nvarchar(200),
    @SO_ListTitleIsMaching bit,
    @SO_ListDSP nvarchar(max),
    @SO_ListDSPIsMaching bit,
    @SO_ListKW nvarchar(255),
    @SO_ListKWIsMaching bit,
    @SO_InfoTitle nvarchar(200),
    @SO_InfoTitleIsMaching bit,
    @SO_InfoDSP nvarchar(max),
    @SO_InfoDSPIsMaching bit,
    @SO_InfoKW nvarchar(255),
    @SO_InfoKWIsMaching bit
AS
BEGIN
    UPDATE b_SEOInfo SET ModuleName = @ModuleName, SO_ListTitle = @SO_ListTitle,
        SO_ListTitleIsMaching = @SO_ListTitleIsMaching, SO_ListDSP = @SO_ListDSP,
        SO_ListDSPIsMaching = @SO_ListDSPIsMaching, SO_ListKW = @SO_ListKW, SO_ListKWIsMaching = @SO_ListKWIsMaching,
        SO_InfoTitle = @SO_InfoTitle, SO_InfoTitleIsMaching = @SO_InfoTitleIsMaching, SO_InfoDSP = @SO_InfoDSP,
        SO_InfoDSPIsMaching = @SO_InfoDSPIsMaching, SO_InfoKW = @SO_InfoKW, SO_InfoKWIsMaching = @SO_InfoKWIsMaching
    WHERE SO_ID = @SO_ID
END
GO

-- One row per module, as for b_SEOInfo.
CREATE PROCEDURE XYP_InsertIndexSEO
    @IS_Title nvarchar(200),
    @IS_DSP nvarchar(max),
    @IS_KW nvarchar(255),
    @IS_Robots bit,
    @IS_Nav nvarchar(max),
    @ModuleName nvarchar(50)
AS
BEGIN
    IF NOT EXISTS (SELECT IS_ID FROM b_IndexSEO WHERE ModuleName = @ModuleName)
    BEGIN
        INSERT INTO b_IndexSEO (ModuleName, IS_Title, IS_DSP, IS_KW, IS_Robots, IS_Nav)
        VALUES (@ModuleName, @IS_Title, @IS_DSP, @IS_KW, @IS_Robots, @IS_Nav)
    END
END
GO

CREATE PROCEDURE XYP_UpdateIndexSEO
    @IS_ID int,
    @IS_Title nvarchar(200),
    @IS_DSP nvarchar(max),
    @IS_KW nvarchar(255),
    @IS_Robots bit,
    @IS_Nav nvarchar(max),
    @ModuleName nvarchar(50)
AS
BEGIN
    UPDATE b_IndexSEO SET ModuleName = @ModuleName, IS_Title = @IS_Title, IS_DSP = @IS_DSP, IS_KW = @IS_KW,
        IS_Robots = @IS_Robots, IS_Nav = @IS_Nav
    WHERE IS_ID = @IS_ID
END
GO

-- The same titles twice are refused: nothing is inserted and the caller gets -1.
CREATE PROCEDURE XYP_InsertAnomalyNews
    @AI_Title nvarchar(2000),
    @AI_Link nvarchar(2000),
    @AI_IsCommend bit
AS
BEGIN
    IF NOT EXISTS (SELECT AI_ID FROM n_AnomulyNewsInfo WHERE AI_Title = @AI_Title)
    BEGIN
        INSERT INTO n_AnomulyNewsInfo (AI_Title, AI_Link, AI_IsCommend) VALUES (@AI_Title, @AI_Link, @AI_IsCommend)
    END
END
GO

CREATE PROCEDURE XYP_UpdateAnomalyNews
    @AI_ID bigint,
    @AI_Title nvarchar(2000),
    @AI_Link nvarchar(2000),
    @AI_IsCommend bit
AS
BEGIN
    UPDATE n_AnomulyNewsInfo SET AI_Title = @AI_Title, AI_Link = @AI_Link, AI_IsCommend = @AI_IsCommend
    WHERE AI_ID = @AI_ID
END
GO

CREATE PROCEDURE XYP_UpdateAnomulyNewsForCommend
    @AI_ID bigint,
    @AI_IsCommend bit
AS
BEGIN
    UPDATE n_AnomulyNewsInfo SET AI_IsCommend = @AI_IsCommend WHERE AI_ID = @AI_ID
END
GO
