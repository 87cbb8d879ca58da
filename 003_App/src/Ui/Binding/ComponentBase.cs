/*
 * Binds a reflected method or type to a host data object so that it can run as a UI component.
 * SetTarget derives the names, the input and output descriptor lists, the check menus, an invoker
 * delegate and one getter or setter delegate per slot. Execute reads the visible inputs from the
 * DataHost through the getters, calls the invoker and writes the results back through the setters.
 * Parameters and inputInvokers, and likewise Outputs and outputInvokers, are parallel lists that
 * must stay index-aligned, while host slots count only visible entries. Serialize and LoadFromText
 * round-trip the target and both lists, and structural changes are raised through ResultChanged as
 * ReportDefinition diffs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Annotations2;
using App.Core;
using App.Dependencies;
using App.Menus;
using App.Models2;
using App.Reflection;
using BsonCodec;
using Configuration;
using Contouring.Text;
using Diagnostics2;
using FileRecords;
using Records;

namespace Ui.Binding {
    /// <summary>
    /// Derived classes can enable editing through CanSetParameter, AllowsInsert and AllowsRemove.
    /// They can reuse or replace results through ConfirmInputs, and they add handling for other
    /// target kinds through the object overloads of SetNames, BuildParameters, AddEntry and
    /// NormalizeTarget.
    /// </summary>
    public abstract class ComponentBase {
        /// <summary>
        /// Raised with a ReportDefinition whenever the target, the loaded state or the input and
        /// output selection changes. Subscribers attach through AddResultChanged.
        /// </summary>
        private event EventHandler<ReportDefinition> ResultChanged;
        private event EventHandler Refreshed;
        private System.Drawing.Bitmap icon;
        private Guid id;
        private object target;
        private bool isBound;
        /// <summary>
        /// Delegate that runs the target with an argument array. It is set by ResolveInvoker,
        /// replaced by ResolveGenericTarget, and swapped for a concrete-method invoker when a
        /// generic call fails with a cast error.
        /// </summary>
        protected Func<object[], object> invoker;
        /// <summary>
        /// Created only by BindSource. While no Target is set, it lets the user pick one, and its
        /// selection feeds SetTarget.
        /// </summary>
        protected LookupMenu inputSource;
        /// <summary>
        /// Check menu over Parameters. It is rebuilt whenever the parameter list is replaced, and
        /// its selection changes become InputsChanged reports.
        /// </summary>
        protected CheckMenu inputView;
        protected CheckMenu outputView;
        /// <summary>
        /// Raw value given to SetTarget when remember is true. It can differ from Target, which
        /// holds the normalized form. Generic-type lookups, the generic retry and Serialize use
        /// this field.
        /// </summary>
        protected object method;
        /// <summary>
        /// Host that supplies input values and receives output values. The getters and setters are
        /// built against its runtime type.
        /// </summary>
        protected DataHost instance;
        /// <summary>
        /// Set when LoadFromText parsed plain data instead of a record. CollectInputs then logs a
        /// message that describes the target.
        /// </summary>
        protected bool isRawValue;
        protected static bool initialized;
        /// <summary>
        /// Last successful result. Execute invokes again unless this is non-null and ConfirmInputs
        /// returns false, in which case the value left in the ref argument is distributed.
        /// </summary>
        protected object cachedResult;
        /// <summary>
        /// Sets the parent drop-down menu.
        /// </summary>
        public virtual void BuildMenu(System.Windows.Forms.ToolStripDropDown menu) => ForwardValue((object)menu);
        /// <summary>
        /// Sets the parent context menu.
        /// </summary>
        public virtual void BuildMenu(System.Windows.Controls.ContextMenu menu) => ForwardValue((object)menu);
        /// <summary>
        /// Both overloads of BuildMenu route here. Each view picks the WPF, WinForms or generic
        /// builder by matching the runtime menu type.
        /// </summary>
        public virtual void ForwardValue(object menu) {
            // The lookup source is attached only while nothing is bound yet. The dynamic cast
            // selects the Attach overload for the runtime menu type.
            if (inputSource != null && Target == null) {
                inputSource.Attach((dynamic)menu);
            }
            if (inputView != null) {
                if (menu is System.Windows.Controls.ContextMenu inputContextMenu) inputView.BuildContextMenu(inputContextMenu);
                else if (menu is System.Windows.Forms.ToolStripDropDown inputDropDown) inputView.BuildDropDownMenu(inputDropDown);
                else inputView.BuildMenu(menu);
            }
            if (outputView != null) {
                if (menu is System.Windows.Controls.ContextMenu outputContextMenu) outputView.BuildContextMenu(outputContextMenu);
                else if (menu is System.Windows.Forms.ToolStripDropDown outputDropDown) outputView.BuildDropDownMenu(outputDropDown);
                else outputView.BuildMenu(menu);
            }
        }
        /// <summary>
        /// Passes a typed builder to the lookup source. Nothing happens unless BindSource has
        /// created one.
        /// </summary>
        public void ForwardSource<T>(LookupMenuBuilder<T> builder) {
            if (this.inputSource != null) this.inputSource.Bind<T>(builder);
        }
        /// <summary>
        /// Refresh the hook points for set/get value.
        /// </summary>
        protected virtual void RebuildInputInvokers() {
            // With no host, the existing getter list is kept as it is.
            if (instance == null) return;
            Type instanceType = instance.GetType();
            // Builds one getter per parameter at the same index, hidden parameters included, so
            // that CollectInputs can index both lists together.
            inputInvokers = new List<Func<DataHost, int, object>>();
            for (int index = 0; index < Parameters.Count; index++) {
                FieldDescriptor parameter = Parameters[index];
                Func<DataHost, int, object> getter = LookupIndex.CreateGetter(instanceType, parameter.TargetType);
                inputInvokers.Add(getter);
            }
        }
        /// <summary>
        /// Refresh the hook points for set/get value.
        /// </summary>
        protected virtual void RebuildOutputInvokers() {
            // With no host, the existing setter list is kept as it is.
            if (instance == null) return;
            Type instanceType = instance.GetType();
            outputInvokers = new List<Func<DataHost, object, int, bool>>();
            for (int index = 0; index < Outputs.Count; index++) {
                FieldDescriptor output = Outputs[index];
                // The current IsEnabled value is passed when each setter is built, so a later
                // change to IsEnabled takes effect only after a rebuild.
                Func<DataHost, object, int, bool> setter = LookupIndex.CreateSetter(instanceType, output.TargetType, IsEnabled);
                outputInvokers.Add(setter);
            }
        }
        /// <summary>
        /// Refresh the hook point when the execute Method is set or changed.
        /// </summary>
        protected virtual void ResolveInvoker() {
            // A method or constructor gets a direct invoker.
            if (Target is MethodBase) {
                invoker = EnumFormatter.CreateInvoker((MethodBase)Target);
                return;
            }
            // A type gets a constructor invoker shaped by the current Parameters, so
            // BuildParameters must already have run.
            if (Target is Type) {
                invoker = LookupIndex.CreateConstructor(Target as Type, Parameters);
                return;
            }
            // Any other target leaves no invoker, and InvokeTarget then logs instead of running.
            invoker = null;
        }
        public void AddResultChanged(EventHandler<ReportDefinition> handler) {
            ResultChanged += handler;
        }
        public void RemoveResultChanged(EventHandler<ReportDefinition> handler) {
            ResultChanged -= handler;
        }
        public void AddRefreshed(EventHandler handler) {
            Refreshed += handler;
        }
        public void RemoveRefreshed(EventHandler handler) {
            Refreshed -= handler;
        }
        /// <summary>
        /// Icon, Id, Name, Category, Description, Order and IsEnabled are virtual and can be
        /// overridden. Only derived classes can set them.
        /// </summary>
        public virtual System.Drawing.Bitmap Icon {
            get => icon;
            protected set => icon = value;
        }
        public virtual Guid Id {
            get => id;
            protected set => id = value;
        }
        public virtual string Name {
            get => name;
            protected set => name = value;
        }
        public virtual string Category {
            get => category;
            protected set => category = value;
        }
        public virtual string Description {
            get => description;
            protected set => description = value;
        }
        public virtual int Order {
            get => order;
            protected set => order = value;
        }
        public virtual bool IsEnabled {
            get => isEnabled;
            protected set => isEnabled = value;
        }
        /// <summary>
        /// Ordered input descriptors. Hidden entries remain in the list and take their DefaultValue
        /// at execution.
        /// </summary>
        public List<FieldDescriptor> Parameters {
            get => parameters;
            protected set => parameters = value;
        }
        public List<FieldDescriptor> Outputs {
            get => outputs;
            protected set => outputs = value;
        }
        /// <summary>
        /// Normalized execution item: a MethodBase, a Type or plain data. It is assigned only
        /// through SetTarget.
        /// </summary>
        public object Target {
            get => target;
            protected set => target = value;
        }
        public bool IsBound {
            get => isBound;
            protected set => isBound = value;
        }
        /// <summary>
        /// The defaults come from the string table until SetNames replaces Name and Description.
        /// </summary>
        private string name = StringTable.GetString352();
        private string category = StringTable.GetString352();
        private string description = StringTable.GetString1();
        private int order = 1;
        private bool isEnabled = true;
        private List<FieldDescriptor> parameters = new List<FieldDescriptor>();
        private List<FieldDescriptor> outputs = new List<FieldDescriptor>();
        /// <summary>
        /// Parallel to Parameters. Entry i reads the host value for parameter i.
        /// </summary>
        protected List<Func<DataHost, int, object>> inputInvokers = new List<Func<DataHost, int, object>>();
        /// <summary>
        /// Parallel to Outputs. Entry i writes output i into the host.
        /// </summary>
        protected List<Func<DataHost, object, int, bool>> outputInvokers = new List<Func<DataHost, object, int, bool>>();
        /// <summary>
        /// Constructor with no initial setup.
        /// </summary>
        public ComponentBase() {
            if (Target != null) SetTarget(Target, true, true);
        }
        /// <summary>
        /// Constructor with initial MethodBase/Type setup.
        /// </summary>
        public ComponentBase(object value) {
            // A non-null value is bound at once, with notification and with the value remembered
            // as the method.
            if (value != null) SetTarget(value, true, true);
        }
        /// <summary>
        /// The static constructor runs once per application domain. It logs timestamped messages
        /// before and after refreshing the plugin manager, and the initialized flag is set before
        /// the refresh.
        /// </summary>
        static ComponentBase() {
            if (!initialized) {
                Logger.LogInfo(string.Format(StringTable.GetString353(), DateTime.UtcNow));
                initialized = true;
                PluginManager.Refresh();
                Logger.LogInfo(string.Format(StringTable.GetString354(), DateTime.UtcNow));
            }
        }
        /// <summary>
        /// Sets the host instance and refreshes the invokers when its type changes.
        /// </summary>
        public virtual void SetInstance(DataHost host) {
            // A null host is ignored, so the previous host stays in place.
            if (host == null) return;
            Type previousType = instance == null ? null : instance.GetType();
            instance = host;
            // Delegates are rebuilt only when the host's runtime type changes. For example, the
            // first call goes from null to a type and rebuilds, while a second host of the same
            // type keeps the delegates because they receive the host as an argument.
            if (previousType != instance.GetType()) {
                RebuildInputInvokers();
                RebuildOutputInvokers();
            }
        }
        /// <summary>
        /// Marks the component as bound and creates the lookup menu under the current Name. A
        /// selection calls SetTarget with notify and remember both true.
        /// </summary>
        protected void BindSource(IEnumerable<IconStyle> styles) {
            IsBound = true;
            this.inputSource = new LookupMenu(styles, Name);
            this.inputSource.AddSelectionChanged(new EventHandler<object>(OnSourceSelected));
        }
        /// <summary>
        /// Joins a prefix, Category, a separator and Name, each taken from the string table or the
        /// properties.
        /// </summary>
        public virtual string GetQualifiedName() => StringTable.GetString118() + Category + StringTable.GetString96() + Name;
        /// <summary>
        /// Returns true if the passed item can be understood by
        /// multiple execution methods (MethodBase, ProcType, Type
        /// with a Default Constructor).
        /// </summary>
        public virtual bool HasTarget() {
            // Whether the target is executable is decided by ObjectConverter. A null target is
            // never executable.
            if (Target != null) return ObjectConverter.IsExecutable(Target);
            return false;
        }
        /// <summary>
        /// Calls the change event handler.
        /// </summary>
        protected void RaiseRefreshed() {
            // Sends an empty EventArgs to any Refreshed subscribers.
            Refreshed?.Invoke(this, new EventArgs());
        }
        /// <summary>
        /// Calls the parameter change event handler.
        /// </summary>
        protected void RaiseResultChanged(ReportDefinition change) {
            // Does nothing when there are no subscribers.
            ResultChanged?.Invoke(this, change);
        }
        /// <summary>
        /// Adds the parameter (by name) to current parameters in
        /// the position specified.
        /// </summary>
        public virtual bool InsertParameter(int index, string parameterName, Type type = null) {
            // Rejects a null name or a negative index. An index greater than Count makes
            // List.Insert throw.
            if (parameterName == null || index < 0) return false;
            // An existing name is only made visible again, and the index argument is then ignored.
            FieldDescriptor existing = Parameters.Find(p => p.Name == parameterName);
            if (existing != null) existing.IsVisible = true; else {
                FieldDescriptor parameter = DescriptorFactory.Create(parameterName, type, DescriptorKind.Input);
                // The descriptor and its getter are inserted at the same index to keep the two
                // lists aligned. This needs a host, because the getter is built from
                // instance.GetType().
                Parameters.Insert(index, parameter);
                inputInvokers.Insert(index, LookupIndex.CreateGetter(instance.GetType(), parameter.TargetType));
            }
            return true;
        }
        /// <summary>
        /// Removes the parameter (by Name) from current parameters.
        /// </summary>
        public virtual bool DisableParameter(string parameterName) {
            // Hiding keeps the descriptor and its getter in place. The method returns true even
            // when no parameter has that name.
            if (parameterName == null) return false;
            FieldDescriptor parameter = Parameters.Find(p => p.Name == parameterName);
            if (parameter != null) parameter.IsVisible = false;
            return true;
        }
        /// <summary>
        /// Set the specified parameter.
        /// </summary>
        public virtual bool SetParameter(int index, string parameterName = null, Type type = null) {
            // The base CanSetParameter returns false, so this method does nothing unless a derived
            // class allows the edit.
            if (index < 0 || !CanSetParameter(index, parameterName)) return false;
            // An index at or past the end becomes an insert. For example, with 3 parameters, index
            // 3 appends a new one.
            if (Parameters.Count <= index) return InsertParameter(index, parameterName, type);
            if (parameterName != null) Parameters[index].Name = parameterName;
            if (type != null) {
                // The getter is rebuilt only when the type really changes, which keeps the
                // existing delegate otherwise.
                if (type != Parameters[index].TargetType) inputInvokers[index] = LookupIndex.CreateGetter(instance.GetType(), type);
                Parameters[index].TargetType = type;
            }
            return true;
        }
        /// <summary>
        /// Set the active state of each of the dictionary entries to its value.
        /// </summary>
        public virtual bool ApplyInputFlags(Dictionary<string, bool> flags) {
            // A required parameter always becomes visible, and so does an optional parameter
            // missing from flags; an optional parameter present in flags takes its value. For
            // example, with flags {x: false}, optional x is hidden, required x stays visible, and
            // an optional y that is not in flags becomes visible.
            foreach (FieldDescriptor parameter in Parameters) parameter.IsVisible = !(!parameter.IsRequired && flags.ContainsKey(parameter.Name)) || flags[parameter.Name];
            return true;
        }
        /// <summary>
        /// Removes the return type (by Name) from current list.
        /// </summary>
        public bool DisableOutput(string outputName) {
            // Hides the output without removing it. The method returns true even when no output
            // has that name.
            if (outputName == null) return false;
            FieldDescriptor output = Outputs.Find(o => o.Name == outputName);
            if (output != null) output.IsVisible = false;
            return true;
        }
        /// <summary>
        /// Set the active state of each of the dictionary entries to its value.
        /// </summary>
        public virtual bool ApplyOutputFlags(Dictionary<string, bool> flags) {
            // Uses the same rule as ApplyInputFlags: a required output, or one missing from flags,
            // becomes visible, and any other takes its flag.
            foreach (FieldDescriptor output in Outputs) output.IsVisible = !(!output.IsRequired && flags.ContainsKey(output.Name)) || flags[output.Name];
            return true;
        }
        public virtual void OnLoaded() {
        }
        /// <summary>
        /// Determines if the UI for return types can be editable
        /// on the parent Widget.
        /// </summary>
        public virtual bool AllowsInsert() => false;
        /// <summary>
        /// Determines if the UI for Parameters can be editable
        /// on the parent Widget.
        /// </summary>
        public virtual bool AllowsRemove() => false;
        /// <summary>
        /// Returns the status of the parameter by (by Name).
        /// </summary>
        public virtual bool IsParameterEnabled(string parameterName) {
            // An optional parameter counts as enabled, meaning the user may toggle it. A required
            // or unknown parameter does not.
            FieldDescriptor parameter = Parameters.Find(p => p.Name == parameterName);
            if (parameter != null) return !parameter.IsRequired;
            return false;
        }
        /// <summary>
        /// Returns the status of the return type (by Name).
        /// </summary>
        public virtual bool IsOutputEnabled(string outputName) {
            // With fewer than two outputs, nothing can be toggled, so the single output is never
            // enabled.
            if (Outputs.Count < 2) return false;
            FieldDescriptor output = Outputs.Find(o => o.Name == outputName);
            if (output != null) return !output.IsRequired;
            return false;
        }
        /// <summary>
        /// Determines if a Parameter can be added or
        /// name (optionally) changed using a dialog or control.
        /// </summary>
        public virtual bool CanSetParameter(int index, string parameterName) => false;
        /// <summary>
        /// Sets the Execution contents of current CBA from string produced
        /// via Serialize().
        /// </summary>
        public virtual bool LoadFromText(string text) {
            // Text equal to the string-table value that Serialize returns on failure is accepted
            // without change.
            if (text == StringTable.GetString1()) return true;
            try {
                // Plain data that does not parse as a record is bound as a raw value, without
                // notification.
                object parsed = BsonExtensions.ParseTaggedText(text);
                EntityRecord record = parsed as EntityRecord;
                if (record == null) {
                    isRawValue = true;
                    SetTarget(parsed, false, true);
                    return true;
                }
                object loadedTarget = null;
                List<FieldDescriptor> loadedParameters, loadedOutputs;
                // A record carries up to three entries. When the target entry is missing, the
                // lists alone are used to rebuild or resolve a target.
                SplitSerializedLists(record, out loadedTarget, out loadedParameters, out loadedOutputs);
                if (loadedTarget == null) loadedTarget = ResolveLoadedTarget(text, loadedParameters, loadedOutputs);
                // When no target can be resolved, the method still returns true, because
                // ResolveLoadedTarget has already installed the loaded lists.
                if (loadedTarget != null) return ApplyLoadedState(loadedTarget, loadedParameters, loadedOutputs);
                return true;
            } catch {
                // Any failure in parsing, splitting or applying is logged with this component's
                // text and reported as false.
                Logger.LogError(string.Format(StringTable.GetString355(), this));
                return false;
            }
        }
        /// <summary>
        /// Decode the Execution item, Parameters, and ReturnTypes from the record.
        /// </summary>
        protected virtual void SplitSerializedLists(EntityRecord record, out object loadedTarget, out List<FieldDescriptor> loadedParameters, out List<FieldDescriptor> loadedOutputs) {
            loadedTarget = null;
            // Reads the keys under which Serialize writes the target, the parameters and the
            // outputs. A missing list comes back as null.
            record.Properties.TryGetValue(StringTable.GetString356(), out loadedTarget);
            object parameterValues;
            // Only FieldDescriptor items are kept. A value that is not enumerable makes OfType
            // throw, and LoadFromText turns that into a false result.
            if (record.Properties.TryGetValue(StringTable.GetString357(), out parameterValues)) loadedParameters = (parameterValues as IEnumerable).OfType<FieldDescriptor>().ToList(); else loadedParameters = null;
            object outputValues;
            if (record.Properties.TryGetValue(StringTable.GetString358(), out outputValues)) {
                loadedOutputs = (outputValues as IEnumerable).OfType<FieldDescriptor>().ToList();
                return;
            }
            loadedOutputs = null;
        }
        /// <summary>
        /// Refresh the entire CBA.
        /// </summary>
        protected bool ApplyLoadedState(object loadedTarget, List<FieldDescriptor> loadedParameters, List<FieldDescriptor> loadedOutputs) {
            // SetTarget rebuilds fresh lists from the target without notification, and the saved
            // visibility is then laid over them.
            SetTarget(loadedTarget, false, true);
            // Grouping by name keeps the first saved entry for each name, because ToDictionary
            // would throw on duplicates. For example, a list of a(visible) followed by a(hidden)
            // gives {a: true}.
            if (loadedParameters != null) ApplyInputFlags(loadedParameters.GroupBy(p => p.Name).Select(g => g.First()).ToDictionary(p => p.Name, p => p.IsVisible));
            if (loadedOutputs != null) ApplyOutputFlags(loadedOutputs.GroupBy(o => o.Name).Select(g => g.First()).ToDictionary(o => o.Name, o => o.IsVisible));
            ReportDefinition change = new ReportDefinition() {
                Root = ChangeKind.Loaded,
                Header = new ReportHeader() { Name = this.Name, Subtitle = Description },
                Rows = ApiScanner.DiffMembers(Parameters, loadedParameters, true).Where(c => c.Descriptor.IsVisible).ToList(),
                Columns = ApiScanner.DiffMembers(Outputs, loadedOutputs, true).Where(c => c.Descriptor.IsVisible).ToList()
            };
            List<ChangeItem> changes = change.Rows.Concat(change.Columns).ToList();
            // Aggregate without a seed would throw on an empty sequence, so the join runs only
            // when there is at least one change. The descriptions are joined with a string-table
            // separator.
            if (changes.Count > 0) Logger.LogWarning(StringTable.GetString359() + changes.Select(c => StringTable.GetChangePrefix() + ApiScanner.DescribeChange(c)).Aggregate((first, second) => first + StringTable.GetString56() + second));
            RaiseResultChanged(change);
            return true;
        }
        /// <summary>
        /// Sets and adjust the production component, parameters, and/or return type.
        /// </summary>
        protected object ResolveLoadedTarget(string text, List<FieldDescriptor> loadedParameters, List<FieldDescriptor> loadedOutputs) {
            object resolved = null;
            // Resolution from the saved state is attempted only when exactly one output was saved.
            if (loadedOutputs != null && loadedOutputs.Count == 1) resolved = ResolveGenericTarget(text, loadedParameters, loadedOutputs);
            if (resolved == null) {
                // Without a resolved target, the saved lists are installed directly. Their
                // delegates and menus are then rebuilt so that all four stay consistent.
                if (loadedParameters != null) Parameters = loadedParameters;
                if (loadedOutputs != null) Outputs = loadedOutputs;
                RebuildInputInvokers();
                RebuildOutputInvokers();
                CreateInputView();
                CreateOutputView();
            }
            return resolved;
        }
        /// <summary>
        /// Special case where there is only a single return type. However, it was serialized with GetType serializer.
        /// </summary>
        protected object ResolveGenericTarget(string text, List<FieldDescriptor> loadedParameters, List<FieldDescriptor> loadedOutputs) {
            object resolved = null;
            // Parses the text again after a string-table substitution, then looks under the target
            // key for a nested record whose marker property equals a specific string-table value.
            EntityRecord record = BsonExtensions.ParseTaggedText(text.Replace(StringTable.GetString360(), StringTable.GetString361())) as EntityRecord;
            if (record != null && loadedOutputs.Count == 1 && record.Properties.ContainsKey(StringTable.GetString356())) {
                EntityRecord targetRecord = record.Properties[StringTable.GetString356()] as EntityRecord;
                if (targetRecord != null && targetRecord.Properties.ContainsKey(StringTable.GetString361()) && (string)targetRecord.Properties[StringTable.GetString361()] == StringTable.GetString362()) {
                    Type outputType = loadedOutputs.First().TargetType;
                    // The single output type must be a concrete, non-enum class that is neither
                    // primitive nor a collection and does not implement the interface named in the
                    // string table. Only such a type can be built from its properties.
                    if (!ObjectConverter.IsPrimitive(outputType) && !ObjectConverter.IsCollection(outputType)) if (outputType?.GetInterface(StringTable.GetString195()) == null && !outputType.IsEnum && !outputType.IsAbstract) {
                        // Property names are lowercased so that parameter names can be matched
                        // regardless of case.
                        Dictionary<string, PropertyInfo> properties = outputType.GetProperties().ToDictionary(p => p.Name.ToLower(), p => p);
                        foreach (FieldDescriptor parameter in loadedParameters) {
                            string key = parameter.Name.ToLower();
                            // A name match with the same type takes the property's casing.
                            // Otherwise a parameter is renamed only when exactly one property has
                            // its type. For example, parameter "w" of type int maps to "Width"
                            // only if Width is the sole int property.
                            if (properties.ContainsKey(key) && parameter.TargetType == properties[key].PropertyType) parameter.Name = properties[key].Name; else {
                                List<PropertyInfo> matches = properties.Values.Where(p => p.PropertyType == parameter.TargetType).ToList();
                                if (matches.Count == 1) parameter.Name = matches[0].Name;
                            }
                        }
                        resolved = outputType;
                        // The constructor invoker is built from the renamed parameters, so their
                        // names line up with the output type's properties.
                        if (resolved is Type) invoker = LookupIndex.CreateConstructor((Type)resolved, loadedParameters);
                    }
                }
            }
            return resolved;
        }
        /// <summary>
        /// Collects the inputs, executes the target and distributes the outputs.
        /// </summary>
        public virtual bool Execute() {
            // Starts the execution session before the inputs are read. A null from CollectInputs
            // means a read failed, and the target is not invoked.
            Logger.BeginExecution();
            List<object> inputs = CollectInputs();
            if (inputs == null) return false;
            object result = cachedResult;
            // The base ConfirmInputs returns true, so the target is invoked on every call unless a
            // derived class returns false to reuse the cached result.
            if (cachedResult == null || ConfirmInputs(inputs, ref result)) {
                try {
                    result = InvokeTarget(inputs);
                    cachedResult = result;
                } catch (Exception ex) {
                    // An exception from the target is reported and turned into false. In that
                    // case, nothing is distributed and cachedResult keeps its earlier value.
                    LookupIndex.ReportException(ex);
                    return false;
                }
            }
            // Distribution runs with either the new result or the reused one.
            return DistributeOutputs(result);
        }
        /// <summary>
        /// Executes the current invoker with the specified arguments.
        /// </summary>
        public virtual object InvokeTarget(List<object> arguments) {
            if (invoker != null) {
                try {
                    // The arguments are passed in Parameters order, hidden defaults included.
                    object result = invoker.Invoke(arguments.ToArray());
                    return result;
                } catch (InvalidCastException) {
                    // A cast failure is retried only for a generic MethodInfo. The remembered
                    // method is used here, not the normalized Target.
                    MethodInfo methodInfo = method as MethodInfo;
                    if (methodInfo != null && methodInfo.IsGenericMethod) {
                        // The concrete method is built from the runtime argument types, and a null
                        // argument contributes a null type. The new invoker replaces the old one
                        // for later calls.
                        MethodInfo concreteMethod = Logger.MakeConcreteMethod(methodInfo, arguments.Select(a => a?.GetType()).ToList());
                        invoker = EnumFormatter.CreateInvoker(concreteMethod);
                        object result = invoker.Invoke(arguments.ToArray());
                        return result;
                    }
                    // Any other cast failure propagates to Execute.
                    throw;
                } finally {
                    // The progress UI is reset on every exit, a rethrow included, so that the
                    // block on input is released.
                    EndInvocation();
                }
            } else {
                // With no invoker, the outcome is a warning when there are no parameters and an
                // error otherwise. Both paths return null.
                if (Parameters.Count <= 0) {
                    Logger.LogWarning(StringTable.GetString363());
                    return null;
                }
                Logger.LogError(StringTable.GetString364());
                return null;
            }
        }
        /// <summary>
        /// Get the parameters needed for execution by processing delegate list.
        /// </summary>
        protected virtual List<object> CollectInputs() {
            List<object> inputs = new List<object>();
            try {
                int visibleIndex = 0;
                // Visible parameters are read at a running slot, and hidden ones use DefaultValue
                // without advancing it. For example, with [a visible, b hidden, c visible], a is
                // read at slot 0, b takes its default and c is read at slot 1.
                for (int index = 0; index < inputInvokers.Count; index++) {
                    object value = null;
                    if (Parameters[index].IsVisible) {
                        // The entry count is taken before reading, so that only errors raised
                        // during this read are checked afterward.
                        int errorCount = Cloner.GetLogEntries().Count();
                        try {
                            value = inputInvokers[index].Invoke(instance, visibleIndex);
                            // A value counts as empty when it is null, when its text equals a
                            // string-table value, or when it is an enumerable whose items are all
                            // null, which includes an empty enumerable.
                            if (value == null || value.ToString() == StringTable.GetString1() || value is IEnumerable && ((IEnumerable)value).Cast<object>().All(v => v == null)) {
                                string helpText = Parameters[index].HelpText;
                                if (!string.IsNullOrEmpty(helpText)) Logger.LogInfo(helpText);
                                // A new prefixed error logged during this read turns an empty
                                // value into an exception, which sends it to the generic-type
                                // fallback below.
                                if (Cloner.GetLogEntries().Skip(errorCount).Where(e => e.Data == MessageKind.Error).Where(e => e.Summary.StartsWith(StringTable.GetErrorPrefix())).Count() > 0) throw new Exception();
                            }
                        } catch (Exception) {
                            // The declared method parameter type is found after skipping the
                            // instance slot. For the instance slot of a non-static method, the
                            // index becomes -1, so no type is found and the exception is rethrown.
                            Type parameterType = GetInputParameterType(method, GetMethodParameterIndex(index));
                            MethodInfo methodInfo = method as MethodInfo;
                            if (parameterType != null && parameterType.IsGenericType && methodInfo != null && methodInfo.IsGenericMethod) {
                                // Before the retry, the errors logged by the failed read are
                                // removed, so that only the retry's outcome is reported.
                                Logger.RemoveEntries(Cloner.GetLogEntries().Skip(errorCount).ToList());
                                InferInputType(index);
                                // The retry reads the same slot with a getter for the inferred
                                // runtime type. A second failure goes to the outer handler.
                                value = inputInvokers[index].Invoke(instance, visibleIndex);
                            } else throw;
                        }
                        visibleIndex++;
                    } else {
                        string helpText = Parameters[index].HelpText;
                        if (!string.IsNullOrEmpty(helpText)) Logger.LogInfo(helpText);
                        value = Parameters[index].DefaultValue;
                    }
                    inputs.Add(value);
                }
            } catch (Exception ex) {
                // A failure of any input aborts the whole collection. The message describes the
                // target only when it was loaded as a raw value.
                if (isRawValue) LookupIndex.LogError(ex, StringTable.GetString365() + EnumFormatter.Describe(Target, true) + StringTable.GetString56()); else LookupIndex.LogError(ex, StringTable.GetString366());
                return null;
            }
            return inputs.ToList();
        }
        /// <summary>
        /// Execute delegate list to set return types and parameters.
        /// </summary>
        protected virtual bool DistributeOutputs(object result) {
            try {
                int visibleIndex = 0;
                for (int index = 0; index < outputInvokers.Count; index++) {
                    // A single output receives the whole result, while several outputs each take
                    // the item at their own index. For example, a two-item result sends item 0 to
                    // output 0 and item 1 to output 1.
                    object value = outputInvokers.Count == 1 ? result : Cloner.GetItemAt(result, index);
                    try {
                        // A hidden output is skipped and does not advance the host slot.
                        if (Outputs[index].IsVisible) {
                            outputInvokers[index].Invoke(instance, value, visibleIndex);
                            visibleIndex++;
                        }
                    } catch (Exception) {
                        // Uses the declared return type, or for a multi-return method the generic
                        // argument at this index, to decide whether a retry is possible.
                        Type outputType = GetGenericArgumentType(method, index);
                        if (outputType != null && outputType.IsGenericType) {
                            // A generic output type gets a setter built from the runtime value
                            // type, written at the running slot. A null value throws here.
                            outputInvokers[index] = LookupIndex.CreateSetter(instance.GetType(), value.GetType(), IsEnabled);
                            outputInvokers[index].Invoke(instance, value, visibleIndex);
                            visibleIndex++;
                        } else throw;
                    }
                }
            } catch (Exception ex) {
                // Outputs written before a failure stay written. The failure itself is logged and
                // reported as false.
                LookupIndex.LogError(ex, StringTable.GetString367());
                return false;
            }
            return true;
        }
        /// <summary>
        /// Special case where a generic function is passed but the design time version
        /// uses an ICollection, ObservableCollection&lt;T&gt;, and/or List&lt;T&gt; where the types are not
        /// the actual element types. Eg ObservableCollection&lt;IEnumerable&lt;XYZ&gt;&gt;, where
        /// all the elements have a common base type.
        /// </summary>
        protected void InferInputType(int index) {
            Type inputType = typeof(object);
            List<object> items;
            // The host numbers only the visible inputs, so its data is read at the visible slot.
            int slot = Parameters.Take(index).Count(p => p.IsVisible);
            // The nesting depth of the declared parameter type decides the shape: 0 for a single
            // item, 1 for a list, and anything deeper for a list of lists.
            switch (Cloner.GetTypeInfo(GetInputParameterType(method, GetMethodParameterIndex(index))).Depth) {
            case 0:
                // A single item is typed by its runtime value.
                inputType = instance.GetItem<object>(slot).GetType();
                break;
            case 1:
                items = instance.GetList<object>(slot);
                // A list is typed by its first element. For example, a list of strings gives
                // List<string>, and an empty list falls back to List<object>.
                if (items.Count == 0) inputType = typeof(List<object>); else inputType = typeof(List<>).MakeGenericType(new Type[] { items[0].GetType() });
                break;
            default:
                List<List<object>> nestedItems = instance.GetNestedList<object>(slot);
                // A nested list is typed by its first inner element. An empty outer list or an
                // empty first inner list falls back to List<List<object>>.
                if (nestedItems.Count == 0 || nestedItems[0].Count == 0) inputType = typeof(List<List<object>>); else {
                    Type innerType = typeof(List<>).MakeGenericType(new Type[] { nestedItems[0][0].GetType() });
                    inputType = typeof(List<>).MakeGenericType(new Type[] { innerType });
                }
                break;
            }
            // Only this getter is replaced. The other slots keep their delegates.
            inputInvokers[index] = LookupIndex.CreateGetter(instance.GetType(), inputType);
        }
        /// <summary>
        /// Get the execution type for the indexed MethodBase item or simply the only Type and index 0.
        /// </summary>
        protected Type GetInputParameterType(object item, int index) {
            // For a method, a negative index or one past the last parameter yields null.
            if (item is MethodBase) {
                ParameterInfo[] parameterInfos = ((MethodBase)item).GetParameters();
                if (index >= 0 && parameterInfos.Count() > index) return parameterInfos[index].ParameterType;
                return null;
            }
            if (item is Type) {
                // For a type, the index refers to its public properties in reflection order.
                PropertyInfo[] properties = ((Type)item).GetProperties();
                if (properties.Count() > index) return properties[index].PropertyType;
            }
            return null;
        }
        private int GetMethodParameterIndex(int index) {
            // For example, for a non-static method, list index 2 maps to method parameter 1, while
            // a static method keeps the same index.
            MethodInfo methodInfo = method as MethodInfo;
            // The instance slot added by BuildParameters has no matching method parameter.
            return methodInfo != null && !methodInfo.IsStatic ? index - 1 : index;
        }
        /// <summary>
        /// Get the return type of the current MethodBase (by index or only return type).
        /// </summary>
        protected Type GetGenericArgumentType(object item, int index) {
            if (item is MethodBase) {
                MethodBase methodBase = item as MethodBase;
                // For a multi-return method, each output maps to one generic argument of the
                // return type, and an index past the last argument yields null.
                if (ObjectConverter.IsMultiReturn(methodBase)) {
                    Type[] argumentTypes = ObjectConverter.GetReturnType(methodBase).GenericTypeArguments;
                    if (argumentTypes.Count() > index) return argumentTypes[index];
                    return null;
                }
                // For a single return, the full return type is given whatever the index.
                return ObjectConverter.GetReturnType(methodBase);
            }
            // A type target is its own output type.
            if (item is Type) return item as Type;
            return null;
        }
        /// <summary>
        /// Allow tweaking parameters before execution.
        /// </summary>
        protected virtual bool ConfirmInputs(List<object> inputs, ref object result) => true;
        /// <summary>
        /// Reset progress UI and unblock mouse keyboard.
        /// </summary>
        protected void EndInvocation() {
            // Called by InvokeTarget on every exit from the invoker path.
            Logger.ResetProgress();
            Logger.BlockInput(false);
        }
        /// <summary>
        /// Set the name and fully qualified name for the current execution item.
        /// </summary>
        protected virtual void SetNames() {
            // The dynamic call chooses the overload by Target's runtime type, so a MethodBase, a
            // Type and any other value each get different handling.
            SetNames((dynamic)Target);
        }
        /// <summary>
        /// Update the production with the specified MethodBase.
        /// </summary>
        protected virtual void SetNames(MethodBase methodBase) {
            if (methodBase == null) return;
            // A method is named after itself, and a constructor after its declaring type. Any
            // other MethodBase falls back to a string-table name.
            if (methodBase is MethodInfo) Name = methodBase.Name; else if (methodBase is ConstructorInfo) Name = methodBase.DeclaringType.Name; else Name = StringTable.GetString368();
            Description = ObjectConverter.GetFullName(methodBase, true);
        }
        /// <summary>
        /// Update the production with the specified Type.
        /// </summary>
        protected virtual void SetNames(Type type) {
            // AddEntry(Type) later names the output after the first letter of this Name.
            Name = type.Name;
            Description = ObjectConverter.GetFullName(type);
        }
        /// <summary>
        /// Update the production with the specified object.
        /// </summary>
        protected virtual void SetNames(object value) {
        }
        /// <summary>
        /// Adjust the Delegate, arguments and parameters for the item in Target.
        /// </summary>
        protected virtual void BuildParameters() {
            // The dynamic call dispatches on Target's runtime type, in the same way as SetNames.
            BuildParameters((dynamic)Target);
        }
        /// <summary>
        /// Adjust the Delegate, arguments and parameters for the item in the MethodBase passed.
        /// </summary>
        protected virtual void BuildParameters(MethodBase methodBase) {
            if (methodBase == null) {
                // A null method leaves an empty parameter list.
                Parameters = new List<FieldDescriptor>();
                return;
            }
            List<TagsAttribute> tagAttributes = methodBase.GetCustomAttributes<TagsAttribute>().ToList();
            Dictionary<string, string> descriptions = ObjectConverter.GetParameterDescriptions(methodBase);
            Dictionary<string, ConfigOptions> options = Cloner.GetParameterOptions(methodBase);
            Parameters = methodBase.GetParameters().Select(parameterInfo => {
                // Each parameter takes its description when one exists and a string-table default
                // otherwise. Options marked Hidden start invisible, and a tags attribute with the
                // same name adds its tags as a component.
                FieldDescriptor descriptor = DescriptorFactory.Create(parameterInfo, descriptions.ContainsKey(parameterInfo.Name) ? descriptions[parameterInfo.Name] : StringTable.GetString1());
                if (options.ContainsKey(parameterInfo.Name) && options[parameterInfo.Name] == ConfigOptions.Hidden) descriptor.IsVisible = false;
                TagsAttribute tagAttribute = tagAttributes.FirstOrDefault(t => t.Name == descriptor.Name);
                if (tagAttribute != null) descriptor.Components.Add(new TagContainer() { Tags = tagAttribute.Tags });
                return descriptor;
            }).ToList();
            // An instance method gets a required slot for the object it is called on, inserted in
            // front and named after the lowercased declaring type. For example, Foo.Bar(int x)
            // gives the parameters [foo, x].
            if (methodBase is MethodInfo && !methodBase.IsStatic) Parameters.Insert(0, new FieldDescriptor() { Name = methodBase.DeclaringType.Name.ToLower(), TargetType = methodBase.DeclaringType, Label = StringTable.GetString1(), Mode = DescriptorKind.Input, IsEnabled = false, DefaultValue = DBNull.Value, IsRequired = true });
        }
        /// <summary>
        /// Adjust the Delegate, arguments and parameters for the item in the Type passed.
        /// </summary>
        protected virtual void BuildParameters(Type type) {
            // The type needs a public parameterless constructor. The default instance supplies
            // each property's default value.
            object defaultInstance = Activator.CreateInstance(type);
            string[] excludedNames = new string[] { StringTable.GetString185(), StringTable.GetString188(), StringTable.GetString190(), StringTable.GetString369() };
            IEnumerable<FieldDescriptor> descriptors = type.GetProperties().Select(p => DescriptorFactory.Create(p, defaultInstance));
            // Properties whose names appear in the four string-table exclusions do not become
            // parameters.
            Parameters = descriptors.Where(d => !excludedNames.Contains(d.Name)).ToList();
        }
        /// <summary>
        /// Ignore if not a specific type of object in derived class.
        /// </summary>
        protected virtual void BuildParameters(object value) {
        }
        /// <summary>
        /// Set the active MethodBase, MethodBases parameters, and return type.
        /// </summary>
        public virtual void SetTarget(object value, bool notify = true, bool remember = true) {
            // A null value is ignored, so the current binding stays in place.
            if (value == null) return;
            // When remember is false, the previous raw method is kept while Target changes.
            if (remember) method = value;
            // A generic method or type definition becomes its concrete form through
            // TypeExtensions. Any other value, including a constructor, is kept unchanged.
            Target = NormalizeTarget((dynamic)value);
            // The old lists are copied before they are rebuilt, so that the report can diff old
            // against new.
            List<FieldDescriptor> previousParameters = Parameters.ToList();
            List<FieldDescriptor> previousOutputs = Outputs.ToList();
            // The order matters: names come first because AddEntry(Type) uses Name, the parameter
            // list comes before the constructor invoker that is shaped by it, and the lists come
            // before the menus and delegates built from them.
            SetNames();
            BuildParameters();
            AddEntry();
            CreateInputView();
            CreateOutputView();
            ResolveInvoker();
            RebuildInputInvokers();
            RebuildOutputInvokers();
            // LoadFromText passes notify as false and raises its own Loaded report instead.
            if (notify) RaiseResultChanged(new ReportDefinition() {
                Root = ChangeKind.TargetChanged,
                Header = new ReportHeader() { Name = this.Name, Subtitle = Description },
                Rows = ApiScanner.DiffMembers(Parameters, previousParameters, true).Where(c => c.Descriptor.IsVisible).ToList(),
                Columns = ApiScanner.DiffMembers(Outputs, previousOutputs, true).Where(c => c.Descriptor.IsVisible).ToList()
            });
        }
        /// <summary>
        /// Convert the value to a Callable
        /// </summary>
        protected virtual object NormalizeTarget(MethodInfo methodInfo) {
            if (methodInfo == null) return null;
            // Only an open generic definition is converted, and a closed or non-generic method is
            // returned as is.
            if (methodInfo.IsGenericMethodDefinition) return App.Reflection.TypeExtensions.ToConcreteType(methodInfo);
            return methodInfo;
        }
        /// <summary>
        /// Convert the value to a Type
        /// </summary>
        protected virtual object NormalizeTarget(Type type) {
            if (type == null) return null;
            // Only an open generic type definition is converted, and any other type is returned as
            // is.
            if (type.IsGenericTypeDefinition) return App.Reflection.TypeExtensions.ToConcreteType(type);
            return type;
        }
        /// <summary>
        /// Convert the value to generic Object.
        /// </summary>
        protected virtual object NormalizeTarget(object value) => value;
        /// <summary>
        /// Set the execution return types using active MethodBase.
        /// </summary>
        protected virtual void AddEntry() {
            // Dispatches on Target's runtime type, in the same way as SetNames and
            // BuildParameters.
            AddEntry((dynamic)Target);
        }
        /// <summary>
        /// Set the return type using the MethodBase passed.
        /// </summary>
        protected virtual void AddEntry(MethodBase methodBase) {
            // A null method leaves an empty output list.
            if (methodBase == null) {
                Outputs = new List<FieldDescriptor>();
                return;
            }
            if (ObjectConverter.IsMultiReturn(methodBase)) {
                Type[] argumentTypes = ObjectConverter.GetReturnType(methodBase).GenericTypeArguments;
                List<HandlerAttribute> handlers = ObjectConverter.GetHandlerAttributes(methodBase);
                // When the handler attributes match the generic arguments one for one, they supply
                // each output's name and label.
                if (argumentTypes.Length == handlers.Count) {
                    Outputs = handlers.Select((handler, index) => new FieldDescriptor() { Name = handler.Group, TargetType = argumentTypes[index], Label = handler.Label, Mode = DescriptorKind.Output }).ToList();
                    return;
                }
                // Otherwise each output is named after the first letter of its element type's
                // name, so two outputs of type List<Point> would both be named "P".
                Outputs = argumentTypes.Select(t => new FieldDescriptor() { Name = Cloner.GetTypeInfo(t).ElementType.Name.Substring(0, 1), TargetType = t, Label = StringTable.GetString1(), Mode = DescriptorKind.Output }).ToList();
                return;
            }
            // The element type is used only to check for void and to build the fallback name. The
            // output's TargetType keeps the full return type.
            Type returnType = Cloner.GetTypeInfo(ObjectConverter.GetReturnType(methodBase)).ElementType;
            // A void method returns here and leaves Outputs as they were.
            if (returnType == typeof(void)) return;
            string returnName = ObjectConverter.GetReturnName(methodBase);
            // A method without a return name is named after its element type's first letter. For
            // example, a method returning List<Point> gives an output named "P" of type
            // List<Point>.
            Outputs = new List<FieldDescriptor>() { new FieldDescriptor() { Name = returnName == StringTable.GetString1() ? returnType.Name.Substring(0, 1) : returnName, TargetType = ObjectConverter.GetReturnType(methodBase), Label = ObjectConverter.GetReturnDescription(methodBase), Mode = DescriptorKind.Output, IsRequired = true } };
        }
        /// <summary>
        /// Set the return type using the Type passed.
        /// </summary>
        protected virtual void AddEntry(Type type) => Outputs = new List<FieldDescriptor>() { new FieldDescriptor() { TargetType = type, Mode = DescriptorKind.Output, Name = this.Name.Substring(0, 1), Label = ObjectConverter.GetFullName(type), IsRequired = true } };
        /// <summary>
        /// Do nothing for derived classes.
        /// </summary>
        protected virtual void AddEntry(object value) {
        }
        /// <summary>
        /// Handle the delegate handler for notifying changes.
        /// </summary>
        protected virtual void CreateInputView() {
            // A new menu is built over the current list, and its selection changes become
            // InputsChanged reports.
            inputView = new CheckMenu(Parameters);
            inputView.SelectionChanged += new EventHandler<List<int>>(OnInputSelectionChanged);
        }
        /// <summary>
        /// Handle the delegate handler for notifying changes.
        /// </summary>
        protected virtual void CreateOutputView() {
            // A new menu is built over the current list, and its selection changes become
            // OutputsChanged reports.
            outputView = new CheckMenu(Outputs);
            outputView.SelectionChanged += new EventHandler<List<int>>(OnOutputSelectionChanged);
        }
        /// <summary>
        /// Serializes current CBA to text.
        /// </summary>
        public virtual string Serialize() {
            try {
                // The remembered raw method is preferred over the normalized Target. The keys are
                // the same ones SplitSerializedLists reads back.
                return BsonExtensions.ToJsonText(new EntityRecord() { Properties = { [StringTable.GetString356()] = method != null ? method : Target, [StringTable.GetString357()] = Parameters, [StringTable.GetString358()] = Outputs } });
            } catch {
                Logger.LogError(string.Format(StringTable.GetString370(), this));
                // The failure value is the same string-table text that LoadFromText accepts as a
                // no-op.
                return StringTable.GetString1();
            }
        }
        private void OnSourceSelected(object sender, object value) => SetTarget(value, true, true);
        /// <summary>
        /// Each changed index becomes a row, so several toggles produce a single report.
        /// </summary>
        private void OnInputSelectionChanged(object sender, List<int> indices) => RaiseResultChanged(new ReportDefinition() { Root = ChangeKind.InputsChanged, Rows = indices.Select(index => CreateInputChange(index)).ToList() });
        private ChangeItem CreateInputChange(int index) {
            // A visible parameter is reported with its sibling index from ApiScanner. A hidden one
            // is reported as a border entry that carries its descriptor.
            if (Parameters[index].IsVisible) return new ColumnSpec() { Width = ApiScanner.FindSiblingIndex(Parameters, index), Name = Parameters[index].Name, Format = Parameters[index] };
            return new BorderSpec() { Name = Parameters[index].Name, Border = Parameters[index] };
        }
        private void OnOutputSelectionChanged(object sender, List<int> indices) => RaiseResultChanged(new ReportDefinition() { Root = ChangeKind.OutputsChanged, Columns = indices.Select(index => CreateOutputChange(index)).ToList() });
        private ChangeItem CreateOutputChange(int index) {
            // Follows the same rule for outputs: a visible output is reported with its sibling
            // index, and a hidden one as a border entry.
            if (Outputs[index].IsVisible) return new ColumnSpec() { Width = ApiScanner.FindSiblingIndex(Outputs, index), Name = Outputs[index].Name, Format = Outputs[index] };
            return new BorderSpec() { Name = Outputs[index].Name, Border = Outputs[index] };
        }
    }
}
