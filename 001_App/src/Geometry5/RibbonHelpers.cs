using System;
using WpfDialog;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Annotations5;
using App.Attributes;
using App.Conditions;
using App.Contracts3;
using App.Formatting;
using App.Graph;
using App.Metrics2;
using App.States;
using App.Tokens;
using App.ViewModels;
using Configuration;
using App.Features;
using Diagnostics;
using ElementSelection;
using FilterModel;
using Geo.AngleUnits;
using Model.Groups;
using Model.Options;
using Models2;
using Reflection.Documentation;
using Resources;
using RevitLinkSelection;
using RevitExtensions;
using ItemCollection = Models2.ItemCollection;
using RevitHelpers;
using Shared.Codes;
namespace Geometry5
{
    public static class RibbonHelpers
    {
        private static nint mainWindowHandle;

        [DllImport("user32.dll", EntryPoint = "FindWindowEx", CharSet = CharSet.Auto)]
        private static extern nint FindWindowEx(nint parentHandle, nint childAfter, string className, string windowTitle);

        [DllImport("user32.dll", EntryPoint = "GetClassName", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern int GetClassName(nint handle, System.Text.StringBuilder className, int maxCount);

        [DllImport("User32.dll", EntryPoint = "GetDpiForWindow")]
        private static extern uint GetDpiForWindow(nint handle);

        [DllImport("user32.dll", EntryPoint = "GetWindowText", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern int GetWindowText(nint handle, System.Text.StringBuilder text, int maxCount);

        public static Autodesk.Revit.UI.UIView GetActiveUIView()
        {
            Autodesk.Revit.DB.View activeView = RevitApplication.Current.UiApplication.ActiveUIDocument?.ActiveView;
            if (activeView == null) return null;

            return RevitApplication.Current.UiApplication.ActiveUIDocument.GetOpenUIViews().FirstOrDefault(view => view.ViewId == activeView.Id);
        }

        /// <summary>
        /// Dispatches at run time to the matching overload for the concrete list type; a type with
        /// no overload throws at run time.
        /// </summary>
        public static HashSet<Autodesk.Revit.DB.BuiltInCategory> ToBuiltInCategorySet(this TargetList categories)
        {
            return ExpandBuiltInCategories(categories as dynamic);
        }

        public static HashSet<Autodesk.Revit.DB.BuiltInCategory> ExpandBuiltInCategories(this BuiltInCategoryList list)
        {
            return new HashSet<Autodesk.Revit.DB.BuiltInCategory>(list.Categories);
        }

        public static HashSet<Autodesk.Revit.DB.BuiltInCategory> ExpandBuiltInCategories(this CategoryTypeList list)
        {
            return new HashSet<Autodesk.Revit.DB.BuiltInCategory>
                (list.CategoryTypes.SelectMany(categoryType => RevitExtensions2.GetCategories(categoryType)));
        }

        public static HashSet<Autodesk.Revit.DB.BuiltInCategory> ExpandBuiltInCategories(this ReadOnlyRecordList list)
        {
            return new HashSet<Autodesk.Revit.DB.BuiltInCategory>
                (list.Records.SelectMany(bucket => RevitExtensions2.GetCategories(bucket)));
        }

        public static IEnumerable<Autodesk.Windows.RibbonItem> GetRibbonItems
            (this Autodesk.Windows.RibbonControl control)
        {
            foreach (Autodesk.Windows.RibbonTab tab in control.Tabs)
            {
                foreach (Autodesk.Windows.RibbonItem item in tab.GetRibbonItems())
                {
                    yield return item;
                }
            }
        }

        public static IEnumerable<Autodesk.Windows.RibbonItem>
            GetRibbonItems(this Autodesk.Windows.RibbonTab tab)
        {
            foreach (Autodesk.Windows.RibbonPanel panel in tab.Panels)
            {
                foreach (Autodesk.Windows.RibbonItem item in panel.GetRibbonItems())
                {
                    yield return item;
                }
            }
        }

        public static IEnumerable<Autodesk.Windows.RibbonItem>
            GetRibbonItems(this Autodesk.Windows.RibbonPanel panel)
        {
            // Split-button and row-panel children are yielded before the container itself, so
            // callers see both; nested containers deeper than one level are not expanded.
            foreach (Autodesk.Windows.RibbonItem item in panel.Source.Items)
            {
                if (item is Autodesk.Windows.RibbonSplitButton)
                {
                    foreach (Autodesk.Windows.RibbonItem child in ((Autodesk.Windows.RibbonSplitButton)item).Items)
                    {
                        yield return child;
                    }
                }

                if (item is Autodesk.Windows.RibbonRowPanel)
                {
                    foreach (Autodesk.Windows.RibbonItem rowItem in ((Autodesk.Windows.RibbonRowPanel)item).Items)
                    {
                        yield return rowItem;
                    }
                }

                yield return item;
            }
        }

        /// <summary>
        /// With no category attribute every labelled category is offered.
        /// </summary>
        public static List<Autodesk.Revit.DB.BuiltInCategory> GetParameterBuiltInCategories(this System.Reflection.ParameterInfo parameter)
            => parameter.GetParameterCategorySet()?.ToList() ?? ElementExtensions.GetCategoryLabels().Keys.ToList();

        public static List<Autodesk.Revit.DB.Category> GetParameterCategories(this System.Reflection.ParameterInfo parameter, Autodesk.Revit.DB.Document document)
        {
            HashSet<Autodesk.Revit.DB.BuiltInCategory> allowed = parameter.GetParameterCategorySet();

            List<Autodesk.Revit.DB.Category> categories = new();

            foreach (Autodesk.Revit.DB.Category category in document.Settings.Categories)
            {
                // Compares by integer id because document categories carry element ids while the
                // allowed set holds built-in category enum values.
                if (allowed is null || allowed.Any(builtIn => (int)builtIn == ElementExtensions.GetIntegerId(category.Id))) categories.Add(category);
            }
            return categories;
        }

        public static List<Autodesk.Revit.DB.Element> GetParameterElements(this System.Reflection.ParameterInfo parameter, Autodesk.Revit.DB.Document document)
        {
            if (document == null)
            {
                return new();
            }

            ElementFilterCriteria criteria = ParameterChoices.BuildElementFilter(parameter);
            return RevitUiExtensions.CollectFilteredElements(document, criteria, true, true, false);
        }

        public static List<System.Reflection.MethodInfo> GetCommandMethods()
        {
            EnsureCommandMethods();

            // A copy is returned so callers cannot change the cached list.
            return commandMethods.ToList();
        }

        private static List<System.Reflection.MethodInfo> commandMethods = null;

        /// <summary>
        /// The command method list is built once and kept for the lifetime of the process; later
        /// loaded assemblies are not added.
        /// </summary>
        private static void EnsureCommandMethods()
        {
            if (commandMethods == null)
                commandMethods = Cloner.GetAllPublicStaticMethods().Where
                    (method => method.DeclaringType.Namespace?.StartsWith(StringTable.aVF()) == true).ToList();
        }

        /// <summary>
        /// Dispatches on the run-time item type; buttons and combos resolve their method, any other
        /// item falls to the private overload, which returns null.
        /// </summary>
        public static System.Reflection.MethodInfo GetCommandMethod(this Autodesk.Windows.RibbonItem item)
        {
            return ResolveCommandMethod(item as dynamic);
        }

        public static System.Reflection.MethodInfo ResolveCommandMethod(this Autodesk.Windows.RibbonButton button)
        {
            return (button.CommandParameter as RibbonCommandParameter)?.CommandMethod;
        }

        public static System.Reflection.MethodInfo ResolveCommandMethod(this Autodesk.Windows.RibbonCombo combo)
        {
            return combo.Tag as System.Reflection.MethodInfo;
        }

        private static System.Reflection.MethodInfo ResolveCommandMethod(this Autodesk.Windows.RibbonItem item)
        {
            return null;
        }

        /// <summary>
        /// Lists the direct child windows of a handle by walking FindWindowEx, each call starting
        /// after the previous match; with recursive set, all descendants are appended after the
        /// direct children, depth-first per child.
        /// </summary>
        public static List<nint> GetChildWindows(this nint parentHandle, bool recursive = false)
        {
            List<IntPtr> handles = new();

            IntPtr searchHandle = IntPtr.Zero;
            IntPtr foundHandle = IntPtr.Zero;

            while (true)
            {
                // Get window handle
                foundHandle = FindWindowEx(parentHandle, searchHandle, null, null);

                // FindWindowEx returns zero when no further sibling exists, which ends the
                // enumeration; a parent with no children yields an empty list.
                if (foundHandle == IntPtr.Zero)
                {
                    break;
                }

                // Add the found handle to the list
                handles.Add(foundHandle);

                // Assign the found handle to the search handle
                searchHandle = foundHandle;
            }

            if (recursive)
            {
                List<nint> descendants = new();

                foreach (nint handle in handles)
                {
                    descendants.AddRange(handle.GetChildWindows(true));
                }

                // Descendants are collected separately and added after the loop because the loop
                // enumerates handles and adding to it inside would invalidate the enumerator.
                handles.AddRange(descendants);
            }

            return handles;
        }

        /// <summary>
        /// Class names longer than the 256-character buffer come back truncated.
        /// </summary>
        public static string GetClassNameOf(this nint handle)
        {
            System.Text.StringBuilder className = new(256);
            GetClassName(handle, className, className.Capacity);
            return className.ToString();
        }

        public static object GetComboTag(this Autodesk.Windows.RibbonCombo combo)
        {
            return (((Autodesk.Windows.RibbonList)combo).Current as Autodesk.Windows.RibbonItem)?.Tag;
        }

        /// <summary>
        /// Builds the text shown for a command parameter. An action attribute naming the parameter
        /// supplies a verb plus the described binding; otherwise the text is derived from the type
        /// name, with its last word title-cased, replaced for two specific words, and marked when
        /// the type is a collection.
        /// </summary>
        public static string GetParameterDescription(this System.Reflection.ParameterInfo parameter, Autodesk.Revit.DB.Document document)
        {
            if (parameter == null)
            {
                Logger.RecordWarning(StringTable.jY());
                return StringTable.Text010();
            }

            string description = StringTable.Text010();
            ActionAttribute attribute = parameter.Member.GetCustomAttributes<ActionAttribute>().FirstOrDefault(candidate => candidate.Route == parameter.Name);

            if (attribute != null)
            {
                description = attribute.Verb;

                // The named-value description needs a document for unit lookup; with no document
                // the binding's own documentation is used instead.
                if (attribute is LabeledItemData && document != null) description = description + Environment.NewLine + ((Annotations5.NamedValue)(object)attribute.Binding).GetParameterDescription(document);
                else if (attribute.Binding != null) description = description + Environment.NewLine + ReflectionHelpers.GetObjectDocumentation(attribute.Binding);
            }
            else
            {
                description = MemberExtensions.ToDisplayString(parameter.ParameterType, false, false, StringTable.Text326(), StringTable.Text238(), StringTable.Text010());

                string[] parts = description.Split();
                string lastPart = WpfHelpers.ToTitleWords(parts.Last());

                if (lastPart == StringTable.wi()) lastPart = StringTable.wJ();
                else if (lastPart == StringTable.wj()) lastPart = StringTable.wK();

                if (typeof(IEnumerable).IsAssignableFrom(parameter.ParameterType)) lastPart += StringTable.wk();

                parts[parts.Length - 1] = lastPart;

                description = string.Join(StringTable.Text001(), parts);
            }

            return description;
        }

        /// <summary>
        /// Describes a named value as its unit-spec label, adding the document's unit symbol just
        /// before the final closing character when one exists.
        /// </summary>
        public static string GetParameterDescription(this Annotations5.NamedValue namedValue, Autodesk.Revit.DB.Document document)
        {
            if (namedValue == null)
            {
                Logger.RecordWarning(StringTable.wL());
                return StringTable.Text010();
            }

            if (document == null)
            {
                Logger.RecordWarning(StringTable.wl());
                return StringTable.Text010();
            }

            string value = namedValue.Value;

            Autodesk.Revit.DB.ForgeTypeId typeId = ElementExtensions.ToForgeTypeId(value);

            string label = ElementExtensions.GetDisplayLabel(typeId);

            if (string.IsNullOrWhiteSpace(label)) return StringTable.wM();

            string description = $"{StringTable.wm()}{label}{StringTable.Text166()}";

            Autodesk.Revit.DB.ForgeTypeId unitTypeId = ElementExtensions.GetDocumentUnitTypeId(typeId, document);

            string symbol = ElementExtensions.GetDisplayLabel(unitTypeId, true);

            // Inserting at length minus one places the symbol inside the trailing character
            // appended above.
            if (!string.IsNullOrWhiteSpace(symbol)) description = description.Insert(description.Length - 1, $"{StringTable.wN()}{symbol}");

            return description;
        }

        public static string GetParameterDescription(this TraceEntry entry)
        {
            if (entry is null) return null;

            string header = $"{entry.Name}{StringTable.wn()}";

            string dataText = entry.Data2.FormatValue(StringTable.Text010()).First;
            string payloadText = entry.Payload.FormatValue(StringTable.Text010()).First;

            return $"{header}{StringTable.wO()}{dataText}{StringTable.Text327()}{payloadText}";
        }

        /// <summary>
        /// Describes a value holder with its value, its default and any unit. Depending on kind,
        /// either the value or the default is replaced by a placeholder, and the unit comes from
        /// whichever side was formatted in full. A marker is appended when value and default read
        /// the same.
        /// </summary>
        public static string GetParameterDescription(this Geo.AngleUnits.ValueHolder holder)
        {
            if (holder == null) return null;

            string name = holder.Name.Replace(StringTable.sg(), StringTable.Text010());

            string valueText;
            string defaultText;

            string unit;

            Severity kind = holder.Kind;

            switch (kind)
            {
                case Severity.OA:
                case Severity.Oa:
                    valueText = StringTable.wo();

                    PairHolder<string, string> defaultPair = holder.DefaultValue.FormatValue(holder.Category);
                    defaultText = defaultPair.First;
                    unit = defaultPair.Second;
                    break;

                case Severity.Og:
                case Severity.OG:
                    PairHolder<string, string> valuePair = holder.Value.FormatValue(holder.Category);
                    valueText = valuePair.First;
                    unit = valuePair.Second;

                    defaultText = StringTable.wo();
                    break;

                default:
                    valueText = holder.Value.FormatValue(holder.Category).First;

                    PairHolder<string, string> otherPair = holder.DefaultValue.FormatValue(holder.Category);
                    defaultText = otherPair.First;
                    unit = otherPair.Second;
                    break;
            }

            string description = $"{name}{StringTable.wO()}{valueText}{StringTable.Text327()}{defaultText}";
            if (!string.IsNullOrWhiteSpace(unit)) description = $"{description}{StringTable.Text001()}{unit}";

            if (valueText == defaultText) description += StringTable.wP();

            return description;
        }

        public static string GetParameterDescriptionText(this INoted noted)
        {
            if (noted == null) return null;

            return GetParameterDescription(noted as dynamic);
        }

        private static string GetParameterDescription(this INoted noted)
        {
            if (noted == null) return null;

            if (Logger.TryGetProperty(noted, StringTable.GetCachedText677(), out object value)) if (value is string) return value as string;

            return StringTable.Text010();
        }

        /// <summary>
        /// Doubles with a unit spec are converted and formatted in the active document's display
        /// units, which requires an open document; other values use ToString, with blank text
        /// replaced by a placeholder.
        /// </summary>
        private static PairHolder<string, string> FormatValue(this object value, string unitTypeId = "")
        {
            string unitLabel = null;

            if (value is double && !string.IsNullOrWhiteSpace(unitTypeId))
            {
                Autodesk.Revit.DB.Document document = RevitApplication.Current.UiApplication.ActiveUIDocument.Document;
                Autodesk.Revit.DB.ForgeTypeId typeId = ElementExtensions.ToForgeTypeId(unitTypeId);
                Autodesk.Revit.DB.ForgeTypeId documentUnit = ElementExtensions.GetDocumentUnitTypeId(typeId, document);
                value = RevitExtensions2.FormatWithUnit((double)value, documentUnit, document);
                unitLabel = ElementExtensions.GetDisplayLabel(documentUnit, true);
            }

            string text = value?.ToString();
            text = string.IsNullOrWhiteSpace(text) ? StringTable.wp() : text;
            return new PairHolder<string, string>() { First = text, Second = unitLabel };
        }

        public static System.Windows.Media.Imaging.BitmapImage LoadIconImage(this Layer layer)
        {
            string path = System.IO.Path.Combine(RevitApplication.Current.IconFolder, string.Format(StringTable.wQ(), layer));
            if (System.IO.File.Exists(path)) return new(new(path));
            return default;
        }

        /// <summary>
        /// Windows reports 96 DPI at 100% scaling, so 144 DPI gives a factor of 1.5. A zero DPI
        /// result yields a scale of zero.
        /// </summary>
        public static double GetDpiScale(this nint handle)
        {
            return GetDpiForWindow(handle) / 96.0;
        }

        /// <summary>
        /// Builds one record per element with one tagged value per distinct data item. Duplicates
        /// are dropped first: flags compare on key and flag together, text nodes on text. Items of
        /// any other kind are skipped here.
        /// </summary>
        public static List<SpanRecord> BuildElementRecords
            (this Autodesk.Revit.DB.Document document, IEnumerable<Autodesk.Revit.DB.Element> elements, IEnumerable<DataItem> items)
        {
            List<DataItem> distinctItems = new();

            foreach (DataItem item in items)
            {
                if (item is OptionalFlag flag)
                {
                    if (distinctItems.OfType<OptionalFlag>().All(existing => existing.Flag != flag.Flag || existing.Key != flag.Key))
                    {
                        distinctItems.Add(item);
                    }
                }
                else if (item is TextNode node)
                {
                    if (distinctItems.OfType<TextNode>().All(existing => existing.Text != node.Text))
                    {
                        distinctItems.Add(item);
                    }
                }
            }

            // Link instance ids are cached per linked document so the active document is searched
            // once per link rather than once per element.
            Dictionary<Autodesk.Revit.DB.Document, long> linkIds = new();

            List<SpanRecord> records = new();
            foreach (Autodesk.Revit.DB.Element element in elements)
            {
                SpanRecord record = new()
                {
                    Caption = element.Name,
                    StartIndex = ElementExtensions.GetIntegerId(element.Id),
                    Children = distinctItems.Select(item => document.BuildTaggedValue(element, item)).ToList()
                };

                // For elements from a linked document, the end index holds the id of the link
                // instance that places that document in the active one; host elements leave it
                // unset.
                if (element.Document.IsLinked)
                {
                    if (!linkIds.ContainsKey(element.Document))
                        linkIds[element.Document] = ElementExtensions.GetIntegerId(((Autodesk.Revit.DB.Element)ElementExtensions.FindLinkInstanceOfActiveDocument(element.Document)).Id);

                    record.EndIndex = linkIds[element.Document];
                }

                records.Add(record);
            }

            return records;
        }

        /// <summary>
        /// Resolves one data item against an element into a tagged value: a text node evaluates a
        /// path on the element, an optional flag looks up a parameter by name. Other item kinds
        /// return null.
        /// </summary>
        private static TaggedValue BuildTaggedValue(this Autodesk.Revit.DB.Document document, Autodesk.Revit.DB.Element element, DataItem item)
        {
            string label = null;
            // Starts as false, meaning an instance lookup; a flag can set it to true, type lookup,
            // or null, try instance then type.
            bool? isTypeParameter = false;
            string displayValue = null;
            object payload = null;

            bool isInvalidId = false;
            double accuracy = double.NaN;

            if (item is TextNode node)
            {
                label = node.Text;
                PairHolder<bool, object> resolved = ConditionEvaluator.ResolvePath(element, node);

                // When the path cannot be resolved, label is set but display value and payload
                // stay null.
                if (resolved.First)
                {
                    displayValue = resolved.Second.ToString();
                    payload = displayValue;
                }
            }
            else if (item is OptionalFlag flag)
            {
                label = flag.Key;
                isTypeParameter = flag.Flag;

                // For a type parameter the lookup moves to the element's type; an element without
                // a type gives null here and the lookup below is skipped.
                if (isTypeParameter.GetValueOrDefault()) element = element.Document.GetElement(element.GetTypeId());

                Autodesk.Revit.DB.Parameter parameter = element?.LookupParameter(flag.Key);
                // Fallback to the type only when the flag is null, meaning neither instance nor
                // type was specified.
                if (parameter is null && isTypeParameter == null)
                    parameter = element.Document.GetElement(element.GetTypeId())?.LookupParameter(flag.Key);

                if (parameter != null)
                {
                    displayValue = parameter.GetDisplayValueOrEmpty();
                    payload = parameter.GetStoredValue();
                    isInvalidId = parameter.IsInvalidElementId();
                    accuracy = parameter.GetParameterAccuracy(document);
                }
            }
            else
            {
                return null;
            }

            TaggedValue value = new()
            {
                Label7 = label,
                IsSelected = isTypeParameter,
                Tooltip = displayValue,
                Payload = payload,
                IsChecked = isInvalidId
            };

            // Accuracy is NaN when no parameter was found, and then the tag stays unset.
            if (!double.IsNaN(accuracy)) value.Tag = accuracy;
            return value;
        }

        private static string GetDisplayValueOrEmpty(this Autodesk.Revit.DB.Parameter parameter)
        {
            string value = parameter != null ? ElementExtensions.GetParameterDisplayValue(parameter) : null;
            value ??= StringTable.Text010();
            return value;
        }

        private static double GetParameterAccuracy(this Autodesk.Revit.DB.Parameter parameter, Autodesk.Revit.DB.Document document)
        {
            if (parameter is null) return double.NaN;
            return RevitExtensions2.GetAccuracy(parameter, document);
        }

        /// <summary>
        /// Returns the value used as payload: a unit-bearing record for doubles, a number record
        /// for integers whose display text parses as an int, and display text otherwise. A missing
        /// parameter or one without a value gives the empty-text string.
        /// </summary>
        private static object GetStoredValue(this Autodesk.Revit.DB.Parameter parameter)
        {
            if (parameter is null || !parameter.HasValue)
                return StringTable.Text010();

            switch (parameter.StorageType)
            {
                case Autodesk.Revit.DB.StorageType.Double:
                    return new ValueRecord()
                    {
                        Text = ElementExtensions.GetParameterUnitTypeName(parameter),
                        Amount = ElementConverters.ConvertToInternal(parameter.AsDouble(), parameter.Definition.GetDataType())
                    };
                case Autodesk.Revit.DB.StorageType.Integer:
                    {
                        // Already excluded by the check at the top; this branch never returns
                        // here.
                        if (!parameter.HasValue)
                            return StringTable.Text010();

                        string text = parameter.AsValueString();
                        // Integers with display text that is not a plain number, such as yes/no or
                        // enum labels, are returned as text.
                        if (int.TryParse(text, out int number))
                        {
                            return new ValueRecord()
                            {
                                Text = StringTable.wq(),
                                Amount = number
                            };
                        }
                        else
                            return text;
                    }
                default:
                    return ElementExtensions.GetParameterDisplayValue(parameter) ?? StringTable.Text010();
            }

        }
        /// <summary>
        /// True only for an element id parameter holding the invalid id -1.
        /// </summary>
        private static bool IsInvalidElementId(this Autodesk.Revit.DB.Parameter parameter)
        {
            return
                parameter != null &&
                parameter.StorageType == Autodesk.Revit.DB.StorageType.ElementId &&
                ElementExtensions.GetIntegerId(parameter.AsElementId()) == -1;
        }

        public static LabelInfo? FindDescriptorByName(string title)
        {
            if (title is null) return null;
            if (labelsByTitle.TryGetValue(title, out LabelInfo label)) return label;
            return null;
        }

        public static LabelInfo? FindDescriptorByTitle(string text)
        {
            if (text is null) return null;
            if (labelsByText.TryGetValue(text, out LabelInfo label)) return label;
            return null;
        }

        private static LabelInfo[] labelInfos =
        {
            new LabelInfo(StringTable.wZ(), StringTable.wz(), ArithmeticOp.Plus),
            new LabelInfo(StringTable.Vj(), StringTable.VI(), ArithmeticOp.Plus),
            new LabelInfo(StringTable.VK(), StringTable.XA(), ArithmeticOp.Plus),
            new LabelInfo(StringTable.Text117(), StringTable.Text280(), ArithmeticOp.Plus),

            new LabelInfo(StringTable.Xa(), StringTable.XB(), ArithmeticOp.Minus),
            new LabelInfo(StringTable.Xb(), StringTable.XC(), ArithmeticOp.Minus),

            new LabelInfo(StringTable.Xc(), StringTable.XD(), ArithmeticOp.Star),
            new LabelInfo(StringTable.Xd(), StringTable.XE(), ArithmeticOp.Star),

            new LabelInfo(StringTable.Xe(), StringTable.XF(), ArithmeticOp.Slash)
        };
        /// <summary>
        /// ToDictionary throws at type load if two entries share a title or text, so both must stay
        /// unique across the table.
        /// </summary>
        private static Dictionary<string, LabelInfo> labelsByTitle = labelInfos.ToDictionary(label => label.Title, label => label);

        private static Dictionary<string, LabelInfo> labelsByText = labelInfos.ToDictionary(label => label.Text, label => label);

        private static Dictionary<ArithmeticOp, LabelInfo[]> labelsByStyle =
            labelInfos.GroupBy(label => label.Style).ToDictionary(group => group.Key, group => group.ToArray());

        /// <summary>
        /// An unknown style gives an empty array rather than null.
        /// </summary>
        public static LabelInfo[] GetDescriptorsByCategory(ArithmeticOp style)
        {
            if (labelsByStyle.TryGetValue(style, out LabelInfo[] labels)) return labels;
            return new LabelInfo[0];
        }

        /// <summary>
        /// Flattens the rules of a filter group and all nested groups, parent rules first; a null
        /// group gives null.
        /// </summary>
        public static List<UnitParameterViewModel> FlattenChildren(this FilterGroup group)
        {
            if (group is null) return null;

            List<UnitParameterViewModel> rules = group.Rules.ToList();

            foreach (FilterGroup child in group.Groups)
            {
                rules.AddRange(child.FlattenChildren());
            }

            return rules;
        }

        public static IEnumerable<Autodesk.Windows.RibbonItem>
            GetHiddenRibbonItems(this Autodesk.Windows.RibbonControl control)
        {
            return control.GetRibbonItems().Where(item => !item.IsVisible);
        }

        /// <summary>
        /// The image is only checked for null; the brush colour always comes from the same fixed
        /// string.
        /// </summary>
        public static System.Windows.Media.SolidColorBrush ToSolidBrush(this System.Windows.Media.Imaging.BitmapImage image)
        {
            if (image is null) return null;

            System.Windows.Media.Color color =
                (System.Windows.Media.Color)
                System.Windows.Media.ColorConverter.ConvertFromString(StringTable.wR());

            return new(color);
        }

        public static string GetCommandMethodName(this Autodesk.Windows.RibbonItem item)
        {
            System.Reflection.MethodInfo method = item.GetCommandMethod();
            return method == null ? null : RevitExtensions2.GetMethodFullName(method);
        }

        /// <summary>
        /// Returns the categories allowed for a parameter by intersecting the targets of every
        /// group attribute naming it. Null means no attribute applies, which callers treat as no
        /// restriction, unlike an empty set, which allows nothing.
        /// </summary>
        public static HashSet<Autodesk.Revit.DB.BuiltInCategory> GetParameterCategorySet(this System.Reflection.ParameterInfo parameter)
        {
            List<ElementGroupAttribute> attributes = parameter.Member.GetCustomAttributes<ElementGroupAttribute>().Where(candidate => candidate.GroupName == parameter.Name).ToList();
            if (attributes.Count == 0) return null;

            HashSet<Autodesk.Revit.DB.BuiltInCategory> categories = attributes[0].Targets.ToBuiltInCategorySet();

            foreach (ElementGroupAttribute attribute in attributes.Skip(1))
            {
                categories.IntersectWith(attribute.Targets.ToBuiltInCategorySet());
            }

            return categories;
        }

        public static List<Autodesk.Revit.DB.ViewFamily> GetViewFamilies(this System.Reflection.ParameterInfo parameter)
        {
            if (!typeof(Autodesk.Revit.DB.ViewFamilyType).IsAssignableFrom(parameter.ParameterType) &&
                !typeof(IEnumerable<Autodesk.Revit.DB.ViewFamilyType>).IsAssignableFrom(parameter.ParameterType))
                return null;

            ViewFamilyAttribute attribute = parameter.Member.GetCustomAttributes<ViewFamilyAttribute>().FirstOrDefault(candidate => candidate.FamilyName == parameter.Name);
            if (attribute is null) return null;

            return attribute.ViewFamilies?.ToList();
        }

        public static PairHolder<List<Autodesk.Revit.DB.ViewType>, MaskMode> GetViewTypes(this System.Reflection.ParameterInfo parameter)
        {
            if (!typeof(Autodesk.Revit.DB.View).IsAssignableFrom(parameter.ParameterType) &&
                !typeof(IEnumerable<Autodesk.Revit.DB.View>).IsAssignableFrom(parameter.ParameterType))
                return null;

            ViewTypeAttribute attribute = parameter.Member.GetCustomAttributes<ViewTypeAttribute>().FirstOrDefault(candidate => candidate.Name == parameter.Name);
            if (attribute is not null)
            {
                return new PairHolder<List<Autodesk.Revit.DB.ViewType>, MaskMode>()
                {
                    First = attribute.ViewTypes?.ToList(),
                    Second = attribute.Kind
                };
            }

            return null;
        }

        /// <summary>
        /// A set OK flag makes the command always available; otherwise each remaining flag adds one
        /// condition, any of which suffices: project document open, family document open, or no
        /// document open.
        /// </summary>
        public static bool IsAvailable(this MaskFlags flags)
        {
            bool available = false;
            if (flags.HasMaskFlag(MaskFlags.OK)) return true;

            if (flags.HasMaskFlag(MaskFlags.Ok))
                available = available || RevitApplication.Current.UiApplication?.ActiveUIDocument?.Document?.IsFamilyDocument == false;

            if (flags.HasMaskFlag(MaskFlags.OL))
                available = available || RevitApplication.Current.UiApplication?.ActiveUIDocument?.Document?.IsFamilyDocument == true;

            if (flags.HasMaskFlag(MaskFlags.Ol))
                available = available || RevitApplication.Current.UiApplication?.ActiveUIDocument?.Document is null;

            return available;
        }

        /// <summary>
        /// All bits of the flag must be set, so a combined flag needs every part present.
        /// </summary>
        private static bool HasMaskFlag(this MaskFlags flags, MaskFlags flag)
        {
            return (flags & flag) == flag;
        }

        public static bool IsCommandMethod(this System.Reflection.MethodInfo method)
        {
            EnsureCommandMethods();

            return commandMethods.Contains(method);
        }

        public static bool IsNotExcluded(this System.Reflection.MethodInfo method)
        {
            return method.GetCustomAttribute<TypeAttribute>() == null;
        }

        public static bool HasNoInputHandler(this System.Reflection.ParameterInfo parameter)
        {
            return parameter.GetInputHandler() == null;
        }

        public static bool IsContextParameter(this System.Reflection.ParameterInfo parameter)
        {
            System.Type type = parameter.ParameterType;
            return type == typeof(Autodesk.Revit.DB.Document) || type == typeof(Autodesk.Revit.UI.UIDocument);
        }

        public static bool HasLinkedAttribute(this System.Reflection.ParameterInfo parameter)
        {
            return parameter.Member.GetCustomAttributes<DescriptionAttribute2>().Any(attribute => attribute.Description == parameter.Name);
        }

        public static bool HasInputHandler(this System.Reflection.ParameterInfo parameter)
        {
            return parameter.GetInputHandler() != null;
        }

        /// <summary>
        /// The main window handle is cached on first use; a zero handle is treated as not yet read,
        /// so it is fetched again next time.
        /// </summary>
        public static nint GetMainWindowHandle()
        {
            if (mainWindowHandle == IntPtr.Zero) mainWindowHandle = RevitApplication.Current.UiApplication.MainWindowHandle;

            return mainWindowHandle;
        }

        public static System.Windows.Media.Imaging.BitmapImage LoadMethodImage(this System.Reflection.MethodInfo method, string fileName)
        {
            System.Windows.Media.Imaging.BitmapImage image = null;

            if (string.IsNullOrWhiteSpace(fileName)) fileName = StringTable.WJ();

            string path = System.IO.Path.Combine(RevitApplication.Current.IconFolder, fileName);
            if (System.IO.File.Exists(path)) image = new(new(path));

            return image;
        }

        /// <summary>
        /// Builds the argument array for invoking a command method, in parameter order. Parameters
        /// without a value factory are gathered by picking in the model or passing context; those
        /// with one go into a single dialog. Returns null when any picked value is null, the dialog
        /// is cancelled, or the dialog returns a different number of results than inputs, so the
        /// caller can abort without invoking.
        /// </summary>
        public static object[] BuildInvocationArguments(this System.Reflection.MethodInfo method, Autodesk.Revit.DB.Document document)
        {
            Dictionary<string, object> arguments = new();
            List<INameSource> inputs = new();

            foreach (System.Reflection.ParameterInfo parameter in method.GetParameters())
            {
                INameSource input = ParameterChoices.InvokeValueFactory(parameter, document);
                // A parameter with no dialog input is resolved immediately, which may prompt the
                // user to pick points or elements; a null here stops the whole argument build
                // before any dialog is shown.
                if (input == null)
                {
                    object value = parameter.GetParameterValue(document);

                    if (value != null) arguments.Add(parameter.Name, value);
                    else return null;
                }
                else
                    inputs.Add(input);
            }

            // Only when at least one parameter needs a dialog are stored values applied, the
            // dialog shown and its results saved back.
            if (inputs.Count != 0)
            {
                Dictionary<string, object> storedValues = RevitApplication.Current.ExporterService.GetCachedValues(method);
                if (storedValues != null)
                {
                    foreach (INameSource input in inputs)
                    {
                        // Previously stored values are matched to inputs by primary name; inputs
                        // with no stored entry keep whatever default their factory gave.
                        if (storedValues.ContainsKey(input.PrimaryName)) App.Features.DynamicPropertyHelpers.SetDefaultValue(input, storedValues[input.PrimaryName]);
                    }
                }

                ItemCollection collection = new()
                {
                    Items = inputs,
                    Description = $"{StringTable.wr()}{RevitExtensions2.GetMethodCaption(method, 0)}"
                };

                ViewModelWindow window = ControlFactory.BuildDialog(collection, null);

                DialogRegistry.SetRevitOwner(window);

                Dictionary<string, object> results = DialogHelpers.ShowAndCollect(window);

                if (results == null) return null;

                // The count check guards the final loop, which indexes arguments by every
                // parameter name and would throw on a missing key.
                if (inputs.Count != results.Count)
                {
                    Logger.RecordError(StringTable.wS());

                    return null;
                }

                foreach (KeyValuePair<string, object> result in results)
                {
                    // Dialog result keys must not repeat names already added from picked
                    // parameters, since Dictionary.Add throws on a duplicate key.
                    arguments.Add(result.Key, result.Value);
                }

                // Results are stored only after a complete, accepted dialog, so cancelled or
                // mismatched runs leave the stored values untouched.
                RevitApplication.Current.ExporterService.CacheValues(method, results);
            }

            List<object> values = new();

            // Second pass over the parameters restores declaration order, because the dictionary
            // was filled picked-first and dialog-second.
            foreach (System.Reflection.ParameterInfo parameter in method.GetParameters())
            {
                object value = RevitDocumentExtensions.ConvertToCollectionType(arguments[parameter.Name], parameter.ParameterType);
                values.Add(value);
            }

            return values.ToArray();
        }

        public static System.Windows.Media.Imaging.BitmapImage LoadImageFromPath(this string fileName)
        {
            System.Windows.Media.Imaging.BitmapImage image = null;

            if (fileName is not null)
            {
                string path = System.IO.Path.Combine(RevitApplication.Current.IconFolder, fileName);
                if (System.IO.File.Exists(path)) image = new(new(path));
            }

            return image;
        }

        /// <summary>
        /// Lists command inputs for display: context parameters are skipped, picked parameters come
        /// first, then dialog parameters, numbered from 1 in that order.
        /// </summary>
        public static List<AppSettings> GetParameterInfos(this System.Reflection.MethodInfo method)
        {
            List<(string parameterName, string argumentName)> pickedParameters = new();
            List<(string parameterName, string argumentName)> dialogParameters = new();

            foreach (System.Reflection.ParameterInfo parameter in method.GetParameters())
            {
                if (parameter.IsContextParameter()) continue;

                string name = parameter.Name;
                string description = parameter.GetParameterDescription(null);

                if (parameter.HasNoInputHandler()) pickedParameters.Add((name, description));
                else dialogParameters.Add((name, description));
            }

            List<AppSettings> settings = new();

            int index = 1;

            foreach ((string parameterName, string argumentName) in pickedParameters.Concat(dialogParameters))
            {
                settings.Add(new()
                {
                    Name = string.Format(StringTable.ws(), index),
                    Description = parameterName,
                    Path = argumentName
                });
                index++;
            }

            return settings;
        }

        public static string GetItemSegment(this Autodesk.Windows.RibbonItem item)
        {
            return item?.Id?.Split('%').Where(part => part != StringTable.aVf()).Skip(1).FirstOrDefault();
        }

        /// <summary>
        /// Same run-time dispatch as above: buttons find a parent split button, combos a parent row
        /// panel, anything else gives null.
        /// </summary>
        public static Autodesk.Windows.RibbonItem FindParentItem(this Autodesk.Windows.RibbonItem item)
        {
            return FindParentItemOf(item as dynamic);
        }

        public static Autodesk.Windows.RibbonItem FindParentItemOf(this Autodesk.Windows.RibbonButton button)
        {
            DescriptionAttribute3 attribute = (button.CommandParameter as RibbonCommandParameter)?.CommandMethod?.GetCustomAttribute<DescriptionAttribute3>();
            if (attribute != null)
            {
                Autodesk.Windows.RibbonPanel panel = ((Autodesk.Windows.RibbonItem)button).FindRibbonPanel();

                // The split button is matched by the last '%'-separated segment of its id against
                // the attribute text.
                return panel.GetRibbonItems().OfType<Autodesk.Windows.RibbonSplitButton>().FirstOrDefault(splitButton => splitButton.Id?.Split('%').LastOrDefault() == attribute.Text);
            }
            else return null;
        }

        public static Autodesk.Windows.RibbonItem FindParentItemOf(this Autodesk.Windows.RibbonCombo combo)
        {
            return ((Autodesk.Windows.RibbonItem)combo).FindRibbonPanel()?.Source.Items.FirstOrDefault
                (item => item is Autodesk.Windows.RibbonRowPanel rowPanel && rowPanel.Items.Any(rowItem => rowItem == combo));
        }

        private static Autodesk.Windows.RibbonItem FindParentItemOf(this Autodesk.Windows.RibbonItem item)
        {
            return null;
        }

        public static HandlerBinding ToItemInfo(this Autodesk.Windows.RibbonItem item, bool singleLine = false)
        {
            string text = item.Text;
            if (singleLine) text = text.Replace('\n', ' ');

            return new()
            {
                Target = item.GetCommandMethod(),
                Description = text,
                Label = item.GetItemSegment(),
                Key = item.GetItemName()
            };
        }

        /// <summary>
        /// Converts the typed text into internal units when a unit is selected. The factor combines
        /// the unit's internal conversion and the display scale of its first spec; with no unit the
        /// raw text is returned, and unparsable text gives null.
        /// </summary>
        public static object ConvertToInternalValue(this UnitParameterViewModel viewModel)
        {
            if (string.IsNullOrWhiteSpace(viewModel?.SelectedUnit?.DisplayName)) return viewModel?.SearchText;

            Autodesk.Revit.DB.ForgeTypeId unitTypeId = viewModel.SelectedUnit.SpecId;
            Autodesk.Revit.DB.ForgeTypeId specTypeId = RevitExtensions2.GetSpecsForUnit(unitTypeId)[0];

            double factor = 1.0;
            factor *= Autodesk.Revit.DB.UnitUtils.ConvertToInternalUnits(1.0, unitTypeId);
            factor *= ElementExtensions.GetDisplayUnitScale(specTypeId);
            ConfigSection unitInfo = RevitExtensions2.GetUnitInfo(unitTypeId);

            double? number = WpfHelpers.ParseNumber(viewModel.SearchText, factor, unitInfo);
            if (number is null) return null;

            return new ValueRecord()
            {
                Amount = number.Value,
                Text = ElementExtensions.GetUnitTypeName(unitTypeId)
            };
        }
        public static object GetParameterValue(this System.Reflection.ParameterInfo parameter, Autodesk.Revit.DB.Document document)
        {
            if (document == null)
            {
                Logger.RecordError(StringTable.wT());
                return null;
            }

            if (parameter == null) return null;

            if (parameter.ParameterType == typeof(Autodesk.Revit.DB.XYZ)) return parameter.GetXyzParameter(document);

            if (parameter.ParameterType == typeof(Autodesk.Revit.UI.UIDocument)) return parameter.GetUIDocumentParameter(document);

            if (parameter.ParameterType == typeof(Autodesk.Revit.DB.Document)) return parameter.GetDocumentParameter(document);

            if (typeof(Autodesk.Revit.DB.Element).IsAssignableFrom(parameter.ParameterType)) return parameter.GetElementParameter(document);

            if (typeof(IEnumerable<Autodesk.Revit.DB.Element>).IsAssignableFrom(parameter.ParameterType))
                return parameter.GetElementsParameter(document);

            Autodesk.Revit.UI.TaskDialog.Show(StringTable.va(), string.Format
                (StringTable.wt(), parameter.ParameterType));

            return null;
        }

        /// <summary>
        /// A parameter whose lower-cased name contains the given marker is read as two picks and
        /// returned as the vector from first to second; otherwise a single point is picked. Either
        /// pick being cancelled gives null.
        /// </summary>
        public static Autodesk.Revit.DB.XYZ GetXyzParameter(this System.Reflection.ParameterInfo parameter, Autodesk.Revit.DB.Document document)
        {
            if (document == null)
            {
                Logger.RecordError(StringTable.wT());
                return null;
            }

            Autodesk.Revit.UI.UIDocument uiDocument = new Autodesk.Revit.UI.UIApplication(document.Application).ActiveUIDocument;

            if (parameter.Name.ToLower().Contains(StringTable.wU()))
            {
                WpfWindow window = RevitUiExtensions.ShowProgressWindow(StringTable.wu());
                Autodesk.Revit.DB.XYZ start = RevitUiExtensions.PickPointInView(uiDocument, StringTable.wV(), null, null);
                // Each progress window is closed right after its pick so only one is open at a
                // time.
                window.Close();

                window = RevitUiExtensions.ShowProgressWindow(StringTable.wv());
                Autodesk.Revit.DB.XYZ end = RevitUiExtensions.PickPointInView(uiDocument, StringTable.wW(), null, null);
                window.Close();

                if (start is null || end is null) return null;

                return end - start;
            }
            else
            {
                string label = WpfHelpers.ToTitleWords(parameter.Name).ToUpper();
                WpfWindow window = RevitUiExtensions.ShowProgressWindow(StringTable.ww() + label);
                Autodesk.Revit.DB.XYZ point = RevitUiExtensions.PickPointInView(uiDocument, null, null, null);
                window.Close();

                return point;
            }
        }

        public static Autodesk.Revit.UI.UIDocument GetUIDocumentParameter(this System.Reflection.ParameterInfo parameter, Autodesk.Revit.DB.Document document)
        {
            if (document == null)
            {
                Logger.RecordError(StringTable.wT());
                return null;
            }

            return new Autodesk.Revit.UI.UIApplication(document.Application).ActiveUIDocument;
        }

        public static Autodesk.Revit.DB.Document GetDocumentParameter(this System.Reflection.ParameterInfo parameter, Autodesk.Revit.DB.Document document)
        {
            if (document == null)
            {
                Logger.RecordError(StringTable.wT());
                return null;
            }

            return document;
        }

        public static Autodesk.Revit.DB.Element GetElementParameter(this System.Reflection.ParameterInfo parameter, Autodesk.Revit.DB.Document document)
        {
            if (document == null)
            {
                Logger.RecordError(StringTable.wT());
                return null;
            }

            List<Autodesk.Revit.DB.RevitLinkInstance> links = null;

            // Linked documents are offered for picking only when the parameter carries a
            // description attribute naming it; otherwise links stay null.
            if (parameter.HasLinkedAttribute())
                links = new Autodesk.Revit.DB.FilteredElementCollector(document).OfClass(typeof(Autodesk.Revit.DB.RevitLinkInstance))
                    .Cast<Autodesk.Revit.DB.RevitLinkInstance>().ToList();

            ElementFilterCriteria criteria = ParameterChoices.BuildElementFilter(parameter);

            var uiDocument = new Autodesk.Revit.UI.UIApplication(document.Application).ActiveUIDocument;

            string label = WpfHelpers.ToTitleWords(parameter.Name).ToUpper();

            WpfWindow window = RevitUiExtensions.ShowProgressWindow(StringTable.wX() + label);

            string prompt = StringTable.wx() + ReflectionHelpers.GetParameterDocumentation(parameter, false);

            Autodesk.Revit.DB.Element element = RevitUiExtensions.PickElementFromLinks(uiDocument, links, criteria, prompt);

            window.Close();
            return element;
        }

        public static object GetElementsParameter(this System.Reflection.ParameterInfo parameter, Autodesk.Revit.DB.Document document)
        {
            if (document == null)
            {
                Logger.RecordError(StringTable.wT());
                return null;
            }

            List<Autodesk.Revit.DB.RevitLinkInstance> links = null;

            if (parameter.HasLinkedAttribute())
                links = new Autodesk.Revit.DB.FilteredElementCollector(document).OfClass(typeof(Autodesk.Revit.DB.RevitLinkInstance))
                    .Cast<Autodesk.Revit.DB.RevitLinkInstance>().ToList();

            ElementFilterCriteria criteria = ParameterChoices.BuildElementFilter(parameter);

            var uiDocument = new Autodesk.Revit.UI.UIApplication(document.Application).ActiveUIDocument;

            string label = WpfHelpers.ToTitleWords(parameter.Name).ToUpper();

            WpfWindow window = RevitUiExtensions.ShowProgressWindow(StringTable.wX() + label);

            string prompt = StringTable.wx() + ReflectionHelpers.GetParameterDocumentation(parameter, false);

            List<Autodesk.Revit.DB.Element> elements = RevitUiExtensions.PickElementsFromLinks(uiDocument, links, criteria, prompt);
            window.Close();
            return elements;
        }

        public static string GetTypeDataPath(this Type type)
        {
            return System.IO.Path.Combine(RevitApplication.Current.StoragePath, type.Name + StringTable.wY());
        }

        private static List<Type> pluginTypes = null;

        public static List<Type> GetPluginTypes(this Autodesk.Revit.UI.UIControlledApplication application)
        {
            // Cached after the first call; interfaces and abstract classes are left out so only
            // implementing types that can be created remain.
            if (pluginTypes == null) pluginTypes = Cloner.GetAllTypes().Where(type => !type.IsAbstract && type.GetInterfaces().Contains(typeof(IValidatable))).ToList();

            return pluginTypes;
        }

        /// <summary>
        /// Takes the first four characters of the host version number as the year-style major
        /// version, for example "2022" gives 2022; a non-numeric prefix gives -1. A version string
        /// shorter than four characters throws.
        /// </summary>
        public static int GetRevitMajorVersion(this Autodesk.Revit.UI.UIControlledApplication application)
        {
            return int.TryParse(application.ControlledApplication.VersionNumber.Substring(0, 4), out int version) ? version : -1;
        }

        public static object GetComboValue(Func<object> selector)
        {
            if (RevitApplication.Current.ElementCacheService.FindRibbonItem(selector) is Autodesk.Windows.RibbonCombo combo) return combo.GetComboTag();

            return null;
        }

        public static Autodesk.Windows.RibbonItem FindRibbonItem(string tabId, string panelTitle, string itemName)
        {
            Autodesk.Windows.RibbonTab tab = FindRibbonTab(tabId);

            // FindRibbonTab returns null for an unknown id; the extension below checks for that
            // and returns null.
            return tab.FindRibbonItem(panelTitle, itemName);
        }

        public static Autodesk.Windows.RibbonItem FindRibbonItem(this Autodesk.Windows.RibbonTab tab, string panelTitle, string itemName)
        {
            if (tab is null) return null;

            Autodesk.Windows.RibbonPanel panel = tab.FindRibbonPanel(panelTitle);

            // A missing panel returns null, which the panel overload also handles.
            return panel.FindRibbonItem(itemName);
        }

        public static Autodesk.Windows.RibbonItem FindRibbonItem(this Autodesk.Windows.RibbonPanel panel, string itemName)
        {
            if (panel is null) return null;

            foreach (Autodesk.Windows.RibbonItem item in panel.GetRibbonItems())
            {
                if (item.Id?.Split('%')?.LastOrDefault() == itemName) return item;
            }

            return null;
        }

        public static string GetButtonKey(this Autodesk.Windows.RibbonButton button)
        {
            return $"{button.GetItemName()}{StringTable.wy()}{button.GetItemSegment()}{StringTable.wy()}{button.Text}{StringTable.uF()}{button.GetCommandMethodName()}";
        }

        /// <summary>
        /// Tries the panel named by the item's id first, then falls back to scanning every panel on
        /// the ribbon for the item.
        /// </summary>
        public static Autodesk.Windows.RibbonPanel FindRibbonPanel(this Autodesk.Windows.RibbonItem item)
        {
            return FindRibbonPanel(item.GetItemName(), item.GetItemSegment())
                   ?? Autodesk.Windows.ComponentManager.Ribbon.Tabs.SelectMany(tab => tab.Panels).FirstOrDefault(panel => panel.GetRibbonItems().Any(candidate => candidate.Equals(item)));
        }

        public static Autodesk.Windows.RibbonPanel FindRibbonPanel(string tabId, string panelTitle)
        {
            if (string.IsNullOrWhiteSpace(tabId) || string.IsNullOrWhiteSpace(panelTitle)) return null;

            Autodesk.Windows.RibbonTab tab = FindRibbonTab(tabId);

            return tab.FindRibbonPanel(panelTitle);
        }

        public static Autodesk.Windows.RibbonPanel FindRibbonPanel(this Autodesk.Windows.RibbonTab tab, string panelTitle)
        {
            if (tab is null || string.IsNullOrWhiteSpace(panelTitle)) return null;

            foreach (Autodesk.Windows.RibbonPanel panel in tab.Panels)
            {
                if (panel.Source.Title == panelTitle) return panel;
            }

            return null;
        }

        public static Autodesk.Windows.RibbonTab FindRibbonTab(string tabId)
        {
            if (string.IsNullOrWhiteSpace(tabId)) return null;

            Autodesk.Windows.RibbonControl ribbon = Autodesk.Windows.ComponentManager.Ribbon;

            foreach (Autodesk.Windows.RibbonTab tab in ribbon.Tabs)
            {
                if (tab.Id == tabId) return tab;
            }

            return null;
        }

        /// <summary>
        /// Maps a parameter type to the factory that builds its dialog input. Checks run in order
        /// and the first match wins, so collection checks of a specific element type must come
        /// before the general generic checks at the end. Null means the value is picked in the
        /// model or supplied as context.
        /// </summary>
        public static System.Reflection.MethodInfo GetInputHandler(this System.Reflection.ParameterInfo parameter)
        {
            Type type = parameter?.ParameterType;
            if (type == null) return null;

            if (typeof(IEnumerable<Autodesk.Revit.DB.Document>).IsAssignableFrom(type))
                return new System.Func<System.Reflection.ParameterInfo, Autodesk.Revit.DB.Document, TypedListItem<Autodesk.Revit.DB.Document>>(ParameterChoices.BuildDocumentChoices).Method;

            if (type == typeof(Autodesk.Revit.DB.Workset))
                return new System.Func<System.Reflection.ParameterInfo, Autodesk.Revit.DB.Document, ObjectListItem>(ParameterChoices.BuildWorksetChoices).Method;

            if (typeof(IEnumerable<Autodesk.Revit.DB.Workset>).IsAssignableFrom(type))
                return new System.Func<System.Reflection.ParameterInfo, Autodesk.Revit.DB.Document, TypedListItem<Autodesk.Revit.DB.Workset>>(ParameterChoices.BuildWorksetOptions).Method;

            if (type == typeof(Autodesk.Revit.DB.Category))
                return new System.Func<System.Reflection.ParameterInfo, Autodesk.Revit.DB.Document, ObjectListItem>(ParameterChoices.BuildCategoryChoices).Method;

            if (type == typeof(Autodesk.Revit.DB.BuiltInCategory))
                return new System.Func<System.Reflection.ParameterInfo, Autodesk.Revit.DB.Document, ObjectListItem>(ParameterChoices.BuildCategoryListChoices).Method;

            if (typeof(IEnumerable<Autodesk.Revit.DB.Category>).IsAssignableFrom(type))
                return new System.Func<System.Reflection.ParameterInfo, Autodesk.Revit.DB.Document, TypedListItem<Autodesk.Revit.DB.Category>>(ParameterChoices.BuildCategoryOptions).Method;

            if (typeof(IEnumerable<Autodesk.Revit.DB.BuiltInCategory>).IsAssignableFrom(type))
                return new System.Func<System.Reflection.ParameterInfo, Autodesk.Revit.DB.Document, TypedListItem<Autodesk.Revit.DB.BuiltInCategory>>(ParameterChoices.BuildBuiltInCategoryOptions).Method;

            if (typeof(Autodesk.Revit.DB.ElementType).IsAssignableFrom(type) || type == typeof(Autodesk.Revit.DB.Family))
                return new System.Func<System.Reflection.ParameterInfo, Autodesk.Revit.DB.Document, ObjectListItem>(ParameterChoices.BuildElementChoices).Method;

            if (type == typeof(Autodesk.Revit.DB.Level) || type == typeof(Autodesk.Revit.DB.LinePatternElement) || type == typeof(Autodesk.Revit.DB.RevitLinkInstance) || typeof(Autodesk.Revit.DB.View).IsAssignableFrom(type))
                return new System.Func<System.Reflection.ParameterInfo, Autodesk.Revit.DB.Document, ObjectListItem>(ParameterChoices.BuildOptionalElementChoices).Method;

            if (typeof(IEnumerable<Autodesk.Revit.DB.ElementType>).IsAssignableFrom(type))
                return new System.Func<System.Reflection.ParameterInfo, Autodesk.Revit.DB.Document, INameSource>(ParameterChoices.BuildElementTypeOptions).Method;

            if (typeof(IEnumerable<Autodesk.Revit.DB.Family>).IsAssignableFrom(type))
                return new System.Func<System.Reflection.ParameterInfo, Autodesk.Revit.DB.Document, TypedListItem<Autodesk.Revit.DB.Family>>(ParameterChoices.BuildFamilyOptions).Method;

            if (typeof(IEnumerable<Autodesk.Revit.DB.Level>).IsAssignableFrom(type) || typeof(IEnumerable<Autodesk.Revit.DB.RevitLinkInstance>).IsAssignableFrom(type) || typeof(IEnumerable<Autodesk.Revit.DB.LinePatternElement>).IsAssignableFrom(type) || typeof(IEnumerable<Autodesk.Revit.DB.ParameterFilterElement>).IsAssignableFrom(type))
                return new System.Func<System.Reflection.ParameterInfo, Autodesk.Revit.DB.Document, INameSource>(ParameterChoices.BuildElementOptions).Method;

            if (typeof(IEnumerable<Autodesk.Revit.DB.View>).IsAssignableFrom(type))
                return new System.Func<System.Reflection.ParameterInfo, Autodesk.Revit.DB.Document, INameSource>(ParameterChoices.BuildViewOptions).Method;

            // Enums, strings and decimals share the numeric factory with primitives.
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal))
                return new System.Func<System.Reflection.ParameterInfo, Autodesk.Revit.DB.Document, INameSource>(ParameterChoices.CreateNumericValue).Method;

            // Any single-argument generic over a primitive or string matches here, including
            // nullable primitives.
            if (type.GetGenericArguments().Length == 1 && (type.GetGenericArguments()[0].IsPrimitive || type.GetGenericArguments()[0] == typeof(string)))
                return new System.Func<System.Reflection.ParameterInfo, Autodesk.Revit.DB.Document, INameSource>(ParameterChoices.CreateGenericValue).Method;

            if (type.GetGenericArguments().Length == 1 && type.GetGenericArguments()[0].IsEnum)
                return new System.Func<System.Reflection.ParameterInfo, Autodesk.Revit.DB.Document, INameSource>(ParameterChoices.CreateDefaultValue).Method;

            return null;
        }

        /// <summary>
        /// Item ids are '%'-separated; the name is the first segment after removing segments equal
        /// to the excluded marker, and the segment below is the next one.
        /// </summary>
        public static string GetItemName(this Autodesk.Windows.RibbonItem item)
        {
            return item?.Id?.Split('%').Where(part => part != StringTable.aVf()).FirstOrDefault();
        }

        /// <summary>
        /// Returns the allowed layers for a method. ModelView expands to every other layer except
        /// zero; Of keeps the given list without zero. No attribute or an empty list gives an empty
        /// array.
        /// </summary>
        public static Layer[] GetAllowedSources(this System.Reflection.MethodInfo method)
        {
            Layer[] layers = method.GetCustomAttribute<DisciplineAttribute>()?.Disciplines;
            if (layers is null || layers.Length == 0) return new Layer[0];

            if (layers.Contains(Layer.ModelView)) layers = Enum.GetValues(typeof(Layer)).Cast<Layer>().Where(layer => layer != Layer.ModelView && layer != 0).ToArray();
            else if (layers.Contains(Layer.Of)) layers = layers.Where(layer => layer != 0).ToArray();

            return layers;
        }

        /// <summary>
        /// Collects parameter labels across elements, grouped per document since parameter ids only
        /// resolve to labels within their own document. Labels collected by type get flag false,
        /// type-and-instance labels get flag true; a label found by both appears twice. The result
        /// is sorted by label; empty or null input gives an empty list.
        /// </summary>
        public static List<OptionalFlag> BuildSortedParameterList
            (this List<Autodesk.Revit.DB.Element> elements, bool collectByType, bool collectTypeAndInstance)
        {
            List<OptionalFlag> flags = new();

            if (elements is null || !elements.Any()) return flags;

            Dictionary<Autodesk.Revit.DB.Document, List<Autodesk.Revit.DB.Element>> elementsByDocument = elements.GroupBy(element => element.Document).ToDictionary(group => group.Key, group => group.ToList());

            HashSet<string> byTypeLabels = new();
            HashSet<string> typeAndInstanceLabels = new();
            foreach (KeyValuePair<Autodesk.Revit.DB.Document, List<Autodesk.Revit.DB.Element>> entry in elementsByDocument)
            {
                Autodesk.Revit.DB.Document document = entry.Key;
                List<Autodesk.Revit.DB.Element> documentElements = entry.Value;

                if (collectByType)
                {
                    HashSet<long> parameterIds = ElementExtensions.GetParameterIdsByType(documentElements);
                    byTypeLabels.UnionWith(parameterIds.Select(id => ElementExtensions.GetParameterLabel(document, id)));
                }

                if (collectTypeAndInstance)
                {
                    HashSet<long> parameterIds = ElementExtensions.GetTypeAndInstanceIds(documentElements);
                    typeAndInstanceLabels.UnionWith(parameterIds.Select(id => ElementExtensions.GetParameterLabel(document, id)));
                }
            }

            flags.AddRange(byTypeLabels.Select(label => new OptionalFlag { Key = label, Flag = false }));
            flags.AddRange(typeAndInstanceLabels.Select(label => new OptionalFlag { Key = label, Flag = true }));

            flags = flags.OrderBy(flag => flag.Key).ToList();

            return flags;
        }

        public static UnitFormat CreateUnitInfo(this Autodesk.Revit.DB.ForgeTypeId specTypeId, Autodesk.Revit.DB.Document document)
        {
            Autodesk.Revit.DB.ForgeTypeId unitTypeId = ElementExtensions.GetDocumentUnitTypeId(specTypeId, document);

            double scale = RevitExtensions2.GetInternalScaleFactor(unitTypeId);
            ConfigSection unitInfo = RevitExtensions2.GetUnitInfo(unitTypeId);
            double accuracy = RevitExtensions2.GetAccuracy(specTypeId, document);

            return new(unitTypeId, ElementExtensions.GetDisplayLabel(unitTypeId, true), specTypeId, scale, unitInfo, accuracy);
        }

        public static System.Collections.Generic.IEnumerable<Autodesk.Windows.RibbonItem> GetVisibleItems(this Autodesk.Windows.RibbonControl control)
        {
            return control.GetRibbonItems().Where(item => item.IsVisible);
        }

        /// <summary>
        /// Reads a window's caption into a 255-character buffer.
        /// </summary>
        public static string GetWindowTitle(this nint handle)
        {
            System.Text.StringBuilder title = new(255);
            // The count passed is one more than the capacity, so the buffer plus terminator is
            // offered as 256 characters.
            GetWindowText(handle, title, title.Capacity + 1);

            return title.ToString();
        }
    }
}
