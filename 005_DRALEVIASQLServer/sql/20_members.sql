-- 会员、资料、等级、地区、审核、附件、日志、过滤词（DRALEVIA.SQLServer 中同名类使用）

-- 会员等级
CREATE TABLE u_UserGrade (
    UG_ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    UG_Name nvarchar(50) NOT NULL,
    UG_SmallIconName nvarchar(200) NOT NULL DEFAULT '',
    UG_BigIconName nvarchar(200) NOT NULL DEFAULT ''
)
GO
-- 会员等级的权限
CREATE TABLE u_UserGradePopedom (
    UG_ID int NOT NULL PRIMARY KEY,
    UGP_LimitDate int NOT NULL DEFAULT 0,
    UGP_InfoNum int NOT NULL DEFAULT 0,
    UGP_SeeContactsNum int NOT NULL DEFAULT 0,
    UGP_UploadPicNum int NOT NULL DEFAULT 1,
    UGP_RefubishNum int NOT NULL DEFAULT 0,
    UGP_IsMessage bit NOT NULL DEFAULT 0,
    UGP_IsShop bit NOT NULL DEFAULT 0,
    UGP_IsPayMent bit NOT NULL DEFAULT 0,
    UGP_IsSupplyLinkMathod bit NOT NULL DEFAULT 0,
    UGP_IsBuyLinkMathod bit NOT NULL DEFAULT 0,
    UGP_IsSupplyMachiningLinkMathod bit NOT NULL DEFAULT 0,
    UGP_IsBuyMachiningLinkMathod bit NOT NULL DEFAULT 0,
    UGP_IsBuinessLinkMathod bit NOT NULL DEFAULT 0,
    UGP_IsSurrogateLinkMathod bit NOT NULL DEFAULT 0,
    UGP_IsSupplyServerLinkMathod bit NOT NULL DEFAULT 0,
    UGP_IsBuyServerLinkMathod bit NOT NULL DEFAULT 0,
    UGP_IsExhibtionLinkMathod bit NOT NULL DEFAULT 0,
    UGP_IsBrandLinkMathod bit NOT NULL DEFAULT 0,
    UGP_IsJobLinkMathod bit NOT NULL DEFAULT 0,
    UGP_IsCompanyLinkMathod bit NOT NULL DEFAULT 0
)
GO
-- 公司类别
CREATE TABLE u_UserType (
    UT_ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    UT_Type nvarchar(50) NOT NULL,
    UT_PID bigint NOT NULL DEFAULT 0,
    UT_InfoNum int NOT NULL DEFAULT 0
)
GO
-- 地区：FullID、FullName 为从顶级到本级的编号与名称，逗号分隔
CREATE TABLE XY_Area (
    ID int NOT NULL PRIMARY KEY,
    Name nvarchar(50) NOT NULL,
    ParentID int NOT NULL DEFAULT 0,
    FullID nvarchar(100) NOT NULL,
    FullName nvarchar(200) NOT NULL
)
GO
-- 经营模式
CREATE TABLE b_Mode (
    Mode_ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Mode_Name nvarchar(50) NOT NULL
)
GO
-- 上传文件服务器：S_Path 以 ~/ 开头时相对网站根目录
CREATE TABLE b_Server (
    S_ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    S_URL nvarchar(255) NOT NULL,
    S_Path nvarchar(255) NOT NULL,
    S_IsCurrent bit NOT NULL DEFAULT 0
)
GO
-- 过滤词：FK_Replace 为空时以同样多的 * 代替
CREATE TABLE b_FiltrateKeyWord (
    FK_ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    FK_Word nvarchar(50) NOT NULL,
    FK_Replace nvarchar(50) NULL
)
GO
-- 后台操作日志
CREATE TABLE b_log (
    L_ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    L_Title nvarchar(200) NOT NULL DEFAULT '',
    L_MF nvarchar(50) NOT NULL DEFAULT '',
    L_Content nvarchar(max) NULL,
    UM_ID int NOT NULL DEFAULT 0,
    L_addtime datetime NOT NULL DEFAULT getdate()
)
GO
-- 会员帐号：U_Type 1 企业 0 个人，U_PassWord 为 MD5 值
CREATE TABLE u_User (
    U_ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    U_Name nvarchar(200) NOT NULL,
    U_PassWord nvarchar(50) NOT NULL,
    U_Question nvarchar(50) NOT NULL DEFAULT '',
    U_Answer nvarchar(50) NOT NULL DEFAULT '',
    U_Email nvarchar(50) NOT NULL DEFAULT '',
    U_RegDate datetime NOT NULL DEFAULT getdate(),
    U_Type bit NOT NULL DEFAULT 1,
    UG_ID int NOT NULL DEFAULT 0,
    U_Flag bit NOT NULL DEFAULT 1,
    U_HTMLPage nvarchar(255) NOT NULL DEFAULT '',
    U_TempName nvarchar(200) NOT NULL DEFAULT '',
    U_Activation nvarchar(100) NOT NULL DEFAULT '',
    U_PerfectPercent int NOT NULL DEFAULT 0,
    U_Faith int NOT NULL DEFAULT 0,
    U_CommonErr int NOT NULL DEFAULT 0,
    U_MaliceErr int NOT NULL DEFAULT 0
)
GO
-- 企业会员资料
CREATE TABLE u_userinfo (
    U_ID bigint NOT NULL PRIMARY KEY,
    UI_Name nvarchar(200) NOT NULL DEFAULT '',
    UI_LinkMan nvarchar(50) NOT NULL DEFAULT '',
    UI_Sex bit NOT NULL DEFAULT 1,
    UI_Section nvarchar(50) NOT NULL DEFAULT '',
    UI_Post nvarchar(50) NOT NULL DEFAULT '',
    UI_Telephone nvarchar(50) NOT NULL DEFAULT '',
    UI_Fax nvarchar(50) NOT NULL DEFAULT '',
    UI_Mobil nvarchar(50) NOT NULL DEFAULT '',
    UI_IM nvarchar(50) NOT NULL DEFAULT '',
    UI_Address nvarchar(255) NOT NULL DEFAULT '',
    UI_Postcode nvarchar(50) NOT NULL DEFAULT '',
    UI_HomePage nvarchar(255) NOT NULL DEFAULT '',
    UI_Character nvarchar(50) NOT NULL DEFAULT '',
    UI_License nvarchar(50) NOT NULL DEFAULT '',
    UI_Synopsis nvarchar(max) NULL,
    Area_ID int NOT NULL DEFAULT 0,
    UI_RegAreaID int NOT NULL DEFAULT 0,
    UT_ID bigint NOT NULL DEFAULT 0,
    UI_TradeIds nvarchar(255) NOT NULL DEFAULT '',
    UI_SupplyOrBuy int NOT NULL DEFAULT 1,
    UI_Mode nvarchar(50) NOT NULL DEFAULT '',
    UI_RegisteredCapital money NOT NULL DEFAULT 0,
    UI_MoneyType nvarchar(50) NOT NULL DEFAULT '',
    UI_RegYear int NOT NULL DEFAULT 0,
    UI_BusinessAddress nvarchar(255) NOT NULL DEFAULT '',
    UI_EmployeeTotal nvarchar(50) NOT NULL DEFAULT '',
    UI_SupplyPro nvarchar(255) NOT NULL DEFAULT '',
    UI_BuyPro nvarchar(255) NOT NULL DEFAULT '',
    UI_MainProduct nvarchar(255) NOT NULL DEFAULT '',
    -- 主营产品的另一列名：会员中心的公司搜索（user/companys）按它查找，随 UI_MainProduct 写入
    U_PType nvarchar(255) NOT NULL DEFAULT '',
    U_ClickNum int NOT NULL DEFAULT 0
)
GO
-- 个人会员资料
CREATE TABLE u_Individual (
    U_ID bigint NOT NULL PRIMARY KEY,
    UI_Name nvarchar(200) NOT NULL DEFAULT '',
    UI_Sex bit NOT NULL DEFAULT 1,
    UI_Code nvarchar(50) NOT NULL DEFAULT '',
    UI_Address nvarchar(255) NOT NULL DEFAULT '',
    UI_Postcode nvarchar(50) NOT NULL DEFAULT '',
    UI_Mobil nvarchar(50) NOT NULL DEFAULT '',
    UI_LinkTelephone nvarchar(255) NOT NULL DEFAULT '',
    Area_ID int NOT NULL DEFAULT 0,
    U_Email nvarchar(50) NOT NULL DEFAULT '',
    UI_Flag int NOT NULL DEFAULT 0
)
GO
-- 会员所在等级与期限（U_EndTime 为空表示不限期），及其现金帐户
CREATE TABLE u_UserGradeRelation (
    UGR_ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    U_ID bigint NOT NULL,
    UG_ID int NOT NULL,
    U_BeginTime datetime NOT NULL DEFAULT getdate(),
    U_EndTime datetime NULL,
    UGR_Money money NOT NULL DEFAULT 0,
    UGR_LeftMoney money NOT NULL DEFAULT 0
)
GO
-- 会员已查看过联系方式的公司
CREATE TABLE u_UserData (
    U_ID bigint NOT NULL PRIMARY KEY,
    Companyids nvarchar(max) NULL
)
GO
-- 审核：DescTabName + DescTabID 指向被审核的行；A_IsAudited 1 通过，0 未通过，NULL 等待审核
CREATE TABLE pl_Auditing (
    A_ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    DescTabName nvarchar(200) NOT NULL,
    DescTabID bigint NOT NULL,
    A_IsAudited bit NULL,
    A_Reason nvarchar(200) NOT NULL DEFAULT '',
    A_Advice nvarchar(200) NOT NULL DEFAULT ''
)
GO
-- 附件：DescTabName + DescTabID 指向所属的行
CREATE TABLE pl_Attachment (
    At_ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    DescTabName nvarchar(200) NOT NULL,
    DescTabID bigint NOT NULL,
    At_Index int NOT NULL DEFAULT 1,
    At_Path nvarchar(255) NOT NULL,
    At_FileType nvarchar(50) NOT NULL DEFAULT '',
    At_FileFormat nvarchar(50) NOT NULL DEFAULT '',
    At_Remark nvarchar(max) NULL,
    At_PulishDate datetime NOT NULL DEFAULT getdate(),
    S_ID int NOT NULL DEFAULT 0
)
GO
CREATE VIEW XYV_Attachment AS
SELECT a.At_ID, a.DescTabName, a.DescTabID, a.At_Index, a.At_Path, a.At_FileType, a.At_FileFormat,
       a.At_Remark, a.At_PulishDate, a.S_ID, s.S_URL
