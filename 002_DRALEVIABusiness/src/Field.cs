/*
 * Manages custom per-category fields: definition rows from the data layer name a value table, and
 * the class builds HTML form controls and raw SQL against that table. InitFiled and
 * CreateFieldInnerHTML render inputs named by a type prefix plus the field's EName: tb for Text,
 * sel for Select, ta for Textarea, rd for Radio and cb for Checkbox. UpdateFiled and
 * InsertFieldValue read the posted form back with the same prefixes. So a rendering method must
 * run before a page posts to either writer, and the prefixes must stay matched on both sides.
 * Values in each value-table row are keyed by C_ID.
 */
using System;
using System.Data;
using System.Net;
using System.Text;
using DRALEVIA.Core.Data;
using DRALEVIA.Model;
using DRALEVIA.Core;
using DRALEVIA.DBFactory;
using DRALEVIA.IDateAccess;


namespace DRALEVIA.Business
{
    public class Field
    {
        /// <summary>
        /// One data-access object shared by all instances; the helper methods below create new
        /// Field objects, which still reach this same static field.
        /// </summary>
        private static readonly IField iField = DataAccess.CreateField();

        /// <summary>
        /// 添加 返回大于0表示成功
        /// </summary>
        /// <returns></returns>
        public int Insert(FieldInfo info)
        {
            // A null record returns 0, which callers read as failure because only results above 0
            // mean success.
            if (info is null)
            {
                return 0;
            }
            return iField.Insert(info);
        }

        /// <summary>
        /// 根据指定的分类id和模块名称删除一条属性信息
        /// </summary>
        /// <param name="PT_ID"></param>
        /// <returns></returns>
        public int Delete(long PT_ID, string moduleName)
        {
            return (iField.Delete(PT_ID, moduleName));
        }

        /// <summary>
        /// 根据指定属性id删除一条属性信息
        /// </summary>
        /// <param name="F_ID"></param>
        /// <returns></returns>
        public int Delete(long F_ID)
        {
            return (iField.Delete(F_ID));
        }

        /// <summary>
        /// 根据分类id和模块名称获取属性信息
        /// </summary>
        /// <param name="PT_ID"></param>
        /// <returns></returns>
        public DataTable GetDataTable(long PT_ID, string moduleName)
        {
            return iField.GetDataTable(PT_ID, moduleName);
        }

        /// <summary>
        /// 根据分类id和模块名称得到该模块下添加自定义属性的表名称
        /// </summary>
        /// <param name="PT_ID"></param>
        /// <param name="moduleName"></param>
        /// <returns></returns>
        public string GetFieldTableName(long PT_ID, string moduleName)
        {
            return iField.GetFieldTableName(PT_ID, moduleName);
        }

        /// <summary>
        /// 检查指定分类id和模块名称下是否存在
        /// </summary>
        /// <param name="typeID"></param>
        /// <param name="moduleName"></param>
        /// <returns></returns>
        public bool IsExistsFiledTable(long typeID, string moduleName)
        {
            // A non-positive type id or an empty module name returns true ("exists"), so a caller
            // that creates a table only when none exists does nothing for bad input.
            if (typeID <= 0 || string.IsNullOrEmpty(moduleName) || moduleName.Equals(""))
            {
                return true;
            }
            return iField.IsExistsFiledTable(typeID, moduleName);
        }

        /// <summary>
        /// 根据分类id、模块名称和属性名称判断名称是否已存在
        /// </summary>
        /// <param name="typeID"></param>
        /// <param name="fieldName"></param>
        /// <param name="moduleName"></param>
        /// <returns></returns>
        public bool IsExsitsFieldName(long typeID, string moduleName, string fieldName)
        {
            // Any missing argument reports the name as already taken, which blocks adding a field
            // with incomplete input.
            if (typeID <= 0 || string.IsNullOrEmpty(moduleName) || moduleName.Equals("") ||
                string.IsNullOrEmpty(fieldName) || fieldName.Equals(""))
            {
                return true;
            }
            return iField.IsExsitsFieldName(typeID, moduleName, fieldName);
        }

