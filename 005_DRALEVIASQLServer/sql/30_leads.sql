-- 商业信息：供应、加工、招商、服务、展会、品牌及其类别（DRALEVIA.SQLServer 中同名类使用）
-- 审核记录在 pl_Auditing（DescTabName 为信息表名）；视图给出 A_IsAudited（1 通过，0 未通过，NULL 等待）
-- 与 AuditingState（同值，等待审核为 NULL）两种写法，以及默认图片（序号 1 的附件）At_ID、At_Path、S_URL 与 IsHasImage。

-- 类别：{前缀}_ParentID 为 0 的是顶级类别，{前缀}_BID 为排序号
CREATE TABLE i_ProductType (
    PT_ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    PT_Name nvarchar(200) NOT NULL,
    PT_ParentID bigint NOT NULL DEFAULT 0
)
GO
CREATE TABLE i_MachiningType (
    MT_ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    MT_Name nvarchar(200) NOT NULL,
    MT_ParentID bigint NOT NULL DEFAULT 0,
    MT_BID bigint NOT NULL DEFAULT 0,
    ModuleName nvarchar(50) NOT NULL DEFAULT 'machining'
)
GO
CREATE TABLE i_InviteBusinessType (
    IT_ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    IT_Name nvarchar(200) NOT NULL,
    IT_ParentID bigint NOT NULL DEFAULT 0,
    IT_BID bigint NOT NULL DEFAULT 0,
    ModuleName nvarchar(50) NOT NULL DEFAULT 'investment'
)
GO
CREATE TABLE i_ServiceType (
    ST_ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    ST_Name nvarchar(200) NOT NULL,
    ST_ParentID bigint NOT NULL DEFAULT 0,
    ST_BID bigint NOT NULL DEFAULT 0,
    ModuleName nvarchar(50) NOT NULL DEFAULT 'service'
)
GO
CREATE TABLE i_ShowType (
    SHT_ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    SHT_Name nvarchar(200) NOT NULL,
    SHT_ParentID bigint NOT NULL DEFAULT 0,
    SHT_BID bigint NOT NULL DEFAULT 0,
    ModuleName nvarchar(50) NOT NULL DEFAULT 'exhibition'
)
GO
-- 品牌类别：FullID、FullName 为从顶级到本级的编号与名称，逗号分隔
CREATE TABLE XY_BrandType (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Name nvarchar(200) NOT NULL,
    ParentID int NOT NULL DEFAULT 0,
    FullID nvarchar(100) NOT NULL DEFAULT '',
    FullName nvarchar(400) NOT NULL DEFAULT ''
)
GO
-- 供应信息：SD_Flag 为信息类别（模块的 InfoType 编号），SD_IsSupply 0 为暂停，SD_FieldID 为自定义属性行
CREATE TABLE i_Supply (
    SD_ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    U_ID bigint NOT NULL,
    PT_ID bigint NOT NULL DEFAULT 0,
    SD_Title nvarchar(200) NOT NULL,
    SD_Description nvarchar(max) NULL,
    SD_Flag int NOT NULL DEFAULT 1,
    SD_PublishDate datetime NOT NULL DEFAULT getdate(),
    SD_EndDate datetime NOT NULL,
    SD_UseFulDate int NOT NULL DEFAULT 0,
    SD_FieldID int NOT NULL DEFAULT 0,
    SD_Price money NOT NULL DEFAULT 0,
    SD_Unit nvarchar(50) NOT NULL DEFAULT '',
    SD_LeastNum int NOT NULL DEFAULT 0,
    SD_CountNum int NOT NULL DEFAULT 0,
    SD_IsPayMent bit NOT NULL DEFAULT 0,
    companyproducttypeid bigint NOT NULL DEFAULT 0,
    SD_IsSupply bit NOT NULL DEFAULT 1,
    isshop bit NOT NULL DEFAULT 0,
    SD_Vouch bit NOT NULL DEFAULT 0,
    SD_ClickNum int NOT NULL DEFAULT 0,
    SD_MessageNum int NOT NULL DEFAULT 0,
    SD_HTMLPage nvarchar(255) NOT NULL DEFAULT '',
    ModuleName nvarchar(50) NOT NULL DEFAULT 'offer'
)
GO
-- 加工信息：列同供应信息，分类为 MT_ID
CREATE TABLE i_Demand (
    SD_ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    U_ID bigint NOT NULL,
    MT_ID bigint NOT NULL DEFAULT 0,
    SD_Title nvarchar(200) NOT NULL,
    SD_Description nvarchar(max) NULL,
    SD_Flag int NOT NULL DEFAULT 1,
    SD_PublishDate datetime NOT NULL DEFAULT getdate(),
    SD_EndDate datetime NOT NULL,
    SD_UseFulDate int NOT NULL DEFAULT 0,
    SD_FieldID int NOT NULL DEFAULT 0,
    SD_Price money NOT NULL DEFAULT 0,
    SD_Unit nvarchar(50) NOT NULL DEFAULT '',
    SD_LeastNum int NOT NULL DEFAULT 0,
    SD_CountNum int NOT NULL DEFAULT 0,
    SD_IsSupply bit NOT NULL DEFAULT 1,
    SD_Vouch bit NOT NULL DEFAULT 0,
    SD_ClickNum int NOT NULL DEFAULT 0,
    SD_MessageNum int NOT NULL DEFAULT 0,
    SD_HTMLPage nvarchar(255) NOT NULL DEFAULT '',
    ModuleName nvarchar(50) NOT NULL DEFAULT 'machining'
)
GO
-- 招商信息：IBI_Sign 为信息类别，IBI_Pause 0 为暂停
CREATE TABLE i_InviteBusinessmanInfo (
    IBI_ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    U_ID bigint NOT NULL,
    IT_ID bigint NOT NULL DEFAULT 0,
    IBI_Title nvarchar(200) NOT NULL,
    IBI_Content nvarchar(max) NULL,
    IBI_Description nvarchar(500) NOT NULL DEFAULT '',
    IBI_Sign int NOT NULL DEFAULT 1,
    IBI_PublishDate datetime NOT NULL DEFAULT getdate(),
    IBI_EndTime datetime NOT NULL,
    IBI_UseFulDate int NOT NULL DEFAULT 0,
    IBI_FieldID int NOT NULL DEFAULT 0,
    IBI_Area nvarchar(200) NOT NULL DEFAULT '',
    IBI_QuondamProduct nvarchar(200) NOT NULL DEFAULT '',
    IBI_Demand nvarchar(1000) NOT NULL DEFAULT '',
    IBI_Support nvarchar(1000) NOT NULL DEFAULT '',
    IBI_URL nvarchar(255) NOT NULL DEFAULT '',
    IBI_Pause bit NOT NULL DEFAULT 1,
    IBI_Vouch bit NOT NULL DEFAULT 0,
    IBI_ClickNum int NOT NULL DEFAULT 0,
    IBI_MessageNum int NOT NULL DEFAULT 0,
    IBI_HTMLPage nvarchar(255) NOT NULL DEFAULT '',
    ModuleName nvarchar(50) NOT NULL DEFAULT 'investment'
)
GO
-- 服务信息：S_Flag 为信息类别，S_Pause 0 为暂停
CREATE TABLE i_ServiceInfo (
    S_ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    U_ID bigint NOT NULL,
    ST_ID bigint NOT NULL DEFAULT 0,
    S_Title nvarchar(200) NOT NULL,
    S_Content nvarchar(max) NULL,
    S_Flag int NOT NULL DEFAULT 1,
    S_AddTime datetime NOT NULL DEFAULT getdate(),
    S_EndTime datetime NOT NULL,
    S_UseFulDate int NOT NULL DEFAULT 0,
    S_FieldID int NOT NULL DEFAULT 0,
    S_Pause bit NOT NULL DEFAULT 1,
    S_Vouch bit NOT NULL DEFAULT 0,
    S_ClickNum int NOT NULL DEFAULT 0,
    S_MessageNum int NOT NULL DEFAULT 0,
    S_HTMLPage nvarchar(255) NOT NULL DEFAULT '',
    ModuleName nvarchar(50) NOT NULL DEFAULT 'service'
)
GO
-- 展会信息：SHI_BeginTime、SHI_EndTime 为展期，SHI_InfoEndTime 为信息截止时间，SHI_EndDate 为信息有效天数
CREATE TABLE i_ShowInfo (
    SHI_ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    U_ID bigint NOT NULL,
    SHT_ID bigint NOT NULL DEFAULT 0,
    SHI_Title nvarchar(200) NOT NULL,
    SHI_Content nvarchar(max) NULL,
    SHI_Place nvarchar(200) NOT NULL DEFAULT '',
    SHI_Sponsor nvarchar(200) NOT NULL DEFAULT '',
    SHI_Undertake nvarchar(200) NOT NULL DEFAULT '',
    SHI_Coorganizor nvarchar(200) NOT NULL DEFAULT '',
    SHI_BeginTime datetime NOT NULL,
    SHI_EndTime datetime NOT NULL,
    SHI_AddTime datetime NOT NULL DEFAULT getdate(),
    SHI_InfoEndTime datetime NOT NULL,
    SHI_EndDate float NOT NULL DEFAULT 0,
    SHI_Pause bit NOT NULL DEFAULT 1,
    SHI_IsCommend bit NOT NULL DEFAULT 0,
    SHI_ClickNum int NOT NULL DEFAULT 0,
    SHI_HTMLPage nvarchar(255) NOT NULL DEFAULT ''
)
GO
-- 品牌：B_Type 为品牌名称，B_Remark 为说明，PT_ID 为品牌类别
CREATE TABLE u_Barnd (
    B_ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    U_ID bigint NOT NULL,
    PT_ID bigint NOT NULL DEFAULT 0,
    B_Type nvarchar(200) NOT NULL,
    B_Remark nvarchar(max) NULL,
    Addtime datetime NOT NULL DEFAULT getdate(),
    B_Vouch bit NOT NULL DEFAULT 0,
    B_ClickNum int NOT NULL DEFAULT 0,
    B_HTMLPage nvarchar(255) NOT NULL DEFAULT ''
)
GO
CREATE VIEW XYV_Supply AS
SELECT i.*, t.PT_Name, t.PT_ParentID AS P_ID, u.U_Name, u.U_Email, ui.UI_Name,
       au.A_ID, au.A_IsAudited, CASE WHEN au.A_IsAudited = 1 THEN 1 WHEN au.A_IsAudited = 0 THEN 0 END AS AuditingState,
       au.A_Reason, au.A_Advice, a.At_ID, a.At_Path, s.S_URL, CASE WHEN a.At_ID IS NULL THEN 0 ELSE 1 END AS IsHasImage
