using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using App.Attachments;
using App.Autocomplete;
using App.Contracts3;
using App.Queries;
using ComputeNodes;
using Diagnostics;
using ObjectDiffing;
using Properties;
using Resources;

namespace App.Actions
{
    public partial class ExplorerPlugin : NodeBase
    {
        /// <summary>GUID</summary>
        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private Guid nodeId;

        /// <inheritdoc />
        public override System.Drawing.Bitmap Icon
        {
            get => icon;
            protected set => icon = value;
        }

        /// <inheritdoc />
        public override Guid NodeId
        {
            get => nodeId;
            protected set => nodeId = value;
        }

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private string name;

        /// <inheritdoc />
        public override string Name
        {
            get => name;
            protected set => name = value;
        }

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private string namespaceName;

        /// <inheritdoc />
        public override string Namespace
        {
            get => namespaceName;
            protected set => namespaceName = value;
        }

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private string signature;

        /// <inheritdoc />
        public override string Signature
        {
            get => signature;
            protected set => signature = value;
        }

        /// <summary>
        ///     預設建構式
        /// </summary>
        public ExplorerPlugin()
        {
            icon = ImageResources.Bitmap24;
            nodeId = new Guid( StringTable.ExplorerPluginId() );
            name = StringTable.GetCachedText470();
            namespaceName = StringTable.PluginNamespace();
            signature = StringTable.ExplorerPluginSignature();
            BindSequence<MethodBase>( DiffExtensions.GetQueryMethods() );
        }
    }

    public partial class ConverterPlugin : NodeBase
    {
        /// <summary>GUID</summary>
        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private Guid nodeId;

        /// <inheritdoc />
        public override System.Drawing.Bitmap Icon
        {
            get => icon;
            protected set => icon = value;
        }

        /// <inheritdoc />
        public override Guid NodeId
        {
            get => nodeId;
            protected set => nodeId = value;
        }

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private string name;

        /// <inheritdoc />
        public override string Name
        {
            get => name;
            protected set => name = value;
        }

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private string namespaceName;

        /// <inheritdoc />
        public override string Namespace
        {
            get => namespaceName;
            protected set => namespaceName = value;
        }

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private string signature;

        /// <inheritdoc />
        public override string Signature
        {
            get => signature;
            protected set => signature = value;
        }

        /// <summary>
        ///     預設建構式
        /// </summary>
        public ConverterPlugin()
        {
            icon = ImageResources.Bitmap25;
            nodeId = new Guid( StringTable.ConverterPluginId() );
            name = StringTable.GetCachedText471();
            namespaceName = StringTable.PluginNamespace();
            signature = StringTable.ConverterPluginSignature();
            BindSequence<MethodBase>( DiffExtensions.GetEventMethods() );
        }
    }

    /// <summary>UC 表成果欄</summary>
    public partial class SelectionFilterPlugin : NodeBase
    {
        /// <summary>GUID</summary>
        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private Guid nodeId;

        /// <inheritdoc />
        public override System.Drawing.Bitmap Icon
        {
            get => icon;
            protected set => icon = value;
        }

        /// <inheritdoc />
        public override Guid NodeId
        {
            get => nodeId;
            protected set => nodeId = value;
        }

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private string name;

        /// <inheritdoc />
        public override string Name
        {
            get => name;
            protected set => name = value;
        }

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private string namespaceName;

        /// <inheritdoc />
        public override string Namespace
        {
            get => namespaceName;
            protected set => namespaceName = value;
        }

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private string signature;

        /// <inheritdoc />
        public override string Signature
        {
            get => signature;
            protected set => signature = value;
        }

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private int priority;

        /// <inheritdoc />
        public override int Priority
        {
            get => priority;
            protected set => priority = value;
        }

        /// <summary>
        ///     預設建構式
        /// </summary>
        public SelectionFilterPlugin()
        {
            icon = ImageResources.Bitmap32;
            nodeId = new Guid( StringTable.SelectionFilterPluginId() );
            name = StringTable.SelectionFilterPluginName();
            namespaceName = StringTable.PluginNamespace();
            signature = StringTable.SelectionFilterPluginSignature();
            priority = 2;

            // 預設更新參數
            Inputs = new List<ColumnSpec>
            {
                new ColumnSpec
                {
                    TargetType  = typeof( object ),
                    Alignment   = Phase2.Stop,
                    Description = StringTable.SelectionInputDescription(),
                    Caption     = StringTable.SelectionInputCaption(),
                    Sortable    = true
                }
            };

            // 欄位
            Outputs = new List<ColumnSpec>();

            CreateOutputSelection();
        }