FROM pl_Attachment a LEFT JOIN b_Server s ON s.S_ID = a.S_ID
GO
-- 会员帐号及其审核状态
CREATE VIEW XYV_UserReg AS
SELECT u.*, au.A_IsAudited
FROM u_User u LEFT JOIN pl_Auditing au ON au.DescTabName = 'u_User' AND au.DescTabID = u.U_ID
GO
-- 企业会员：资料、帐号、类别、审核状态（A_IsAudited 与 AuditingState 两种写法）
CREATE VIEW xyv_userinfo AS
SELECT i.*, u.U_Name, u.U_Email, u.U_RegDate, u.U_RegDate AS AddTime, u.U_Type, u.UG_ID, u.U_Flag, u.U_HTMLPage,
       t.UT_Type, au.A_IsAudited,
       CASE WHEN au.A_IsAudited = 1 THEN 1 WHEN au.A_IsAudited = 0 THEN 0 END AS AuditingState
FROM u_userinfo i
INNER JOIN u_User u ON u.U_ID = i.U_ID
LEFT JOIN u_UserType t ON t.UT_ID = i.UT_ID
LEFT JOIN pl_Auditing au ON au.DescTabName = 'u_User' AND au.DescTabID = i.U_ID
GO
-- 注册：新会员取编号最小的等级，等级自注册起不限期
CREATE PROCEDURE XYP_InsertUserReg
    @U_Name nvarchar(200), @U_PassWord nvarchar(50), @U_Question nvarchar(50), @U_Answer nvarchar(50),
    @U_Email nvarchar(50), @U_RegDate datetime, @U_Type bit, @U_ID bigint OUTPUT
