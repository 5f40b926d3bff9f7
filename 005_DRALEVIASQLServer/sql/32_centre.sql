-- 会员中心：收藏与收到的在线加盟申请（DRALEVIA.SQLServer 的 Favorite、OnlineJoin 与 user/favorite*、user/join* 页面使用）

-- 收藏：Fa_TabName、Fa_InfoID 为收藏的信息，Fa_Title、Fa_URL 为收藏时的标题与地址
CREATE TABLE u_Favorite (
    Fa_ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    U_ID bigint NOT NULL,
    Fa_TabName nvarchar(50) NOT NULL,
    Fa_InfoID bigint NOT NULL,
    Fa_Title nvarchar(200) NOT NULL DEFAULT '',
    Fa_URL nvarchar(255) NOT NULL DEFAULT '',
    Fa_AddTime datetime NOT NULL DEFAULT getdate()
)
GO
-- 三个列表按收藏时间 At_PulishDate 排序：供应信息、全部商业信息（供应、加工、招商、服务）、其它信息
CREATE VIEW XYV_SupplyFavorite AS
SELECT f.*, f.Fa_AddTime AS At_PulishDate FROM u_Favorite f WHERE f.Fa_TabName = 'i_Supply'
GO
CREATE VIEW XYV_FavoriteAllBusinesslist AS
SELECT f.*, f.Fa_AddTime AS At_PulishDate FROM u_Favorite f
WHERE f.Fa_TabName IN ('i_Supply', 'i_Demand', 'i_InviteBusinessmanInfo', 'i_ServiceInfo')
GO
CREATE VIEW XYV_FavoriteOtherList AS
SELECT f.*, f.Fa_AddTime AS At_PulishDate FROM u_Favorite f
WHERE f.Fa_TabName NOT IN ('i_Supply', 'i_Demand', 'i_InviteBusinessmanInfo', 'i_ServiceInfo')
GO
-- 在线加盟申请：UserID 申请的会员，InfoUserID 招商信息 InvestmentID 的发布者，HasReply 发布者已查看
CREATE TABLE XY_OnlineJoin (
    ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    InvestmentID bigint NOT NULL,
    InfoUserID bigint NOT NULL,
    UserID bigint NOT NULL,
    Title nvarchar(200) NOT NULL DEFAULT '',
    InfoContent nvarchar(max) NULL,
    QuondamProduct nvarchar(200) NOT NULL DEFAULT '',
    AreaNames nvarchar(400) NOT NULL DEFAULT '',
    AddTime datetime NOT NULL DEFAULT getdate(),
    HasReply bit NOT NULL DEFAULT 0
)
GO
-- UI_Name、UI_LinkMan 为申请者的公司与联系人，InfoConpanyName、InfoLinkMan 为发布者的
CREATE VIEW XYV_OnlineJoin AS
SELECT j.ID, j.InvestmentID, j.InfoUserID, j.UserID, j.Title, j.AddTime, j.HasReply,
       s.UI_Name, s.UI_LinkMan, r.UI_Name AS InfoConpanyName, r.UI_LinkMan AS InfoLinkMan
FROM XY_OnlineJoin j
LEFT JOIN u_userinfo s ON s.U_ID = j.UserID
LEFT JOIN u_userinfo r ON r.U_ID = j.InfoUserID
GO
