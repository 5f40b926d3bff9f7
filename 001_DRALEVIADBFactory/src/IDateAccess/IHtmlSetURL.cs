/*
 * Data-access contract for HtmlSetURL entries, each call scoped by a root string: list all, fetch
 * one by name, or update one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DRALEVIA.Model;

namespace DRALEVIA.IDateAccess
{
    /// <summary>
    /// HtmlSetURL 数据访问接口
    /// </summary>
    public interface IHtmlSetURL
    {
        List<HtmlSetURLInfo> GetList(string root);
        HtmlSetURLInfo GetItem(string root, string name);
        int Update(string root, HtmlSetURLInfo info);
    }
}
