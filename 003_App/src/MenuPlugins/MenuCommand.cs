/*
 * Exposes members of an input object as outputs and lets the user refresh which members are
 * offered. Apply describes sample items into Outputs, rebuilds the output invokers and view, and
 * reports visible changes against the previous outputs. SetParameter and the refresh menu entries
 * both lead to Apply. InvokeTarget reads each output member by name from the single input.
 * SplitSerializedLists restores outputs and their visibility from a saved record.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Controls;
using App.Core;
using FileRecords;
using Ui.Binding;
using Contouring.Text;
using static MenuPlugins.Diagnostics2;

namespace MenuPlugins
{
    public partial class MenuCommand : ComponentBase
    {
        private Guid id;
        private string name;
        private string category;
        private string description;
        private int order;

        public override Bitmap Icon { get => icon; protected set => icon = value; }
        public override Guid Id { get => id; protected set => id = value; }
        public override string Name { get => name; protected set => name = value; }
        public override string Category { get => category; protected set => category = value; }
        public override string Description { get => description; protected set => description = value; }
        public override int Order { get => order; protected set => order = value; }

        public MenuCommand()
        {
            icon = Resources2.Icons.cRs;
            id = new Guid(StringTable.aVP());
            name = StringTable.aVp();
            category = StringTable.uE();
            description = StringTable.aVQ();
            // Fixed sort position for this command. The single required parameter below accepts
            // any object.
            order = 2;
            Parameters = new List<App.Models2.FieldDescriptor>()
            {
                new App.Models2.FieldDescriptor()
                {
                    TargetType =  typeof(object)
                    ,Mode = App.Models2.DescriptorKind.pQ
                    ,Name = StringTable.aVq()
                    , Label= StringTable.aVR()
                    ,IsRequired = true
                }
            };
            // Outputs start empty and are filled later by Apply or from a saved record.
            Outputs = new List<App.Models2.FieldDescriptor>();
            CreateOutputView();
        }

        public override dynamic InvokeTarget(List<dynamic> inputs)
        {
            if (inputs.Count != 1)
            {
                Logger.LogError(StringTable.aVr());
                return null;
            }
            dynamic source = inputs[0];
            // A null input still yields one null per wired output, so every consumer receives a
            // value.
            if (source == null) return Enumerable.Repeat((dynamic)null, outputInvokers.Count).ToList();

            List<dynamic> values = new List<dynamic>();
            foreach (App.Models2.FieldDescriptor nhh in Outputs)
            {
                dynamic value = null;
                try
                {
                    // A member that fails to read is logged and yields null, so the list keeps one
                    // slot per output.
                    value = Cloner.xb8966dce86cfd638(source, nhh.Name);
                }
                catch
                {
                    Logger.LogWarning(StringTable.aVS() + nhh.Name + StringTable.aVs());
                }
                values.Add(value);
            }
            // A single output is returned unwrapped: outputs A and B give [a, b], A alone gives a,
            // and no outputs give an empty list.
            if (values.Count != 1) return values;
            return values[0];
        }

        protected override bool DistributeOutputs(object result)
        {
            // Only the failure path opens a logger command before warning. Success returns true
            // without logging.
            if (!base.DistributeOutputs(result))
            {
                Logger.StartCommand();
                Logger.LogWarning(StringTable.aVT());
                return false;
            }
            return true;
        }

        public override void BuildMenu(System.Windows.Forms.ToolStripDropDown menu)
        {
            // The refresh entry and a separator go ahead of the base items on every call, with no
            // duplicate check.
            menu.Items.Add(new System.Windows.Forms.ToolStripMenuItem(StringTable.aVt(), null, OnRefreshClick));
            menu.Items.Add(new System.Windows.Forms.ToolStripSeparator());
            base.BuildMenu(menu);
        }

        public override void BuildMenu(ContextMenu menu)
        {

            // The refresh entry is added only when no existing item has that header, so rebuilding
            // the same context menu does not stack refresh entries.
            if (menu.Items.OfType<MenuItem>().All((entry) => entry.Header.ToString() != StringTable.aVt()))
            {
                MenuItem item = new MenuItem { Header = StringTable.aVt() };
                item.Click += OnRefreshRouted;
                menu.Items.Add(item);
                menu.Items.Add(new Separator());

            }
            base.BuildMenu(menu);
        }

        public override bool SetParameter(int index, string value, Type type = null)
        {
            // Index, value and type are ignored. Apply runs only while all outputs are visible,
            // which also holds when Outputs is empty.
            if (Outputs.All(output => output.IsVisible)) return Apply();
            return false;
        }

        public bool Apply(List<object> items = null) {
            if (items == null) items = instance.xf95cf77536c4d22e(0);
            // An empty sample returns false before Outputs is touched, so the existing outputs and
            // invokers stay as they are.
            if (items.Count == 0) return false;
            // The old outputs are copied before replacement so the diff below can compare against
            // them.
            List<App.Models2.FieldDescriptor> previous = Outputs.ToList();
            Outputs = ApiScanner.DescribeObjects(items);
            RebuildOutputInvokers();
            CreateOutputView();
            static bool IsEnabled(App.Models2.ChangeItem change) => change.DiG.IsVisible;
            // Only changes whose DiG is visible are reported. Apply still returns true when no
            // change event is raised.
            List<App.Models2.ChangeItem> changes = (ApiScanner.DiffMembers(Outputs, previous, true)).Where(IsEnabled).ToList();
            if (changes.Count>0) RaiseResultChanged(new App.Models2.ReportDefinition(){Root =  App.Models2.ChangeKind.pr
                , Columns = changes
            });
            return true;
        }

        private void OnRefreshClick(object sender, System.EventArgs e) => Apply();
        private void OnRefreshRouted(object sender, System.Windows.RoutedEventArgs e) => Apply();

        protected override void SplitSerializedLists(EntityRecord record, out dynamic value, out List<App.Models2.FieldDescriptor> parameters, out List<App.Models2.FieldDescriptor> outputs)
        {
            base.SplitSerializedLists(record, out value, out parameters, out outputs);
            // This fallback is used only when the base found no outputs and both property lists
            // are present.
            if (outputs == null &&record.Properties.ContainsKey(StringTable.GetString374())&& record.Properties.ContainsKey(StringTable.aVU()))
            {
                if (record.Properties[StringTable.aVU()] is List<object> allOutputs && record.Properties[StringTable.GetString374()] is List<object> visibleOutputs)
                {
                    var visibleNames = visibleOutputs.OfType<App.Models2.FieldDescriptor>().Select(field => field.Name).ToList();
                    outputs = allOutputs.OfType<App.Models2.FieldDescriptor>().ToList();
                    // Every stored field gets Mode pq and is shown only if its name is in the
                    // visible list. For example, all [A, B, C] with visible [B] shows B and hides
                    // A and C. Entries that are not FieldDescriptor were already dropped by
                    // OfType.
                    foreach (App.Models2.FieldDescriptor field in outputs)
                    {
                        field.Mode = App.Models2.DescriptorKind.pq;
                        field.IsVisible = visibleNames.Contains(field.Name);
                    }
                }
            }
        }
    }

    
}
