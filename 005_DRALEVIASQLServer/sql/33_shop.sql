-- 会员商铺：企业证书、商铺公告、公司产品分类（友情链接 XY_UserFirendLink 见 25_member_centre.sql）

-- 企业证书：CE_Type 1 资质、2 荣誉、3 认证、4 其他；CE_Isopen 是否在商铺中公开；图片为附件（DescTabName 'u_Certificate'）
CREATE TABLE u_Certificate (
    CE_ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    U_ID bigint NOT NULL,
    CE_Name nvarchar(200) NOT NULL DEFAULT '',
    CE_Organ nvarchar(200) NOT NULL DEFAULT '',
    CE_Type int NOT NULL DEFAULT 1,
    CE_Begin datetime NOT NULL,
    CE_Upto datetime NOT NULL,
    CE_Isopen bit NOT NULL DEFAULT 1,
    CE_Addtime datetime NOT NULL DEFAULT getdate()
)
GO
-- 证书、审核状态（A_IsAudited，商铺页面写作 CE_IsAuditing）与第一张图片
CREATE VIEW XYV_Certificate AS
SELECT c.*, au.A_IsAudited, au.A_IsAudited AS CE_IsAuditing, a.At_Path, s.S_URL
FROM u_Certificate c
LEFT JOIN pl_Auditing au ON au.DescTabName = 'u_Certificate' AND au.DescTabID = c.CE_ID
LEFT JOIN pl_Attachment a ON a.At_ID = (SELECT MIN(x.At_ID) FROM pl_Attachment x WHERE x.DescTabName = 'u_Certificate' AND x.DescTabID = c.CE_ID)
LEFT JOIN b_Server s ON s.S_ID = a.S_ID
GO
CREATE PROCEDURE XYP_InsertCertificate
    @CE_ID bigint OUTPUT, @U_ID bigint, @CE_Name nvarchar(200), @CE_Organ nvarchar(200), @CE_Type int,
    @CE_Begin datetime, @CE_Upto datetime, @CE_Isopen bit
AS
BEGIN
    INSERT INTO u_Certificate (U_ID, CE_Name, CE_Organ, CE_Type, CE_Begin, CE_Upto, CE_Isopen)
    VALUES (@U_ID, @CE_Name, @CE_Organ, @CE_Type, @CE_Begin, @CE_Upto, @CE_Isopen)
    SET @CE_ID = SCOPE_IDENTITY()
END
GO
-- 只改会员本人的证书
CREATE PROCEDURE XYP_UpdateCertificate
    @CE_ID bigint, @U_ID bigint, @CE_Name nvarchar(200), @CE_Organ nvarchar(200), @CE_Type int,
    @CE_Begin datetime, @CE_Upto datetime, @CE_Isopen bit
AS
BEGIN
    UPDATE u_Certificate SET CE_Name = @CE_Name, CE_Organ = @CE_Organ, CE_Type = @CE_Type, CE_Begin = @CE_Begin,
        CE_Upto = @CE_Upto, CE_Isopen = @CE_Isopen
    WHERE CE_ID = @CE_ID AND U_ID = @U_ID
END
GO
-- 商铺公告，每个会员一条
CREATE TABLE u_UserAnnounce (
    UserID bigint NOT NULL PRIMARY KEY,
    Centent nvarchar(600) NOT NULL DEFAULT ''
)
GO
CREATE PROCEDURE XYP_InsertAndUpdateUserAnnounce @UserID bigint, @Centent nvarchar(600)
AS
BEGIN
    IF EXISTS (SELECT UserID FROM u_UserAnnounce WHERE UserID = @UserID)
    BEGIN
        UPDATE u_UserAnnounce SET Centent = @Centent WHERE UserID = @UserID
    END
    ELSE
    BEGIN
        INSERT INTO u_UserAnnounce (UserID, Centent) VALUES (@UserID, @Centent)
    END
END
GO
-- 公司产品分类：InfoNum 为分类下的供应信息数（i_Supply.companyproducttypeid）
CREATE TABLE XY_CompanyProductType (
    ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    UserId bigint NOT NULL,
    Ptname nvarchar(50) NOT NULL,
    InfoNum int NOT NULL DEFAULT 0
)
GO
-- 会员已有同名分类时 @ID 为 -1，不保存
CREATE PROCEDURE XYP_InsertCompanyProductType @ID int OUTPUT, @UserId bigint, @Ptname nvarchar(50)
AS
BEGIN
    IF EXISTS (SELECT ID FROM XY_CompanyProductType WHERE UserId = @UserId AND Ptname = @Ptname)
    BEGIN
        SET @ID = -1
    END
    ELSE
    BEGIN
        INSERT INTO XY_CompanyProductType (UserId, Ptname) VALUES (@UserId, @Ptname)
        SET @ID = SCOPE_IDENTITY()
    END
END
GO
-- 只改会员本人的分类；会员已有另一同名分类时 @ID 为 -1，不保存
CREATE PROCEDURE XYP_UpdateCompanyProductType @ID int OUTPUT, @UserId bigint, @Ptname nvarchar(50)
AS
BEGIN
    IF EXISTS (SELECT ID FROM XY_CompanyProductType WHERE UserId = @UserId AND Ptname = @Ptname AND ID <> @ID)
    BEGIN
        SET @ID = -1
    END
    ELSE
    BEGIN
        UPDATE XY_CompanyProductType SET Ptname = @Ptname WHERE ID = @ID AND UserId = @UserId
    END
END
GO
CREATE PROCEDURE XYP_UpdateCompanyProductTypeInfoCount @UserId bigint
AS
BEGIN
    UPDATE XY_CompanyProductType
    SET InfoNum = (SELECT COUNT(*) FROM i_Supply s WHERE s.companyproducttypeid = XY_CompanyProductType.ID)
    WHERE UserId = @UserId
END
GO
-- 公司类别下的企业会员数（资料修改后重新统计）
CREATE PROCEDURE XYP_UpdateUserTypeInfoCount @UT_ID bigint
AS
BEGIN
    UPDATE u_UserType SET UT_InfoNum = (SELECT COUNT(*) FROM u_userinfo WHERE UT_ID = @UT_ID) WHERE UT_ID = @UT_ID
END
GO
