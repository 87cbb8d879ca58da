/*
 * Sets a value on an object at a dotted property path. There are three inputs: target, path and
 * value. Whenever the path changes, CollectArguments resolves the type of the property the path
 * names and rebuilds the getter for the value input with that type. It first walks declared
 * property types and falls back to walking live values. Run deep-copies the target before the base
 * class applies the value, so the upstream object stays unchanged.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using Autodesk.Revit.DB;
using App.Queries;
using ComputeNodes;
using Diagnostics;
using Properties;
using Resources;
using Microsoft.CSharp.RuntimeBinder;
using System.Collections;
using ObjectDiffing;

namespace App.Actions
{
    /// <summary>
    /// Set a value in an object dynamically.
    /// </summary>
    public partial class PropertyPathField : NodeBase
    {
        #region Properties
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Guid nodeId;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int priority;
        /// <summary>
        /// The path for which the value getter was last rebuilt. While the path stays the same, the
        /// rebuild is skipped.
        /// </summary>
        private string lastPath;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string nameSpace;

        public override Guid NodeId
        {
            get { return this.nodeId; }
            protected set { this.nodeId = value; }
        }

        public override int Priority
        {
            get { return this.priority; }
            protected set { this.priority = value; }
        }

        public override string Name
        {
            // The name always comes from StringTable, and the setter discards any assignment.
            get { return Resources.StringTable.PropertyPathName(); }
            protected set { }
        }

        public override string Namespace
        {
            get { return this.nameSpace; }
            protected set { this.nameSpace = value; }
        }

        public override Bitmap Icon
        {
            get { return this.icon; }
            protected set { this.icon = value; }
        }
        #endregion

        protected override List<object> CollectArguments()
        {
            var arguments = new List<object>();
            try
            {
                // Any getter count other than three produces an empty argument list.
                if (inputGetters.Count == 3)
                {
                    var target = inputGetters[0](instance, 0);
                    var path = inputGetters[1](instance, 1) as string;
                    // lastPath is updated before the type is resolved. An exception during
                    // resolution is therefore not retried on the next call with the same path.
                    if (path != this.lastPath && target != null)
                    {
                        this.lastPath = path;
                        var targetType = target.GetType();
                        if (targetType != null)
                        {
                            var valueType = ResolvePropertyType(targetType, path);
                            // The value-based walk runs only when the type walk fails and the path
                            // contains the text from StringTable.Text166.
                            if (valueType == null && path.Contains(StringTable.Text166())) { valueType = ResolvePropertyType(target, path); }
                            if (valueType == null) valueType = typeof(object);
                            // Both an unresolved type and a value type fall back to object, so the
                            // getter is always built for a reference type.
                            if (valueType.IsValueType) valueType = typeof(object);
                            // Replaces the value getter, which is then used just below to read the
                            // third argument.
                            inputGetters[2] = SessionLog.CreateIndexedGetter(instance.GetType(), valueType);
                        }
                    }
                    // Arguments are always ordered target, path, value.
                    arguments = new List<object> { target, path, inputGetters[2](instance, 2) };
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged, and null is returned instead of a list.
                SessionLog.LogException(ex, StringTable.GetCachedText429());
                arguments = null;
            }
            return arguments;
        }

        public override object Run(List<object> arguments)
        {
            // The base run sets the value on this clone, not on the caller's object.
            if (arguments != null && arguments.Count >= 1 && arguments[0] != null) { arguments[0] = Cloner.DeepClone<object>(arguments[0]); }
            return base.Run(arguments);
        }

        private Type ResolvePropertyType(Type type, string path)
        {
            // For example, "A.B" first takes A's property type. If that type implements the
            // interface named by StringTable.Text283 and A is not the last segment, the type is
            // replaced by its first generic argument, and B is looked up on that.
            var segments = path.Split('.');
            for (int index = 0; index < segments.Length; index++)
            {
                // The null-conditional handles a type with no generic arguments, which makes the
                // walk return null.
                var property = type?.GetProperty(segments[index]);
                if (property != null) type = property.PropertyType; else return null;
                if (type.GetInterfaces().Any(iface => iface.Name == StringTable.Text283()) && index < segments.Length - 1) type = type.GetGenericArguments().FirstOrDefault();
            }
            return type;
        }

        private Type ResolvePropertyType(object source, string path)
        {
            if (source is null || path is null) return null;
            var segments = path.Split('.');
            for (int index = 0; index < segments.Length; index++)
            {
                Type sourceType = source.GetType();
                var property = sourceType.GetProperty(segments[index]);
                if (property != null)
                {
                    source = property.GetValue(source);
                    // A string counts as IEnumerable, so an intermediate string value continues
                    // from its first character.
                    if (source is IEnumerable && index < segments.Length - 1)
                    {
                        // The dynamic call lets the runtime infer TItem from the value's
                        // IEnumerable<T> implementation. A value that is only non-generic
                        // IEnumerable throws RuntimeBinderException, which CollectArguments
                        // catches.
                        source = FirstItem((dynamic)source);
                    }
                } else return null;
            }
            // Gives the runtime type of the final value, or null when that value is null.
            return source?.GetType();
        }

        private TItem FirstItem<TItem>(IEnumerable<TItem> items)
        {
            return items.FirstOrDefault();
        }
    }
}
