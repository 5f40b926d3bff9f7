-- 资讯、频道、评论、收费资讯、公司动态、投票与反馈留言（DRALEVIA.SQLServer 中同名类使用）

-- 资讯频道：NT_PID 为上级频道，NT_TempletFolderAddress 为频道模板目录
CREATE TABLE n_NewsTitleInfo (
    NT_ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    NT_Name nvarchar(100) NOT NULL,
    NT_EnName nvarchar(100) NOT NULL DEFAULT '',
    NT_PID int NOT NULL DEFAULT 0,
    NT_TempletFolderAddress nvarchar(255) NOT NULL DEFAULT '',
    NT_DomainName nvarchar(255) NOT NULL DEFAULT '',
    NT_HTMLPage nvarchar(255) NOT NULL DEFAULT ''
)
GO
-- 资讯：NT_ID 为所属频道编号，逗号分隔；NS_IsAuditing 为审核状态（1 通过，0 未通过，2 等待审核）；
-- contributor 为投稿会员编号（游客 -1）
CREATE TABLE n_News (
    NS_ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    NT_ID nvarchar(255) NOT NULL DEFAULT '',
    NS_NewsName nvarchar(200) NOT NULL,
    NS_SubTitle nvarchar(200) NOT NULL DEFAULT '',
    NS_Content nvarchar(max) NULL,
    NS_Keyword nvarchar(200) NOT NULL DEFAULT '',
    NS_Author nvarchar(100) NOT NULL DEFAULT '',
    NS_Origin nvarchar(100) NOT NULL DEFAULT '',
    NS_Leadin nvarchar(1000) NOT NULL DEFAULT '',
    NS_AreaIds nvarchar(255) NOT NULL DEFAULT '',
    NS_TradeIds nvarchar(255) NOT NULL DEFAULT '',
    NS_IsAllowComment bit NOT NULL DEFAULT 1,
    NS_Type smallint NOT NULL DEFAULT 0,
    NS_AddTime datetime NOT NULL DEFAULT getdate(),
    NS_Count int NOT NULL DEFAULT 0,
    contributor bigint NOT NULL DEFAULT 0,
    NS_HeadlineNewsUrl nvarchar(255) NOT NULL DEFAULT '',
    NS_PicUrl nvarchar(255) NOT NULL DEFAULT '',
    NS_IsAuditing smallint NOT NULL DEFAULT 2,
    NS_IsTop bit NOT NULL DEFAULT 0,
    NS_IsHot bit NOT NULL DEFAULT 0,
    NS_IsCommand bit NOT NULL DEFAULT 0,
    NS_IsSlide bit NOT NULL DEFAULT 0,
    NS_HTMLPage nvarchar(255) NOT NULL DEFAULT '',
    NS_TopicType nvarchar(255) NOT NULL DEFAULT ''
)
GO
-- 资讯评论：ND_IsShow = 1 的才列出；游客评论 U_ID 为 0
CREATE TABLE n_NewsDiscuss (
    ND_ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    NS_ID bigint NOT NULL,
    U_ID bigint NOT NULL DEFAULT 0,
    ND_Content nvarchar(max) NOT NULL,
    ND_AddTime datetime NOT NULL DEFAULT getdate(),
    ND_IsShow bit NOT NULL DEFAULT 1
)
GO
CREATE VIEW XYV_NewsDiscuss AS
SELECT d.ND_ID, d.NS_ID, d.U_ID, d.ND_Content, d.ND_AddTime, d.ND_IsShow, u.U_Name, u.U_Flag, u.U_HTMLPage AS U_HtmlPage
FROM n_NewsDiscuss d LEFT JOIN u_User u ON u.U_ID = d.U_ID
GO
-- 收费资讯：查看权限为可查看的最低会员等级编号（0 为所有会员），以及查看所需的虚拟货币与现金
CREATE TABLE n_ChargeNews (
    CN_ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    NS_ID bigint NOT NULL UNIQUE,
    CN_VisitPopedom smallint NOT NULL DEFAULT 0,
    CN_ConsumeWebMoney int NOT NULL DEFAULT 0,
    CN_ConsumeMoney int NOT NULL DEFAULT 0
)
GO
-- 会员为收费资讯付费的记录
CREATE TABLE n_ChargeNewsPay (
    CP_ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    NS_ID bigint NOT NULL,
    U_ID bigint NOT NULL,
    CP_AddTime datetime NOT NULL DEFAULT getdate()
)
GO
-- 会员为收费资讯付费：虚拟币帐户扣 CN_ConsumeWebMoney，现金帐户扣 CN_ConsumeMoney，各记一笔消费，并存付费记录。
-- 返回 0 已付费（付过的不再扣款），-1 余额不足，-2 不是收费资讯
CREATE PROCEDURE XYP_PayChargeNews
    @U_ID bigint, @NS_ID bigint
