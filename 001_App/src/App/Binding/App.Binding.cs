/*
 * Declares plain data records used for binding: a pair of texts, a holder for an arbitrary
 * payload, toggle and switch settings, and a family of DataNode variants that add at most two
 * properties each. Most properties are virtual wrappers over a private backing field whose
 * initializer sets the default, so a new instance keeps those defaults until a caller assigns.
 * EquatableSet is a HashSet of IBindingBase whose membership is decided by a TypeEqualityComparer
 * instead of the elements' own equality. None of these types calls another; they only hold state.
 */
using App.Contracts3;
using System.Collections.Generic;
using Resources;
using Comparers;

namespace App.Binding
{
    public class TextPair : App.Contracts3.EntityBase
    {
        public virtual string PrimaryText { get=> primaryText; set {primaryText=value;} }
        /// <summary>
        /// Both texts start from the same StringTable.Text010 value that EntityBase gives its
        /// Description.
        /// </summary>
        private string primaryText=StringTable.Text010();
        public virtual string SecondaryText { get=> secondaryText; set {secondaryText=value;} }
        private string secondaryText=StringTable.Text010();
    }
    public class EquatableSet:System.Collections.Generic.HashSet<IBindingBase>
    {
        /// <summary>
        /// Because the set is built with this comparer, adding an item the comparer judges equal to
        /// one already held is ignored and Add returns false.
        /// </summary>
        public EquatableSet():base(new TypeEqualityComparer()){}
        /// <summary>
        /// Items the comparer treats as duplicates collapse to the first one added, and a null list
        /// makes the HashSet constructor throw ArgumentNullException.
        /// </summary>
        public EquatableSet(List<IBindingBase> items):base(items,new TypeEqualityComparer()){}
    }
    public class ObjectHolder: App.Contracts3.EntityBase
    {
        public virtual object Payload { get=> payload; set {payload=value;} }
        private object payload;
    }
    public class ToggleState: App.Contracts3.IRecord
    {
        public virtual bool IsActive { get=> isActive; set {isActive=value;} }
        private bool isActive=false;
        public virtual bool IsVisible { get=> isVisible; set {isVisible=value;} }
        private bool isVisible=false;
        public virtual App.Metrics2.TraceSettings Counter { get=> counter; set {counter=value;} }
        /// <summary>
        /// Each instance gets its own TraceSettings, so two ToggleState objects share a counter
        /// only if one is assigned to the other.
        /// </summary>
        private App.Metrics2.TraceSettings counter=new App.Metrics2.TraceSettings();
    }
    public class SwitchSettings : App.Contracts3.IRecord
    {
        public virtual bool EnableCaching { get=> enableCaching; set {enableCaching=value;} }
        private bool enableCaching=false;
        /// <summary>
        /// CacheMode and LogSettings are the only non-virtual properties here, and LogSettings has
        /// no initializer, so it holds the enum's default value.
        /// </summary>
        public MatchMode CacheMode { get=> cacheMode; set {cacheMode=value;} }
        private MatchMode cacheMode=MatchMode.Exact;
        public virtual bool EnableLogging { get=> enableLogging; set {enableLogging=value;} }
        private bool enableLogging=true;
        public virtual bool EnableRetry { get=> enableRetry; set {enableRetry=value;} }
        private bool enableRetry=true;
        public virtual bool AllowOverwrite { get=> allowOverwrite; set {allowOverwrite=value;} }
        private bool allowOverwrite=true;
        public virtual bool TrackChanges { get=> trackChanges; set {trackChanges=value;} }
        private bool trackChanges=false;
        public virtual bool EnableMetrics { get=> enableMetrics; set {enableMetrics=value;} }
        private bool enableMetrics=true;
        public virtual bool ValidateInput { get=> validateInput; set {validateInput=value;} }
        private bool validateInput=true;
        public BindMode LogSettings { get=> logSettings; set {logSettings=value;} }
        private BindMode logSettings;
        public virtual bool IsReadOnly { get=> isReadOnly; set {isReadOnly=value;} }
        private bool isReadOnly=false;
        public virtual bool Compressed { get=> compressed; set {compressed=value;} }
        private bool compressed=false;
        public virtual bool IsDirty { get=> isDirty; set {isDirty=value;} }
        /// <summary>
        /// Unlike the other flags that start false, IsDirty starts true, so a fresh settings object
        /// reads as changed.
        /// </summary>
        private bool isDirty=true;
        public virtual bool Verbose { get=> verbose; set {verbose=value;} }
        private bool verbose=false;}}
namespace App.Variants
{
    /// <summary>
    /// This type and the other empty variants add nothing to DataNode and IRecord, so they differ
    /// from one another only by their type.
    /// </summary>
    public class PlainNode: App.Contracts3.DataNode, App.Contracts3.IRecord{}
    public class ItemSourceNode: App.Contracts3.DataNode, App.Contracts3.IRecord
    {
        public virtual System.Collections.Generic.IEnumerable<object> Items { get=> items; set {items=value;} }
        /// <summary>
        /// Items has no initializer and stays null until assigned.
        /// </summary>
        private System.Collections.Generic.IEnumerable<object> items;
    }
    public class SpacerNode: App.Contracts3.DataNode, App.Contracts3.IRecord{}
    public class VisibleNode: App.Contracts3.DataNode, App.Contracts3.IRecord
    {
        public virtual bool IsVisible { get=> isVisible; set {isVisible=value;} }
        /// <summary>
        /// IsVisible defaults to true here, while the same-named property on ToggleState defaults
        /// to false.
        /// </summary>
        private bool isVisible=true;
    }
    public class ParameterNode: App.Contracts3.DataNode, App.Contracts3.IRecord
    {
        public virtual string Name { get=> name; set {name=value;} }
        private string name;
        public System.Collections.Generic.Dictionary<string, object> Parameters { get=> parameters; set {parameters=value;} }
        /// <summary>
        /// Parameters is not virtual and starts null, so a caller must assign a dictionary before
        /// adding entries.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, object> parameters;
    }
    public class EditableNode: App.Contracts3.DataNode, App.Contracts3.IRecord
    {
        public virtual bool IsEditable { get=> isEditable; set {isEditable=value;} }
        private bool isEditable=true;
    }
    public class SummaryNode: App.Contracts3.DataNode, App.Contracts3.IRecord
    {
        public virtual string Summary { get=> summary; set {summary=value;} }
        private string summary;
    }
    public class PassThroughNode: App.Contracts3.DataNode, App.Contracts3.IRecord{}
    public class HintNode: App.Contracts3.DataNode, App.Contracts3.IRecord
    {
        public virtual string Hint { get=> hint; set {hint=value;} }
        private string hint;}
    public class NullNode: App.Contracts3.DataNode, App.Contracts3.IRecord{}
    public class TooltipNode: App.Contracts3.DataNode, App.Contracts3.IRecord
    {
        public virtual string Tooltip { get=> tooltip; set {tooltip=value;} }
        private string tooltip;}}