FROM i_Supply i
LEFT JOIN i_ProductType t ON t.PT_ID = i.PT_ID
LEFT JOIN u_User u ON u.U_ID = i.U_ID
LEFT JOIN u_userinfo ui ON ui.U_ID = i.U_ID
LEFT JOIN pl_Auditing au ON au.DescTabName = 'i_Supply' AND au.DescTabID = i.SD_ID
LEFT JOIN pl_Attachment a ON a.At_ID = (SELECT MIN(x.At_ID) FROM pl_Attachment x WHERE x.DescTabName = 'i_Supply' AND x.DescTabID = i.SD_ID AND x.At_Index = 1)
LEFT JOIN b_Server s ON s.S_ID = a.S_ID
GO
CREATE VIEW XYV_Demand AS
SELECT i.*, t.MT_Name, u.U_Name, u.U_Email, ui.UI_Name,
       au.A_ID, au.A_IsAudited, CASE WHEN au.A_IsAudited = 1 THEN 1 WHEN au.A_IsAudited = 0 THEN 0 END AS AuditingState,
       au.A_Reason, au.A_Advice, a.At_ID, a.At_Path, s.S_URL, CASE WHEN a.At_ID IS NULL THEN 0 ELSE 1 END AS IsHasImage
FROM i_Demand i
LEFT JOIN i_MachiningType t ON t.MT_ID = i.MT_ID
LEFT JOIN u_User u ON u.U_ID = i.U_ID
LEFT JOIN u_userinfo ui ON ui.U_ID = i.U_ID
LEFT JOIN pl_Auditing au ON au.DescTabName = 'i_Demand' AND au.DescTabID = i.SD_ID
LEFT JOIN pl_Attachment a ON a.At_ID = (SELECT MIN(x.At_ID) FROM pl_Attachment x WHERE x.DescTabName = 'i_Demand' AND x.DescTabID = i.SD_ID AND x.At_Index = 1)
LEFT JOIN b_Server s ON s.S_ID = a.S_ID
GO
CREATE VIEW XYV_InviteBusinessmanInfo AS
SELECT i.*, t.IT_Name, u.U_Name, u.U_Email, ui.UI_Name,
       au.A_ID, au.A_IsAudited, CASE WHEN au.A_IsAudited = 1 THEN 1 WHEN au.A_IsAudited = 0 THEN 0 END AS AuditingState,
       au.A_Reason, au.A_Advice, a.At_ID, a.At_Path, s.S_URL, CASE WHEN a.At_ID IS NULL THEN 0 ELSE 1 END AS IsHasImage
