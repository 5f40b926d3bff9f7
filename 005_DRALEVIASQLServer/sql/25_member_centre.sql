-- 会员中心的基类与首页读写的：虚拟币帐户、留言、友情链接（各表只有这些页面所用的列；简历与投递见 35_jobs.sql）
CREATE TABLE u_UserFictitiouCount (
    C_ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    U_ID bigint NOT NULL,
    C_SumMoney money NOT NULL DEFAULT 0,
    C_LeftMoney money NOT NULL DEFAULT 0
)
GO
-- 留言：U_ID 发送者（-1、-2 为系统消息），UR_ID 接收者（0 为网站管理员），M_HasReply 接收者是否已查看，
-- M_Restore 是否已回复，InfoID 所留言的商业信息
CREATE TABLE u_Message (
    M_ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    U_ID bigint NOT NULL,
    UR_ID bigint NOT NULL,
    M_Title nvarchar(200) NOT NULL DEFAULT '',
    M_Content nvarchar(max) NULL,
    M_AddTime datetime NOT NULL DEFAULT getdate(),
    M_HasReply bit NOT NULL DEFAULT 0,
    M_CompanyName nvarchar(200) NOT NULL DEFAULT '',
    M_UserName nvarchar(200) NOT NULL DEFAULT '',
    M_Sex bit NOT NULL DEFAULT 1,
    M_PHMa nvarchar(50) NOT NULL DEFAULT '',
    M_FHM nvarchar(50) NOT NULL DEFAULT '',
    M_Moblie nvarchar(50) NOT NULL DEFAULT '',
    M_Email nvarchar(50) NOT NULL DEFAULT '',
    M_Adress nvarchar(50) NOT NULL DEFAULT '',
    Area_ID bigint NULL,
    M_SenderType nvarchar(50) NOT NULL DEFAULT '',
    M_RecverType nvarchar(50) NOT NULL DEFAULT '',
    M_UserType bit NOT NULL DEFAULT 1,
    M_Restore bit NOT NULL DEFAULT 0,
    InfoID bigint NULL
)
GO
-- 收到的留言（个人会员中心以 R_ID 称接收者；所留言信息的标题与类别尚无来源）
CREATE VIEW XYV_RecverManage AS
SELECT M_ID, U_ID, UR_ID, UR_ID AS R_ID, M_Title, M_AddTime, M_HasReply, M_Restore, M_SenderType, M_CompanyName, M_UserName,
    InfoID, CAST(NULL AS nvarchar(200)) AS Title, CAST(NULL AS int) AS type
FROM u_Message
GO
CREATE TABLE XY_UserFirendLink (
    LinkId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    UserID bigint NOT NULL,
    SiteName nvarchar(200) NOT NULL DEFAULT '',
    URL nvarchar(255) NOT NULL DEFAULT '',
    LogoUrl nvarchar(255) NOT NULL DEFAULT ''
)
GO
CREATE PROCEDURE XYP_InsertUserFirendLink
    @LinkId int, @UserID bigint, @SiteName nvarchar(200), @URL nvarchar(255), @LogoUrl nvarchar(255)
AS
BEGIN
    INSERT INTO XY_UserFirendLink (UserID, SiteName, URL, LogoUrl) VALUES (@UserID, @SiteName, @URL, @LogoUrl)
END
GO
-- 只改会员本人的链接
CREATE PROCEDURE XYP_UpdateUserFirendLink
    @LinkId int, @UserID bigint, @SiteName nvarchar(200), @URL nvarchar(255), @LogoUrl nvarchar(255)
AS
BEGIN
    UPDATE XY_UserFirendLink SET SiteName = @SiteName, URL = @URL, LogoUrl = @LogoUrl
    WHERE LinkId = @LinkId AND UserID = @UserID
END
GO
