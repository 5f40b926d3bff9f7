-- Generic procedures that the data classes call with a table name and a WHERE / ORDER BY text.

-- Rows of a table: @strWhere and @strOrder are whole clauses ("where ...", "order by ...") or empty.
CREATE PROCEDURE XYP_SelectByWhere
    @strWhere nvarchar(4000),
    @strTableName nvarchar(200),
    @strOrder nvarchar(1000)
AS
BEGIN
    DECLARE @sql nvarchar(max)
    SET @sql = 'select * from ' + @strTableName + ' ' + ISNULL(@strWhere, '') + ' ' + ISNULL(@strOrder, '')
    EXEC(@sql)
END
GO

-- Deletes the rows of a table that @strWhere ("where ...") selects; the caller reads the count.
CREATE PROCEDURE usp_DeleteByWhere
    @strWhere nvarchar(4000),
    @strTableName nvarchar(200)
AS
BEGIN
    DECLARE @sql nvarchar(max)
    SET @sql = 'delete from ' + @strTableName + ' ' + ISNULL(@strWhere, '')
    EXEC(@sql)
END
GO
