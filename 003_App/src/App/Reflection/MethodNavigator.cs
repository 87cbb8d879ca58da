/*
 * Walks outward from methods through the related-method links ObjectConverter provides, and opens
 * a related link for a Type or MethodBase via Process.Start. OpenDocs falls back to Cloner's URL
 * when no related one is found.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Contouring.Text;
using Diagnostics2;

namespace App.Reflection
{
    public static class MethodNavigator
    {
        /// <summary>
        /// 逐层展开相关的 MethodBase，最多展开 Level 层。
        /// </summary>
        public static List<List<MethodBase>> ExpandCallers(List<MethodBase> a, int Level = 10)
        {
            // Null input is logged and treated as empty, so the result is an empty list.
            if (a == null)
            {
                a = new List<MethodBase>();
                Logger.LogWarning(StringTable.StringAt979());
            }
            // Breadth-first: xa is the current layer and isAccept_ everything seen. Example: input
            // [A], A relates to B and C, B relates to A and D: layers are [B, C] then [D], since A
            // was seen; the input itself is never a layer.
            var xa = a;
            var isAccept_ = a.AsEnumerable();
            var result = new List<List<MethodBase>>();
            var looptimes = 0;
            // Level 0 or less returns an empty list.
            while (xa.Count() > 0 && looptimes < Level)
            {
                var xa2 = xa.SelectMany(p => ObjectConverter.GetRelatedMethodBase(p, true)).Distinct();
                xa = xa2.Except(xa).Except(isAccept_).ToList();
                isAccept_ = isAccept_.Union(xa2);
                looptimes++;
                if (xa.Count > 0 == true)
                    result.Add(xa);
            }

            return result;
        }
        /// <summary>
        /// 按传入的 MethodBase 或 Type 打开相关的链接。
        /// </summary>
        /// <param name="a"></param>
        public static void OpenForObject(object a)
        {
            // Null and objects that are neither Type nor MethodBase open nothing.
            if (a == null)
            {
                return;
            }

            if (a is Type)
            {
                OpenDocs(a as Type);
                return;
            }

            if (a is MethodBase)
            {
                OpenDocs(a as MethodBase);
                return;
            }

        }
        /// <summary>
        /// 打开与 Type 相关的链接。
        /// </summary>
        public static void OpenDocs(Type a)
        {
            // A null Type, or one with no related URL, opens the fallback URL.
            var url = Cloner.GetFallbackUrl();
            if (a != null)
                url = ObjectConverter.GetRelatedUrlBrowser(a) ?? url;
            Process.Start(url);
        }
        /// <summary>
        /// 打开与 MethodBase 相关的链接。
        /// </summary>
        public static void OpenDocs(MethodBase a)
        {
            var url = Cloner.GetFallbackUrl();
            if (a != null)
                url = ObjectConverter.GetRelatedUrlBrowser(a) ?? url;
            Process.Start(url);
        }
    }
}
