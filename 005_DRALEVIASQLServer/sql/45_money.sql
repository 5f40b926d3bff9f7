-- 留言的写入与发出、收到的商业信息留言；现金帐户（u_UserGradeRelation）的充值、汇款、消费，虚拟币消费，发票

-- 新留言对接收者总是未查看（M_HasReply 取默认 0）
CREATE PROCEDURE XYP_InsertMessage
    @U_ID bigint, @UR_ID bigint, @M_Title nvarchar(200), @M_Content nvarchar(max), @M_CompanyName nvarchar(200),
    @M_UserName nvarchar(200), @M_Sex bit, @M_PHMa nvarchar(50), @M_FHM nvarchar(50), @M_Moblie nvarchar(50),
    @M_Email nvarchar(50), @M_Adress nvarchar(50), @Area_ID bigint, @M_SenderType nvarchar(50),
    @M_RecverType nvarchar(50), @M_UserType bit, @M_Restore bit
AS
BEGIN
    INSERT INTO u_Message (U_ID, UR_ID, M_Title, M_Content, M_CompanyName, M_UserName, M_Sex, M_PHMa, M_FHM, M_Moblie,
        M_Email, M_Adress, Area_ID, M_SenderType, M_RecverType, M_UserType, M_Restore)
    VALUES (@U_ID, @UR_ID, @M_Title, @M_Content, @M_CompanyName, @M_UserName, @M_Sex, @M_PHMa, @M_FHM, @M_Moblie,
        @M_Email, @M_Adress, @Area_ID, @M_SenderType, @M_RecverType, @M_UserType, @M_Restore)
END
GO
-- 发出的留言，带接收企业的名称与联系人
CREATE VIEW XYV_SendMessage AS
SELECT m.M_ID, m.U_ID, m.UR_ID, m.M_Title, m.M_Content, m.M_AddTime, m.M_HasReply, m.M_Restore, CAST(NULL AS int) AS type,
    i.UI_Name, i.UI_LinkMan
FROM u_Message m LEFT JOIN u_userinfo i ON i.U_ID = m.UR_ID
GO
-- 收到的、对所发商业信息的留言
CREATE VIEW XYV_ReceiveBusinessMessage AS
SELECT * FROM XYV_RecverManage WHERE InfoID IS NOT NULL
GO
-- 充值方式（线下汇款的帐户等，由管理员维护）
CREATE TABLE b_PayMathod (
    PM_ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    PM_Name nvarchar(200) NOT NULL,
    PM_Remark nvarchar(max) NULL
)
GO
-- 充值记录；在线支付的 OrderID 唯一，同一订单只入帐一次
CREATE TABLE u_UserInputMoney (
    IM_Id bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    U_ID bigint NOT NULL,
    IM_Count decimal(18,2) NOT NULL,
    IM_Time datetime NOT NULL DEFAULT getdate(),
    PM_ID int NOT NULL DEFAULT -1,
    FT_ID int NOT NULL DEFAULT -1,
    UM_ID int NOT NULL DEFAULT -1,
    OrderID nvarchar(50) NULL,
    PlatformFlag nvarchar(50) NOT NULL DEFAULT ''
)
GO
CREATE UNIQUE INDEX IX_UserInputMoney_OrderID ON u_UserInputMoney (OrderID) WHERE OrderID IS NOT NULL
GO
CREATE PROCEDURE XYP_InsertUserInputMoney
    @U_ID bigint, @IM_Count decimal(18,2), @PM_ID int, @FT_ID int, @UM_ID int, @OrderID nvarchar(50), @PlatformFlag nvarchar(50)
AS
BEGIN
    INSERT INTO u_UserInputMoney (U_ID, IM_Count, PM_ID, FT_ID, UM_ID, OrderID, PlatformFlag)
    VALUES (@U_ID, @IM_Count, @PM_ID, @FT_ID, @UM_ID, NULLIF(@OrderID, ''), @PlatformFlag)
