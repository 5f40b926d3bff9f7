-- 关键字竞价：关键字字典、竞价批次、会员出价；广告位类别与广告条
-- KI_Sign 1 管理员添加，0 来自会员搜索；KI_SearchNum 搜索次数
CREATE TABLE k_KeywordInfo (
    KI_ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    KI_Name nvarchar(100) NOT NULL,
    KI_Sign bit NOT NULL DEFAULT 0,
    KI_SearchNum int NOT NULL DEFAULT 0
)
GO
-- 竞价批次：KT_FixedPrice 一口价（0 为没有），KT_AddMin/KT_AddMax 每次加价的下限与上限（上限 0 为不限），
-- KT_PutTime..KT_PutEndTime 投放时段；结束（结算）后 KT_EndSign 为 1，KT_EndPrice 为最高出价，U_ID1..U_ID3 为扣款成功的前三名
CREATE TABLE k_KeywordTimes (
    KT_ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    KT_Title nvarchar(200) NOT NULL,
    KI_ID int NOT NULL,
    KT_BasePrice money NOT NULL DEFAULT 0,
    KT_FixedPrice money NOT NULL DEFAULT 0,
    KT_BeginTime datetime NOT NULL,
    KT_EndTime datetime NOT NULL,
    KT_AddMin int NOT NULL DEFAULT 0,
    KT_AddMax int NOT NULL DEFAULT 0,
    KT_PutTime datetime NOT NULL,
    KT_PutEndTime datetime NOT NULL,
    KT_EndSign bit NOT NULL DEFAULT 0,
    KT_EndPrice money NOT NULL DEFAULT 0,
    U_ID1 bigint NULL,
    U_ID2 bigint NULL,
    U_ID3 bigint NULL
)
GO
-- 出价：UT_Counts 为该会员在本批次的第几次出价
CREATE TABLE k_UserContestTimes (
    UT_ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    KT_ID bigint NOT NULL,
    U_ID bigint NOT NULL,
    UT_Money money NOT NULL,
    UT_Time datetime NOT NULL DEFAULT getdate(),
    UT_Counts int NOT NULL DEFAULT 1
)
GO
-- 批次、关键字、当前最高价（无出价时为底价）、出价数与竞得会员名
CREATE VIEW XYV_KeywordTimes AS
SELECT t.KT_ID, t.KT_Title, t.KI_ID, t.KT_BasePrice, t.KT_FixedPrice, t.KT_BeginTime, t.KT_EndTime, t.KT_AddMin, t.KT_AddMax,
    t.KT_PutTime, t.KT_PutEndTime, t.KT_EndSign, t.KT_EndPrice, t.KT_EndPrice AS UT_Money1, k.KI_Name, k.KI_SearchNum,
    isnull((SELECT max(c.UT_Money) FROM k_UserContestTimes c WHERE c.KT_ID = t.KT_ID), t.KT_BasePrice) AS TipTopMoney,
    (SELECT count(*) FROM k_UserContestTimes c WHERE c.KT_ID = t.KT_ID) AS BidNumber,
    (SELECT U_Name FROM u_User u WHERE u.U_ID = t.U_ID1) AS uname1,
    (SELECT U_Name FROM u_User u WHERE u.U_ID = t.U_ID2) AS uname2,
    (SELECT U_Name FROM u_User u WHERE u.U_ID = t.U_ID3) AS uname3
FROM k_KeywordTimes t LEFT JOIN k_KeywordInfo k ON k.KI_ID = t.KI_ID
GO
-- 出价与会员（前台）
CREATE VIEW XYV_UserForContestTimes AS
SELECT c.UT_ID, c.KT_ID, c.U_ID, c.UT_Money, c.UT_Time, c.UT_Counts, u.U_Name, u.U_HTMLPage AS U_HtmlPage
FROM k_UserContestTimes c JOIN u_User u ON u.U_ID = c.U_ID
GO
-- 出价与批次、公司名（后台）
CREATE VIEW XYV_UserContestTimes AS
SELECT c.UT_ID, c.KT_ID, c.U_ID, c.UT_Money, c.UT_Time, c.UT_Counts, t.KT_Title, k.KI_Name, i.UI_Name
FROM k_UserContestTimes c JOIN k_KeywordTimes t ON t.KT_ID = c.KT_ID LEFT JOIN k_KeywordInfo k ON k.KI_ID = t.KI_ID
    LEFT JOIN u_userinfo i ON i.U_ID = c.U_ID