AS
BEGIN
    DECLARE @UG_ID int
    SET @UG_ID = (SELECT MIN(UG_ID) FROM u_UserGrade)
    INSERT INTO u_User (U_Name, U_PassWord, U_Question, U_Answer, U_Email, U_RegDate, U_Type, UG_ID)
    VALUES (@U_Name, @U_PassWord, @U_Question, @U_Answer, @U_Email, @U_RegDate, @U_Type, @UG_ID)
    SET @U_ID = SCOPE_IDENTITY()
    INSERT INTO u_UserGradeRelation (U_ID, UG_ID, U_BeginTime) VALUES (@U_ID, @UG_ID, @U_RegDate)
END
GO
-- 诚信值与违规次数：加上给定的增量
CREATE PROCEDURE XYP_UpdateUserFaith
    @U_ID bigint, @Faith int, @CommonErr int, @MaliceErr int
AS
BEGIN
    UPDATE u_User SET U_Faith = U_Faith + @Faith, U_CommonErr = U_CommonErr + @CommonErr,
        U_MaliceErr = U_MaliceErr + @MaliceErr WHERE U_ID = @U_ID
END
GO
CREATE PROCEDURE XYP_InsertUserInfo
    @U_ID bigint, @UI_Name nvarchar(200), @UI_LinkMan nvarchar(50), @UI_Sex bit, @UI_Section nvarchar(50),
    @UI_Post nvarchar(50), @UI_Telephone nvarchar(50), @UI_Fax nvarchar(50), @UI_Mobil nvarchar(50),
    @UI_IM nvarchar(50), @UI_Address nvarchar(255), @UI_Postcode nvarchar(50), @UI_HomePage nvarchar(255),
    @UI_Character nvarchar(50), @UI_License nvarchar(50), @UI_Synopsis nvarchar(max), @Area_ID int,
    @UI_RegAreaID int, @UT_ID bigint, @UI_TradeIds nvarchar(255), @UI_SupplyOrBuy int, @UI_Mode nvarchar(50),
    @UI_RegisteredCapital money, @UI_MoneyType nvarchar(50), @UI_RegYear int, @UI_BusinessAddress nvarchar(255),
    @UI_EmployeeTotal nvarchar(50), @UI_SupplyPro nvarchar(255), @UI_BuyPro nvarchar(255), @UI_MainProduct nvarchar(255)