        /// <summary>
        /// 读取信息属性
        /// </summary>
        /// <param name="infoId"></param>
        /// <param name="typeId"></param>
        /// <param name="moduleName"></param>
        public string InitFiled(long typeId, string moduleName, long infoId)
        {
            // Builds one table row per field definition, each with its control prefilled from the
            // info's saved row, and returns the HTML or a fixed message text when nothing can be
            // shown.
            StringBuilder sb = new StringBuilder("");
            StringBuilder strSql = new StringBuilder("");
            // Each definition row supplies EName (the value column and control suffix), CName
            // (label), IsNotNull, Type, SelectValue and Description.
            DataTable dt = new Field().GetDataTable(typeId, moduleName);
            if (dt.Rows.Count > 0)
            {
                strSql.Append(" select * from ");
                string filedTableName = new Field().GetFieldTableName(typeId, moduleName);
                // A category with definitions but no value table returns only the message text,
                // with no partial markup.
                if (filedTableName != "")
                {
                    strSql.Append(filedTableName);
                }
                else
                {
                    return "该分类下没有相关属性信息";
                }
                strSql.Append(" where C_ID=");
                strSql.Append(infoId);
                // Reads the saved values for this info; an empty result means the info has no row
                // yet, and every control then renders empty.
                DataTable fieldDT = SqlHelper.ExecuteTable(strSql.ToString());
                string fValue = "";
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (fieldDT.Rows.Count > 0)
                    {
                        // The saved value is looked up in the column named by the definition's
                        // EName, so each EName must match a column of the value table.
                        fValue = fieldDT.Rows[0][dt.Rows[i]["EName"].ToString()].ToString();
                    }
                    else
                    {
                        fValue = "";
                    }
                    sb.Append("         <tr>");
                    sb.Append("             <td width=\"60\">");
                    sb.Append(dt.Rows[i]["CName"].ToString());
                    sb.Append("：");
                    // The flag is compared as text; a boolean column converts to "True" or
                    // "False", and a true flag adds a red asterisk after the label.
                    if (dt.Rows[i]["IsNotNull"].ToString() == "True")
                    {
                        sb.Append("<em class=\"red\">*</em>");
                    }
                    sb.Append("             </td>");
                    sb.Append("             <td>");
                    switch (dt.Rows[i]["Type"].ToString())
                    {
                        case "Text":
                            sb.Append("<input name=\"tb");
                            sb.Append(dt.Rows[i]["EName"].ToString());
                            sb.Append("\" type=\"text\"  value=\"");
                            // The saved text is HTML-encoded before it goes inside the value
                            // attribute, so quotes or angle brackets in stored data cannot break
                            // the markup.
                            sb.Append(WebUtility.HtmlEncode(fValue));
                            sb.Append("\" size=\"30\" maxlength=\"50\" />");
                            break;
                        case "Select":
                            sb.Append("<select name=\"sel");
                            sb.Append(dt.Rows[i]["EName"].ToString());
                            sb.Append("\">");
                            // Options may be split by line breaks or commas: "Red\r\nBlue,Green"
                            // becomes Red, Blue and Green, and the option that equals the trimmed
                            // saved value is marked selected.
                            string[] selectValue = dt.Rows[i]["SelectValue"].ToString().Replace("\r\n", ",").Split(',');
                            for (int k = 0; k < selectValue.Length; k++)
                            {
                                sb.Append("<option value=\"");
                                sb.Append(selectValue[k].ToString().Trim());
                                sb.Append("\" ");
                                if (fValue == selectValue[k].ToString().Trim())
                                {
                                    sb.Append(" selected=\"selected\" ");
                                }
                                sb.Append(" >");
                                sb.Append(selectValue[k].ToString().Trim());
                                sb.Append("</option>");
                            }
                            sb.Append("</select>");
                            break;
                        case "Textarea":
                            sb.Append("<textarea class=\"itextarea02\" name=\"ta");
                            sb.Append(dt.Rows[i]["EName"].ToString());
                            sb.Append("\" cols=\"60\" rows=\"5\">");
                            sb.Append(WebUtility.HtmlEncode(fValue));
                            sb.Append("</textarea>");
                            break;
                        case "Radio":
                            // Radio values go out untrimmed, but only the trimmed option is
                            // compared with the saved value to pick the checked button.
                            string[] radioValue = dt.Rows[i]["SelectValue"].ToString().Replace("\r\n", ",").Split(',');
                            for (int k = 0; k < radioValue.Length; k++)
                            {
                                sb.Append("<input name=\"rd");
                                sb.Append(dt.Rows[i]["EName"].ToString());
                                sb.Append("\" type=\"radio\" value=\"");
                                sb.Append(radioValue[k].ToString());
                                sb.Append("\" ");
                                if (fValue == radioValue[k].ToString().Trim())
                                {
                                    sb.Append(" checked=\"checked\"");
                                }
                                sb.Append(" />");
                                sb.Append(radioValue[k].ToString());
                            }
                            break;
                        case "Checkbox":
                            string[] checkboxvalue = dt.Rows[i]["SelectValue"].ToString().Replace("\r\n", ",").Split(',');
                            // A checkbox field stores its choices as one comma-joined string; with
                            // "A,C" saved and options A, B, C, the boxes for A and C are checked,
                            // since each option is tested against every saved piece.
                            string[] fValues = fValue.Split(',');
                            for (int k = 0; k < checkboxvalue.Length; k++)
                            {
                                sb.Append("<input name=\"cb");
                                sb.Append(dt.Rows[i]["EName"].ToString());
                                sb.Append("\" type=\"checkbox\" value=\"");
                                sb.Append(checkboxvalue[k].ToString());
                                sb.Append("\" ");
                                for (int j = 0; j < fValues.Length; j++)
                                {
                                    if (fValues[j].ToString() == checkboxvalue[k].ToString().Trim())
                                    {
                                        sb.Append(" checked=\"checked\"");
                                    }
                                }
                                sb.Append(" />");
                                sb.Append(checkboxvalue[k].ToString());
                            }
                            break;
                    }
                    // A non-empty description is shown after the control as a hint.
                    if (dt.Rows[i]["Description"].ToString() != "")
                    {
                        sb.Append("<span>");
                        sb.Append(dt.Rows[i]["Description"].ToString());
                        sb.Append("</span>");
                    }
                    sb.Append("</td>");
                    sb.Append("         </tr>");
                }
            }
            else
            {
                sb.Append("该分类下没有相关属性信息");
            }
            return sb.ToString();
        }

