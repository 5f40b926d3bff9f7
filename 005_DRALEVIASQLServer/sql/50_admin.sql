-- 后台：管理员与角色，诚信值设置，操作日志视图（DRALEVIA.SQLServer 中 Admin、Role、FaithSet、Log 使用）

-- 角色：R_Popedom 是后台页面所查的权限代码，逗号分隔
CREATE TABLE b_Role (
    R_ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    R_Name nvarchar(50) NOT NULL,
    R_Popedom nvarchar(max) NOT NULL DEFAULT ''
)
GO
-- 管理员：UM_PassWord 为 MD5 值，算法同会员密码（明文接 Md5value 设置）
CREATE TABLE b_Admin (
    UM_ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    UM_Name nvarchar(50) NOT NULL UNIQUE,
    UM_PassWord nvarchar(50) NOT NULL,
    R_ID int NOT NULL
)
GO
CREATE VIEW XYV_Log AS
SELECT l.L_ID, l.L_Title, l.L_MF, l.L_Content, l.UM_ID, l.L_addtime, a.UM_Name
FROM b_log l LEFT JOIN b_Admin a ON a.UM_ID = l.UM_ID
GO
CREATE PROCEDURE XYP_AdminLogin @UM_Name nvarchar(50), @UM_PassWord nvarchar(50)
AS
BEGIN
    SELECT UM_ID FROM b_Admin WHERE UM_Name = @UM_Name AND UM_PassWord = @UM_PassWord
END
GO
CREATE PROCEDURE XYP_GetAdminPopedom @UM_ID int
AS
BEGIN
    SELECT r.R_Popedom FROM b_Admin a INNER JOIN b_Role r ON r.R_ID = a.R_ID WHERE a.UM_ID = @UM_ID
END
GO
-- 诚信值与虚拟币的奖惩设置，只用第一行
CREATE TABLE b_FaithSet (
    F_ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    GF_Fath int NOT NULL DEFAULT 0,
    GF_Money int NOT NULL DEFAULT 0,
    GF_ErrFath int NOT NULL DEFAULT 0,
    GF_ErrMoney int NOT NULL DEFAULT 0,
    GF_Remark nvarchar(200) NOT NULL DEFAULT '',
    HF_Fath int NOT NULL DEFAULT 0,
    HF_Money int NOT NULL DEFAULT 0,
    HF_ErrFath int NOT NULL DEFAULT 0,
    HF_ErrMoney int NOT NULL DEFAULT 0,
    HF_Remark nvarchar(200) NOT NULL DEFAULT '',
    UF_Fath int NOT NULL DEFAULT 0,
    UF_Money int NOT NULL DEFAULT 0,
    UF_ErrFath int NOT NULL DEFAULT 0,
    UF_ErrMoney int NOT NULL DEFAULT 0,
    UF_Remark nvarchar(200) NOT NULL DEFAULT '',
    BF_Fath int NOT NULL DEFAULT 0,
    BF_Money int NOT NULL DEFAULT 0,
    BF_ErrFath int NOT NULL DEFAULT 0,
    BF_ErrMoney int NOT NULL DEFAULT 0,
    BF_Remark nvarchar(200) NOT NULL DEFAULT '',
    FS_Base int NOT NULL DEFAULT 0,
    FS_Hot int NOT NULL DEFAULT 0,
    FS_Licence int NOT NULL DEFAULT 0,
    FS_Certificate int NOT NULL DEFAULT 0
)
GO
CREATE PROCEDURE XYP_InsertFaithSet @GF_Fath int, @GF_Money int, @GF_ErrFath int, @GF_ErrMoney int, @GF_Remark nvarchar(200), @HF_Fath int, @HF_Money int, @HF_ErrFath int, @HF_ErrMoney int, @HF_Remark nvarchar(200), @UF_Fath int, @UF_Money int, @UF_ErrFath int, @UF_ErrMoney int, @UF_Remark nvarchar(200), @BF_Fath int, @BF_Money int, @BF_ErrFath int, @BF_ErrMoney int, @BF_Remark nvarchar(200), @FS_Base int, @FS_Hot int, @FS_Licence int, @FS_Certificate int
AS
BEGIN
    INSERT INTO b_FaithSet (GF_Fath, GF_Money, GF_ErrFath, GF_ErrMoney, GF_Remark, HF_Fath, HF_Money, HF_ErrFath, HF_ErrMoney, HF_Remark, UF_Fath, UF_Money, UF_ErrFath, UF_ErrMoney, UF_Remark, BF_Fath, BF_Money, BF_ErrFath, BF_ErrMoney, BF_Remark, FS_Base, FS_Hot, FS_Licence, FS_Certificate)
    VALUES (@GF_Fath, @GF_Money, @GF_ErrFath, @GF_ErrMoney, @GF_Remark, @HF_Fath, @HF_Money, @HF_ErrFath, @HF_ErrMoney, @HF_Remark, @UF_Fath, @UF_Money, @UF_ErrFath, @UF_ErrMoney, @UF_Remark, @BF_Fath, @BF_Money, @BF_ErrFath, @BF_ErrMoney, @BF_Remark, @FS_Base, @FS_Hot, @FS_Licence, @FS_Certificate)
