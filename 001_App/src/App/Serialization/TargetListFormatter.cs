/*
 * Turns an entity into one string: its name, then, only when it has tags, a "<sep>" separator
 * followed by the tags joined with "<xxx>". TargetListParser reads this format back.
 */
using System;
using MongoDB.Bson;
using MongoDB.Bson.Serialization;
using App.Contracts3;
using Diagnostics;

namespace App.Serialization
{
    public static class TargetListFormatter
    {
        public static string ToTargetString(this IEntity a)
        {
            // A null entity is logged with a stack trace and gives an empty string instead of
            // throwing.
            if (a == null)
            {
                Logger.LogErrorToFileWithStackTrace("Inverter does not exist");
                return "";
            }
            string pps = string.IsNullOrWhiteSpace(a.Name) ? "" : a.Name;
            if (a.Tags.Count > 0)
            {
                pps += "<sep>";
                foreach (var p in a.Tags)
                {
                    pps += p + "<xxx>";
                }
                // Each tag gets a trailing marker, so the last one is cut off. For example, name A
                // with tags x and y gives A<sep>x<xxx>y.
                pps = pps.RemoveSuffix("<xxx>");
            }

            return pps;
        }
        private static string RemoveSuffix(this string a, string b)
        {
            if (a != null && b != null && a.EndsWith(b))
            {
                return a.Substring(0, a.Length - b.Length);
            }
            return a;
        }
    }
}
