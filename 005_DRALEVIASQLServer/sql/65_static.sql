-- 静态页：自动生成的设置（DRALEVIA.SQLServer.HTMLPageSet 与 xymanage/HtmlPageManage/set 页面使用），只有一行；
-- HPS_X 为是否自动生成，HPS_Xtime 为间隔（分钟）
CREATE TABLE b_HTMLPageSet (
    HPS_ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    HPS_Index bit NULL, HPS_Indextime int NULL,
    HPS_Supply bit NULL, HPS_Supplytime int NULL,
    HPS_Demand bit NULL, HPS_Demandtime int NULL,
    HPS_Business bit NULL, HPS_Businesstime int NULL,
    HPS_Corporation bit NULL, HPS_Corporationtime int NULL,
    HPS_Address bit NULL, HPS_Addresstime int NULL,
    HPS_Engage bit NULL, HPS_Engagetime int NULL
)
GO
CREATE PROCEDURE XYP_InsertHTMLPageSet
    @HPS_Index bit, @HPS_Indextime int, @HPS_Supply bit, @HPS_Supplytime int, @HPS_Demand bit, @HPS_Demandtime int,
    @HPS_Business bit, @HPS_Businesstime int, @HPS_Corporation bit, @HPS_Corporationtime int,
    @HPS_Address bit, @HPS_Addresstime int, @HPS_Engage bit, @HPS_Engagetime int
AS
BEGIN
    INSERT INTO b_HTMLPageSet (HPS_Index, HPS_Indextime, HPS_Supply, HPS_Supplytime, HPS_Demand, HPS_Demandtime,
        HPS_Business, HPS_Businesstime, HPS_Corporation, HPS_Corporationtime, HPS_Address, HPS_Addresstime, HPS_Engage, HPS_Engagetime)
    VALUES (@HPS_Index, @HPS_Indextime, @HPS_Supply, @HPS_Supplytime, @HPS_Demand, @HPS_Demandtime,
        @HPS_Business, @HPS_Businesstime, @HPS_Corporation, @HPS_Corporationtime, @HPS_Address, @HPS_Addresstime, @HPS_Engage, @HPS_Engagetime)
END
GO
CREATE PROCEDURE XYP_UpdateHTMLPageSet
    @HPS_ID int, @HPS_Index bit, @HPS_Indextime int, @HPS_Supply bit, @HPS_Supplytime int, @HPS_Demand bit, @HPS_Demandtime int,
    @HPS_Business bit, @HPS_Businesstime int, @HPS_Corporation bit, @HPS_Corporationtime int,
    @HPS_Address bit, @HPS_Addresstime int, @HPS_Engage bit, @HPS_Engagetime int
AS
BEGIN
    UPDATE b_HTMLPageSet SET HPS_Index = @HPS_Index, HPS_Indextime = @HPS_Indextime, HPS_Supply = @HPS_Supply,
        HPS_Supplytime = @HPS_Supplytime, HPS_Demand = @HPS_Demand, HPS_Demandtime = @HPS_Demandtime,
        HPS_Business = @HPS_Business, HPS_Businesstime = @HPS_Businesstime, HPS_Corporation = @HPS_Corporation,
        HPS_Corporationtime = @HPS_Corporationtime, HPS_Address = @HPS_Address, HPS_Addresstime = @HPS_Addresstime,
        HPS_Engage = @HPS_Engage, HPS_Engagetime = @HPS_Engagetime
    WHERE HPS_ID = @HPS_ID
END
GO