AS
BEGIN
    DECLARE @WebMoney money, @Money money, @WebLeft money, @Left money
    SELECT @WebMoney = CN_ConsumeWebMoney, @Money = CN_ConsumeMoney FROM n_ChargeNews WHERE NS_ID = @NS_ID
    IF @WebMoney IS NULL
        RETURN -2
    IF EXISTS (SELECT CP_ID FROM n_ChargeNewsPay WHERE U_ID = @U_ID AND NS_ID = @NS_ID)
        RETURN 0
    EXEC XYP_GetBidBalance @U_ID, 0, @WebLeft OUTPUT
    EXEC XYP_GetBidBalance @U_ID, 1, @Left OUTPUT
    IF @WebLeft < @WebMoney OR @Left < @Money
        RETURN -1
    BEGIN TRAN
    IF @WebMoney > 0
    BEGIN
        UPDATE u_UserFictitiouCount SET C_LeftMoney = C_LeftMoney - @WebMoney WHERE U_ID = @U_ID
        INSERT INTO u_FictitiouConsumption (U_ID, FC_Count, FC_Explain) VALUES (@U_ID, @WebMoney, '查看收费资讯')
    END
    IF @Money > 0
    BEGIN
        UPDATE u_UserGradeRelation SET UGR_LeftMoney = UGR_LeftMoney - @Money
        WHERE UGR_ID = (SELECT max(UGR_ID) FROM u_UserGradeRelation WHERE U_ID = @U_ID)
        INSERT INTO u_AccountConsumptionInfo (U_ID, AC_Count, AC_Explain) VALUES (@U_ID, 0 - @Money, '查看收费资讯')
    END
    INSERT INTO n_ChargeNewsPay (NS_ID, U_ID) VALUES (@NS_ID, @U_ID)
    COMMIT
    RETURN 0
END
GO
-- 企业会员的公司动态
CREATE TABLE u_News (
    N_ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    U_ID bigint NOT NULL,
    N_title nvarchar(200) NOT NULL,
    N_content nvarchar(max) NULL,
    N_AddTime datetime NOT NULL DEFAULT getdate()
)
GO
CREATE VIEW XYV_UserNews AS
SELECT N_ID, U_ID, N_title, N_content, N_AddTime FROM u_News
GO
-- 投票：模板中以标签名 P_LabelName 调用；P_IsMultiple 为可多选
CREATE TABLE XY_Poll (
    P_ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    P_Title nvarchar(200) NOT NULL,
    P_LabelName nvarchar(50) NOT NULL UNIQUE,
    P_IsMultiple bit NOT NULL DEFAULT 0
)
GO
CREATE TABLE XY_PollOption (
    PO_ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    P_ID int NOT NULL,
    PO_Option nvarchar(200) NOT NULL,
    PO_Total int NOT NULL DEFAULT 0
)
GO
-- 反馈留言
CREATE TABLE b_Feedback (
    F_ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    F_Title nvarchar(200) NOT NULL,
    F_Type int NOT NULL DEFAULT 0,
    F_Content nvarchar(max) NOT NULL,
    F_Name nvarchar(50) NOT NULL,
    F_Email nvarchar(100) NOT NULL,
    F_Telephone nvarchar(50) NOT NULL DEFAULT '',
    F_AddTime datetime NOT NULL DEFAULT getdate()
)
GO

-- 同一栏目下已有同标题的资讯时不添加，@NS_ID 返回 0
CREATE PROCEDURE XYP_InsertNews
    @NS_ID bigint OUTPUT,
    @NT_ID nvarchar(255),
    @NS_NewsName nvarchar(200),
    @NS_SubTitle nvarchar(200),
    @NS_Content nvarchar(max),
    @NS_Keyword nvarchar(200),
    @NS_Author nvarchar(100),
    @NS_Origin nvarchar(100),
    @NS_Leadin nvarchar(1000),
    @NS_AreaIds nvarchar(255),
    @NS_TradeIds nvarchar(255),
    @NS_IsAllowComment bit,
    @NS_Type smallint,
    @NS_AddTime datetime,
    @NS_Count int,
    @contributor bigint,
    @NS_HeadlineNewsUrl nvarchar(255),
    @NS_PicUrl nvarchar(255),
    @NS_IsAuditing smallint,
    @NS_IsTop bit,
    @NS_IsHot bit,
    @NS_IsCommand bit,
    @NS_IsSlide bit,
    @NS_HTMLPage nvarchar(255),
    @NS_TopicType nvarchar(255)