AS
BEGIN
    INSERT INTO u_userinfo (U_ID, UI_Name, UI_LinkMan, UI_Sex, UI_Section, UI_Post, UI_Telephone, UI_Fax, UI_Mobil,
        UI_IM, UI_Address, UI_Postcode, UI_HomePage, UI_Character, UI_License, UI_Synopsis, Area_ID, UI_RegAreaID,
        UT_ID, UI_TradeIds, UI_SupplyOrBuy, UI_Mode, UI_RegisteredCapital, UI_MoneyType, UI_RegYear,
        UI_BusinessAddress, UI_EmployeeTotal, UI_SupplyPro, UI_BuyPro, UI_MainProduct, U_PType)
    VALUES (@U_ID, @UI_Name, @UI_LinkMan, @UI_Sex, @UI_Section, @UI_Post, @UI_Telephone, @UI_Fax, @UI_Mobil,
        @UI_IM, @UI_Address, @UI_Postcode, @UI_HomePage, @UI_Character, @UI_License, @UI_Synopsis, @Area_ID, @UI_RegAreaID,
        @UT_ID, @UI_TradeIds, @UI_SupplyOrBuy, @UI_Mode, @UI_RegisteredCapital, @UI_MoneyType, @UI_RegYear,
        @UI_BusinessAddress, @UI_EmployeeTotal, @UI_SupplyPro, @UI_BuyPro, @UI_MainProduct, @UI_MainProduct)