FROM i_InviteBusinessmanInfo i
LEFT JOIN i_InviteBusinessType t ON t.IT_ID = i.IT_ID
LEFT JOIN u_User u ON u.U_ID = i.U_ID
LEFT JOIN u_userinfo ui ON ui.U_ID = i.U_ID
LEFT JOIN pl_Auditing au ON au.DescTabName = 'i_InviteBusinessmanInfo' AND au.DescTabID = i.IBI_ID
LEFT JOIN pl_Attachment a ON a.At_ID = (SELECT MIN(x.At_ID) FROM pl_Attachment x WHERE x.DescTabName = 'i_InviteBusinessmanInfo' AND x.DescTabID = i.IBI_ID AND x.At_Index = 1)
LEFT JOIN b_Server s ON s.S_ID = a.S_ID
GO
CREATE VIEW XYV_ServiceInfo AS
SELECT i.*, t.ST_Name, u.U_Name, u.U_Email, ui.UI_Name,
       au.A_ID, au.A_IsAudited, CASE WHEN au.A_IsAudited = 1 THEN 1 WHEN au.A_IsAudited = 0 THEN 0 END AS AuditingState,
       au.A_Reason, au.A_Advice, a.At_ID, a.At_Path, s.S_URL, CASE WHEN a.At_ID IS NULL THEN 0 ELSE 1 END AS IsHasImage
