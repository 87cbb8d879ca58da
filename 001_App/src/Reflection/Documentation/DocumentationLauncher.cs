/*
 * Walks the call graph of a set of methods level by level. It also opens documentation for a type
 * or method by passing Process.Start either a path built for that member or, when none is built,
 * the documentation root.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Diagnostics;
using Resources;

namespace Reflection.Documentation
{
    /// <summary>
    /// Holds extensions that are relevant for <see cref="MethodInfo"/> type instances
    /// </summary>
    public static class DocumentationLauncher
    {

        public static List<List<MethodBase>> ExpandMethodLevels(List<MethodBase> methods, int maxLevels = 10)
        {
            if(methods == null)
            {
                methods = new List<MethodBase>();
                Logger.Warn(StringTable.CachedString1022());
            }
            List<MethodBase> current = methods;
            // The starting methods count as visited but are never returned, and each returned list
            // holds the methods first reached at that depth. For A calling B, and B calling C and
            // A, the result is [[B],[C]], since A is already visited.
            IEnumerable<MethodBase> visited = methods;
            List<List<MethodBase>> levels = new List<List<MethodBase>>();
            int level = 0;
            // Ends when a level adds nothing new or after maxLevels rounds; a zero or negative
            // maxLevels gives an empty result.
            while(current.Count() > 0 && level < maxLevels)
            {
                IEnumerable<MethodBase> called = current.SelectMany(x =>
                    ReflectionHelpers.GetCalledMethods(x, true)).Distinct();
                IEnumerable<MethodBase> newMethods = called.Except(current);
                current = newMethods.Except(visited).ToList();
                visited = visited.Union(called);
                level++;
                if(current.Count > 0)
                    levels.Add(current);
            }
            return levels;
        }

        public static void OpenTarget(object target)
        {
            if(target == null)
                return;
            // Objects that are neither a Type nor a MethodBase are ignored.
            if(target is Type)
                OpenDocumentation(target as Type);
            else if(target is MethodBase)
                OpenDocumentation(target as MethodBase);
        }

        public static void OpenDocumentation(Type type)
        {
            string path = Cloner.GetDocumentationRoot();
            if(type != null)
                path = ReflectionHelpers.BuildDocumentPath(type) ?? path;
            System.Diagnostics.Process.Start(path);
        }

        public static void OpenDocumentation(MethodBase method)
        {
            string path = Cloner.GetDocumentationRoot();
            if(method != null)
                path = ReflectionHelpers.BuildDocumentPath(method) ?? path;
            System.Diagnostics.Process.Start(path);
        }
    }
}
