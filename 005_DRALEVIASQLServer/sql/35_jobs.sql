-- 人才招聘：职位类别、招聘信息、个人简历、投递的简历（各表只有页面所用的列）
-- 职位类别：P_ParentID 为上级类别，顶级为 0
CREATE TABLE b_Post (
    P_ID int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    P_Name nvarchar(50) NOT NULL,
    P_ParentID int NOT NULL DEFAULT 0
)
GO
-- 招聘信息：U_ID 发布的企业会员，EI_Puach 1 发布中 0 暂停，WorkAreaID 工作地区（XY_Area）
CREATE TABLE i_Engageinfo (
    EI_ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    U_ID bigint NOT NULL,
    P_ID int NOT NULL DEFAULT 0,
    EI_Job nvarchar(200) NOT NULL DEFAULT '',
    EI_Branch nvarchar(100) NOT NULL DEFAULT '',
    EI_Number int NOT NULL DEFAULT 1,
    EI_Sex nvarchar(10) NOT NULL DEFAULT '',
    EI_Age nvarchar(50) NOT NULL DEFAULT '',
    EI_Eb nvarchar(50) NOT NULL DEFAULT '',
    EI_Experience nvarchar(50) NOT NULL DEFAULT '',
    EI_Pay nvarchar(50) NOT NULL DEFAULT '',
    EI_Type nvarchar(10) NOT NULL DEFAULT '',
    EI_Nationality nvarchar(50) NOT NULL DEFAULT '',
    EI_Request nvarchar(max) NULL,
    EI_EndDate datetime NOT NULL DEFAULT getdate(),
    WorkAreaID int NOT NULL DEFAULT 0,
    EI_AddDate datetime NOT NULL DEFAULT getdate(),
    EI_Puach bit NOT NULL DEFAULT 1,
    EI_HTMLPage nvarchar(255) NOT NULL DEFAULT '',
    EI_ClickNum int NOT NULL DEFAULT 0
)
GO
-- 个人会员的简历：RE_Intentadd 意向工作地区（XY_Area），RE_Intentpay 期望月薪
CREATE TABLE u_Resume (
    RE_ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    U_ID bigint NOT NULL,
    RE_School nvarchar(100) NOT NULL DEFAULT '',
    RE_Speciality nvarchar(100) NOT NULL DEFAULT '',
    RE_Gyear datetime NOT NULL DEFAULT getdate(),
    RE_Schoolage nvarchar(50) NOT NULL DEFAULT '',
    RE_JobYear nvarchar(50) NOT NULL DEFAULT '',
    RE_Intentjob nvarchar(100) NOT NULL DEFAULT '',
    RE_Intentpay int NOT NULL DEFAULT 0,
    RE_Intentadd int NOT NULL DEFAULT 0,
    RE_Experience nvarchar(max) NULL,
    RE_Resume nvarchar(max) NULL
)
GO
-- 投递的简历：U_ID 投递的个人会员，EI_ID 应聘的招聘信息，RE_Estate 处理状态，ER_LookType 查看状态（2 已查看）
CREATE TABLE u_JobResume (
    ER_ID bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    U_ID bigint NOT NULL,
    EI_ID bigint NOT NULL,
    ER_AddDate datetime NOT NULL DEFAULT getdate(),
    RE_Estate int NOT NULL DEFAULT 0,
    ER_LookType int NOT NULL DEFAULT 0
)
GO
-- 招聘信息及其职位类别、企业与审核状态。FullId 是职位类别从顶级起（至多三级）的编号，前后带逗号，如 ,1,3,；
-- AuditingState 信息的审核状态，UserAuditingState 发布企业的审核状态（1 通过，0 未通过，等待审核时为 NULL）
CREATE VIEW XYV_Engageinfo AS
SELECT e.*, p.P_Name,
       ',' + ISNULL(CAST(g.P_ID AS nvarchar(10)) + ',', '') + ISNULL(CAST(pp.P_ID AS nvarchar(10)) + ',', '')
           + CAST(e.P_ID AS nvarchar(10)) + ',' AS FullId,
       u.U_Name, ui.UI_Name, ar.FullName AS AreaName,
       au.A_IsAudited, CASE WHEN au.A_IsAudited = 1 THEN 1 WHEN au.A_IsAudited = 0 THEN 0 END AS AuditingState,
       CASE WHEN ua.A_IsAudited = 1 THEN 1 WHEN ua.A_IsAudited = 0 THEN 0 END AS UserAuditingState
FROM i_Engageinfo e
LEFT JOIN b_Post p ON p.P_ID = e.P_ID
LEFT JOIN b_Post pp ON pp.P_ID = p.P_ParentID
LEFT JOIN b_Post g ON g.P_ID = pp.P_ParentID
LEFT JOIN u_User u ON u.U_ID = e.U_ID
LEFT JOIN u_userinfo ui ON ui.U_ID = e.U_ID
LEFT JOIN XY_Area ar ON ar.ID = e.WorkAreaID
LEFT JOIN pl_Auditing au ON au.DescTabName = 'i_Engageinfo' AND au.DescTabID = e.EI_ID
LEFT JOIN pl_Auditing ua ON ua.DescTabName = 'u_User' AND ua.DescTabID = e.U_ID
GO
-- 简历搜索（job/resumelist）：简历及其个人资料、意向地区名与会员的审核状态
CREATE VIEW XYV_Resume AS
SELECT r.*, i.UI_Name, i.UI_Sex, ar.FullName AS AreaName,
       CASE WHEN ua.A_IsAudited = 1 THEN 1 WHEN ua.A_IsAudited = 0 THEN 0 END AS UserAuditingState