        /// <summary>
        /// 修改信息属性
        /// </summary>
        /// <param name="infoId"></param>
        /// <param name="typeId"></param>
        /// <param name="moduleName"></param>
        public int UpdateFiled(long typeId, string moduleName, long infoId)
        {
            // Builds one statement of the form "Update T set E1='v1',E2='v2' where C_ID=infoId"
            // from the posted form, using the control prefixes written by the rendering methods.
            StringBuilder strSQL = new StringBuilder("");
            DataTable dt = new Field().GetDataTable(typeId, moduleName);
            // With no definitions, or with no value table, the method returns 1 without running
            // SQL, so "nothing to save" reads as success.
            if (dt.Rows.Count > 0)
            {
                strSQL.Append(" Update ");
                string filedTableName = new Field().GetFieldTableName(typeId, moduleName);
                if (filedTableName != "")
                {
                    strSQL.Append(filedTableName);
                }
                else
                {
                    return 1;
                }
                strSQL.Append(" set ");
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // A comma goes before every column except the first, which keeps the set list
                    // well formed for any number of fields.
                    if (i != 0)
                    {
                        strSQL.Append(",");
                    }
                    strSQL.Append(dt.Rows[i]["EName"].ToString());
                    switch (dt.Rows[i]["Type"].ToString())
                    {
                        case "Text":
                            strSQL.Append("='");
                            // Every posted value passes through ToSqlText before it goes between
                            // the quotes; for example O'Brien becomes O''Brien.
                            strSQL.Append(ToSqlText(XYRequest.GetFormString("tb" + dt.Rows[i]["EName"].ToString())));
                            strSQL.Append("'");
                            break;
                        case "Radio":
                            strSQL.Append("='");
                            strSQL.Append(ToSqlText(XYRequest.GetFormString("rd" + dt.Rows[i]["EName"].ToString())));
                            strSQL.Append("'");
                            break;
                        case "Select":
                            strSQL.Append("='");
                            strSQL.Append(ToSqlText(XYRequest.GetFormString("sel" + dt.Rows[i]["EName"].ToString())));
                            strSQL.Append("'");
                            break;
                        case "Textarea":
                            strSQL.Append("='");
                            strSQL.Append(ToSqlText(XYRequest.GetFormString("ta" + dt.Rows[i]["EName"].ToString())));
                            strSQL.Append("'");
                            break;
                        case "Checkbox":
                            strSQL.Append("='");
                            strSQL.Append(ToSqlText(XYRequest.GetFormString("cb" + dt.Rows[i]["EName"].ToString())));
                            strSQL.Append("'");
                            break;
                    }
                }
                strSQL.Append(" where C_ID=");
                strSQL.Append(infoId);
                // Returns whatever SqlHelper.ExecuteNonQuery reports for the update statement.
                return SqlHelper.ExecuteNonQuery(strSQL.ToString());
            }
            return 1;
        }

        /// <summary>
        /// 添加属性信息，返回属性表中新记录的C_ID
        /// </summary>
        /// <param name="typeId"></param>
        /// <param name="moduleName"></param>
        /// <returns></returns>
        public long InsertFieldValue(long typeID, string moduleName)
        {
            // Adds a value row for a new info from the posted form and returns its C_ID; it
            // returns 0 when there are no definitions, no value table, a failed insert or no id to
            // read back.
            StringBuilder strSQL = new StringBuilder("");
            StringBuilder values = new StringBuilder("");
            DataTable dt = new Field().GetDataTable(typeID, moduleName);
            if (dt.Rows.Count > 0)
            {
                strSQL.Append(" insert into ");
                string filedTableName = new Field().GetFieldTableName(typeID, moduleName);
                if (filedTableName != "")
                {
                    strSQL.Append(filedTableName);
                }
                else
                {
                    return 0;
                }
                // The column list and the value list are built side by side: two fields Color
                // (Text) and Size (Select) give " insert into T (Color,Size ) values  ('red','L')
                // ".
                strSQL.Append(" (");
                values.Append(" (");
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    if (i != 0)
                    {
                        strSQL.Append(",");
                        values.Append(",");
                    }
                    strSQL.Append(dt.Rows[i]["EName"].ToString());
                    switch (dt.Rows[i]["Type"].ToString())
                    {
                        case "Text":
                            values.Append("'");
                            values.Append(ToSqlText(XYRequest.GetFormString("tb" + dt.Rows[i]["EName"].ToString())));
                            values.Append("'");
                            break;
                        case "Radio":
                            values.Append("'");
                            values.Append(ToSqlText(XYRequest.GetFormString("rd" + dt.Rows[i]["EName"].ToString())));
                            values.Append("'");
                            break;
                        case "Select":
                            values.Append("'");
                            values.Append(ToSqlText(XYRequest.GetFormString("sel" + dt.Rows[i]["EName"].ToString())));
                            values.Append("'");
                            break;
                        case "Textarea":
                            values.Append("'");
                            values.Append(ToSqlText(XYRequest.GetFormString("ta" + dt.Rows[i]["EName"].ToString())));
                            values.Append("'");
                            break;
                        case "Checkbox":
                            values.Append("'");
                            values.Append(ToSqlText(XYRequest.GetFormString("cb" + dt.Rows[i]["EName"].ToString())));
                            values.Append("'");
                            break;
                    }
                }
                strSQL.Append(" ) values ");
                values.Append(") ");
                strSQL.Append(values.ToString());
                int result = SqlHelper.ExecuteNonQuery(strSQL.ToString());
                // A result of zero or less means no row was written, so the id lookup is skipped.
                if (result <= 0)
                {
                    return 0;
                }
                strSQL = new StringBuilder("");
                // The new id is taken as the highest C_ID in the table, using SQL Server's Top 1
                // with a descending order.
                strSQL.Append(" select Top 1 C_ID from ");
                strSQL.Append(filedTableName);
                strSQL.Append(" order by C_ID DESC ");
                dt = SqlHelper.ExecuteTable(strSQL.ToString());
                // An empty C_ID string falls through to the final return of 0, so Convert never
                // sees an empty value.
                if (dt.Rows.Count > 0 && dt.Rows[0]["C_ID"].ToString() != "")
                {
                    return Convert.ToInt64(dt.Rows[0]["C_ID"].ToString());
                }
            }
            return 0;
        }

        /// <summary>
        /// 创建新增属性HTML字符串
        /// </summary>
        /// <param name="typeId"></param>
        /// <param name="moduleName"></param>
        /// <returns></returns>
        public string CreateFieldInnerHTML(long typeId, string moduleName)
        {
            // Renders the same rows as InitFiled for a new info, with empty controls and no
            // checked or selected options; the label cell uses th here instead of td.
            StringBuilder sb = new StringBuilder("");
            DataTable dt = new Field().GetDataTable(typeId, moduleName);
            if (dt.Rows.Count > 0)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    sb.Append("         <tr>");
                    sb.Append("             <th width=\"60\">");
                    sb.Append(dt.Rows[i]["CName"].ToString());
                    sb.Append("：");
                    if (dt.Rows[i]["IsNotNull"].ToString() == "True")
                    {
                        sb.Append("<em class=\"red\">*</em>");
                    }
                    sb.Append("             </th>");
                    sb.Append("             <td>");
                    switch (dt.Rows[i]["Type"].ToString())
                    {
                        case "Text":
                            sb.Append("<input name=\"tb");
                            sb.Append(dt.Rows[i]["EName"].ToString());
                            sb.Append("\" type=\"text\"  value=\"\" size=\"30\" maxlength=\"50\" />");
                            break;
                        case "Radio":
                            string[] radioValue = dt.Rows[i]["SelectValue"].ToString().Replace("\r\n", ",").Split(',');
                            for (int k = 0; k < radioValue.Length; k++)
                            {
                                sb.Append("<input name=\"rd");
                                sb.Append(dt.Rows[i]["EName"].ToString());
                                sb.Append("\" type=\"radio\" value=\"");
                                sb.Append(radioValue[k].ToString());
                                sb.Append("\" />");
                                sb.Append(radioValue[k].ToString());
                            }
                            break;
                        case "Select":
                            sb.Append("<select name=\"sel");
                            sb.Append(dt.Rows[i]["EName"].ToString());
                            sb.Append("\">");
                            // Option text is written as split, without trimming, so spaces around
                            // commas in SelectValue stay in the value.
                            string[] selectValue = dt.Rows[i]["SelectValue"].ToString().Replace("\r\n", ",").Split(',');
                            for (int k = 0; k < selectValue.Length; k++)
                            {
                                sb.Append("<option value=\"");
                                sb.Append(selectValue[k].ToString());
                                sb.Append("\">");
                                sb.Append(selectValue[k].ToString());
                                sb.Append("</option>");
                            }
                            sb.Append("</select>");
                            break;
                        case "Textarea":
                            sb.Append("<textarea class=\"itextarea02\" name=\"ta");
                            sb.Append(dt.Rows[i]["EName"].ToString());
                            sb.Append("\" cols=\"60\" rows=\"5\"></textarea>");
                            break;
                        case "Checkbox":
                            string[] checkboxvalue = dt.Rows[i]["SelectValue"].ToString().Replace("\r\n", ",").Split(',');
                            for (int k = 0; k < checkboxvalue.Length; k++)
                            {
                                sb.Append("<input name=\"cb");
                                sb.Append(dt.Rows[i]["EName"].ToString());
                                sb.Append("\" type=\"checkbox\" value=\"");
                                sb.Append(checkboxvalue[k].ToString());
                                sb.Append("\" />");
                                sb.Append(checkboxvalue[k].ToString());
                            }
                            break;
                    }
                    if (dt.Rows[i]["Description"].ToString() != "")
                    {
                        sb.Append("<span>");
                        sb.Append(dt.Rows[i]["Description"].ToString());
                        sb.Append("</span>");
                    }
                    sb.Append("</td>");
                    sb.Append("         </tr>");
                }
            }
            else
            {
                // The fixed message is returned in place of rows when the category has no
                // definitions.
                sb.Append("该分类下没有相关属性信息");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Turns text into the body of a SQL string literal: null becomes empty, and each single
        /// quote is doubled so that it cannot end the literal.
        /// </summary>
        private static string ToSqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
    }
}
