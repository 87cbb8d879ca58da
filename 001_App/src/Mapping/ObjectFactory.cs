/*
 * Builds ready-made instances of the program's option, style, binding, tag-set, record and
 * connection types, so callers get objects with consistent defaults instead of filling in
 * properties themselves. Most factories check their inputs first; on a missing name, key or value
 * they log a warning through Logger and return null, or an empty list in one case, so callers must
 * check the result. Overloads that take a source name and a part name build a TextValue caption
 * with CreateSource, then pass it to the overload taking a TextValue, which assembles the object.
 * The entity-based record factories all get a sequence number from
 * MetadataExtensions.GetSequenceNumber and treat -1 as failure. LoadProject reads an XML document
 * and an optional side CSV and merges both name lists into one sorted entry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using App.Data.Lists;
using App.Geometry;
using App.Graph;
using App.Records;
using App.Contracts3;
using Diagnostics;
using Geo.AngleUnits;
using Geometry;
using Model.Choices;
using Model.Groups;
using Model.Ports;
using Options;
using Preferences;
using Records;
using Resources;
using Shared.Codes;
using Text;
using Models5;
using IRecord = App.Records.IRecord;

namespace Mapping
{
    /// <summary>
    /// Holds no fields or state, so calls do not depend on each other or on their order.
    /// </summary>
    public static class ObjectFactory
    {
        #region Settings
        #region Startup/Window
        /// <summary>
        /// 外部処理の初期設定ユーティリティ
        /// </summary>
        /// <param name="excludePaths">除外パス</param>
        /// <param name="logPaths">Log記録する場所指定</param>
        /// <returns>新規の<see cref="ProcessingOptions"/>クラス</returns>
        public static ProcessingOptions CreateRequest(List<string> excludePaths, List<string> logPaths = null) => new() { IncludePaths = logPaths, ExcludePaths = excludePaths };

        /// <summary>
        /// 外部処理の初期設定ユーティリティ
        /// </summary>
        /// <param name="excludePaths">除外パス</param>
        /// <param name="useDefaultLog">既定のLog記録場所を使うかどうか</param>
        /// <returns>新規の<see cref="ProcessingOptions"/>クラス</returns>
        public static ProcessingOptions CreateRequest(List<string> excludePaths, bool useDefaultLog = false)
        {
            // With the default log off, IncludePaths is an empty list rather than null.
            return new ProcessingOptions { ExcludePaths = excludePaths, IncludePaths = useDefaultLog ? [StringTable.DefaultLogPath()] : [] };
        }

        /// <summary>
        /// 外部処理の初期設定ユーティリティ
        /// </summary>
        /// <param name="excludePaths">除外パス</param>
        /// <param name="logPaths">Log記録する場所指定</param>
        /// <returns>新規の<see cref="ProcessingOptions"/>クラス</returns>
        public static ProcessingOptions CreateRequest(List<string> excludePaths, List<string> logPaths, bool useDefaultLog = false, bool enableCache = true, bool enableLogging = true, bool enableRetry = true, bool enableValidation = true)
        {
            // Only this overload sets the four Enable flags; the shorter overloads leave them at
            // the ProcessingOptions defaults. When useDefaultLog is true, the single default log
            // path replaces logPaths entirely, so logPaths is ignored rather than merged.
            return new ProcessingOptions
            {
                EnableCache = enableCache,
                EnableLogging = enableLogging,
                EnableRetry = enableRetry,
                EnableValidation = enableValidation,
                ExcludePaths = excludePaths,
                IncludePaths = useDefaultLog ? [StringTable.DefaultLogPath()] : logPaths,
            };
        }

        /// <summary>
        /// The isVisible argument is stored in IsVisible2. No check is made on view or limits, so
        /// either may stay null.
        /// </summary>
        public static NestedOptions CreateOptions(CodeB style = CodeB.Code0, bool isVisible = false, bool isEnabled = true, ViewOptions view = null, ViewLimits limits = null, bool isLocked = false)
        {
            return new NestedOptions()
            {
                Style = style,
                IsVisible2 = isVisible,
                IsEnabled = isEnabled,
                View = view,
                Limits = limits,
                IsLocked = isLocked,
            };
        }

        public static ToggleOptions CreateFlags(bool isOn = false, bool isHidden = false, bool isDefault = true)
        {
            // The three flags are passed through unchanged; isDefault is the only one that is true
            // when omitted.
            return new ToggleOptions()
            {
                IsOn = isOn,
                IsHidden = isHidden,
                IsDefault = isDefault,
            };
        }

        public static SwitchOptions CreateToggles(bool isReadOnly = false, bool isRequired = false, bool isSecure = false)
        {
            // Every flag defaults to false, so a call with no arguments yields a set with all
            // three switches off.
            return new SwitchOptions()
            {
                IsReadOnly = isReadOnly,
                IsRequired = isRequired,
                IsSecure = isSecure
            };
        }
        #endregion

        #region Paramaters/ApplyRuleForRelatingLevelsManager
        public static StyleInfo CreateMessage(string sourceName, string partName, string styleName, Vector3D style, AxisSet shape = null)
        {
            // Rejects null or whitespace-only names and a null vector before calling CreateSource.
            // The shape is optional and may stay null.
            if (string.IsNullOrWhiteSpace(sourceName) || string.IsNullOrWhiteSpace(partName) || string.IsNullOrWhiteSpace(styleName) || style == null) return null;
            return CreateMessage(CreateSource(sourceName, partName), styleName, style, shape);
        }

        public static StyleInfo CreateMessage(TextValue source, string styleName, Vector3D style, AxisSet shape = null)
        {
            if (source == null || string.IsNullOrWhiteSpace(styleName) || style == null) return null;

            // Name is copied from source.Name. For callers that went through CreateSource, that is
            // the formatted source-and-part name.
            return new StyleInfo()
            {
                Caption = source,
                Name = source.Name,
                Name10 = styleName,
                Style = style,
                Shape = shape,
            };
        }

        public static StyleInfo CreateMessage(TextValue source, string styleName, Curve2 style)
        {
            if (source == null || string.IsNullOrWhiteSpace(styleName) || style == null) return null;

            // Built the same way as the vector overload, but for a curve, so there is no shape to
            // attach.
            return new StyleInfo()
            {
                Caption = source,
                Name = source.Name,
                Name10 = styleName,
                Style = style,
            };
        }

        public static StyleInfo CreateMessage(string sourceName, string partName, Element2 style)
        {
            // Makes no checks itself. partName is passed on as the style name, and the Element2
            // overload below does all validation, including the horizontality test.
            return CreateMessage(new TextValue() { Name = sourceName }, partName, style);
        }

        public static StyleInfo CreateMessage(string styleName, Curve2 style)
        {
            // The caption gets only default text and no Name. The StyleInfo is labelled with the
            // StringTable default style name.
            if (string.IsNullOrWhiteSpace(styleName) || style == null) return null;
            var source = new TextValue();
            source.Text = StringTable.DefaultText();

            return new StyleInfo()
            {
                Caption = source,
                Name = StringTable.DefaultStyleName(),
                Name10 = styleName,
                Style = style,
            };
        }

        public static StyleInfo CreateMessage(string sourceName, string styleName, Curve2 style)
        {
            // Differs from the previous overload only in putting sourceName on the caption.
            // sourceName itself is not checked and may be null or blank.
            if (string.IsNullOrWhiteSpace(styleName) || style == null) return null;
            var source = new TextValue();
            source.Name = sourceName;
            source.Text = StringTable.DefaultText();

            return new StyleInfo()
            {
                Caption = source,
                Name = StringTable.DefaultStyleName(),
                Name10 = styleName,
                Style = style,
            };
        }

        public static StyleInfo CreateMessage(string sourceName, string partName, string styleName, Curve2 style)
        {
            // Checks all three strings and the curve before building the caption. The TextValue
            // curve overload it calls repeats the styleName and curve checks.
            if (string.IsNullOrWhiteSpace(sourceName) || string.IsNullOrWhiteSpace(partName) || string.IsNullOrWhiteSpace(styleName) || style == null) return null;
            return CreateMessage(CreateSource(sourceName, partName), styleName, style);
        }

        public static StyleInfo CreateMessage(TextValue source, string styleName, Element2 style)
        {
            // style is not tested for null here. A null style matches neither pattern below,
            // reaches the else branch, logs a warning and returns null.
            if (source == null || string.IsNullOrWhiteSpace(styleName)) return null;

            var groups = new List<ConstraintGroup>();
            if (style is ConstraintGroup group)
            {
                // A single ConstraintGroup is wrapped in a one-item list, so the horizontality
                // loop below treats single and grouped input alike.
                groups.Add(group);
            }
            else if (style is NodeList nodeList)
            {
                // One node that is not a ConstraintGroup rejects the whole list. An empty NodeList
                // passes this test, leaves groups empty, skips the loop and still yields a
                // StyleInfo.
                if (nodeList.Nodes.Any(node => node is not ConstraintGroup))
                {
                    Logger.Warn(StringTable.InvalidElementMessage());
                    return null;
                }
                groups = nodeList.Nodes.Cast<ConstraintGroup>().ToList();
            }
            else
            {
                Logger.Warn(StringTable.InvalidElementMessage());
                return null;
            }

            foreach (var constraintGroup in groups)
            {
                // A group passes when 1 minus the absolute dot product of its outline vector with
                // the Z unit vector is at most 1e-6. Both (0,0,1) and (0,0,-1) give a difference
                // of 0 and pass, while a dot of 0.99995 gives 5e-5 and is rejected. A null vector
                // is also rejected, and the first failing group ends the whole call with null.
                var normal = GeometryExtensions3.GetOutlineCentroid(constraintGroup);
                if (normal == null || 1d - Math.Abs(GeometryExtensions3.Dot(normal, Vector3.UnitZ)) > 0.000001)
                {
                    Logger.Warn(StringTable.NotHorizontalMessage());
                    return null;
                }
            }

            // Reached only when every group passed. The StyleInfo keeps the original Element2,
            // whether a single group or a list, not the extracted groups.
            return new StyleInfo()
            {
                Caption = source,
                Name = source.Name,
                Name10 = styleName,
                Style = style,
            };
        }
        #endregion
        #endregion

        #region Envelopes
        public static StyleBinding CreateEnvelope(string sourceName, string partName, Vector3D style, AxisSet shape = null, int index = -1, string option = "")
        {
            // Applies the same blank-name and null checks as the StyleInfo overloads, then passes
            // index and option on unchanged.
            if (style == null || string.IsNullOrWhiteSpace(partName) || string.IsNullOrWhiteSpace(sourceName)) return null;
            return CreateEnvelope(CreateSource(sourceName, partName), style, shape, index, option);
        }

        public static StyleBinding CreateEnvelope(string sourceName, string partName, Curve2 style, int index = -1, string option = "")
        {
            if (style == null || string.IsNullOrWhiteSpace(partName) || string.IsNullOrWhiteSpace(sourceName)) return null;
            return CreateEnvelope(CreateSource(sourceName, partName), style, index, option);
        }

        public static StyleBinding CreateEnvelope(string sourceName, string partName, List<Vector3D> styles)
        {
            // The list is checked only for null. An empty list passes and produces an empty
            // ShapeGroup.
            if (styles == null || string.IsNullOrWhiteSpace(partName) || string.IsNullOrWhiteSpace(sourceName)) return null;
            return CreateEnvelope(CreateSource(sourceName, partName), styles);
        }

        public static StyleBinding CreateEnvelope(TextValue source, Vector3D style, AxisSet shape = null, int index = -1, string option = "")
        {
            if (source == null || style == null) return null;

            // Name mirrors the caption's name, and Shape stays null unless one is given.
            var result = new StyleBinding()
            {
                Caption = source,
                Name = source.Name,
                Style = style,
                Shape = shape,
            };

            // -1 means no origin is recorded. Any other value, negative ones included, adds one
            // IdentityRecord built from the index and option. For example, index 3 with option "a"
            // adds a single record made from 3 and "a".
            if (index != -1)
                result.Origin.Add(new IdentityRecord(index, option));

            return result;
        }

        public static StyleBinding CreateEnvelope(TextValue source, Curve2 style, int index = -1, string option = "")
        {
            if (source == null || style == null) return null;
            var result = new StyleBinding() { Caption = source, Name = source.Name, Style = style };
            if (index != -1)
                result.Origin.Add(new IdentityRecord(index, option));

            return result;
        }

        public static StyleBinding CreateEnvelope(TextValue source, List<Vector3D> styles)
        {
            if (source == null || styles == null) return null;

            // The vectors go into a ShapeGroup whose Members is a new list built from styles.
            // Adding to or removing from the caller's list afterwards therefore does not change
            // the group.
            return new StyleBinding()
            {
                Caption = source,
                Name = source.Name,
                Style = new ShapeGroup() { Members = new List<Component>(styles) }
            };
        }

        public static StyleBinding CreateEnvelope(Curve2 style)
        {
            if (style == null) return null;
            // The caption gets the default text but no Name, and the binding's Name is that same
            // default text rather than a style name.
            var dummyInfo = new TextValue();
            dummyInfo.Text = StringTable.DefaultText();
            return new StyleBinding() { Caption = dummyInfo, Name = StringTable.DefaultText(), Style = style };
        }

        public static StyleBinding CreateEnvelope(string sourceName, Curve2 style)
        {
            if (style == null) return null;
            // Differs from the previous overload only by putting sourceName on the caption, and
            // sourceName is not checked.
            var dummyInfo = new TextValue();
            dummyInfo.Name = sourceName;
            dummyInfo.Text = StringTable.DefaultText();
            return new StyleBinding() { Caption = dummyInfo, Name = StringTable.DefaultText(), Style = style };
        }

        public static StyleBinding CreateEnvelope(string text, Element2 style)
        {
            // The text goes on the caption, and the binding's Name is a fixed StringTable element
            // name. The Element3 overload below differs only in using the component name.
            if (string.IsNullOrWhiteSpace(text) || style == null) return null;
            var dummyInfo = new TextValue();
            dummyInfo.Text = text;
            return new StyleBinding() { Caption = dummyInfo, Name = StringTable.ElementName(), Style = style };
        }

        public static StyleBinding CreateEnvelope(string text, Element3 style)
        {
            if (string.IsNullOrWhiteSpace(text) || style == null) return null;
            var dummyInfo = new TextValue();
            dummyInfo.Text = text;
            return new StyleBinding() { Caption = dummyInfo, Name = StringTable.ComponentName(), Style = style };
        }

        public static StyleBinding CreateEnvelope(IEntity entity)
        {
            if (entity == null) return null;
            // The caption and the binding each get their own dictionary copied from entity.Extras,
            // so changing one affects neither the other nor the entity. A null Extras makes the
            // Dictionary constructor throw, and no Style is set here.
            TextValue dummyInfo = new() { Name = entity.Name, Extras = new Dictionary<string, object>(entity.Extras) };
            return new StyleBinding() { Name = entity.Name, Caption = dummyInfo, Extras = new Dictionary<string, object>(entity.Extras) };
        }

        #region RenameCsvGatherOutputer
        public static LabelInfo CreatePair(string oldName, string newName)
        {
            // The old name goes to Text and the new name to Hint; neither argument is checked.
            return new LabelInfo() { Text = oldName, Hint = newName };
        }

        public static ExtendedLabel CreateLabel(string activeParameterName, string disActiveParametername)
        {
            // The order is reversed from what the parameter list suggests: the active name goes to
            // Hint and the inactive one to Text.
            return new ExtendedLabel() { Hint = activeParameterName, Text = disActiveParametername };
        }

        public static ExtendedLabel CreateLabel(string activeParameterName, string disActiveParametername, string newPostfix)
        {
            // Uses the same mapping as the two-argument overload and adds the new postfix as
            // Footer.
            return new ExtendedLabel() { Hint = activeParameterName, Text = disActiveParametername, Footer = newPostfix };
        }

        public static PositionInfo CreateBinding(string oldName, string newName, Vector3D position)
        {
            // The position is stored as given and may be null.
            return new PositionInfo() { Text = oldName, Hint = newName, Position = position };
        }
        #endregion

        public static NamedTagSet CreatePrefixSet(string sourceName, IEnumerable<string> excludeParams)
        {
            // 引数の基本チェック
            if (string.IsNullOrEmpty(sourceName))
            {
                Logger.Warn(StringTable.EmptyNameMessage());
                return null;
            }

            if (excludeParams == null || !excludeParams.Any())
            {
                Logger.Warn(StringTable.EmptyParametersMessage());
                return null;
            }

            return new NamedTagSet
            {
                Group = sourceName,
                Names = new HashSet<string>(excludeParams)
            };
        }

        public static TagSet CreateNameSet(string sourceName, IEnumerable<string> excludeParams)
        {
            // 引数の基本チェック
            if (string.IsNullOrEmpty(sourceName))
            {
                Logger.Warn(StringTable.EmptyNameMessage());
                return null;
            }

            if (excludeParams == null || !excludeParams.Any())
            {
                Logger.Warn(StringTable.EmptyParametersMessage());
                return null;
            }

            // Applies the same checks and de-duplication as CreatePrefixSet, but stores the values
            // as Category and Tags4.
            return new TagSet
            {
                Category = sourceName,
                Tags4 = new HashSet<string>(excludeParams)
            };
        }

        public static IEnumerable<IRecord> SplitNameSets(string sourceName, IEnumerable<string> excludeParams)
        {
            // 引数の基本チェック
            if (string.IsNullOrEmpty(sourceName))
            {
                Logger.Warn(StringTable.EmptyNameMessage());
                return new List<IRecord>();
            }

            if (excludeParams == null || !excludeParams.Any())
            {
                Logger.Warn(StringTable.EmptyParametersMessage());
                return new List<IRecord>();
            }

            // Each parameter is normalised by replacing one StringTable string with another,
            // lowercased, and tested against the type prefix. Only the test uses the normalised
            // form; the original text is what is kept.
            var result = new List<IRecord>();

            // 特殊プレフィックス付きと通常のパラメータを分離
            var typeParams = excludeParams.Where(param => param.Replace(StringTable.Text001(), StringTable.Text010()).ToLower().StartsWith(StringTable.TypePrefix())).ToList();
            // Except is a set difference using the default comparer, so repeated plain parameters
            // are also reduced to one each.
            var exactParams = excludeParams.Except(typeParams).ToList();

            // When both kinds are present, the TagSet always comes before the NamedTagSet in the
            // result.
            if (exactParams.Count > 0)
                result.Add(new TagSet() { Category = sourceName, Tags4 = [.. exactParams] });

            // For prefixed parameters only the text after the first colon is kept, with leading
            // whitespace trimmed. Because Split uses a count of 2, later colons survive: a
            // remainder of "  a:b" becomes "a:b". Each prefixed parameter must contain a colon.
            if (typeParams.Count > 0)
                result.Add(new NamedTagSet() { Group = sourceName, Names = [.. typeParams.Select(param => param.Split([':'], 2)[1].TrimStart())] });

            return result;
        }
        #endregion

        #region CSVInfo functions
        /// <summary>
        /// ファイルを読み込み、詳細説明の初期化オブジェクト<see cref="NamedEntry"/>を返す
        /// </summary>
        /// <param name="filePath">対象ファイルのファイルパス</param>
        /// <returns>詳細設定<see cref="NamedEntry"/></returns>
        public static NamedEntry LoadProject(string filePath)
        {
            var xDocument = MetadataExtensions.LoadDocumentFromPath(filePath);
            // If the loader returns null, the method returns null without looking for the side
            // CSV.
            if (xDocument == null) return null;

            string documentName = MetadataExtensions.GetXmlName(xDocument);
            string fileName = Path.GetFileNameWithoutExtension(filePath);

            // The names read from the XML form the base list; the side CSV can only add to it.
            var parameters = MetadataExtensions.ReadValues(xDocument);

            #region csv内のパラメータを取得し、パラメータと混合する
            // 拡張csv確認
            string extensionsFile = filePath.Replace(StringTable.CachedString1110(), StringTable.Text005());

            // The CSV path is derived from filePath by a StringTable string replacement. The file
            // is optional; when it is missing, only the XML names are used.
            if (File.Exists(extensionsFile))
            {
                // The first line is treated as a header and skipped. Only the first
                // comma-separated column of each later line is used.
                var lines = File.ReadAllLines(extensionsFile).Skip(1);
                foreach (var line in lines)
                {
                    var columns = line.Split(',');
                    if (columns.Length == 0) continue;

                    // A name already in the list, whether from the XML or an earlier CSV line, is
                    // not added again.
                    if (parameters.Contains(columns[0])) continue;

                    parameters.Add(columns[0]);
                }
            }
            #endregion

            // Sorting happens after the merge, so CSV names are interleaved in default string
            // order rather than appended at the end.
            parameters.Sort();
            // The entry keeps the full path, the file name without extension, and the document's
            // own XML name.
            return new NamedEntry(filePath, documentName, fileName, parameters);
        }
        #endregion

        #region BaseSetting
        public static EntryList CreateLocation(string path, bool searchAll = false)
        {
            // Creates a fresh EntryList and lets ModelExtensions.AddDirectoryFiles fill it from
            // path; searchAll is passed through.
            return ModelExtensions.AddDirectoryFiles(new EntryList(), path, searchAll);
        }

        public static TypeEntries CreateTypeDescriptor(Type type, IEnumerable<IRecord> records = null)
        {
            // A null type gives null. Records, when given, are merged into the descriptor with the
            // flag set to true.
            if (type == null) return null;
            var result = new TypeEntries() { TargetType = type };
            if (records != null) result = ModelExtensions.MergeNodeAttributes(result, records, true);
            return result;
        }

        public static TextValue CreateSource(string sourceName, string partName)
        {
            // The caption name is whatever MetadataExtensions.FormatWith produces from the two
            // parts. All the name-and-part overloads above rely on this.
            return new TextValue() { Name = MetadataExtensions.FormatWith(sourceName, partName) };
        }

        public static TextValue CreateSource(string sourceName)
        {
            return new TextValue() { Name = sourceName };
        }
        #endregion

        #region Records
        public static ResourceHolder CreateValueRecord(string key, IEntity entity)
        {
            // GetSequenceNumber returns -1 when it cannot number the entity. That case logs the
            // entity's Id and returns null, and every entity-based factory below repeats this
            // pattern.
            long number = MetadataExtensions.GetSequenceNumber(entity);
            if (number == -1L)
            {
                Logger.Warn(string.Format(StringTable.InvalidIdMessage(), entity.Id));
                return null;
            }

            // The number is stored as Data with Mode Number under the given key. Unlike in the
            // overload below, the key is not checked here.
            return new ResourceHolder()
            {
                Resource = new Binding2() { Owner = new OptionalFlag() { Key = key }, Data = number, Mode = ChoiceSlot.Number }
            };
        }

        public static ResourceHolder CreateValueRecord(string key, object data, ChoiceSlot mode, object extra = null)
        {
            // Only the key is checked. Data, mode and extra are stored as given, so null data is
            // accepted.
            if (string.IsNullOrWhiteSpace(key))
            {
                Logger.Warn(StringTable.EmptyKeyMessage());
                return null;
            }

            return new ResourceHolder()
            {
                Resource = new Binding2() { Owner = new OptionalFlag() { Key = key }, Data = data, Mode = mode, Extra = extra }
            };
        }

        public static IdList CreateIdBatch(IEnumerable<IEntity> entities)
        {
            // One entity that cannot be numbered discards the whole batch and returns null rather
            // than a partial list. An empty sequence yields an IdList with no ids.
            var ids = new List<long>();
            foreach (var entity in entities)
            {
                long number = MetadataExtensions.GetSequenceNumber(entity);
                if (number == -1L)
                {
                    Logger.Warn(string.Format(StringTable.InvalidIdMessage(), entity.Id));
                    return null;
                }
                ids.Add(number);
            }

            return new IdList() { Ids = ids };
        }

        public static TimestampHolder CreateIdRef(IEntity entity)
        {
            long number = MetadataExtensions.GetSequenceNumber(entity);
            if (number == -1L)
            {
                Logger.Warn(string.Format(StringTable.InvalidIdMessage(), entity.Id));
                return null;
            }

            // The same sequence number is stored here as Timestamp.
            return new TimestampHolder() { Timestamp = number };
        }

        public static AddressProfile CreateIdText(IEntity entity)
        {
            long number = MetadataExtensions.GetSequenceNumber(entity);
            if (number == -1L)
            {
                Logger.Warn(string.Format(StringTable.InvalidIdMessage(), entity.Id));
                return null;
            }

            // The number is stored as text via ToString, so 42 becomes "42".
            return new AddressProfile() { Address = number.ToString() };
        }

        public static CountHolder CreateIdValue(IEntity entity)
        {
            long number = MetadataExtensions.GetSequenceNumber(entity);
            if (number == -1L)
            {
                Logger.Warn(string.Format(StringTable.InvalidIdMessage(), entity.Id));
                return null;
            }

            // The sequence number is stored as Count.
            return new CountHolder() { Count = number };
        }

        public static IdHolder CreateIdDetail(IEntity entity)
        {
            long number = MetadataExtensions.GetSequenceNumber(entity);
            if (number == -1L)
            {
                Logger.Warn(string.Format(StringTable.InvalidIdMessage(), entity.Id));
                return null;
            }

            // The sequence number is stored as Id.
            return new IdHolder() { Id = number };
        }

        public static IdSetting CreateIdCode(IEntity entity)
        {
            long number = MetadataExtensions.GetSequenceNumber(entity);
            if (number == -1L)
            {
                Logger.Warn(string.Format(StringTable.InvalidIdMessage(), entity.Id));
                return null;
            }

            // The sequence number is stored as Timeout.
            return new IdSetting() { Timeout = number };
        }

        public static TypedValueNode CreateTypeRef(Type valueType)
        {
            // No check is made, so valueType may be null.
            return new TypedValueNode() { ValueType = valueType };
        }

        public static OffsetSetting CreateIdIndex(IEntity entity)
        {
            long number = MetadataExtensions.GetSequenceNumber(entity);
            if (number == -1L)
            {
                Logger.Warn(string.Format(StringTable.InvalidIdMessage(), entity.Id));
                return null;
            }

            // The sequence number is stored as Offset.
            return new OffsetSetting() { Offset = number };
        }

        public static CountSetting CreateIdSlot(IEntity entity)
        {
            long number = MetadataExtensions.GetSequenceNumber(entity);
            if (number == -1L)
            {
                Logger.Warn(string.Format(StringTable.InvalidIdMessage(), entity.Id));
                return null;
            }

            // The sequence number is stored as Capacity.
            return new CountSetting() { Capacity = number };
        }

        public static EmptyNode CreateEmpty()
        {
            return new EmptyNode();
        }
        #endregion

        #region Connection
        public static PortSettings CreateRange(int firstPort = 14128, int secondPort = 14129, int retries = 10)
        {
            // Defaults apply to any omitted argument. No range check is made on the ports or
            // retries, and no check relates the two ports to each other.
            return new PortSettings() { FirstPort = firstPort, SecondPort = secondPort, Retries = retries };
        }

        public static DeviceState CreateSetup(EntryList settings = null, bool isOnline = true, bool isReady = true)
        {
            var result = new DeviceState() { IsOnline = isOnline, IsReady = isReady };
            // settings is assigned only when it is not null; otherwise DeviceState keeps whatever
            // its own initialiser gives.
            if (settings != null) result.Settings = settings;
            return result;
        }

        public static TemplateSettings CreateGroup(IEnumerable<TypeEntries> entries = null, IEnumerable<TypeBinding> mappings = null, string header = "", string footer = "")
        {
            var result = new TemplateSettings();
            // MergeNodes returns the object that is kept, and mappings, header and footer are
            // applied to it. The mappings are copied into a new list with ToList. Header and
            // footer are always assigned, replacing any TemplateSettings defaults.
            if (entries != null) result = ModelExtensions.MergeNodes(result, entries, true);
            if (mappings != null) result.Mappings = mappings.ToList();
            result.Header = header;
            result.Footer = footer;
            return result;
        }

        public static TemplateSettings CreateGroup(IEnumerable<TypeEntries> entries = null, string header = "", string footer = "")
        {
            var result = new TemplateSettings();
            // Works like the overload above but takes no mappings, so Mappings keeps its
            // TemplateSettings default.
            if (entries != null) result = ModelExtensions.MergeNodes(result, entries, true);
            result.Header = header;
            result.Footer = footer;
            return result;
        }

        public static ConfigRoot CreateConfig(PortSettings ports = null, DeviceState deviceState = null, TemplateSettings templates = null, double ratio = 1e-06, double scale = 1e-06)
        {
            // Null arguments leave the ConfigRoot defaults in place, and NaN does the same for
            // ratio and scale. For example, CreateConfig(ratio: double.NaN) keeps Ratio at its
            // initial ConfigRoot value while Scale is set to 1e-06.
            var result = new ConfigRoot();
            if (ports != null) result.Ports = ports;
            if (deviceState != null) result.DeviceState = deviceState;
            if (templates != null) result.Templates = templates;
            if (!double.IsNaN(ratio)) result.Ratio = ratio;
            if (!double.IsNaN(scale)) result.Scale = scale;
            return result;
        }
        #endregion
    }
}
