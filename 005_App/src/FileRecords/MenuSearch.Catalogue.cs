// The catalogue of the library's members as cache records, and the source files the menu lists
// (App/ActivityReport/Registry.cs CheckUpdates and BuildEntries). The member groups are part 001's
// (ObjectDiffing.DiffExtensions, the same groups its completion sources list).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Diagnostics;
using Documents;
using ObjectDiffing;

namespace FileRecords
{
    public static partial class MenuSearch
    {
        /// <summary>One record per constructor, type and method of the library, with its assembly.</summary>
        public static List<FileRecord> BuildCatalogue()
        {
            var commands = new HashSet<MethodBase>(DiffExtensions.GetCommandMethods());
            var queries = new HashSet<MethodBase>(DiffExtensions.GetQueryMethods());
            var events = new HashSet<MethodBase>(DiffExtensions.GetEventMethods());
            var handlers = new HashSet<MethodBase>(DiffExtensions.GetHandlerMethods());
            var factories = new HashSet<MethodBase>(DiffExtensions.GetFactoryMethods());

            ItemRole MethodRole(MethodBase method)
            {
                if (commands.Contains(method))
                    return typeof(Models5.ConfigBase).IsAssignableFrom((method as MethodInfo)?.ReturnType) ? ItemRole.Value11 : ItemRole.Value12;
                if (queries.Contains(method)) return ItemRole.Value6;
                if (events.Contains(method)) return ItemRole.Value7;
                if (handlers.Contains(method)) return ItemRole.Value9;
                if (factories.Contains(method)) return ItemRole.Value10;
                return ItemRole.Value5;
            }

            var records = new List<FileRecord>();
            records.AddRange(DiffExtensions.GetSubclassConstructors().Select(m => CreateRecord(m.DeclaringType, ItemRole.Value1, m.ToDisplayString(true), m)));
            records.AddRange(DiffExtensions.GetInstantiableTypes().Select(t => CreateRecord(t,
                typeof(Models5.ConfigBase).IsAssignableFrom(t) ? ItemRole.Value2 : ItemRole.Value3, t.DescribeType(5, 40), t)));
            records.AddRange(DiffExtensions.GetPublicTypes().Select(t => CreateRecord(t, ItemRole.Value4, t.ToDisplayString(true), t)));
            records.AddRange(DiffExtensions.GetEntityMethods().Select(m => CreateRecord(m.DeclaringType, MethodRole(m), m.ToDisplayString(true, showName: false), m)));
            records.AddRange(DiffExtensions.GetAllMethods().Select(m => CreateRecord(m.DeclaringType, ItemRole.Value8, m.ToDisplayString(true), m)));
            records.AddRange(DiffExtensions.GetPrimitiveAndCandidateTypes().Select(t => CreateRecord(t, ItemRole.Value13, t.ToDisplayString(true), t)));
            return records;
        }

        private static FileRecord CreateRecord(Type type, ItemRole role, string key, object member) => new FileRecord
        {
            Key = key,
            Role = role,
            Value = type.Assembly.GetName().Name,
            Detail = JsonSerialization.CommandHost.Serialize(member),
            // Assemblies without a file (loaded from memory) get the earliest time.
            TimestampUtc = string.IsNullOrEmpty(type.Assembly.Location) ? DateTime.MinValue : File.GetLastWriteTimeUtc(type.Assembly.Location),
        };
    }
}