AS
BEGIN
    SET @NS_ID = 0
    IF NOT EXISTS (SELECT NS_ID FROM n_News WHERE NS_NewsName = @NS_NewsName AND NT_ID = @NT_ID)
    BEGIN
        INSERT INTO n_News (NT_ID, NS_NewsName, NS_SubTitle, NS_Content, NS_Keyword, NS_Author, NS_Origin, NS_Leadin,
            NS_AreaIds, NS_TradeIds, NS_IsAllowComment, NS_Type, NS_AddTime, NS_Count, contributor, NS_HeadlineNewsUrl,
            NS_PicUrl, NS_IsAuditing, NS_IsTop, NS_IsHot, NS_IsCommand, NS_IsSlide, NS_HTMLPage, NS_TopicType)
        VALUES (@NT_ID, @NS_NewsName, @NS_SubTitle, @NS_Content, @NS_Keyword, @NS_Author, @NS_Origin, @NS_Leadin,
            @NS_AreaIds, @NS_TradeIds, @NS_IsAllowComment, @NS_Type, @NS_AddTime, @NS_Count, @contributor, @NS_HeadlineNewsUrl,
            @NS_PicUrl, @NS_IsAuditing, @NS_IsTop, @NS_IsHot, @NS_IsCommand, @NS_IsSlide, @NS_HTMLPage, @NS_TopicType)
        SET @NS_ID = SCOPE_IDENTITY()
    END
END
GO

CREATE PROCEDURE XYP_UpdateNews
    @NS_ID bigint,
    @NT_ID nvarchar(255),
    @NS_NewsName nvarchar(200),
    @NS_SubTitle nvarchar(200),
    @NS_Content nvarchar(max),
    @NS_Keyword nvarchar(200),
    @NS_Author nvarchar(100),
    @NS_Origin nvarchar(100),
    @NS_Leadin nvarchar(1000),
    @NS_AreaIds nvarchar(255),
    @NS_TradeIds nvarchar(255),
    @NS_IsAllowComment bit,
    @NS_Type smallint,
    @NS_AddTime datetime,
    @NS_Count int,
    @contributor bigint,
    @NS_HeadlineNewsUrl nvarchar(255),
    @NS_PicUrl nvarchar(255),
    @NS_IsAuditing smallint,
    @NS_IsTop bit,
    @NS_IsHot bit,
    @NS_IsCommand bit,
    @NS_IsSlide bit,
    @NS_HTMLPage nvarchar(255),
    @NS_TopicType nvarchar(255)
AS
BEGIN
    UPDATE n_News SET NT_ID = @NT_ID, NS_NewsName = @NS_NewsName, NS_SubTitle = @NS_SubTitle, NS_Content = @NS_Content,
        NS_Keyword = @NS_Keyword, NS_Author = @NS_Author, NS_Origin = @NS_Origin, NS_Leadin = @NS_Leadin,
        NS_AreaIds = @NS_AreaIds, NS_TradeIds = @NS_TradeIds, NS_IsAllowComment = @NS_IsAllowComment, NS_Type = @NS_Type,
        NS_AddTime = @NS_AddTime, NS_Count = @NS_Count, contributor = @contributor, NS_HeadlineNewsUrl = @NS_HeadlineNewsUrl,
        NS_PicUrl = @NS_PicUrl, NS_IsAuditing = @NS_IsAuditing, NS_IsTop = @NS_IsTop, NS_IsHot = @NS_IsHot,
        NS_IsCommand = @NS_IsCommand, NS_IsSlide = @NS_IsSlide, NS_HTMLPage = @NS_HTMLPage, NS_TopicType = @NS_TopicType
    WHERE NS_ID = @NS_ID
END
GO

CREATE PROCEDURE XYP_InsertFeedback
    @F_Title nvarchar(200),
    @F_Type int,
    @F_Content nvarchar(max),
    @F_Name nvarchar(50),
    @F_Email nvarchar(100),
    @F_Telephone nvarchar(50),
    @F_AddTime datetime
AS
BEGIN
    INSERT INTO b_Feedback (F_Title, F_Type, F_Content, F_Name, F_Email, F_Telephone, F_AddTime)
    VALUES (@F_Title, @F_Type, @F_Content, @F_Name, @F_Email, @F_Telephone, @F_AddTime)
END
GO

-- 首次启动时可投稿的频道
INSERT INTO n_NewsTitleInfo (NT_Name, NT_EnName) VALUES (N'行业资讯', 'industry')
GO