END
GO
-- 更新企业资料，帐号的邮箱一并更新
CREATE PROCEDURE XYP_UpdateUserInfo
    @U_ID bigint, @UI_Name nvarchar(200), @UI_LinkMan nvarchar(50), @UI_Sex bit, @UI_Section nvarchar(50),
    @UI_Post nvarchar(50), @UI_Telephone nvarchar(50), @UI_Fax nvarchar(50), @UI_Mobil nvarchar(50),
    @UI_IM nvarchar(50), @UI_Address nvarchar(255), @UI_Postcode nvarchar(50), @UI_HomePage nvarchar(255),
    @UI_Character nvarchar(50), @UI_License nvarchar(50), @UI_Synopsis nvarchar(max), @Area_ID int,
    @UI_RegAreaID int, @UT_ID bigint, @UI_TradeIds nvarchar(255), @UI_SupplyOrBuy int, @UI_Mode nvarchar(50),
    @UI_RegisteredCapital money, @UI_MoneyType nvarchar(50), @UI_RegYear int, @UI_BusinessAddress nvarchar(255),
    @UI_EmployeeTotal nvarchar(50), @UI_SupplyPro nvarchar(255), @UI_BuyPro nvarchar(255), @UI_MainProduct nvarchar(255),
    @U_Email nvarchar(50)
AS
BEGIN
    UPDATE u_userinfo SET UI_Name = @UI_Name, UI_LinkMan = @UI_LinkMan, UI_Sex = @UI_Sex, UI_Section = @UI_Section,
        UI_Post = @UI_Post, UI_Telephone = @UI_Telephone, UI_Fax = @UI_Fax, UI_Mobil = @UI_Mobil, UI_IM = @UI_IM,
        UI_Address = @UI_Address, UI_Postcode = @UI_Postcode, UI_HomePage = @UI_HomePage, UI_Character = @UI_Character,
        UI_License = @UI_License, UI_Synopsis = @UI_Synopsis, Area_ID = @Area_ID, UI_RegAreaID = @UI_RegAreaID,
        UT_ID = @UT_ID, UI_TradeIds = @UI_TradeIds, UI_SupplyOrBuy = @UI_SupplyOrBuy, UI_Mode = @UI_Mode,
        UI_RegisteredCapital = @UI_RegisteredCapital, UI_MoneyType = @UI_MoneyType, UI_RegYear = @UI_RegYear,
        UI_BusinessAddress = @UI_BusinessAddress, UI_EmployeeTotal = @UI_EmployeeTotal, UI_SupplyPro = @UI_SupplyPro,
        UI_BuyPro = @UI_BuyPro, UI_MainProduct = @UI_MainProduct, U_PType = @UI_MainProduct
    WHERE U_ID = @U_ID
    UPDATE u_User SET U_Email = @U_Email WHERE U_ID = @U_ID
END
GO
CREATE PROCEDURE XYP_InsertIndividual
    @U_ID bigint, @UI_Name nvarchar(200), @UI_Sex bit, @UI_Code nvarchar(50), @UI_Address nvarchar(255),
    @UI_Postcode nvarchar(50), @UI_Mobil nvarchar(50), @UI_LinkTelephone nvarchar(255), @Area_ID int,
    @U_Email nvarchar(50), @UI_Flag int
AS
BEGIN
    INSERT INTO u_Individual (U_ID, UI_Name, UI_Sex, UI_Code, UI_Address, UI_Postcode, UI_Mobil, UI_LinkTelephone,
        Area_ID, U_Email, UI_Flag)
    VALUES (@U_ID, @UI_Name, @UI_Sex, @UI_Code, @UI_Address, @UI_Postcode, @UI_Mobil, @UI_LinkTelephone,
        @Area_ID, @U_Email, @UI_Flag)