END
GO
CREATE PROCEDURE XYP_UpdateFaithSet @F_ID int, @GF_Fath int, @GF_Money int, @GF_ErrFath int, @GF_ErrMoney int, @GF_Remark nvarchar(200), @HF_Fath int, @HF_Money int, @HF_ErrFath int, @HF_ErrMoney int, @HF_Remark nvarchar(200), @UF_Fath int, @UF_Money int, @UF_ErrFath int, @UF_ErrMoney int, @UF_Remark nvarchar(200), @BF_Fath int, @BF_Money int, @BF_ErrFath int, @BF_ErrMoney int, @BF_Remark nvarchar(200), @FS_Base int, @FS_Hot int, @FS_Licence int, @FS_Certificate int
AS
BEGIN
    UPDATE b_FaithSet SET GF_Fath = @GF_Fath, GF_Money = @GF_Money, GF_ErrFath = @GF_ErrFath, GF_ErrMoney = @GF_ErrMoney, GF_Remark = @GF_Remark, HF_Fath = @HF_Fath, HF_Money = @HF_Money, HF_ErrFath = @HF_ErrFath, HF_ErrMoney = @HF_ErrMoney, HF_Remark = @HF_Remark, UF_Fath = @UF_Fath, UF_Money = @UF_Money, UF_ErrFath = @UF_ErrFath, UF_ErrMoney = @UF_ErrMoney, UF_Remark = @UF_Remark, BF_Fath = @BF_Fath, BF_Money = @BF_Money, BF_ErrFath = @BF_ErrFath, BF_ErrMoney = @BF_ErrMoney, BF_Remark = @BF_Remark, FS_Base = @FS_Base, FS_Hot = @FS_Hot, FS_Licence = @FS_Licence, FS_Certificate = @FS_Certificate
    WHERE F_ID = @F_ID
END
GO
-- 一个拥有全部权限的管理员：admin，密码 admin123（README 说明登录方法）
INSERT INTO b_Role (R_Name, R_Popedom) VALUES (N'超级管理员',
    'bid,b_Post,b_log,b_Label,b_HTMLPageSet,b_IndexSEO,b_FaithSet,b_AdInfo,b_AdPlaceType,htmlpage,i_ShowInfo,i_ShowType,i_InviteBusinessType,i_MachiningType,i_ServiceType,n_AnomulyNewsInfo,u_SysMessage,u_BrandType')
INSERT INTO b_Admin (UM_Name, UM_PassWord, R_ID) VALUES ('admin', 'af236fd62ae79f756a71027d8d651023', 1)
GO