GO
-- 出价与批次（会员中心的参与、竞得与未竞得记录）；没有竞得会员的排名为 0
CREATE VIEW XYV_AbortedKeywordInfo AS
SELECT c.UT_ID, c.KT_ID, c.U_ID, c.UT_Money, c.UT_Time, c.UT_Counts, t.KT_Title, t.KT_BasePrice, t.KT_BeginTime, t.KT_EndTime,
    t.KT_EndSign, isnull(t.U_ID1, 0) AS U_ID1, isnull(t.U_ID2, 0) AS U_ID2, isnull(t.U_ID3, 0) AS U_ID3, k.KI_Name
FROM k_UserContestTimes c JOIN k_KeywordTimes t ON t.KT_ID = c.KT_ID LEFT JOIN k_KeywordInfo k ON k.KI_ID = t.KI_ID
GO
-- 会员的帐户余额：@Cash 为 1 时现金帐户，否则虚拟币帐户
CREATE PROCEDURE XYP_GetBidBalance
    @U_ID bigint, @Cash bit, @Left money OUTPUT
AS
BEGIN
    SET @Left = 0
    IF @Cash = 1
        SELECT TOP 1 @Left = UGR_LeftMoney FROM u_UserGradeRelation WHERE U_ID = @U_ID ORDER BY UGR_ID DESC
    ELSE
        SELECT @Left = C_LeftMoney FROM u_UserFictitiouCount WHERE U_ID = @U_ID
END
GO
-- 出价：批次须在竞价时段内且未结束，出价不低于底价且高于当前最高价，否则返回 -2；余额不足返回 -1
CREATE PROCEDURE XYP_InsertUserContestTimes
    @KT_ID bigint, @U_ID bigint, @UT_Money money, @Cash bit
AS
BEGIN
    DECLARE @Left money
    IF NOT EXISTS (SELECT KT_ID FROM k_KeywordTimes WHERE KT_ID = @KT_ID AND KT_EndSign = 0
            AND getdate() BETWEEN KT_BeginTime AND KT_EndTime AND KT_BasePrice <= @UT_Money)
        RETURN -2
    IF EXISTS (SELECT UT_ID FROM k_UserContestTimes WHERE KT_ID = @KT_ID AND UT_Money >= @UT_Money)
        RETURN -2
    EXEC XYP_GetBidBalance @U_ID, @Cash, @Left OUTPUT
    IF @Left < @UT_Money
        RETURN -1
    INSERT INTO k_UserContestTimes (KT_ID, U_ID, UT_Money, UT_Counts)
    VALUES (@KT_ID, @U_ID, @UT_Money, (SELECT count(*) FROM k_UserContestTimes WHERE KT_ID = @KT_ID AND U_ID = @U_ID) + 1)
    RETURN 0
END
GO
-- 结束批次并结算：最高的三次出价依次占排名 1..3，会员按其出价扣款一次。
-- @Result 为各次出价的“会员编号$状态”，以 | 分隔：0 扣款成功，-1 余额不足，-2 该会员已在前面的排名（不再扣款）。
-- 批次不存在或已结束时返回 -1
CREATE PROCEDURE XYP_SetKeywordTimesEnd
    @KT_ID bigint, @Cash bit, @Result nvarchar(4000) OUTPUT
