-- 搜索关键字（/Common/webservice.ashx?AC=xy004 读取）：SK_Sort 模块，SK_Number 搜索次数
CREATE TABLE b_SearchKey (
    SK_ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    SK_Name nvarchar(200) NOT NULL,
    SK_Sort nvarchar(50) NOT NULL,
    SK_Number int NOT NULL DEFAULT 0
)
GO
-- 关键字在模块中的搜索次数加一，没有时记下（job/list 搜索时调用）
CREATE PROCEDURE XYP_UpdateNumberOfSearches
    @SK_Name nvarchar(200), @SK_Sort nvarchar(50)
AS
BEGIN
    IF EXISTS (SELECT SK_ID FROM b_SearchKey WHERE SK_Name = @SK_Name AND SK_Sort = @SK_Sort)
    BEGIN
        UPDATE b_SearchKey SET SK_Number = SK_Number + 1 WHERE SK_Name = @SK_Name AND SK_Sort = @SK_Sort
    END
    ELSE
    BEGIN
        INSERT INTO b_SearchKey (SK_Name, SK_Sort, SK_Number) VALUES (@SK_Name, @SK_Sort, 1)
    END
END
GO