END
GO
CREATE PROCEDURE XYP_UpdateIndividual
    @U_ID bigint, @UI_Name nvarchar(200), @UI_Sex bit, @UI_Code nvarchar(50), @UI_Address nvarchar(255),
    @UI_Postcode nvarchar(50), @UI_Mobil nvarchar(50), @UI_LinkTelephone nvarchar(255), @Area_ID int,
    @U_Email nvarchar(50), @UI_Flag int
AS
BEGIN
    UPDATE u_Individual SET UI_Name = @UI_Name, UI_Sex = @UI_Sex, UI_Code = @UI_Code, UI_Address = @UI_Address,
        UI_Postcode = @UI_Postcode, UI_Mobil = @UI_Mobil, UI_LinkTelephone = @UI_LinkTelephone, Area_ID = @Area_ID,
        U_Email = @U_Email, UI_Flag = @UI_Flag
    WHERE U_ID = @U_ID
END
GO
CREATE PROCEDURE XYP_InsertUserData @U_ID bigint, @Companyids nvarchar(max)
AS
BEGIN
    INSERT INTO u_UserData (U_ID, Companyids) VALUES (@U_ID, @Companyids)
END
GO
CREATE PROCEDURE XYP_UpdateUserData @U_ID bigint, @Companyids nvarchar(max)
AS
BEGIN
    UPDATE u_UserData SET Companyids = @Companyids WHERE U_ID = @U_ID
END
GO
CREATE PROCEDURE XYP_InsertLog
    @L_Title nvarchar(200), @L_MF nvarchar(50), @L_Content nvarchar(max), @UM_ID int
AS
BEGIN
    INSERT INTO b_log (L_Title, L_MF, L_Content, UM_ID) VALUES (@L_Title, @L_MF, @L_Content, @UM_ID)
END
GO
-- 设置审核结果：没有审核记录时新建一条
CREATE PROCEDURE XYP_UpdatesAuditing
    @DescTabID bigint, @DescTabName nvarchar(200), @A_IsAudited bit
AS
BEGIN
    IF EXISTS (SELECT A_ID FROM pl_Auditing WHERE DescTabName = @DescTabName AND DescTabID = @DescTabID)
    BEGIN
        UPDATE pl_Auditing SET A_IsAudited = @A_IsAudited WHERE DescTabName = @DescTabName AND DescTabID = @DescTabID
    END
    ELSE
    BEGIN
        INSERT INTO pl_Auditing (DescTabName, DescTabID, A_IsAudited) VALUES (@DescTabName, @DescTabID, @A_IsAudited)
    END
END
GO
-- 审核意见
CREATE PROCEDURE XYP_UpdateAuditing
    @A_ID bigint, @A_IsAudited bit, @A_Reason nvarchar(200), @A_Advice nvarchar(200)
AS
BEGIN
    UPDATE pl_Auditing SET A_IsAudited = @A_IsAudited, A_Reason = @A_Reason, A_Advice = @A_Advice WHERE A_ID = @A_ID
END
GO
CREATE PROCEDURE XYP_InsertAttachment
    @DescTabName nvarchar(200), @DescTabID bigint, @At_Index int, @At_Path nvarchar(255), @At_FileType nvarchar(50),
    @At_FileFormat nvarchar(50), @At_Remark nvarchar(max), @At_PulishDate datetime, @S_ID int, @At_ID bigint OUTPUT
AS
BEGIN
    INSERT INTO pl_Attachment (DescTabName, DescTabID, At_Index, At_Path, At_FileType, At_FileFormat, At_Remark,
        At_PulishDate, S_ID)
    VALUES (@DescTabName, @DescTabID, @At_Index, @At_Path, @At_FileType, @At_FileFormat, @At_Remark,
        @At_PulishDate, @S_ID)
    SET @At_ID = SCOPE_IDENTITY()
END
GO