        /// <inheritdoc />
        public override object Run( List<object> inputs )
        {
            if ( inputs.Count != 1 )
            {
                Logger.Error( StringTable.InputCountError() );
                return null;
            }

            var source = inputs[ 0 ];
            if ( source == null ) return Enumerable.Repeat( ( object ) null, outputSetters.Count ).ToList();

            var results = new List<object>();
            foreach ( var column in Outputs )
            {
                object value = null;
                try
                {
                    value = Cloner.GetPropertyValue( source, column.Description );
                }
                catch
                {
                    Logger.Warn( StringTable.PropertyReadErrorPrefix() + column.Description + StringTable.PropertyReadErrorSuffix() );
                }

                results.Add( value );
            }

            return results.Count == 1 ? results[ 0 ] : ( object ) results;
        }

        /// <inheritdoc />
        protected override bool DistributeResults( object result )
        {
            if ( base.DistributeResults( result ) ) return true;
            Logger.NewSection();
            Logger.Warn( StringTable.DistributeResultsError() );
            return false;
        }

        /// <inheritdoc />
        public override void ShowContextMenu( ToolStripDropDown menu )
        {
            menu.Items.Add( new ToolStripMenuItem( StringTable.UpdateColumnsMenuText(), null, OnUpdateColumnsClick ) );
            menu.Items.Add( new ToolStripSeparator() );
            base.ShowContextMenu( menu );
        }

        /// <inheritdoc />
        public override void ShowContextMenu( System.Windows.Controls.ContextMenu menu )
        {
            if ( menu.Items.OfType<System.Windows.Controls.MenuItem>().All( item => item.Header.ToString() != StringTable.UpdateColumnsMenuText() ) )
            {
                var updateItem = new System.Windows.Controls.MenuItem { Header = StringTable.UpdateColumnsMenuText() };
                updateItem.Click += OnUpdateColumnsMenuClick;
                menu.Items.Add( updateItem );
                menu.Items.Add( new System.Windows.Controls.Separator() );
            }

            base.ShowContextMenu( menu );
        }

        /// <inheritdoc />
        public override bool SetInput( int index, string inputName, Type type = null )
        {
            var allRequired = Outputs.All( column => column.Required );
            if ( allRequired ) return ApplyFilter();

            return false;
        }

        /// <inheritdoc />
        protected override void ReadState( DefaultEntity entity, out object state, out List<ColumnSpec> inputs, out List<ColumnSpec> outputs )
        {
            base.ReadState( entity, out state, out inputs, out outputs );
            if ( outputs == null
                 && entity.Attributes2.ContainsKey( StringTable.GetCachedText437() )
                 && entity.Attributes2.ContainsKey( StringTable.ColumnsStateKey() ) )
            {
                // 轉換欄位選取內容
                var columns = entity.Attributes2[ StringTable.ColumnsStateKey() ] as List<object>;
                var selected = entity.Attributes2[ StringTable.GetCachedText437() ] as List<object>;
                if ( columns == null || selected == null ) return;

                var selectedNames = selected.OfType<ColumnSpec>().Select( column => column.Description ).ToList();
                outputs = columns.OfType<ColumnSpec>().ToList();
                foreach ( var column in outputs )
                {
                    column.Alignment = Phase2.Pause;
                    column.Required = selectedNames.Contains( column.Description );
                }
            }
        }

        /// <summary>
        ///     目前選取物件輸出，輸出結果為表格需要一行行處理
        /// </summary>
        /// <param name="objects">列出要製作的表格參數</param>
        /// <returns>是否成功</returns>
        public bool ApplyFilter( List<object> objects = null )
        {
            if ( objects == null ) objects = instance.CreateObjectList( 0 );
            if ( objects.Count == 0 ) return false;
            var previous = Outputs.ToList();
            Outputs = DiffExtensions.BuildSchema( objects );
            RebuildOutputSetters();
            CreateOutputSelection();
            var changes = DiffExtensions.DiffLists( Outputs, previous, true )
                                        .Where( change => change.Filter.Required )
                                        .ToList();
            if ( changes.Count > 0 ) OnChanged( new Section { Layout = Direction.South, Columns = changes } );
            return true;
        }

        /// <summary>點擊選單</summary>
        /// <param name="sender">發送方</param>
        /// <param name="e">事件</param>
        private void OnUpdateColumnsClick( object sender, EventArgs e ) => ApplyFilter();

        /// <summary>點擊選單</summary>
        /// <param name="sender">發送方</param>
        /// <param name="e">事件</param>
        private void OnUpdateColumnsMenuClick( object sender, System.Windows.RoutedEventArgs e ) => ApplyFilter();
    }

    public partial class ArchivePlugin : NodeBase
    {
        /// <summary>GUID</summary>
        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private Guid nodeId;

        /// <inheritdoc />
        public override System.Drawing.Bitmap Icon
        {
            get => icon;
            protected set => icon = value;
        }

        /// <inheritdoc />
        public override Guid NodeId
        {
            get => nodeId;
            protected set => nodeId = value;
        }

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private string name;

        /// <inheritdoc />
        public override string Name
        {
            get => name;
            protected set => name = value;
        }

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private string namespaceName;

        /// <inheritdoc />
        public override string Namespace
        {
            get => namespaceName;
            protected set => namespaceName = value;
        }

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private string signature;

