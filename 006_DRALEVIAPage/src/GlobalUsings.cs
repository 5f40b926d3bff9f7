// Core 与 Business 都有 Utils，Business 与 Configuration 都有 SEOInfo；页面中未限定的这两个名称指以下类型
global using Utils = DRALEVIA.Core.Utils;
global using SEOInfo = DRALEVIA.Configuration.SEOInfo;
// Business 与 Model 都有 UserType、Engageinfo；页面中未限定的 UserType 指会员类别枚举，Engageinfo 指业务类
global using UserType = DRALEVIA.Model.UserType;
global using Engageinfo = DRALEVIA.Business.Engageinfo;