-- 首次启动所需的数据
INSERT INTO u_UserGrade (UG_Name) VALUES (N'普通会员')
INSERT INTO u_UserGrade (UG_Name) VALUES (N'高级会员')
GO
INSERT INTO u_UserGradePopedom (UG_ID, UGP_LimitDate, UGP_InfoNum, UGP_SeeContactsNum, UGP_UploadPicNum,
    UGP_RefubishNum, UGP_IsMessage)
VALUES (1, 30, 30, 10, 3, 5, 1)
INSERT INTO u_UserGradePopedom (UG_ID, UGP_LimitDate, UGP_InfoNum, UGP_SeeContactsNum, UGP_UploadPicNum,
    UGP_RefubishNum, UGP_IsMessage, UGP_IsShop, UGP_IsPayMent, UGP_IsSupplyLinkMathod, UGP_IsBuyLinkMathod,
    UGP_IsSupplyMachiningLinkMathod, UGP_IsBuyMachiningLinkMathod, UGP_IsBuinessLinkMathod, UGP_IsSurrogateLinkMathod,
    UGP_IsSupplyServerLinkMathod, UGP_IsBuyServerLinkMathod, UGP_IsExhibtionLinkMathod, UGP_IsBrandLinkMathod,
    UGP_IsJobLinkMathod, UGP_IsCompanyLinkMathod)
VALUES (2, 0, 0, 0, 10, 50, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1)
GO
INSERT INTO u_UserType (UT_Type) VALUES (N'机械设备')
INSERT INTO u_UserType (UT_Type) VALUES (N'电子电工')
INSERT INTO u_UserType (UT_Type) VALUES (N'服装纺织')
INSERT INTO u_UserType (UT_Type) VALUES (N'农业食品')
GO
INSERT INTO XY_Area (ID, Name, ParentID, FullID, FullName) VALUES (1, N'北京', 0, '1', N'北京')
INSERT INTO XY_Area (ID, Name, ParentID, FullID, FullName) VALUES (101, N'北京市', 1, '1,101', N'北京,北京市')
INSERT INTO XY_Area (ID, Name, ParentID, FullID, FullName) VALUES (10101, N'东城区', 101, '1,101,10101', N'北京,北京市,东城区')
INSERT INTO XY_Area (ID, Name, ParentID, FullID, FullName) VALUES (2, N'广东', 0, '2', N'广东')
INSERT INTO XY_Area (ID, Name, ParentID, FullID, FullName) VALUES (201, N'深圳', 2, '2,201', N'广东,深圳')
INSERT INTO XY_Area (ID, Name, ParentID, FullID, FullName) VALUES (20101, N'南山区', 201, '2,201,20101', N'广东,深圳,南山区')
INSERT INTO XY_Area (ID, Name, ParentID, FullID, FullName) VALUES (202, N'广州', 2, '2,202', N'广东,广州')
INSERT INTO XY_Area (ID, Name, ParentID, FullID, FullName) VALUES (20201, N'天河区', 202, '2,202,20201', N'广东,广州,天河区')
GO
INSERT INTO b_Mode (Mode_Name) VALUES (N'生产型')
INSERT INTO b_Mode (Mode_Name) VALUES (N'贸易型')
INSERT INTO b_Mode (Mode_Name) VALUES (N'服务型')
INSERT INTO b_Mode (Mode_Name) VALUES (N'政府或其他机构')
GO
INSERT INTO b_Server (S_URL, S_Path, S_IsCurrent) VALUES ('/', '~/Upload/', 1)
GO
INSERT INTO b_FiltrateKeyWord (FK_Word, FK_Replace) VALUES (N'赌博', NULL)
INSERT INTO b_FiltrateKeyWord (FK_Word, FK_Replace) VALUES (N'代开发票', NULL)
INSERT INTO b_FiltrateKeyWord (FK_Word, FK_Replace) VALUES (N'毒品', NULL)
INSERT INTO b_FiltrateKeyWord (FK_Word, FK_Replace) VALUES (N'枪支', NULL)
GO
