/*
 * Describes the site's modules as read from module.config. Each module has two names, a parent, a
 * directory, an enabled flag and a list of information types. Lookups match English names without
 * regard to case, and the DataTable views build CName and EName columns through CreateTable. A
 * module's information types decide the detail page name and which type ids count as supply.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace DRALEVIA.Configuration
{
    /// <summary>
    /// 模块配置：config/module.config
    /// </summary>
    public class Module : ConfigFile<Module>
    {
        /// <summary>
        /// 所有模块
        /// </summary>
        public List<ModuleInfo> ModuleItems { get; set; } = new List<ModuleInfo>();

        /// <summary>
        /// 按英文名取模块，不存在时返回null
        /// </summary>
        public ModuleInfo GetItem(string eName)
        {
            // Matching ignores case, and if names repeat, the first module in file order wins.
            return ModuleItems.Find(m => string.Equals(m.EName, eName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// 所有模块（CName、EName两列）
        /// </summary>
        public DataTable GetDataTable
        {
            // Builds a new table on each read and includes every module, whether enabled or not.
            get { return ModuleInfo.CreateTable(ModuleItems); }
        }
    }

    /// <summary>
    /// 一个模块
    /// </summary>
    public class ModuleInfo
    {
        /// <summary>中文名</summary>
        public string CName { get; set; } = "";
        /// <summary>英文名</summary>
        public string EName { get; set; } = "";
        /// <summary>上级模块英文名，顶级模块为""</summary>
        public string PEName { get; set; } = "";
        /// <summary>模块所在目录名</summary>
        public string SEName { get; set; } = "";
        /// <summary>是否启用</summary>
        public bool State { get; set; }
        /// <summary>信息类型</summary>
        public List<ModuleItemInfo> Item { get; set; } = new List<ModuleItemInfo>();

        /// <summary>
        /// 供应类信息类型的编号，逗号分隔
        /// </summary>
        public string SellIDs
        {
            // For example, items 1 Supply, 2 Exchange and 3 Supply give "1,3". A module with no
            // supply items gives an empty string.
            get { return string.Join(",", Item.FindAll(i => i.InfoType == InfoType.Supply).ConvertAll(i => i.ID.ToString())); }
        }

        /// <summary>
        /// 本模块及其下级模块（CName、EName两列）
        /// </summary>
        public DataTable ToTable
        {
            get
            {
                // Only direct children are included: those whose PEName equals this EName,
                // ignoring case. They are looked up in the currently loaded Module.Instance.
                List<ModuleInfo> list = Module.Instance.ModuleItems.FindAll(m => string.Equals(m.PEName, EName, StringComparison.OrdinalIgnoreCase));
                // The module itself becomes the first row, and its children follow in file order.
                list.Insert(0, this);
                return CreateTable(list);
            }
        }

        /// <summary>
        /// 信息类型的详细页名（sell/buy）
        /// </summary>
        public string GetInfoType(int id)
        {
            ModuleItemInfo item = Item.Find(i => i.ID == id);
            // An unknown id falls back to sell, which matches the Supply fallback in
            // GetInfoTypeEnum.
            return item == null ? "sell" : item.InfoTypeStr;
        }

        /// <summary>
        /// 信息类型的种类
        /// </summary>
        public InfoType GetInfoTypeEnum(int id)
        {
            ModuleItemInfo item = Item.Find(i => i.ID == id);
            // An unknown id is treated as Supply.
            return item == null ? InfoType.Supply : item.InfoType;
        }

        /// <summary>
        /// Only CName and EName are copied. A column added by name alone has the string type.
        /// </summary>
        internal static DataTable CreateTable(List<ModuleInfo> modules)
        {
            DataTable table = new DataTable();
            table.Columns.Add("CName");
            table.Columns.Add("EName");
            foreach (ModuleInfo m in modules)
                table.Rows.Add(m.CName, m.EName);
            return table;
        }
    }

    /// <summary>
    /// 模块的一种信息类型
    /// </summary>
    public class ModuleItemInfo
    {
        /// <summary>编号（信息表的类型列，如 SD_Flag）</summary>
        public int ID { get; set; }
        /// <summary>
        /// This value decides both the detail page name through InfoTypeStr and whether the id is
        /// included in SellIDs.
        /// </summary>
        public InfoType InfoType { get; set; }
        /// <summary>发布时加在标题前的文字</summary>
        public string Prefix { get; set; } = "";
        /// <summary>发布时加在标题后的文字</summary>
        public string Postfix { get; set; } = "";

        /// <summary>
        /// 详细页名：供应类为 sell，其它为 buy
        /// </summary>
        public string InfoTypeStr
        {
            // Every kind other than Supply maps to buy.
            get { return InfoType == InfoType.Supply ? "sell" : "buy"; }
        }
    }

    /// <summary>
    /// 信息种类
    /// </summary>
    public enum InfoType
    {
        /// <summary>
        /// Supply has the value 0, so an item whose type is missing from the XML deserializes as
        /// Supply.
        /// </summary>
        Supply,
        Exchange,
        Job,
        Recruit,
        Service
    }
}
