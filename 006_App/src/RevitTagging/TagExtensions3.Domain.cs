using System;
using System.Net.NetworkInformation;
using App.Strings;
using ItemOperations;
using RequestModel;
using ScheduleModel;

namespace RevitTagging
{
    using Geometry = ItemOperations.Geometry;

    /// <summary>
    /// Whether the machine is in the domain the hidden markers name (new settings start in that
    /// request context).
    /// </summary>
    public static partial class TagExtensions3
    {
        public static bool HasDomainMarkers(this string path)
        {
            return path != null && path.Contains(StringTable.LazyString377()) && path.Contains(StringTable.LazyString378()) && path.Contains(StringTable.LazyString379());
        }

        public static RequestContext DetermineDomainMode()
        {
            string domainName = GetDomainName()?.ToLower();
            if (HasDomainMarkers(domainName))
                return Geometry.CreateContext(ItemMode.Connected);
            return Geometry.CreateContext(ItemMode.Offline);
        }

        public static string GetDomainName()
        {
            try
            {
                return IPGlobalProperties.GetIPGlobalProperties().DomainName;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