AS
BEGIN
    DECLARE @n int, @uid bigint, @money money, @prev money, @top money, @Left money, @state nvarchar(4)
    DECLARE @seen1 bigint, @seen2 bigint, @u1 bigint, @u2 bigint, @u3 bigint
    SET @Result = ''
    IF NOT EXISTS (SELECT KT_ID FROM k_KeywordTimes WHERE KT_ID = @KT_ID AND KT_EndSign = 0)
        RETURN -1
    BEGIN TRAN
    UPDATE k_KeywordTimes SET KT_EndSign = 1 WHERE KT_ID = @KT_ID AND KT_EndSign = 0
    IF @@ROWCOUNT = 0
    BEGIN
        ROLLBACK
        RETURN -1
    END
    SET @n = 1
    WHILE @n <= 3
    BEGIN
        SET @uid = NULL
        SELECT TOP 1 @uid = U_ID, @money = UT_Money FROM k_UserContestTimes
        WHERE KT_ID = @KT_ID AND (@prev IS NULL OR UT_Money < @prev) ORDER BY UT_Money DESC
        IF @uid IS NULL
            BREAK
        IF @n = 1
            SET @top = @money
        SET @prev = @money
        IF @uid = isnull(@seen1, 0) OR @uid = isnull(@seen2, 0)
            SET @state = '-2'
        ELSE
        BEGIN
            EXEC XYP_GetBidBalance @uid, @Cash, @Left OUTPUT
            IF @Left < @money
                SET @state = '-1'
            ELSE
            BEGIN
                SET @state = '0'
                IF @Cash = 1
                BEGIN
                    UPDATE u_UserGradeRelation SET UGR_LeftMoney = UGR_LeftMoney - @money
                    WHERE UGR_ID = (SELECT max(UGR_ID) FROM u_UserGradeRelation WHERE U_ID = @uid)
                    INSERT INTO u_AccountConsumptionInfo (U_ID, AC_Count, AC_Explain) VALUES (@uid, 0 - @money, '关键字竞价')
                END
                ELSE
                BEGIN
                    UPDATE u_UserFictitiouCount SET C_LeftMoney = C_LeftMoney - @money WHERE U_ID = @uid
                    INSERT INTO u_FictitiouConsumption (U_ID, FC_Count, FC_Explain) VALUES (@uid, @money, '关键字竞价')
                END
                IF @n = 1 SET @u1 = @uid
                IF @n = 2 SET @u2 = @uid
                IF @n = 3 SET @u3 = @uid
            END
        END
        IF @n = 1 SET @seen1 = @uid
        IF @n = 2 SET @seen2 = @uid
        SET @Result = @Result + CASE WHEN @Result = '' THEN '' ELSE '|' END + CAST(@uid AS nvarchar(20)) + '$' + @state
        SET @n = @n + 1
    END
    UPDATE k_KeywordTimes SET KT_EndPrice = isnull(@top, 0), U_ID1 = @u1, U_ID2 = @u2, U_ID3 = @u3 WHERE KT_ID = @KT_ID
    COMMIT
    RETURN 0
END
GO
-- 广告位类别：AT_PID 为上级类别，0 为根类别
CREATE TABLE b_AdPlaceType (
    AT_ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    AT_Name nvarchar(100) NOT NULL,
    AT_PID int NOT NULL DEFAULT 0,
    AT_Alt nvarchar(500) NOT NULL DEFAULT ''
)
GO
-- 首页的广告位（首页 {XY_index_ad} 标签列出其中启用的广告条）
INSERT INTO b_AdPlaceType (AT_Name, AT_PID, AT_Alt) VALUES (N'首页广告', 0, N'网站首页')
GO
-- 广告条：AP_ID 为所在的广告位类别（b_AdPlaceType 的 AT_ID），AD_Type 1 文字，2 图片，3 Flash；AD_Isuse 为是否启用
CREATE TABLE b_AdInfo (
    AD_ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    AP_ID int NOT NULL,
    AD_Name nvarchar(100) NOT NULL,
    AD_LinkURL nvarchar(255) NOT NULL DEFAULT '',
    AD_Type int NOT NULL DEFAULT 1,
    AD_NoteText nvarchar(500) NOT NULL DEFAULT '',
    AD_PicURL nvarchar(255) NOT NULL DEFAULT '',
    AD_Alt nvarchar(200) NOT NULL DEFAULT '',
    AD_Isuse bit NOT NULL DEFAULT 1
)
GO
CREATE VIEW XYV_AdInfo AS
SELECT a.AD_ID, a.AP_ID, a.AD_Name, p.AT_Name AS AP_Name, a.AD_LinkURL, a.AD_Type, a.AD_NoteText, a.AD_PicURL, a.AD_Alt, a.AD_Isuse
FROM b_AdInfo a LEFT JOIN b_AdPlaceType p ON p.AT_ID = a.AP_ID
GO
