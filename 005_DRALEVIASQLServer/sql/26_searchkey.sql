-- 搜索关键字（/Common/webservice.ashx?AC=xy004 读取）：SK_Sort 模块，SK_Number 搜索次数
CREATE TABLE b_SearchKey (
    SK_ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    SK_Name nvarchar(200) NOT NULL,
    SK_Sort nvarchar(50) NOT NULL,
    SK_Number int NOT NULL DEFAULT 0
)
GO