FROM i_ServiceInfo i
LEFT JOIN i_ServiceType t ON t.ST_ID = i.ST_ID
LEFT JOIN u_User u ON u.U_ID = i.U_ID
LEFT JOIN u_userinfo ui ON ui.U_ID = i.U_ID
LEFT JOIN pl_Auditing au ON au.DescTabName = 'i_ServiceInfo' AND au.DescTabID = i.S_ID
LEFT JOIN pl_Attachment a ON a.At_ID = (SELECT MIN(x.At_ID) FROM pl_Attachment x WHERE x.DescTabName = 'i_ServiceInfo' AND x.DescTabID = i.S_ID AND x.At_Index = 1)
LEFT JOIN b_Server s ON s.S_ID = a.S_ID
GO
CREATE VIEW XYV_ShowInfo AS
SELECT i.*, t.SHT_Name, u.U_Name, u.U_Email, ui.UI_Name,
       au.A_ID, au.A_IsAudited, CASE WHEN au.A_IsAudited = 1 THEN 1 WHEN au.A_IsAudited = 0 THEN 0 END AS AuditingState,
       au.A_Reason, au.A_Advice, a.At_ID, a.At_Path, s.S_URL, CASE WHEN a.At_ID IS NULL THEN 0 ELSE 1 END AS IsHasImage
FROM i_ShowInfo i
LEFT JOIN i_ShowType t ON t.SHT_ID = i.SHT_ID
LEFT JOIN u_User u ON u.U_ID = i.U_ID
LEFT JOIN u_userinfo ui ON ui.U_ID = i.U_ID
LEFT JOIN pl_Auditing au ON au.DescTabName = 'i_ShowInfo' AND au.DescTabID = i.SHI_ID
LEFT JOIN pl_Attachment a ON a.At_ID = (SELECT MIN(x.At_ID) FROM pl_Attachment x WHERE x.DescTabName = 'i_ShowInfo' AND x.DescTabID = i.SHI_ID AND x.At_Index = 1)
LEFT JOIN b_Server s ON s.S_ID = a.S_ID
GO
-- 品牌：XYV_Barnd 与 XYV_Brand 是同一视图的两个名字
CREATE VIEW XYV_Barnd AS
SELECT i.*, t.Name AS PT_Name, u.U_Name, ui.UI_Name,
       au.A_ID, au.A_IsAudited, CASE WHEN au.A_IsAudited = 1 THEN 1 WHEN au.A_IsAudited = 0 THEN 0 END AS AuditingState,
       au.A_Reason, au.A_Advice, a.At_ID, a.At_Path, s.S_URL, CASE WHEN a.At_ID IS NULL THEN 0 ELSE 1 END AS IsHasImage
