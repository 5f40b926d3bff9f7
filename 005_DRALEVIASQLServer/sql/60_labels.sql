-- 标签：前台页面中的 {XY_名称} 换为 L_Name 为该名称的标签按 L_Content 生成的HTML（DRALEVIA.Label.LabelManager）。
-- L_Content 为 {XY$标签类型┆参数$值┆...}，由后台标签对话框 Infoset、AddressSet、TopicSet 生成。
CREATE TABLE XY_Label (
    L_ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    L_Name nvarchar(100) NOT NULL UNIQUE,
    L_Content nvarchar(max) NOT NULL
)
GO
-- 保存标签：已有同名的标签时改为新定义，否则添加
CREATE PROCEDURE XYP_SaveLabel @L_Name nvarchar(100), @L_Content nvarchar(max)
AS
BEGIN
    IF EXISTS (SELECT L_ID FROM XY_Label WHERE L_Name = @L_Name)
    BEGIN
        UPDATE XY_Label SET L_Content = @L_Content WHERE L_Name = @L_Name
    END
    ELSE
    BEGIN
        INSERT INTO XY_Label (L_Name, L_Content) VALUES (@L_Name, @L_Content)
    END
END
GO
-- 企业列表标签（CorporationList、AddressList）：企业会员及其审核状态、标志图片（u_User 的第一张图片）；
-- U_Puach 为帐号是否启用，U_ClickNum 为商铺的点击数；企业没有推荐，U_Vouch 为 0
CREATE VIEW XYV_Corporation AS
SELECT c.*, c.U_Flag AS U_Puach, 0 AS U_Vouch, a.At_ID, a.At_Path, s.S_URL
FROM xyv_userinfo c
LEFT JOIN pl_Attachment a ON a.At_ID = (SELECT MIN(x.At_ID) FROM pl_Attachment x WHERE x.DescTabName = 'u_User' AND x.DescTabID = c.U_ID)
LEFT JOIN b_Server s ON s.S_ID = a.S_ID
GO
-- 招聘列表标签（EngageList）：招聘信息没有推荐，EI_Vouch 为 0
CREATE VIEW XYV_EngageLabel AS
SELECT e.*, 0 AS EI_Vouch FROM XYV_Engageinfo e
GO
-- 资讯列表标签：资讯与其标题图片 NS_PicUrl（At_Id 在有图片时为资讯编号，没有时为 NULL）
CREATE VIEW XYV_News AS
SELECT n.*, CASE WHEN n.NS_PicUrl <> '' THEN n.NS_ID END AS At_Id, n.NS_PicUrl AS At_Path, '' AS S_URL
FROM n_News n
GO
-- 站外资讯标签（anomulyNewsList）：站外资讯的标题与地址
CREATE VIEW XYV_AnomulyNews AS
SELECT a.*, 1 AS NS_IsAnomaly FROM n_AnomulyNewsInfo a
GO

