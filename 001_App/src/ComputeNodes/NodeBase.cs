/*
 * Wraps a reflected method, constructor or type as a runnable node whose inputs and outputs are
 * described by ColumnSpec lists. SetTarget derives the name, signature, input and output specs,
 * selection menus, compiled invoker, and the per-column getters and setters from the target. Run
 * then reads arguments from the IListFactory instance, invokes, and writes results back. Inputs
 * must stay index-aligned with inputGetters, and Outputs with outputSetters. Every structural
 * change raises the Changed event with a Section whose Layout tells its source: South for
 * SetTarget, East for loaded state, West for input selection and Up for output selection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using App.Attachments;
using App.Attributes;
using App.Autocomplete;
using App.CheckMenus;
using App.Contracts3;
using App.Queries;
using App.Serialization;
using Diagnostics;
using Model.Sides;
using ObjectDiffing;
using Reflection.Documentation;
using Resources;
using ContextMenu = System.Windows.Controls.ContextMenu;
using ToolStripDropDown = System.Windows.Forms.ToolStripDropDown;

namespace ComputeNodes
{
	/// <summary>
	/// Holds its own delegate fields for the Changed and Notified events, managed through the Add
	/// and Remove methods below.
	/// </summary>
	public abstract class NodeBase
	{
		/// <summary>
		/// Receives the Section describing which inputs and outputs changed; OnChanged raises it.
		/// </summary>
		private EventHandler<Section> changed;
		private EventHandler notified;
		protected static bool initialized;

		/// <summary>
		/// Compiled by ResolveInvoker from Target. A generic method is recompiled and replaced when
		/// a call fails with InvalidCastException.
		/// </summary>
		protected Func<object[], object> invoker = null;
		/// <summary>
		/// One reader per entry of Inputs, at the same index; CollectArguments walks this list and
		/// looks up Inputs[index] alongside it.
		/// </summary>
		protected List<Func<IListFactory, int, object>> inputGetters = new List<Func<IListFactory, int, object>>();
		/// <summary>
		/// One writer per entry of Outputs, at the same index; DistributeResults relies on that
		/// alignment.
		/// </summary>
		protected List<Func<IListFactory, object, int, bool>> outputSetters = new List<Func<IListFactory, object, int, bool>>();
		protected MenuCache inputSource = null;
		protected CheckMenuManager inputSelection = null;
		protected CheckMenuManager outputSelection = null;
		/// <summary>
		/// The value last given to SetTarget with remember set, before normalization; SaveState
		/// stores it and generic recovery inspects its parameter and return types.
		/// </summary>
		protected object origin = null;
		protected IListFactory instance = null;
		/// <summary>
		/// Set when loaded state is not an entity, so argument failures are logged with the
		/// target's text.
		/// </summary>
		protected bool isLoose = false;
		/// <summary>
		/// The last computed result, kept so Run can skip recomputation when ShouldRecompute allows
		/// it.
		/// </summary>
		protected object lastResult = null;

		public virtual System.Drawing.Bitmap Icon { get; protected set; }
		/// <summary>The icon field the nodes' Icon overrides keep.</summary>
		protected System.Drawing.Bitmap icon;

		public virtual Guid NodeId { get; protected set; }

		public virtual string Name { get; protected set; } = StringTable.Text417();

		public virtual string Namespace { get; protected set; } = StringTable.Text417();

		public virtual string Signature { get; protected set; } = StringTable.Text010();

		public virtual int Priority { get; protected set; } = 1;

		public virtual bool AllowCoercion { get; protected set; } = true;

		public List<ColumnSpec> Inputs { get; protected set; } = new List<ColumnSpec>();

		public List<ColumnSpec> Outputs { get; protected set; } = new List<ColumnSpec>();

		public object Target { get; protected set; } = null;

		public bool IsBound { get; protected set; } = false;

		public NodeBase()
		{
			if (Target != null) SetTarget(Target, true, true);
		}

		public NodeBase(object target)
		{
			// A null target leaves the node empty until SetTarget or LoadState supplies one.
			if (target != null) SetTarget(target, true, true);
		}

		static NodeBase()
		{
			// Runs the log folder setup and startup routine before any node is used.
			initialized = false;
			if (!initialized)
			{
				initialized = true;
				SessionLog.InitializeLogFolder();
				StartupState.Startup();
			}
		}

		public virtual void ShowContextMenu(ToolStripDropDown menu)
		{
			ShowContextMenu((object)menu);
		}

		public virtual void ShowContextMenu(ContextMenu menu)
		{
			ShowContextMenu((object)menu);
		}

		/// <summary>
		/// The typed overloads funnel into this one, and dynamic dispatch picks the Attach and
		/// Populate overloads matching the runtime menu type. The source list is offered only while
		/// no target is chosen.
		/// </summary>
		public virtual void ShowContextMenu(object menu)
		{
			if (inputSource != null && Target == null)
				inputSource.Attach((dynamic)menu);
			if (inputSelection != null)
				inputSelection.Populate((dynamic)menu);
			if (outputSelection != null)
				outputSelection.Populate((dynamic)menu);
		}

		public void SetSourceFilter<A>(MenuBuilder<A> builder)
		{
			// Without a bound source the filter is ignored.
			if (inputSource != null) inputSource.Bind<A>(builder);
		}

		protected virtual void RebuildInputGetters()
		{
			// Getters depend on the instance's runtime type, so nothing can be built before
			// SetInstance supplies one.
			if (instance == null) return;
			Type instanceType = instance.GetType();
			inputGetters = new List<Func<IListFactory, int, object>>();
			// Builds one getter per input in order, keeping inputGetters aligned with Inputs.
			for (int index = 0; index < Inputs.Count; index++)
			{
				ColumnSpec input = Inputs[index];
				inputGetters.Add(SessionLog.CreateIndexedGetter(instanceType, input.TargetType));
			}
		}

		protected virtual void RebuildOutputSetters()
		{
			if (instance == null) return;
			Type instanceType = instance.GetType();
			outputSetters = new List<Func<IListFactory, object, int, bool>>();
			for (int index = 0; index < Outputs.Count; index++)
			{
				ColumnSpec output = Outputs[index];
				// AllowCoercion is passed through, so the setter may convert values to the output
				// type.
				outputSetters.Add(SessionLog.CreateValueSetter(instanceType, output.TargetType, AllowCoercion));
			}
		}

		protected virtual void ResolveInvoker()
		{
			// A method or constructor is invoked directly; a type is built by a factory taking the
			// current Inputs, so Inputs must already match the type.
			if (Target is MethodBase)
				invoker = MemberExtensions.CompileInvoker((MethodBase)Target);
			else if (Target is Type)
				invoker = SessionLog.CompileObjectFactory(Target as Type, Inputs);
			else
				invoker = null;
		}

		/// <summary>
		/// Delegate.Combine appends the handler, so each added copy is invoked once per raise.
		/// </summary>
		public void AddChanged(EventHandler<Section> handler)
		{
			changed = (EventHandler<Section>)Delegate.Combine(changed, handler);
		}

		public void RemoveChanged(EventHandler<Section> handler)
		{
			changed = (EventHandler<Section>)Delegate.Remove(changed, handler);
		}

		public void AddNotified(EventHandler handler)
		{
			notified = (EventHandler)Delegate.Combine(notified, handler);
		}

		public void RemoveNotified(EventHandler handler)
		{
			notified = (EventHandler)Delegate.Remove(notified, handler);
		}

		/// <summary>
		/// A null factory is ignored. Getters and setters are rebuilt only when the runtime type
		/// changes, so swapping instances of one type keeps any getters and setters replaced during
		/// generic recovery.
		/// </summary>
		public virtual void SetInstance(IListFactory factory)
		{
			if (factory == null) return;
			Type previousType = instance == null ? null : instance.GetType();
			instance = factory;
			if (previousType != instance.GetType())
			{
				RebuildInputGetters();
				RebuildOutputSetters();
			}
		}

		/// <summary>
		/// Marks the node bound and offers the items as a pick list; picking one makes it the
		/// target through OnSourcePicked.
		/// </summary>
		protected void BindSequence<A>(IEnumerable<A> items)
		{
			IsBound = true;
			inputSource = new MenuCache(((IEnumerable)items).Cast<object>(), Name);
			inputSource.Updated += OnSourcePicked<A>;
		}

		public virtual string GetFullName()
		{
			return StringTable.Text188() + Namespace + StringTable.Text166() + Name;
		}

		public virtual bool HasTarget()
		{
			// A target counts only when it carries the export marker checked by ReflectionHelpers.
			return Target != null && ReflectionHelpers.IsExportMarked(Target);
		}

		protected void OnNotified()
		{
			notified?.Invoke(this, new EventArgs());
		}

		protected void OnChanged(Section section)
		{
			changed?.Invoke(this, section);
		}

		/// <summary>
		/// A name already present is re-enabled instead of added twice. A new spec and its getter
		/// are inserted at the same index so the two lists stay aligned.
		/// </summary>
		public virtual bool AddInput(int index, string name, Type type = null)
		{
			if (name == null || index < 0) return false;
			ColumnSpec existing = Inputs.Find(input => input.Description == name);
			if (existing != null)
			{
				existing.Required = true;
			}
			else
			{
				ColumnSpec spec = DescriptorFactory.CreateDescriptor(name, type, Phase2.Stop);
				Inputs.Insert(index, spec);
				// Builds the getter against the current instance's type.
				inputGetters.Insert(index, SessionLog.CreateIndexedGetter(instance.GetType(), spec.TargetType));
			}
			return true;
		}

		public virtual bool DisableInput(string name)
		{
			if (name == null) return false;
			ColumnSpec input = Inputs.Find(item => item.Description == name);
			if (input != null) input.Required = false;
			return true;
		}

		/// <summary>
		/// The base CanSetInput rejects everything, so subclasses must override it to allow
		/// changes. An index at or past the end is treated as an add.
		/// </summary>
		public virtual bool SetInput(int index, string name = null, Type type = null)
		{
			if (index < 0 || !CanSetInput(index, name)) return false;
			if (!(Inputs.Count > index)) return AddInput(index, name, type);
			if (name != null) Inputs[index].Description = name;
			if (type != null)
			{
				// The getter is rebuilt only when the type actually differs.
				if (type != Inputs[index].TargetType)
					inputGetters[index] = SessionLog.CreateIndexedGetter(instance.GetType(), type);
				Inputs[index].TargetType = type;
			}
			return true;
		}

		public virtual bool ApplyInputStates(Dictionary<string, bool> states)
		{
			// Sortable inputs, such as the hidden receiver, always become required. Others take
			// the stored flag when their name is present and become required when it is absent.
			// Example: a non-sortable input "x" with states {x: false} becomes not required; with
			// an empty dictionary it becomes required. The lookup runs only when the key exists.
			foreach (ColumnSpec input in Inputs)
				input.Required = !(!input.Sortable && states.ContainsKey(input.Description)) || states[input.Description];
			return true;
		}

		public bool DisableOutput(string name)
		{
			if (name == null) return false;
			ColumnSpec output = Outputs.Find(item => item.Description == name);
			if (output != null) output.Required = false;
			return true;
		}

		/// <summary>
		/// Same rule as ApplyInputStates, applied to Outputs.
		/// </summary>
		public virtual bool ApplyOutputStates(Dictionary<string, bool> states)
		{
			foreach (ColumnSpec output in Outputs)
				output.Required = !(!output.Sortable && states.ContainsKey(output.Description)) || states[output.Description];
			return true;
		}

		public virtual void OnLoaded()
		{
		}

		public virtual bool CanRefresh()
		{
			return false;
		}

		public virtual bool IsDeferred()
		{
			return false;
		}

		public virtual bool IsInputEnabled(string name)
		{
			// Hidden sortable inputs, such as an instance method's receiver, count as not enabled.
			ColumnSpec input = Inputs.Find(item => item.Description == name);
			return input != null && !input.Sortable;
		}

		public virtual bool IsOutputEnabled(string name)
		{
			// A node with fewer than two outputs reports none as enabled.
			if (Outputs.Count < 2) return false;
			ColumnSpec output = Outputs.Find(item => item.Description == name);
			return output != null && !output.Sortable;
		}

		public virtual bool CanSetInput(int index, string name)
		{
			return false;
		}

		/// <summary>
		/// Loading runs in this order: a parsed value that is not an entity becomes a loose target;
		/// otherwise the stored target and specs are read, a target is resolved from the specs when
		/// none was stored, and ApplyState runs when one is found. Any exception is logged and
		/// yields false.
		/// </summary>
		public virtual bool LoadState(string json)
		{
			// SaveState returns this same text on failure, so it is accepted as having nothing to
			// load.
			if (json == StringTable.Text010()) return true;
			try
			{
				object parsed = BsonExtensions.ParseJson(json);
				DefaultEntity entity = parsed as DefaultEntity;
				if (entity == null)
				{
					isLoose = true;
					SetTarget(parsed, false, true);
					return true;
				}
				object target = null;
				List<ColumnSpec> inputs, outputs;
				ReadState(entity, out target, out inputs, out outputs);
				// When ResolveState finds no target it has already adopted the stored specs, so
				// loading succeeds without ApplyState.
				if (target == null) target = ResolveState(json, inputs, outputs);
				if (target != null) return ApplyState(target, inputs, outputs);
				return true;
			}
			catch
			{
				Logger.Error(string.Format(StringTable.Text418(), this));
				return false;
			}
		}

		/// <summary>
		/// A missing key leaves the matching out value null, which later steps treat as keep what
		/// the node has.
		/// </summary>
		protected virtual void ReadState(DefaultEntity entity, out object target, out List<ColumnSpec> inputs, out List<ColumnSpec> outputs)
		{
			target = null;
			entity.Attributes2.TryGetValue(StringTable.Text419(), out target);
			object storedInputs;
			if (entity.Attributes2.TryGetValue(StringTable.Text420(), out storedInputs))
				inputs = (storedInputs as IEnumerable).OfType<ColumnSpec>().ToList();
			else
				inputs = null;
			object storedOutputs;
			if (entity.Attributes2.TryGetValue(StringTable.Text421(), out storedOutputs))
				outputs = (storedOutputs as IEnumerable).OfType<ColumnSpec>().ToList();
			else
				outputs = null;
		}

		protected bool ApplyState(object target, List<ColumnSpec> inputs, List<ColumnSpec> outputs)
		{
			// Notification is suppressed here so that a single Section, comparing against the
			// stored specs, is raised below.
			SetTarget(target, false, true);
			if (inputs != null)
				ApplyInputStates(inputs.GroupBy(input => input.Description).Select(group => group.First()).ToDictionary(input => input.Description, input => input.Required));
			if (outputs != null)
				ApplyOutputStates(outputs.GroupBy(output => output.Description).Select(group => group.First()).ToDictionary(output => output.Description, output => output.Required));
			// Diffs the rebuilt specs against the stored ones and keeps only changes whose filter
			// is required.
			Section section = new Section
			{
				Layout = Direction.East,
				Parent = new NamedItem { Description = Name, Key = Signature },
				Rows = DiffExtensions.DiffLists(Inputs, inputs, true).Where(change => change.Filter.Required).ToList(),
				Columns = DiffExtensions.DiffLists(Outputs, outputs, true).Where(change => change.Filter.Required).ToList()
			};
			List<IFilterable> changes = section.Rows.Concat(section.Columns).ToList();
			if (changes.Count > 0)
				Logger.Info(StringTable.Text422() + changes.Select(change => StringTable.ChangePrefix() + DiffExtensions.FormatChange(change)).Aggregate((left, right) => left + StringTable.Text065() + right));
			OnChanged(section);
			return true;
		}

		protected object ResolveState(string json, List<ColumnSpec> inputs, List<ColumnSpec> outputs)
		{
			object target = null;
			// Generic resolution is tried only when exactly one output was stored.
			if (outputs != null && outputs.Count == 1) target = ResolveGenericType(json, inputs, outputs);
			if (target == null)
			{
				// Without a target the stored specs are adopted as they are, and getters, setters
				// and menus are rebuilt over them.
				if (inputs != null) Inputs = inputs;
				if (outputs != null) Outputs = outputs;
				RebuildInputGetters();
				RebuildOutputSetters();
				CreateInputSelection();
				CreateOutputSelection();
			}
			return target;
		}

		protected object ResolveGenericType(string json, List<ColumnSpec> inputs, List<ColumnSpec> outputs)
		{
			object result = null;
			// Reparses the text with a replacement applied, then checks that the stored target
			// entity carries the expected marker key and value.
			DefaultEntity entity = BsonExtensions.ParseJson(json.Replace(StringTable.GetCachedText423(), StringTable.GetCachedText424())) as DefaultEntity;
			if (entity != null && outputs.Count == 1 && entity.Attributes2.ContainsKey(StringTable.Text419()))
			{
				DefaultEntity stored = entity.Attributes2[StringTable.Text419()] as DefaultEntity;
				if (stored != null && stored.Attributes2.ContainsKey(StringTable.GetCachedText424()) && (string)stored.Attributes2[StringTable.GetCachedText424()] == StringTable.GetCachedText425())
				{
					Type outputType = outputs.First().TargetType;
					// The output type must be concrete and creatable: not excluded, not
					// export-marked, without the named interface, not an enum and not abstract.
					bool creatable = !ReflectionHelpers.IsExcluded(outputType)
						&& !ReflectionHelpers.HasExportMarker(outputType)
						&& outputType?.GetInterface(StringTable.Text265()) == null
						&& !outputType.IsEnum
						&& !outputType.IsAbstract;
					if (creatable)
					{
						Dictionary<string, PropertyInfo> properties = outputType.GetProperties().ToDictionary(property => property.Name.ToLower(), property => property);
						// Renames inputs to the type's property names. A case-insensitive name
						// match with the same type wins. Otherwise, a property is taken only when
						// it is the single one of that type. Example: input "AGE" of int maps to
						// property "Age"; input "years" of int maps to "Age" only if no other int
						// property exists.
						foreach (ColumnSpec input in inputs)
						{
							string key = input.Description.ToLower();
							if (properties.ContainsKey(key) && input.TargetType == properties[key].PropertyType)
							{
								input.Description = properties[key].Name;
							}
							else
							{
								List<PropertyInfo> matches = properties.Values.Where(property => property.PropertyType == input.TargetType).ToList();
								if (matches.Count == 1) input.Description = matches[0].Name;
							}
						}
						result = outputType;
						// The factory is compiled here against the renamed inputs.
						if (result is Type) invoker = SessionLog.CompileObjectFactory((Type)result, inputs);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Returns false when arguments cannot be collected or the call throws. A cached result is
		/// reused only when one exists and ShouldRecompute returns false.
		/// </summary>
		public virtual bool Run()
		{
			Logger.BeginRun();
			List<object> arguments = CollectArguments();
			if (arguments == null) return false;
			object result = lastResult;
			if (lastResult == null || ShouldRecompute(arguments, ref result))
			{
				try
				{
					result = Run(arguments);
					lastResult = result;
				}
				catch (Exception ex)
				{
					SessionLog.LogExceptionSummary(ex);
					return false;
				}
			}
			return DistributeResults(result);
		}

		/// <summary>
		/// On an InvalidCastException from a generic origin method, a concrete method is built from
		/// the runtime argument types, and that invoker replaces the old one for later runs. The
		/// finally block ends the run whether the call succeeds, is retried or throws.
		/// </summary>
		public virtual object Run(List<object> arguments)
		{
			if (invoker != null)
			{
				try
				{
					object result = invoker(arguments.ToArray());
					return result;
				}
				catch (InvalidCastException)
				{
					MethodInfo method = origin as MethodInfo;
					if (method != null && method.IsGenericMethod)
					{
						// A null argument contributes a null type to the list.
						MethodInfo concrete = Logger.MakeConcreteMethod(method, arguments.Select(argument => argument?.GetType()).ToList());
						invoker = MemberExtensions.CompileMethodInvoker(concrete);
						object retried = invoker(arguments.ToArray());
						return retried;
					}
					throw;
				}
				finally
				{
					EndInvocation();
				}
			}
			// With no invoker, a node without inputs only logs information; otherwise it logs an
			// error. Both return null.
			if (!(Inputs.Count > 0))
			{
				Logger.Info(StringTable.GetCachedText426());
				return null;
			}
			Logger.Error(StringTable.GetCachedText427());
			return null;
		}

		/// <summary>
		/// Only required inputs consume a source position; others take their default value.
		/// Example: inputs A required, B optional, C required read A at position 0, use B's default
		/// and read C at position 1. Any unrecovered failure is logged and yields null.
		/// </summary>
		protected virtual List<object> CollectArguments()
		{
			List<object> arguments = new List<object>();
			try
			{
				int position = 0;
				for (int index = 0; index < inputGetters.Count; index++)
				{
					object value = null;
					if (Inputs[index].Required)
					{
						// The records are counted before the read, so that only failures
						// logged by this getter are counted or discarded afterwards.
						int recordCount = Cloner.GetRecords().Count();
						try
						{
							value = inputGetters[index](instance, position);
							// An empty-looking value, such as null, text equal to
							// StringTable.Text010, or a sequence of only nulls, triggers the
							// input's warning. It fails only if the read logged new write records
							// with the error prefix.
							if (value == null
								|| value.ToString() == StringTable.Text010()
								|| (value is IEnumerable sequence && sequence.Cast<object>().All(item => item == null)))
							{
								string format = Inputs[index].Format;
								if (!string.IsNullOrEmpty(format)) Logger.Warn(format);
								int failures = Cloner.GetRecords().Skip(recordCount)
									.Where(record => record.State == AccessMode.Write)
									.Where(record => record.Code.StartsWith(StringTable.ErrorCodePrefix()))
									.Count();
								if (failures > 0) throw new Exception();
							}
						}
						catch (Exception)
						{
							// The receiver input is shifted out so the index matches the method's
							// own parameter list.
							Type inputType = GetInputType(origin, ToMethodParameterIndex(index));
							MethodInfo method = origin as MethodInfo;
							// Recovery applies only to a generic method whose declared parameter
							// type is generic; then the read's logged failures are discarded, the
							// getter is rebuilt from the data and the read is retried.
							if (inputType != null && inputType.IsGenericType && method != null && method.IsGenericMethod)
							{
								Logger.Discard(Cloner.GetRecords().Skip(recordCount).ToList());
								InferOutputType(index, position);
								value = inputGetters[index](instance, position);
							}
							else
							{
								throw;
							}
						}
						position++;
					}
					else
					{
						string format = Inputs[index].Format;
						if (!string.IsNullOrEmpty(format)) Logger.Warn(format);
						value = Inputs[index].DefaultValue;
					}
					arguments.Add(value);
				}
			}
			catch (Exception ex)
			{
				if (isLoose)
					SessionLog.LogException(ex, StringTable.GetCachedText428() + MemberExtensions.ConvertToString(Target, true) + StringTable.Text065());
				else
					SessionLog.LogException(ex, StringTable.GetCachedText429());
				return null;
			}
			return arguments.ToList();
		}

		/// <summary>
		/// A single output receives the whole result; several outputs receive one element each.
		/// Only required outputs are written, at consecutive positions. A failure is logged and
		/// returns false, and outputs written before it stay written.
		/// </summary>
		protected virtual bool DistributeResults(object result)
		{
			try
			{
				int position = 0;
				for (int index = 0; index < outputSetters.Count; index++)
				{
					object value = outputSetters.Count == 1 ? result : Cloner.GetElementAt(result, index);
					try
					{
						if (Outputs[index].Required)
						{
							outputSetters[index](instance, value, position);
							position++;
						}
					}
					catch (Exception)
					{
						Type outputType = GetOutputType(origin, index);
						if (outputType != null && outputType.IsGenericType)
						{
							// For a generic output type, the setter is rebuilt from the runtime
							// type of the value and kept for later runs. This write uses the
							// running position.
							outputSetters[index] = SessionLog.CreateValueSetter(instance.GetType(), value.GetType(), AllowCoercion);
							outputSetters[index](instance, value, position);
							position++;
						}
						else
						{
							throw;
						}
					}
				}
			}
			catch (Exception ex)
			{
				SessionLog.LogException(ex, StringTable.GetCachedText430());
				return false;
			}
			return true;
		}

		/// <summary>
		/// Replaces the input getter at this index with one for the type observed in the data. The
		/// replacement is kept for later runs, and SetInstance keeps it while the instance type is
		/// unchanged.
		/// </summary>
		protected void InferOutputType(int index, int position)
		{
			Type valueType = typeof(object);
			// Nesting depth chooses the shape. At depth 0 the first item's type is used. At depth
			// 1 the type is List of the first element's type. Deeper levels use List of List of
			// the first inner element's type. Empty data falls back to object-based lists. The
			// data is read at the input's source slot.
			switch (Cloner.GetNesting(GetInputType(origin, ToMethodParameterIndex(index))).Depth)
			{
				case 0:
					object item = instance.Create<object>(position);
					valueType = item.GetType();
					break;
				case 1:
					List<object> list = instance.CreateList<object>(position);
					if (list.Count == 0)
						valueType = typeof(List<object>);
					else
						valueType = typeof(List<>).MakeGenericType(list[0].GetType());
					break;
				default:
					List<List<object>> nested = instance.CreateNested<object>(position);
					if (nested.Count == 0 || nested[0].Count == 0)
					{
						valueType = typeof(List<List<object>>);
					}
					else
					{
						Type innerType = typeof(List<>).MakeGenericType(nested[0][0].GetType());
						valueType = typeof(List<>).MakeGenericType(innerType);
					}
					break;
			}
			// Example: depth 1 data whose first element is an int gives a getter for List of int.
			inputGetters[index] = SessionLog.CreateIndexedGetter(instance.GetType(), valueType);
		}

		/// <summary>
		/// For a type, the index selects a property in GetProperties order. Out-of-range indexes
		/// give null.
		/// </summary>
		protected Type GetInputType(object member, int index)
		{
			if (member is MethodBase)
			{
				ParameterInfo[] parameters = ((MethodBase)member).GetParameters();
				if (index >= 0 && parameters.Length > index) return parameters[index].ParameterType;
			}
			else if (member is Type)
			{
				PropertyInfo[] properties = ((Type)member).GetProperties();
				if (properties.Length > index) return properties[index].PropertyType;
			}
			return null;
		}

		private int ToMethodParameterIndex(int index)
		{
			// The receiver input added ahead of an instance method's parameters has no matching
			// method parameter.
			MethodInfo method = origin as MethodInfo;
			// Example: for an instance method, input 1 maps to parameter 0, and input 0 maps to
			// -1, which GetInputType answers with null.
			return method != null && !method.IsStatic ? index - 1 : index;
		}

		/// <summary>
		/// A method whose return type passes ReturnsResultType gives the generic argument at this
		/// index, or null past the end. Any other method gives its whole return type for every
		/// index, and a type gives itself.
		/// </summary>
		protected Type GetOutputType(object member, int index)
		{
			if (member is MethodBase)
			{
				MethodBase method = member as MethodBase;
				if (ReflectionHelpers.ReturnsResultType(method))
				{
					Type[] arguments = ReflectionHelpers.GetReturnType(method).GenericTypeArguments;
					return arguments.Length > index ? arguments[index] : null;
				}
				return ReflectionHelpers.GetReturnType(method);
			}
			if (member is Type) return member as Type;
			return null;
		}

		/// <summary>
		/// The base always recomputes. Overrides can return false to reuse the cached result or
		/// replace it through the ref parameter.
		/// </summary>
		protected virtual bool ShouldRecompute(List<object> arguments, ref object result)
		{
			return true;
		}

		protected void EndInvocation()
		{
			Logger.EndRun();
			Logger.SetRunning(false);
		}

		/// <summary>
		/// Dynamic dispatch picks the overload from Target's runtime type; the object overload
		/// leaves the name and signature unchanged.
		/// </summary>
		protected virtual void UpdateIdentity()
		{
			UpdateIdentity((dynamic)Target);
		}

		protected virtual void UpdateIdentity(MethodBase method)
		{
			if (method == null) return;
			if (method is MethodInfo)
				Name = method.Name;
			else if (method is ConstructorInfo)
				Name = method.DeclaringType.Name;
			else
				Name = StringTable.GetCachedText431();
			// Signature is taken from the member's documentation text.
			Signature = ReflectionHelpers.GetMemberDocumentation(method, true);
		}

		protected virtual void UpdateIdentity(Type type)
		{
			Name = type.Name;
			Signature = ReflectionHelpers.GetTypeDocumentation(type);
		}

		protected virtual void UpdateIdentity(object target)
		{
		}

		protected virtual void UpdateInputs()
		{
			UpdateInputs((dynamic)Target);
		}

		/// <summary>
		/// Out parameters become optional inputs. A Choices attribute whose heading equals an
		/// input's description adds its names as that input's choice list.
		/// </summary>
		protected virtual void UpdateInputs(MethodBase method)
		{
			if (method == null)
			{
				Inputs = new List<ColumnSpec>();
				return;
			}
			List<ChoicesAttribute> choices = method.GetCustomAttributes<ChoicesAttribute>().ToList();
			Dictionary<string, string> documentation = ReflectionHelpers.GetParameterDocumentationMap(method);
			Dictionary<string, SideKind> sides = Cloner.GetArgumentDefinitions(method);
			Inputs = method.GetParameters().Select(parameter =>
			{
				ColumnSpec spec = DescriptorFactory.FromParameter(parameter, documentation.ContainsKey(parameter.Name) ? documentation[parameter.Name] : StringTable.Text010());
				if (sides.ContainsKey(parameter.Name) && sides[parameter.Name] == SideKind.Out) spec.Required = false;
				ChoicesAttribute choice = choices.FirstOrDefault(attribute => attribute.Heading == spec.Description);
				if (choice != null) spec.Collection.Add(new NameList { Names = choice.Choices });
				return spec;
			}).ToList();
			// Instance methods get a hidden, sortable receiver input at index 0. That shifts every
			// parameter by one, which ToMethodParameterIndex undoes.
			if (method is MethodInfo && !method.IsStatic)
			{
				Inputs.Insert(0, new ColumnSpec
				{
					Description = method.DeclaringType.Name.ToLower(),
					TargetType = method.DeclaringType,
					Caption = StringTable.Text010(),
					Alignment = Phase2.Stop,
					Visible = false,
					DefaultValue = DBNull.Value,
					Sortable = true
				});
			}
		}

		protected virtual void UpdateInputs(Type type)
		{
			// Activator.CreateInstance needs a public parameterless constructor; the sample
			// supplies default values for the property specs.
			object sample = Activator.CreateInstance(type);
			string[] excludedNames = new string[] { StringTable.Text255(), StringTable.Text258(), StringTable.Text260(), StringTable.GetCachedText432() };
			IEnumerable<ColumnSpec> specs = type.GetProperties().Select(property => DescriptorFactory.FromProperty(property, sample));
			// Four named properties are excluded from the inputs.
			Inputs = specs.Where(spec => !excludedNames.Contains(spec.Description)).ToList();
		}

		protected virtual void UpdateInputs(object target)
		{
		}

		/// <summary>
		/// A null value is ignored. The steps run in order: identity first, because type outputs
		/// use Name; specs next; menus over the new specs; the invoker, which for a type uses
		/// Inputs; then getters and setters. With notify set, the new specs are diffed against the
		/// previous ones.
		/// </summary>
		public virtual void SetTarget(object value, bool notify = true, bool remember = true)
		{
			if (value == null) return;
			// With remember false, origin keeps the earlier value, so SaveState still stores the
			// member first chosen.
			if (remember) origin = value;
			Target = NormalizeTarget((dynamic)value);
			List<ColumnSpec> previousInputs = Inputs.ToList();
			List<ColumnSpec> previousOutputs = Outputs.ToList();
			UpdateIdentity();
			UpdateInputs();
			UpdateOutputs();
			CreateInputSelection();
			CreateOutputSelection();
			ResolveInvoker();
			RebuildInputGetters();
			RebuildOutputSetters();
			if (notify)
			{
				OnChanged(new Section
				{
					Layout = Direction.South,
					Parent = new NamedItem { Description = Name, Key = Signature },
					Rows = DiffExtensions.DiffLists(Inputs, previousInputs, true).Where(change => change.Filter.Required).ToList(),
					Columns = DiffExtensions.DiffLists(Outputs, previousOutputs, true).Where(change => change.Filter.Required).ToList()
				});
			}
		}

		protected virtual object NormalizeTarget(MethodInfo method)
		{
			if (method == null) return null;
			// Generic definitions cannot be invoked, so they are turned into concrete members by
			// ReflectionExtensions.
			if (method.IsGenericMethodDefinition) return ReflectionExtensions.ToConcreteType(method);
			return method;
		}

		protected virtual object NormalizeTarget(Type type)
		{
			if (type == null) return null;
			if (type.IsGenericTypeDefinition) return ReflectionExtensions.ToConcreteType(type);
			return type;
		}

		protected virtual object NormalizeTarget(object target)
		{
			return target;
		}

		protected virtual void UpdateOutputs()
		{
			UpdateOutputs((dynamic)Target);
		}

		protected virtual void UpdateOutputs(MethodBase method)
		{
			if (method == null)
			{
				Outputs = new List<ColumnSpec>();
				return;
			}
			// A method returning a result type gets one output per generic argument. Names come
			// from its generic parameter docs when the counts match; otherwise each output is
			// named by the first letter of its element type.
			if (ReflectionHelpers.ReturnsResultType(method))
			{
				Type[] arguments = ReflectionHelpers.GetReturnType(method).GenericTypeArguments;
				List<ScopeAttribute> scopes = ReflectionHelpers.GetGenericParameterDocs(method);
				if (arguments.Length == scopes.Count)
				{
					Outputs = scopes.Select((scope, index) => new ColumnSpec
					{
						Description = scope.Group,
						TargetType = arguments[index],
						Caption = scope.Scope,
						Alignment = Phase2.Pause
					}).ToList();
				}
				else
				{
					Outputs = arguments.Select(argument => new ColumnSpec
					{
						Description = Cloner.GetNesting(argument).ElementType.Name.Substring(0, 1),
						TargetType = argument,
						Caption = StringTable.Text010(),
						Alignment = Phase2.Pause
					}).ToList();
				}
			}
			else
			{
				// Other methods get a single output named by the return documentation, or by the
				// element type's first letter when none exists. Example: element type Double with
				// no documentation gives "D". A void element type adds no output.
				Type elementType = Cloner.GetNesting(ReflectionHelpers.GetReturnType(method)).ElementType;
				if (elementType == typeof(void)) return;
				string documentation = ReflectionHelpers.GetReturnDocumentation(method);
				Outputs = new List<ColumnSpec>
				{
					new ColumnSpec
					{
						Description = documentation == StringTable.Text010() ? elementType.Name.Substring(0, 1) : documentation,
						TargetType = ReflectionHelpers.GetReturnType(method),
						Caption = ReflectionHelpers.GetMethodDocumentation(method),
						Alignment = Phase2.Pause,
						Required = true
					}
				};
			}
		}

		protected virtual void UpdateOutputs(Type type)
		{
			Outputs = new List<ColumnSpec>
			{
				new ColumnSpec
				{
					TargetType = type,
					Alignment = Phase2.Pause,
					Description = Name.Substring(0, 1),
					Caption = ReflectionHelpers.GetTypeDocumentation(type),
					Required = true
				}
			};
		}

		protected virtual void UpdateOutputs(object target)
		{
		}

		/// <summary>
		/// A new manager is made each time, so the menu always reflects the current Inputs list.
		/// </summary>
		protected virtual void CreateInputSelection()
		{
			inputSelection = new CheckMenuManager(Inputs);
			inputSelection.AddSelectionChanged(new EventHandler<List<int>>(OnInputSelectionChanged));
		}

		protected virtual void CreateOutputSelection()
		{
			outputSelection = new CheckMenuManager(Outputs);
			outputSelection.AddSelectionChanged(new EventHandler<List<int>>(OnOutputSelectionChanged));
		}

		/// <summary>
		/// origin is stored in preference to Target, so reloading starts again from the member as
		/// first chosen. On failure the error is logged and the blank text that LoadState accepts
		/// is returned.
		/// </summary>
		public virtual string SaveState()
		{
			try
			{
				DefaultEntity state = new DefaultEntity();
				state.Attributes2[StringTable.Text419()] = origin != null ? origin : Target;
				state.Attributes2[StringTable.Text420()] = Inputs;
				state.Attributes2[StringTable.Text421()] = Outputs;
				return BsonExtensions.ToJsonString(state);
			}
			catch
			{
				Logger.Error(string.Format(StringTable.GetCachedText433(), this));
				return StringTable.Text010();
			}
		}

		private void OnSourcePicked<A>(object sender, object value) => SetTarget(value, true, true);

		private void OnInputSelectionChanged(object sender, List<int> indexes)
		{
			OnChanged(new Section
			{
				Layout = Direction.West,
				Rows = indexes.Select(index => DescribeInput(index)).ToList()
			});
		}

		/// <summary>
		/// A required input is reported with its position among visible items; an optional one is
		/// reported as a header only.
		/// </summary>
		private IFilterable DescribeInput(int index)
		{
			if (Inputs[index].Required)
				return new ColumnRef { Index = DiffExtensions.IndexOfVisibleItem(Inputs, index), Description = Inputs[index].Description, Column = Inputs[index] };
			return new HeaderRow { Description = Inputs[index].Description, Header = Inputs[index] };
		}

		private void OnOutputSelectionChanged(object sender, List<int> indexes)
		{
			OnChanged(new Section
			{
				Layout = Direction.Up,
				Columns = indexes.Select(index => DescribeOutput(index)).ToList()
			});
		}

		/// <summary>
		/// Same rule as DescribeInput, applied to Outputs.
		/// </summary>
		private IFilterable DescribeOutput(int index)
		{
			if (Outputs[index].Required)
				return new ColumnRef { Index = DiffExtensions.IndexOfVisibleItem(Outputs, index), Description = Outputs[index].Description, Column = Outputs[index] };
			return new HeaderRow { Description = Outputs[index].Description, Header = Outputs[index] };
		}
	}
}