FROM u_Barnd i
LEFT JOIN XY_BrandType t ON t.ID = i.PT_ID
LEFT JOIN u_User u ON u.U_ID = i.U_ID
LEFT JOIN u_userinfo ui ON ui.U_ID = i.U_ID
LEFT JOIN pl_Auditing au ON au.DescTabName = 'u_Barnd' AND au.DescTabID = i.B_ID
LEFT JOIN pl_Attachment a ON a.At_ID = (SELECT MIN(x.At_ID) FROM pl_Attachment x WHERE x.DescTabName = 'u_Barnd' AND x.DescTabID = i.B_ID AND x.At_Index = 1)
LEFT JOIN b_Server s ON s.S_ID = a.S_ID
GO
CREATE VIEW XYV_Brand AS
SELECT * FROM XYV_Barnd
GO
-- 发布：同一会员已有同名信息时 @ID 为 -1，不保存
CREATE PROCEDURE XYP_InsertSupply
    @U_ID bigint, @SortID bigint, @Title nvarchar(200), @Content nvarchar(max), @InfoType int, @EndTime datetime,
    @UseFulDate int, @FieldID int, @Price money, @Unit nvarchar(50), @LeastNum int, @CountNum int, @IsPayMent bit,
    @CompanyProductTypeId bigint, @ID bigint OUTPUT
AS
BEGIN
    IF EXISTS (SELECT SD_ID FROM i_Supply WHERE U_ID = @U_ID AND SD_Title = @Title)
    BEGIN
        SET @ID = -1
    END
    ELSE
    BEGIN
        INSERT INTO i_Supply (U_ID, PT_ID, SD_Title, SD_Description, SD_Flag, SD_EndDate, SD_UseFulDate, SD_FieldID, SD_Price,
            SD_Unit, SD_LeastNum, SD_CountNum, SD_IsPayMent, companyproducttypeid)
        VALUES (@U_ID, @SortID, @Title, @Content, @InfoType, @EndTime, @UseFulDate, @FieldID, @Price,
            @Unit, @LeastNum, @CountNum, @IsPayMent, @CompanyProductTypeId)
        SET @ID = SCOPE_IDENTITY()
    END
END
GO
CREATE PROCEDURE XYP_UpdateSupply
    @ID bigint, @U_ID bigint, @SortID bigint, @Title nvarchar(200), @Content nvarchar(max), @InfoType int, @EndTime datetime,
    @UseFulDate int, @FieldID int, @Price money, @Unit nvarchar(50), @LeastNum int, @CountNum int, @IsPayMent bit,
    @CompanyProductTypeId bigint
AS
BEGIN
    UPDATE i_Supply SET PT_ID = @SortID, SD_Title = @Title, SD_Description = @Content, SD_Flag = @InfoType,
        SD_EndDate = @EndTime, SD_UseFulDate = @UseFulDate, SD_FieldID = @FieldID, SD_Price = @Price, SD_Unit = @Unit,
        SD_LeastNum = @LeastNum, SD_CountNum = @CountNum, SD_IsPayMent = @IsPayMent, companyproducttypeid = @CompanyProductTypeId
    WHERE SD_ID = @ID
END
GO
CREATE PROCEDURE XYP_InsertDemand
    @U_ID bigint, @SortID bigint, @Title nvarchar(200), @Content nvarchar(max), @InfoType int, @EndTime datetime,
    @UseFulDate int, @FieldID int, @Price money, @Unit nvarchar(50), @LeastNum int, @CountNum int, @ID bigint OUTPUT
AS
BEGIN
    IF EXISTS (SELECT SD_ID FROM i_Demand WHERE U_ID = @U_ID AND SD_Title = @Title)
    BEGIN
        SET @ID = -1
    END
    ELSE
    BEGIN
        INSERT INTO i_Demand (U_ID, MT_ID, SD_Title, SD_Description, SD_Flag, SD_EndDate, SD_UseFulDate, SD_FieldID, SD_Price,
            SD_Unit, SD_LeastNum, SD_CountNum)
        VALUES (@U_ID, @SortID, @Title, @Content, @InfoType, @EndTime, @UseFulDate, @FieldID, @Price, @Unit, @LeastNum, @CountNum)
        SET @ID = SCOPE_IDENTITY()
    END
END
GO
CREATE PROCEDURE XYP_UpdateDemand
    @ID bigint, @U_ID bigint, @SortID bigint, @Title nvarchar(200), @Content nvarchar(max), @InfoType int, @EndTime datetime,
    @UseFulDate int, @FieldID int, @Price money, @Unit nvarchar(50), @LeastNum int, @CountNum int