-- 首页、各模块首页与分类页、高级搜索使用的标签。信息类别为空的列表在分类页（地址带 typeid）只列该类别的信息，
-- 分类标签在分类页列出该类别的下级
INSERT INTO XY_Label (L_Name, L_Content) VALUES (N'offer_list', N'{XY$SupplyList┆信息类型$new┆调用数量$10┆标题字数$30┆公司名称字数$┆点击次数$┆排序字段$SD_ID┆排序方式$desc┆打开方式$_blank┆标签样式$date}')
INSERT INTO XY_Label (L_Name, L_Content) VALUES (N'offer_vouch', N'{XY$SupplyList┆信息类型$SD_Vouch┆调用数量$10┆标题字数$30┆公司名称字数$12┆点击次数$┆排序字段$SD_ID┆排序方式$desc┆打开方式$_blank┆标签样式$company}')
INSERT INTO XY_Label (L_Name, L_Content) VALUES (N'offer_type', N'{XY$ProductType┆信息类型$1┆调用数量$30}')
INSERT INTO XY_Label (L_Name, L_Content) VALUES (N'cp_list', N'{XY$SupplyList┆信息类型$new┆调用数量$12┆标题字数$16┆公司名称字数$┆点击次数$┆排序字段$SD_ID┆排序方式$desc┆打开方式$_blank┆标签样式$image}')
INSERT INTO XY_Label (L_Name, L_Content) VALUES (N'machining_list', N'{XY$DemandList┆信息类型$new┆调用数量$10┆标题字数$30┆公司名称字数$┆点击次数$┆排序字段$SD_ID┆排序方式$desc┆打开方式$_blank┆标签样式$date}')
INSERT INTO XY_Label (L_Name, L_Content) VALUES (N'machining_type', N'{XY$MachiningType┆信息类型$1┆调用数量$30}')
INSERT INTO XY_Label (L_Name, L_Content) VALUES (N'investment_list', N'{XY$BusinessList┆信息类型$new┆调用数量$10┆标题字数$30┆公司名称字数$┆点击次数$┆排序字段$IBI_ID┆排序方式$desc┆打开方式$_blank┆标签样式$date}')
INSERT INTO XY_Label (L_Name, L_Content) VALUES (N'investment_type', N'{XY$InvestmentType┆信息类型$1┆调用数量$30}')
INSERT INTO XY_Label (L_Name, L_Content) VALUES (N'service_list', N'{XY$SurrogateList┆信息类型$new┆调用数量$10┆标题字数$30┆公司名称字数$┆点击次数$┆排序字段$S_ID┆排序方式$desc┆打开方式$_blank┆标签样式$date}')
INSERT INTO XY_Label (L_Name, L_Content) VALUES (N'service_type', N'{XY$ServiceType┆信息类型$1┆调用数量$30}')
INSERT INTO XY_Label (L_Name, L_Content) VALUES (N'exhibition_list', N'{XY$ShowList┆信息类型$new┆调用数量$10┆标题字数$30┆公司名称字数$┆点击次数$┆排序字段$SHI_ID┆排序方式$desc┆打开方式$_blank┆标签样式$date}')
INSERT INTO XY_Label (L_Name, L_Content) VALUES (N'exhibition_type', N'{XY$ExhibitionType┆信息类型$1┆调用数量$30}')
INSERT INTO XY_Label (L_Name, L_Content) VALUES (N'brand_list', N'{XY$BrandList┆信息类型$new┆调用数量$12┆标题字数$16┆公司名称字数$┆点击次数$┆排序字段$B_ID┆排序方式$desc┆打开方式$_blank┆标签样式$image}')
INSERT INTO XY_Label (L_Name, L_Content) VALUES (N'company_list', N'{XY$CorporationList┆信息类型$new┆调用数量$10┆标题字数$30┆公司名称字数$┆点击次数$┆排序字段$U_ID┆排序方式$desc┆打开方式$_blank┆标签样式$date}')
INSERT INTO XY_Label (L_Name, L_Content) VALUES (N'company_type', N'{XY$CompanyType┆信息类型$1┆调用数量$30}')
INSERT INTO XY_Label (L_Name, L_Content) VALUES (N'job_list', N'{XY$EngageList┆信息类型$new┆调用数量$10┆标题字数$30┆公司名称字数$12┆点击次数$┆排序字段$EI_ID┆排序方式$desc┆打开方式$_blank┆标签样式$company}')
INSERT INTO XY_Label (L_Name, L_Content) VALUES (N'job_type', N'{XY$PostType┆信息类型$1┆调用数量$30}')
INSERT INTO XY_Label (L_Name, L_Content) VALUES (N'news_list', N'{XY$NewsList┆信息类别$┆调用数量$10┆标题字数$30┆点击次数$┆排序字段$NS_ID┆排序方式$desc┆日期格式$yyyy-MM-dd┆是否推荐$┆是否显示缩略图$}')
INSERT INTO XY_Label (L_Name, L_Content) VALUES (N'topic_list', N'{XY$TopicList┆信息类别$┆调用数量$5┆标题字数$20┆点击次数$┆排序字段$AddTime┆排序方式$desc┆日期格式$┆是否推荐$┆是否显示缩略图$}')
GO
-- 友情链接标签（FriendLink）：本站的友情链接；FL_Type 为链接类别，FL_Auditing 为已审核，FL_Flag 为显示
CREATE TABLE XY_FriendLink (
    FL_ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    FL_Name nvarchar(100) NOT NULL,
    FL_URL nvarchar(255) NOT NULL DEFAULT '',
    FL_Type int NOT NULL DEFAULT 0,
    FL_Auditing bit NOT NULL DEFAULT 0,
    FL_Flag bit NOT NULL DEFAULT 1
)
GO
-- 首页的广告（广告位类别 1 首页广告，新的在前）与友情链接；资讯频道静态页模板的分页列表（每页条数同 news/channel.aspx）
INSERT INTO XY_Label (L_Name, L_Content) VALUES (N'index_ad', N'{XY$advertisingList┆信息类别$1┆调用数量$5┆排序字段$AD_ID┆排序方式$desc┆打开方式$_blank}')
INSERT INTO XY_Label (L_Name, L_Content) VALUES (N'friend_link', N'{XY$FriendLink┆调用数量$50┆打开方式$_blank}')
INSERT INTO XY_Label (L_Name, L_Content) VALUES (N'news_page', N'{XY$NewsPageList┆调用数量$20┆标题字数$30┆排序字段$NS_ID┆排序方式$desc┆日期格式$yyyy-MM-dd}')
GO
