-- 在线订购（search/orderadd 提交，DRALEVIA.SQLServer 的 OrderForm 使用）：SD_ID 订购的供应信息，U_ID 订购的会员，
-- UR_ID 供应信息的发布者，OF_Num 数量，OF_LinkMan、OF_LinkTel、OF_LinkAddress 订购者的联系方式
CREATE TABLE u_OrderForm (
    OF_ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    SD_ID bigint NOT NULL,
    U_ID bigint NOT NULL,
    UR_ID bigint NOT NULL,
    OF_Num int NOT NULL DEFAULT 0,
    OF_LinkMan nvarchar(50) NOT NULL DEFAULT '',
    OF_LinkTel nvarchar(50) NOT NULL DEFAULT '',
    OF_LinkAddress nvarchar(255) NOT NULL DEFAULT '',
    OF_AddTime datetime NOT NULL DEFAULT getdate()
)
GO
CREATE PROCEDURE XYP_InsertOrderForm
    @SD_ID bigint, @U_ID bigint, @UR_ID bigint, @OF_Num int, @OF_LinkMan nvarchar(50), @OF_LinkTel nvarchar(50),
    @OF_LinkAddress nvarchar(255)
AS
BEGIN
    INSERT INTO u_OrderForm (SD_ID, U_ID, UR_ID, OF_Num, OF_LinkMan, OF_LinkTel, OF_LinkAddress)
    VALUES (@SD_ID, @U_ID, @UR_ID, @OF_Num, @OF_LinkMan, @OF_LinkTel, @OF_LinkAddress)
END
GO