        /// <inheritdoc />
        public override string Signature
        {
            get => signature;
            protected set => signature = value;
        }

        /// <summary>
        ///     預設建構式
        /// </summary>
        public ArchivePlugin()
        {
            icon = ImageResources.Bitmap33;
            nodeId = new Guid( StringTable.ArchivePluginId() );
            name = StringTable.Text190();
            namespaceName = StringTable.PluginNamespace();
            signature = StringTable.ArchivePluginSignature();
            BindSequence<MethodBase>( DiffExtensions.GetAllMethods() );
        }
    }

    public partial class SimplePlugin : NodeBase
    {
        /// <summary>GUID</summary>
        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private Guid nodeId;

        /// <inheritdoc />
        public override System.Drawing.Bitmap Icon
        {
            get => icon;
            protected set => icon = value;
        }

        /// <inheritdoc />
        public override Guid NodeId
        {
            get => nodeId;
            protected set => nodeId = value;
        }

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private int priority;

        /// <inheritdoc />
        public override int Priority
        {
            get => priority;
            protected set => priority = value;
        }

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private string namespaceName;

        /// <inheritdoc />
        public override string Namespace
        {
            get => namespaceName;
            protected set => namespaceName = value;
        }
    }

    public partial class DateRangePlugin : NodeBase
    {
        /// <summary>GUID</summary>
        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private Guid nodeId;

        /// <inheritdoc />
        public override System.Drawing.Bitmap Icon
        {
            get => icon;
            protected set => icon = value;
        }

        /// <inheritdoc />
        public override Guid NodeId
        {
            get => nodeId;
            protected set => nodeId = value;
        }

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private int priority;

        /// <inheritdoc />
        public override int Priority
        {
            get => priority;
            protected set => priority = value;
        }

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private string signature;

        /// <inheritdoc />
        public override string Signature
        {
            get => signature;
            protected set => signature = value;
        }

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private string namespaceName;

        /// <inheritdoc />
        public override string Namespace
        {
            get => namespaceName;
            protected set => namespaceName = value;
        }

        /// <summary>依狀態分組記錄</summary>
        /// <param name="startDate">起始時間</param>
        /// <returns>結果</returns>
        public static QuadHolder<List<TimestampedRecord>, List<TimestampedRecord>, List<TimestampedRecord>, List<TimestampedRecord>> GetFilteredEntries( DateTime? startDate = null )
        {
            var records = Cloner.GetRecords().ToList();
            var earlier = new List<TimestampedRecord>();
            if ( StartupState.LastRun.HasValue )
            {
                earlier =  records.Where( record => record.CreatedAtUtc <= StartupState.LastRun ).ToList();
                records =  records.Where( record => record.CreatedAtUtc > StartupState.LastRun ).ToList();
            }

            if ( startDate.HasValue ) records = records.Where( record => record.CreatedAt > startDate ).ToList();

            return ArgumentInvoker.Create(
                                        records.Where( record => record.State == AccessMode.Write ).ToList(),
                                        records.Where( record => record.State == AccessMode.Append ).ToList(),
                                        records.Where( record => record.State == AccessMode.ReadWrite ).ToList(),
                                        earlier
                                       );
        }
    }

    public partial class ReflectionPlugin : NodeBase
    {
        /// <summary>GUID</summary>
        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private Guid nodeId;

        /// <inheritdoc />
        public override System.Drawing.Bitmap Icon
        {
            get => icon;
            protected set => icon = value;
        }

        /// <inheritdoc />
        public override Guid NodeId
        {
            get => nodeId;
            protected set => nodeId = value;
        }

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private int priority;

        /// <inheritdoc />
        public override int Priority
        {
            get => priority;
            protected set => priority = value;
        }

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private string signature;

        /// <inheritdoc />
        public override string Signature
        {
            get => signature;
            protected set => signature = value;
        }

        [DebuggerBrowsable( DebuggerBrowsableState.Never )]
        private string namespaceName;

        /// <inheritdoc />
        public override string Namespace
        {
            get => namespaceName;
            protected set => namespaceName = value;
        }

        /// <summary>取得模組資訊</summary>
        /// <returns>要輸出的參數</returns>
        public static DecaHolder<
                string, string, string,
                List<string>, List<Type>, List<MethodInfo>, List<Type>,
                string, string, string>
            GetModuleInfo()
        {
            var info = DiffExtensions.ReadInstallInfo();
            var types = Cloner.GetAllTypes();
            var methods = Cloner.GetAllPublicStaticMethods();
            var exportedTypes = Cloner.GetExportedTypes().ToList();
            var text = StringTable.ModuleInfoText();
            return ArgumentInvoker.Create(
                                        info.Subject,
                                        info.Title,
                                        info.Author,
                                        info.Labels2,
                                        types,
                                        methods,
                                        exportedTypes,
                                        info.Tag,
                                        text,
                                        info.Notes
                                       );
        }
    }
}
