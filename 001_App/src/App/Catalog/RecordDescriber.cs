/*
 * Turns a ProfileDetails into readable text through reflection, one "Name:value" line per
 * non-blank public string property, then a line for Priority when its member carries a
 * Description.
 */
using System.Linq;
using System.Reflection;
using System.ComponentModel;
using Diagnostics;
using Profiles3;

namespace App.Catalog
{
    public static class RecordDescriber
    {
        public static string Describe(this ProfileDetails details)
        {
            // A null argument yields a fixed placeholder text, not null.
            if (details == null)
            {
                Logger.Error("指引传递的信息为空");
                return "无数据";
            }

            var result = "";
            
            var stringProperties = details.GetType().GetProperties().Where(property => property.PropertyType == typeof(string));
            foreach (var property in stringProperties)
            {
                var value = property.GetGetMethod().Invoke(details, null) as string;
                if (string.IsNullOrWhiteSpace(value))
                    continue;

                result += property.Name + ":" + value + "" + "\r\n";
            }

            // Works only when Priority's ToString() names a declared field, as an enum member
            // does; otherwise GetField returns null and no line is added.
            var description = details.Priority.GetType().GetField(details.Priority.ToString())?.GetCustomAttribute<DescriptionAttribute>()?.Description;
            if (description != null)
                result += ("" + "\r\n" + "分子编码:" + details.Priority.ToString() + "对应的说明:"+ description + "" + "\r\n");
            return result;
        }
    }


}