END
GO
-- 充值明细：在线支付没有充值方式，显示支付平台
CREATE VIEW XYV_AddMoneyInfo AS
SELECT im.IM_Id, im.U_ID AS U_Id, im.IM_Count, im.IM_Time, ISNULL(pm.PM_Name, im.PlatformFlag) AS PM_Name
FROM u_UserInputMoney im LEFT JOIN b_PayMathod pm ON pm.PM_ID = im.PM_ID
GO
-- 会员报来的银行汇款，待管理员核对
CREATE TABLE u_UserRemit (
    R_ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    U_ID bigint NOT NULL,
    R_Name nvarchar(200) NOT NULL,
    R_Tephone nvarchar(50) NOT NULL,
    R_Email nvarchar(50) NOT NULL,
    R_Time datetime NOT NULL,
    R_RName nvarchar(200) NOT NULL,
    R_Money money NOT NULL,
    R_Account nvarchar(50) NOT NULL,
    R_CAccount nvarchar(50) NOT NULL,
    R_Bank nvarchar(50) NOT NULL,
    R_AddTime datetime NOT NULL DEFAULT getdate()
)
GO
CREATE PROCEDURE XYP_InsertUserRemit
    @U_ID bigint, @R_Name nvarchar(200), @R_Tephone nvarchar(50), @R_Email nvarchar(50), @R_Time datetime,
    @R_RName nvarchar(200), @R_Money money, @R_Account nvarchar(50), @R_CAccount nvarchar(50), @R_Bank nvarchar(50)
AS
BEGIN
    INSERT INTO u_UserRemit (U_ID, R_Name, R_Tephone, R_Email, R_Time, R_RName, R_Money, R_Account, R_CAccount, R_Bank)
    VALUES (@U_ID, @R_Name, @R_Tephone, @R_Email, @R_Time, @R_RName, @R_Money, @R_Account, @R_CAccount, @R_Bank)
END
GO
-- 现金帐户
CREATE VIEW XYV_Acount AS
SELECT g.UGR_ID, g.U_ID, u.U_Name, g.UGR_Money, g.UGR_LeftMoney, u.U_RegDate AS addtime
FROM u_UserGradeRelation g JOIN u_User u ON u.U_ID = g.U_ID
GO
-- 现金消费（AC_Count 为负数）
CREATE TABLE u_AccountConsumptionInfo (
    AC_ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    U_ID bigint NOT NULL,
    AC_Count money NOT NULL,
    AC_Time datetime NOT NULL DEFAULT getdate(),
    AC_Explain nvarchar(200) NOT NULL DEFAULT ''
)
GO
-- 虚拟币帐户
CREATE VIEW XYV_FictitiouaCount AS
SELECT c.C_ID, c.U_ID, u.U_Name, c.C_SumMoney, c.C_LeftMoney, u.U_RegDate AS addtime
FROM u_UserFictitiouCount c JOIN u_User u ON u.U_ID = c.U_ID
GO
-- 虚拟币消费
CREATE TABLE u_FictitiouConsumption (
    FC_ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    U_ID bigint NOT NULL,
    FC_Count money NOT NULL,
    FC_Time datetime NOT NULL DEFAULT getdate(),
    FC_Explain nvarchar(200) NOT NULL DEFAULT ''
)
GO
CREATE VIEW XYV_FictitiouConsumptionlist AS
SELECT f.FC_ID, f.U_ID, u.U_Name, f.FC_Count, f.FC_Time, f.FC_Explain
FROM u_FictitiouConsumption f JOIN u_User u ON u.U_ID = f.U_ID
GO
-- 发票申请
CREATE TABLE u_Invoice (
    I_ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    U_ID bigint NOT NULL,
    I_Title nvarchar(200) NOT NULL,
    I_Money money NOT NULL,
    I_Product nvarchar(200) NOT NULL,
    I_Content nvarchar(max) NULL,
    I_Name nvarchar(200) NOT NULL,
    I_Address nvarchar(255) NOT NULL,
    I_PostCode nvarchar(50) NOT NULL,
    I_IsFlag int NOT NULL DEFAULT 0,
    I_Addtime datetime NOT NULL DEFAULT getdate()
)
GO
CREATE PROCEDURE XYP_InsertInvoice
    @U_ID bigint, @I_Title nvarchar(200), @I_Money money, @I_Product nvarchar(200), @I_Content nvarchar(max),
    @I_Name nvarchar(200), @I_Address nvarchar(255), @I_PostCode nvarchar(50), @I_IsFlag int
AS
BEGIN
    INSERT INTO u_Invoice (U_ID, I_Title, I_Money, I_Product, I_Content, I_Name, I_Address, I_PostCode, I_IsFlag)
    VALUES (@U_ID, @I_Title, @I_Money, @I_Product, @I_Content, @I_Name, @I_Address, @I_PostCode, @I_IsFlag)
END
GO
