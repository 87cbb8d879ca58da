/*
 * A component that wraps a reflected method or constructor: it takes its name and description from
 * StringTable and binds only descriptors whose caption contains an opening parenthesis. It
 * declares one CallFrame output. On invocation it runs the target on clones of its arguments and
 * returns a CallFrame that pairs those arguments with the result.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using App.Core;
using App.Dependencies;
using App.Invocation;
using App.Models2;
using App.Reflection;
using Contouring.Text;
using Diagnostics2;
using Resources2;
using Ui.Binding;

namespace MenuPlugins
{
    /// <summary> Runs a method on copies of its inputs and reports the call. </summary>
    public class MethodReport : ComponentBase
    {
        private Bitmap icon;
        private Guid id;
        private string name;
        private string category;
        private string description;

        public override Bitmap Icon
        {
            get => icon;
            protected set => icon = value;
        }

        public override Guid Id
        {
            get => id;
            protected set => id = value;
        }

        public override string Name
        {
            get => name;
            protected set => name = value;
        }

        public override string Category
        {
            get => category;
            protected set => category = value;
        }

        public override string Description
        {
            get => description;
            protected set => description = value;
        }

        public MethodReport()
        {
            icon = Icons.MethodReport;
            id = new Guid(StringTable.MethodReportId());
            name = StringTable.MethodReportName();
            category = StringTable.MethodReportCategory();
            description = StringTable.MethodReportDescription();
            IEnumerable<IconStyle> sources = PluginManager.Descriptors
                .Where(style => style.Caption.Contains('('));
            BindSource(sources);
        }

        protected override void AddEntry(MethodBase method)
        {
            // A null method leaves the component with no outputs rather than failing.
            if (method == null)
            {
                Outputs = new List<FieldDescriptor>();
                return;
            }
            Outputs = new List<FieldDescriptor>();
            // Exactly one output is declared, a required CallFrame labelled with the method's
            // name.
            Outputs.Add(new FieldDescriptor
            {
                Name = StringTable.MethodReportName(),
                TargetType = typeof(CallFrame),
                Label = StringTable.OutputLabelPrefix() + method.Name + StringTable.GetString96(),
                Mode = DescriptorKind.Output,
                IsRequired = true
            });
        }

        protected override void SetNames(MethodBase method)
        {
            if (method == null) return;
            // Constructors are named after their declaring type, since a ConstructorInfo's own
            // Name is the generic .ctor.
            if (method is MethodInfo)
                Name = StringTable.NamePrefix() + method.Name;
            else if (method is ConstructorInfo)
                Name = StringTable.NamePrefix() + method.DeclaringType.Name;
            else
                Name = StringTable.DefaultName();
            // The description always uses method.Name, so for a constructor it shows .ctor.
            Description = StringTable.DescriptionPrefix() + method.Name + StringTable.GetString96();
        }

        public override object InvokeTarget(List<object> arguments)
        {
            if (arguments != null && arguments.Count > 0)
            {
                // Each argument is replaced in the caller's list by a clone, so the target works
                // on copies and the recorded arguments are the ones it actually received,
                // including any changes it made to them.
                for (int index = 0; index < arguments.Count; index++)
                    arguments[index] = Cloner.Clone<object>(arguments[index]);
            }
            object result = base.InvokeTarget(arguments);
            // Without an invoker the result is discarded and null is returned.
            if (invoker != null)
            {
                return new CallFrame
                {
                    Method = method as MethodBase,
                    Arguments = new List<ArgumentSet>
                    {
                        new ArgumentSet(arguments, ToResultList(result))
                    }
                };
            }
            return null;
        }

        /// <summary> Splits a record result into its fields. </summary>
        private List<object> ToResultList(object result)
        {
            var values = new List<object>();
            var record = result as IRecord;
            // Any non-record result, including null, becomes a one-element list.
            if (record == null)
            {
                values.Add(result);
            }
            else
            {
                // A record is split into one entry per field, read by position from 0 to
                // GetFieldCount minus one.
                for (int index = 0; index < ObjectConverter.GetFieldCount(record); index++)
                    values.Add(Cloner.GetField(record, index));
            }
            return values;
        }
    }
}
