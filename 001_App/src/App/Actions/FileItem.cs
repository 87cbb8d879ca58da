/*
 * Node that lists the records of a file chosen by path and emits one of them as an IRecord.
 * Setting the path in Target leads UpdateIdentity to load the entries through FileIndex, name the
 * node after the file and build its report. When a context menu is shown, the node remembers it
 * and, through dynamic dispatch, adds an item that opens the file's first listed entry.
 * UpdateIdentity repeats that step later, so the item also appears if the path is chosen after the
 * menu was first shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Forms;
using App.Catalog;
using App.Contracts3;
using App.Queries;
using AppResources;
using ComputeNodes;
using ObjectDiffing;
using Resources;
using Properties;
using StringTable = AppResources.StringTable;

namespace App.Actions
{
    #region link components
    public class FileItem : SelectableList
    {
        /// <summary>
        /// Last menu passed to ShowContextMenu, kept as object because it may be a Windows Forms or
        /// a WPF menu; null until a menu has been shown.
        /// </summary>
        private object contextMenu;

        public override System.Drawing.Bitmap Icon { get; protected set; }
        public override Guid NodeId { get; protected set; }
        public override string Namespace { get; protected set; }
        public override string Name { get; protected set; }
        public override string Signature { get; protected set; }
        /// <summary>
        /// redirect to generic value datatype
        /// </summary>
        public string FilePath { get => Target as string; protected set => Target = value; }

        public FileItem() : base()
        {
            Icon = ImageResources.Bitmap10;
            NodeId = new Guid(StringTable.FileItemId());
            Namespace = StringTable.ActionsNamespace();
            Name = StringTable.FileItemName();
            Signature = StringTable.FileItemSignature();
            contextMenu = null;

            this.BindSequence<string>(DiffExtensions.GetKeyNames());

            Inputs =
                new List<ColumnSpec>()
            {
                new ColumnSpec() { TargetType = typeof(int), Alignment = Phase2.Stop, Description = StringTable.MenuPosition(), Caption = StringTable.FileItemMenuPositionCaption() },

            };

            Outputs =
                new List<ColumnSpec>
            {
                new ColumnSpec() { TargetType = typeof(IRecord), Alignment = Phase2.Pause, Description = StringTable.RecordOutput(), Caption = StringTable.FileItemOutputCaption() },

            };

        }

        /// <summary>
        /// the values are syncronised if this is called
        /// </summary>
        protected override void UpdateIdentity()
        {
            if (FilePath != null)
            {
                Items = FileIndex.GetAllItems(FilePath).ToList<object>();
                // Takes the text after the last backslash, so a\b\run.csv gives run.csv; a path
                // with no backslash is used whole.
                Name = FilePath.Split('\\').Last();
                Signature = FileIndex.BuildReport(FilePath);

                if (contextMenu != null)
                {
                    AddOpenFileLink((dynamic)contextMenu);
                }



            }

        }

        public override List<string> GetItemNames()
        {
            // Every item must implement IEntity; any other item makes the cast throw
            // InvalidCastException.
            return Items.Cast<IEntity>().Select(i => i.Name).ToList();
        }

        public override void ShowContextMenu(object menu)
        {
            base.ShowContextMenu(menu);
            contextMenu = menu;
            // The dynamic argument selects the overload by the menu's runtime type. A type
            // matching neither menu overload falls to the object overload, which adds nothing.
            AddOpenFileLink((dynamic)menu);
        }

        protected override void ReadState(DefaultEntity entity, out object target, out List<ColumnSpec> inputs, out List<ColumnSpec> outputs)
        {
            base.ReadState(entity, out target, out inputs, out outputs);
            // A string target read back from saved state is passed through FileIndex.ResolveName
            // before use; other targets are returned as the base read them.
            if (target is string)
            {
                target = FileIndex.ResolveName(target as string, StringTable.Text010());
            }
        }

        private void AddOpenFileLink(ToolStripDropDown menu)
        {


            // The key check stops repeated calls, from both UpdateIdentity and ShowContextMenu,
            // from adding a second link.
            if (FilePath != null && !menu.Items.ContainsKey(StringTable.OpenFileMenuKey()))
            {
                var protoInformation = FileIndex.GetEntryList(FilePath);
                // Only the first entry's title is used; an empty list gives no link.
                string path = protoInformation?.FirstOrDefault()?.Title;



                //creates a label with a menu
                

                if (!string.IsNullOrWhiteSpace(path))
                {
                    System.Windows.Forms.ToolStripLabel label = new ToolStripLabel(StringTable.OpenFileLinkText());
                    label.Name = StringTable.OpenFileMenuKey();
                    label.IsLink = true;
                    // The handler captures the path found at this moment, so a later change of
                    // FilePath does not alter an existing link.
                    label.Click += (i, j) => System.Diagnostics.Process.Start(path);
                    menu.Items.Add(label);
                }
            }
        }

        private void AddOpenFileLink(System.Windows.Controls.ContextMenu menu)
        {
            // WPF items are matched by Name against the same key the Windows Forms overload uses.
            if (FilePath != null && !menu.Items.SourceCollection.OfType<System.Windows.Controls.MenuItem>().Any(i => i.Name == StringTable.OpenFileMenuKey()))
            {
                var protoInformation = FileIndex.GetEntryList(FilePath);
                string path = protoInformation?.FirstOrDefault()?.Title;



                //creates a label with a menu
                if (!string.IsNullOrWhiteSpace(path))
                {
                    System.Windows.Controls.MenuItem item = new System.Windows.Controls.MenuItem();
                    item.Header = StringTable.OpenFileMenuHeader();
                    item.Name = StringTable.OpenFileMenuKey();
                    item.Click += (i, j) => System.Diagnostics.Process.Start(path);
                    menu.Items.Add(item);
                }

            }

        }

        private void AddOpenFileLink(object menu)
        {

        }

    }
    #endregion
}
