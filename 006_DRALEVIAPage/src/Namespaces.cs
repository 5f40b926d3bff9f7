// 页面文件引用而不取用任何类型的命名空间
namespace DRALEVIA.Page.admin { }
namespace DRALEVIA.Cache { }
namespace DRALEVIA.Label { }
