/*
 * Converts tab-separated text lines to DocumentRecord objects and back, and builds FieldDescriptor
 * objects from a plain name, a reflected property or a method parameter. ParseRecord reads the
 * same five fields, in the same order, that FormatRecord writes, with the timestamp kept as a UTC
 * file time. The three descriptor factories all set name, type and mode, but differ in how they
 * fill label, required state, enabled state and default value.
 */
using System;

namespace FileRecords
{
    public static class RecordExtensions
    {
        #region 从文本到记录

        /// <summary>
        /// 从文本行解析为记录
        /// </summary>
        public static App.Models2.DocumentRecord ParseRecord(this string strLine)
        {
            string[] aTokens = strLine.Split('\t');
            // Fewer than five tab-separated tokens is logged and yields null, while extra tokens
            // are ignored.
            if (aTokens.Length < 5)
            {
                Diagnostics.Logger.LogError("Log row cannot be parsed into less than 5 fields: " + strLine);
                return null;
            }
            // The second token becomes Author; FormatRecord writes the enum's name, which TryParse
            // accepts back.
            if (!Enum.TryParse(aTokens[1], out App.Models2.EntryKind aMessageType))
            {
                Diagnostics.Logger.LogError($"MessageType {aTokens[1]} is invalid | {strLine}");
                return null;
            }
            // The fifth token must be a file time in 100-nanosecond ticks; FromFileTimeUtc throws
            // on negative values.
            if (!long.TryParse(aTokens[4], out long aMessageTime))
            {
                Diagnostics.Logger.LogError($"MessageTime {aTokens[4]} is invalid | {strLine}");
                return null;
            }
            return new App.Models2.DocumentRecord
            {
                Title = aTokens[0],
                Author = aMessageType,
                Summary = aTokens[2],
                Body = aTokens[3],
                CreatedAt = DateTime.FromFileTimeUtc(aMessageTime)
            };
        }

        public static string FormatRecord(this App.Models2.DocumentRecord aRecord) => string.Format("{0}\t{1}\t{2}\t{3}\t{4}", aRecord.Title, aRecord.Author, aRecord.Summary, aRecord.Body, aRecord.CreatedAt.ToFileTimeUtc());

        #endregion
    }

    #region 从方法或属性到FieldDescriptor（MethodParameterInfo）
    public static class DescriptorFactory
    {
        public static App.Models2.FieldDescriptor Create(string a, Type b = null, App.Models2.DescriptorKind c = App.Models2.DescriptorKind.Default)
        {
            // A missing type falls back to object.
            if (b == null) b = typeof(Object);
            return new App.Models2.FieldDescriptor()
            {
                Name = a,
                TargetType = b,
                Mode = c
            };
        }

        /// <summary>
        /// 提取属性信息为《方法参数信息》
        /// </summary>
        public static App.Models2.FieldDescriptor Create(this System.Reflection.PropertyInfo a, Object b = null)
        {
            App.Models2.FieldDescriptor c = new App.Models2.FieldDescriptor
            {
                Name = a.Name,
                TargetType = a.PropertyType,
                Label = App.Reflection.ObjectConverter.GetLabel(a),
                Mode = App.Models2.DescriptorKind.Default,
                IsRequired = App.Reflection.ObjectConverter.GetIsRequired(a),
                HelpText = App.Reflection.ObjectConverter.GetHelpText(a)
            };
            // Only when an instance is passed is the descriptor enabled and its default read from
            // that instance's current property value.
            if (b != null)
            {
                c.IsEnabled = true;
                c.DefaultValue = a.GetValue(b);
            }
            return c;
        }
        /// <summary>
        /// 提取方法中参数信息为《方法参数信息》
        /// </summary>
        public static App.Models2.FieldDescriptor Create(this System.Reflection.ParameterInfo a, string b = "")
        {
            Type c = a.ParameterType;
            // Ref and out parameters report a by-ref type, so ref int is unwrapped to int.
            if (c.IsByRef && c.HasElementType) c = c.GetElementType();
            return new App.Models2.FieldDescriptor
            {
                Name = a.Name,
                TargetType = c,//从ref T转换为T
                Label = b,
                Mode = App.Models2.DescriptorKind.Default,
                IsEnabled = a.HasDefaultValue,
                IsRequired = !a.HasDefaultValue,
                DefaultValue = a.DefaultValue
            };
        }
    }
    #endregion
}