FROM u_Resume r
INNER JOIN u_Individual i ON i.U_ID = r.U_ID
LEFT JOIN XY_Area ar ON ar.ID = r.RE_Intentadd
LEFT JOIN pl_Auditing ua ON ua.DescTabName = 'u_User' AND ua.DescTabID = r.U_ID
GO
-- 投递的简历及其应聘的招聘信息：UI_Name 投递者姓名，CompanyName 招聘的企业，CompanyID 招聘企业的会员编号
CREATE VIEW XYV_JobResume AS
SELECT j.*, e.EI_Job, p.P_Name, i.UI_Name, ui.UI_Name AS CompanyName, e.U_ID AS CompanyID
FROM u_JobResume j
INNER JOIN i_Engageinfo e ON e.EI_ID = j.EI_ID
LEFT JOIN b_Post p ON p.P_ID = e.P_ID
LEFT JOIN u_Individual i ON i.U_ID = j.U_ID
LEFT JOIN u_userinfo ui ON ui.U_ID = e.U_ID
GO
CREATE PROCEDURE XYP_InsertEngageinfo
    @EI_ID bigint OUTPUT, @U_ID bigint, @P_ID int, @EI_Job nvarchar(200), @EI_Branch nvarchar(100), @EI_Number int,
    @EI_Sex nvarchar(10), @EI_Age nvarchar(50), @EI_Eb nvarchar(50), @EI_Experience nvarchar(50), @EI_Pay nvarchar(50),
    @EI_Type nvarchar(10), @EI_Nationality nvarchar(50), @EI_Request nvarchar(max), @EI_EndDate datetime, @WorkAreaID int
AS
BEGIN
    INSERT INTO i_Engageinfo (U_ID, P_ID, EI_Job, EI_Branch, EI_Number, EI_Sex, EI_Age, EI_Eb, EI_Experience, EI_Pay,
        EI_Type, EI_Nationality, EI_Request, EI_EndDate, WorkAreaID)
    VALUES (@U_ID, @P_ID, @EI_Job, @EI_Branch, @EI_Number, @EI_Sex, @EI_Age, @EI_Eb, @EI_Experience, @EI_Pay,
        @EI_Type, @EI_Nationality, @EI_Request, @EI_EndDate, @WorkAreaID)
    SET @EI_ID = SCOPE_IDENTITY()
END
GO
-- 只改发布者自己的招聘信息
CREATE PROCEDURE XYP_UpdateEngageinfo
    @EI_ID bigint, @U_ID bigint, @P_ID int, @EI_Job nvarchar(200), @EI_Branch nvarchar(100), @EI_Number int,
    @EI_Sex nvarchar(10), @EI_Age nvarchar(50), @EI_Eb nvarchar(50), @EI_Experience nvarchar(50), @EI_Pay nvarchar(50),
    @EI_Type nvarchar(10), @EI_Nationality nvarchar(50), @EI_Request nvarchar(max), @EI_EndDate datetime, @WorkAreaID int
AS
BEGIN
    UPDATE i_Engageinfo SET P_ID = @P_ID, EI_Job = @EI_Job, EI_Branch = @EI_Branch, EI_Number = @EI_Number,
        EI_Sex = @EI_Sex, EI_Age = @EI_Age, EI_Eb = @EI_Eb, EI_Experience = @EI_Experience, EI_Pay = @EI_Pay,
        EI_Type = @EI_Type, EI_Nationality = @EI_Nationality, EI_Request = @EI_Request, EI_EndDate = @EI_EndDate,
        WorkAreaID = @WorkAreaID
    WHERE EI_ID = @EI_ID AND U_ID = @U_ID
END
GO
-- 保存简历：会员还没有简历时新建
CREATE PROCEDURE XYP_UpdateResume
    @U_ID bigint, @RE_School nvarchar(100), @RE_Speciality nvarchar(100), @RE_Gyear datetime, @RE_Schoolage nvarchar(50),
    @RE_JobYear nvarchar(50), @RE_Intentjob nvarchar(100), @RE_Intentpay int, @RE_Intentadd int,
    @RE_Experience nvarchar(max), @RE_Resume nvarchar(max)
AS
BEGIN
    IF EXISTS (SELECT RE_ID FROM u_Resume WHERE U_ID = @U_ID)
    BEGIN
        UPDATE u_Resume SET RE_School = @RE_School, RE_Speciality = @RE_Speciality, RE_Gyear = @RE_Gyear,
            RE_Schoolage = @RE_Schoolage, RE_JobYear = @RE_JobYear, RE_Intentjob = @RE_Intentjob,
            RE_Intentpay = @RE_Intentpay, RE_Intentadd = @RE_Intentadd, RE_Experience = @RE_Experience, RE_Resume = @RE_Resume
        WHERE U_ID = @U_ID
    END
    ELSE
    BEGIN
        INSERT INTO u_Resume (U_ID, RE_School, RE_Speciality, RE_Gyear, RE_Schoolage, RE_JobYear, RE_Intentjob,
            RE_Intentpay, RE_Intentadd, RE_Experience, RE_Resume)
        VALUES (@U_ID, @RE_School, @RE_Speciality, @RE_Gyear, @RE_Schoolage, @RE_JobYear, @RE_Intentjob,
            @RE_Intentpay, @RE_Intentadd, @RE_Experience, @RE_Resume)
    END
END
GO
-- 首次启动所需的职位类别
INSERT INTO b_Post (P_Name, P_ParentID) VALUES (N'计算机/互联网', 0)
INSERT INTO b_Post (P_Name, P_ParentID) VALUES (N'销售/市场', 0)
INSERT INTO b_Post (P_Name, P_ParentID) VALUES (N'软件工程师', 1)
INSERT INTO b_Post (P_Name, P_ParentID) VALUES (N'网站编辑', 1)
INSERT INTO b_Post (P_Name, P_ParentID) VALUES (N'销售代表', 2)
GO