AS
BEGIN
    UPDATE i_Demand SET MT_ID = @SortID, SD_Title = @Title, SD_Description = @Content, SD_Flag = @InfoType,
        SD_EndDate = @EndTime, SD_UseFulDate = @UseFulDate, SD_FieldID = @FieldID, SD_Price = @Price, SD_Unit = @Unit,
        SD_LeastNum = @LeastNum, SD_CountNum = @CountNum
    WHERE SD_ID = @ID
END
GO
CREATE PROCEDURE XYP_InsertInviteBusinessmanInfo
    @U_ID bigint, @SortID bigint, @Title nvarchar(200), @Content nvarchar(max), @InfoType int, @EndTime datetime,
    @UseFulDate int, @FieldID int, @Area nvarchar(200), @QuondamProduct nvarchar(200), @Demand nvarchar(1000),
    @Support nvarchar(1000), @URL nvarchar(255), @ID bigint OUTPUT
AS
BEGIN
    IF EXISTS (SELECT IBI_ID FROM i_InviteBusinessmanInfo WHERE U_ID = @U_ID AND IBI_Title = @Title)
    BEGIN
        SET @ID = -1
    END
    ELSE
    BEGIN
        INSERT INTO i_InviteBusinessmanInfo (U_ID, IT_ID, IBI_Title, IBI_Content, IBI_Sign, IBI_EndTime, IBI_UseFulDate,
            IBI_FieldID, IBI_Area, IBI_QuondamProduct, IBI_Demand, IBI_Support, IBI_URL)
        VALUES (@U_ID, @SortID, @Title, @Content, @InfoType, @EndTime, @UseFulDate, @FieldID, @Area, @QuondamProduct,
            @Demand, @Support, @URL)
        SET @ID = SCOPE_IDENTITY()
    END
END
GO
CREATE PROCEDURE XYP_UpdateInviteBusinessmanInfo
    @ID bigint, @U_ID bigint, @SortID bigint, @Title nvarchar(200), @Content nvarchar(max), @InfoType int, @EndTime datetime,
    @UseFulDate int, @FieldID int, @Area nvarchar(200), @QuondamProduct nvarchar(200), @Demand nvarchar(1000),
    @Support nvarchar(1000), @URL nvarchar(255)
AS
BEGIN
    UPDATE i_InviteBusinessmanInfo SET IT_ID = @SortID, IBI_Title = @Title, IBI_Content = @Content, IBI_Sign = @InfoType,
        IBI_EndTime = @EndTime, IBI_UseFulDate = @UseFulDate, IBI_FieldID = @FieldID, IBI_Area = @Area,
        IBI_QuondamProduct = @QuondamProduct, IBI_Demand = @Demand, IBI_Support = @Support, IBI_URL = @URL
    WHERE IBI_ID = @ID
END
GO
CREATE PROCEDURE XYP_InsertServiceInfo
    @U_ID bigint, @SortID bigint, @Title nvarchar(200), @Content nvarchar(max), @InfoType int, @EndTime datetime,
    @UseFulDate int, @FieldID int, @ID bigint OUTPUT
AS
BEGIN
    IF EXISTS (SELECT S_ID FROM i_ServiceInfo WHERE U_ID = @U_ID AND S_Title = @Title)
    BEGIN
        SET @ID = -1
    END
    ELSE
    BEGIN
        INSERT INTO i_ServiceInfo (U_ID, ST_ID, S_Title, S_Content, S_Flag, S_EndTime, S_UseFulDate, S_FieldID)
        VALUES (@U_ID, @SortID, @Title, @Content, @InfoType, @EndTime, @UseFulDate, @FieldID)
        SET @ID = SCOPE_IDENTITY()
    END
END
GO
CREATE PROCEDURE XYP_UpdateServiceInfo
    @ID bigint, @U_ID bigint, @SortID bigint, @Title nvarchar(200), @Content nvarchar(max), @InfoType int, @EndTime datetime,
    @UseFulDate int, @FieldID int
AS
BEGIN
    UPDATE i_ServiceInfo SET ST_ID = @SortID, S_Title = @Title, S_Content = @Content, S_Flag = @InfoType,
        S_EndTime = @EndTime, S_UseFulDate = @UseFulDate, S_FieldID = @FieldID
    WHERE S_ID = @ID
END
GO
-- 发布展会：同一会员已有同名展会时 @ID 为 -1；没有审核记录，等待后台审核
CREATE PROCEDURE XYP_InsertShowInfo
    @U_ID bigint, @SHT_ID bigint, @SHI_Title nvarchar(200), @SHI_Content nvarchar(max), @SHI_Place nvarchar(200),
    @SHI_Sponsor nvarchar(200), @SHI_BeginTime datetime, @SHI_EndTime datetime, @SHI_InfoEndTime datetime,
    @SHI_EndDate float, @ID bigint OUTPUT
AS
BEGIN
    IF EXISTS (SELECT SHI_ID FROM i_ShowInfo WHERE U_ID = @U_ID AND SHI_Title = @SHI_Title)
    BEGIN
        SET @ID = -1
    END
    ELSE
    BEGIN
        INSERT INTO i_ShowInfo (U_ID, SHT_ID, SHI_Title, SHI_Content, SHI_Place, SHI_Sponsor, SHI_BeginTime, SHI_EndTime,
            SHI_InfoEndTime, SHI_EndDate)
        VALUES (@U_ID, @SHT_ID, @SHI_Title, @SHI_Content, @SHI_Place, @SHI_Sponsor, @SHI_BeginTime, @SHI_EndTime,
            @SHI_InfoEndTime, @SHI_EndDate)
        SET @ID = SCOPE_IDENTITY()
    END
END
GO
CREATE PROCEDURE XYP_InsertBrand
    @U_ID bigint, @PT_ID bigint, @B_Type nvarchar(200), @B_Remark nvarchar(max), @B_ID bigint OUTPUT
AS
BEGIN
    IF EXISTS (SELECT B_ID FROM u_Barnd WHERE U_ID = @U_ID AND B_Type = @B_Type)
    BEGIN
        SET @B_ID = -1
    END
    ELSE
    BEGIN
        INSERT INTO u_Barnd (U_ID, PT_ID, B_Type, B_Remark) VALUES (@U_ID, @PT_ID, @B_Type, @B_Remark)
        SET @B_ID = SCOPE_IDENTITY()
    END
END
GO
-- 品牌类别的路径：上级的 FullID、FullName 加上本级
CREATE PROCEDURE XYP_InsertBrandType @Name nvarchar(200), @ParentID int
AS
BEGIN
    DECLARE @ID int
    INSERT INTO XY_BrandType (Name, ParentID) VALUES (@Name, @ParentID)
    SET @ID = SCOPE_IDENTITY()
    UPDATE XY_BrandType SET FullID = ISNULL((SELECT p.FullID + ',' FROM XY_BrandType p WHERE p.ID = @ParentID), '') + CAST(@ID AS nvarchar(20)),
        FullName = ISNULL((SELECT p.FullName + ',' FROM XY_BrandType p WHERE p.ID = @ParentID), '') + @Name
    WHERE ID = @ID
END
GO
CREATE PROCEDURE XYP_UpdateBrandType @ID int, @Name nvarchar(200)
AS
BEGIN
    UPDATE XY_BrandType SET Name = @Name,
        FullName = ISNULL((SELECT p.FullName + ',' FROM XY_BrandType p WHERE p.ID = XY_BrandType.ParentID), '') + @Name
    WHERE ID = @ID
END
GO

-- 首次启动所需的类别
INSERT INTO i_ProductType (PT_Name) VALUES (N'机械设备')
INSERT INTO i_ProductType (PT_Name) VALUES (N'电子元器件')
INSERT INTO i_MachiningType (MT_Name) VALUES (N'机械加工')
INSERT INTO i_MachiningType (MT_Name) VALUES (N'电子加工')
INSERT INTO i_InviteBusinessType (IT_Name) VALUES (N'食品饮料')
INSERT INTO i_InviteBusinessType (IT_Name) VALUES (N'服装鞋帽')
INSERT INTO i_ServiceType (ST_Name) VALUES (N'物流服务')
INSERT INTO i_ServiceType (ST_Name) VALUES (N'商务服务')
INSERT INTO i_ShowType (SHT_Name) VALUES (N'机械展')
INSERT INTO i_ShowType (SHT_Name) VALUES (N'电子展')
INSERT INTO XY_BrandType (Name, FullID, FullName) VALUES (N'家电', '1', N'家电')
GO
