/*
 * Provides extension helpers that convert an entity into offset settings, filter entity sequences
 * through a condition tree, compare two object collections by a key, order configuration items and
 * read a named value from an entity. Every BuildQuery overload ends in Compare, which normalizes
 * null input, validates the key column, rejects non-entity items and duplicate keys, then merges
 * settings through CreateSettings before handing parallel object and key lists to
 * Differ.CompareWithKeys. CreateSettings adds entity types to the ProcessingOptions object it
 * receives, so a caller's options object is modified unless it was cloned first.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using App.Conditions;
using App.Graph;
using App.Metrics2;
using App.Contracts3;
using Diagnostics;
using Diffing;
using Geo.AngleUnits;
using Model.Choices;
using Model.Groups;
using Models5;
using Preferences;
using Reflection.Documentation;
using Resources;
using ItemList = Model.Groups.ItemList;
using ObjectExtensions = Diagnostics.ObjectExtensions;

#endregion

namespace Mapping
{
  public static class ItemMappingExtensions
  {
    /// <summary>
    /// Returns null when the entity is null or cannot be converted to a RecordEntry. Otherwise the
    /// offset comes from the entry's Length.
    /// </summary>
    public static OffsetSettings ResolveEntity(
      this IEntity entity,
      string description)
    {
      if (entity == null)
      {
        Logger.Err(StringTable.EntityNullMessage());
        return null;
      }

      RecordEntry entry = Cloner.ConvertTo<RecordEntry>(entity, null);

      if (entry == null)
      {
        Logger.Err(StringTable.NotRecordMessage());
        return null;
      }

      OffsetSettings settings = new OffsetSettings
      {
        Offset = entry.Length,
        Description = description
      };

      // An item list is attached only when Size equals Length (for example both 10) and the entity
      // also converts to an ItemList. In every other case the settings carry only the offset and
      // the description.
      if (entry.Size == entry.Length)
      {
        ItemList items = Cloner.ConvertTo<ItemList>(entity, null);
        if (items != null)
        {
          Logger.Info(StringTable.HostEntityMessage());
          // A deep clone is attached rather than the entity's own list instance.
          ObjectExtensions.AddComponent(settings, Cloner.DeepClone<ItemList>(items), false);
        }
      }
      else
      {
        Logger.Info(StringTable.NotHostEntityMessage());
      }

      return settings;
    }

    /// <summary>
    /// Wraps the single criterion into one-element lists, so the behaviour matches ApplyFilters
    /// with one key.
    /// </summary>
    public static IEnumerable<IEntity> ApplyFilter(
      this IEnumerable<IEntity> entities,
      string key,
      object value,
      ChoiceSlot mode)
    {
      return entities.ApplyFilters(new List<string>() { key }, new List<object>() { value }, new List<ChoiceSlot>() { mode });
    }

    public static IEnumerable<IEntity> ApplyFilters(
      this IEnumerable<IEntity> entities,
      IEnumerable<string> keys,
      IEnumerable<object> values,
      IEnumerable<ChoiceSlot> modes)
    {

      // Null lists produce a null result, not an empty sequence, so callers must check for null.
      // The entities argument itself is not checked here.
      if (keys == null || modes == null || values == null)
      {
        Logger.Err(StringTable.FilterArgsNullMessage());
        return null;
      }

      // BuildCondition can still return null on a count mismatch, and that null is passed straight
      // to FilterNodes.
      App.Graph.IParentNode condition =
        ItemMappingExtensions.BuildCondition(
          keys.ToList(),
          modes.ToList(),
          values.ToList());


      return ConditionEvaluator.FilterNodes(entities, condition);
    }

    /// <summary>
    /// Builds one Binding2 child per index by pairing keys[i], values[i] and modes[i]. For example,
    /// keys ["A","B"] with values [1,2] give two children: A bound to 1 and B bound to 2.
    /// </summary>
    private static App.Graph.IParentNode BuildCondition(
      List<string> keys,
      List<ChoiceSlot> modes,
      List<object> values)
    {
      if (keys == null || modes == null || values == null)
      {
        Logger.Err(StringTable.FilterArgsNullMessage());
        return null;
      }

      // The loop indexes all three lists by the same position, so their counts must match exactly.
      if (keys.Count != modes.Count || keys.Count != values.Count)
      {
        Logger.Err(StringTable.FilterArgsCountMessage());
        return null;
      }

      ContainerNode container =
        new ContainerNode();

      for (int index = 0; index < keys.Count; index++)
      {
        container.Children2.Add(
          new Binding2
          {
            Owner =
              new OptionalFlag()
              {
                Key = keys[index]
              },
            Data = values[index],
            Mode = modes[index]
          });
      }

      return container;
    }

    /// <summary>
    /// The null key column is normalized to the unique-id key in Compare. A non-null options object
    /// passed here gains three entity types from CreateSettings.
    /// </summary>
    public static TraceSnapshot BuildQuery(
      IEnumerable<object> source,
      IEnumerable<object> target,
      ProcessingOptions options = null)
    {
      return ItemMappingExtensions.Compare(source, target, null, ItemMappingExtensions.CreateSettings(options));
    }

    public static TraceSnapshot BuildQuery(
      IEnumerable<object> source,
      IEnumerable<object> target,
      IEnumerable<string> excludePaths = null,
      bool useDefaultTag = false)
    {
      // When useDefaultTag is false, ExcludedTags is set to an empty list, not null. Null exclude
      // paths stay null.
      var options = new ProcessingOptions
      {
        ExcludePaths = excludePaths != null ? excludePaths.ToList() : null,
        ExcludedTags = useDefaultTag
          ? new List<string> { StringTable.DefaultExcludedTag() }
          : new List<string>()
      };

      return ItemMappingExtensions.Compare(source, target, null, ItemMappingExtensions.CreateSettings(options));
    }

    public static TraceSnapshot BuildQuery(
      IEnumerable<object> source,
      IEnumerable<object> target,
      IEnumerable<string> excludedTags = null,
      IEnumerable<string> excludePaths = null)
    {
      // Null tag and path arguments remain null in the new options.
      return
        ItemMappingExtensions.Compare(
          source,
          target,
          null,
          ItemMappingExtensions.CreateSettings(
            new ProcessingOptions
            {
              ExcludedTags = excludedTags != null ? excludedTags.ToList() : null,
              ExcludePaths = excludePaths != null ? excludePaths.ToList() : null,
            })); 
    }

    public static TraceSnapshot BuildQuery(
      IEnumerable<object> source,
      IEnumerable<object> target,
      string keyColumn = "UniqueId",
      ProcessingOptions options = null)
    {
      // The options are deep-cloned, so the entity types that CreateSettings adds do not change
      // the caller's object.
      if (options == null)
        options = new ProcessingOptions();
      else
        options = Cloner.DeepClone<ProcessingOptions>(options);

      return ItemMappingExtensions.Compare(
        source,
        target,
        keyColumn,
        ItemMappingExtensions.CreateSettings(options));
    }

    public static TraceSnapshot BuildQuery(
      IEnumerable<object> source,
      IEnumerable<object> target,
      string keyColumn = "UniqueId",
      TraceSettings settings = null)
    {
      // The settings are passed through unchanged. Compare supplies defaults when they are null.
      return
        ItemMappingExtensions.Compare(
          source,
          target,
          keyColumn,
          settings);
    }

    /// <summary>
    /// Returns null on an invalid key column, on items that do not yield an entry, or on duplicate
    /// keys. A null source or target is treated as empty.
    /// </summary>
    private static TraceSnapshot Compare(
      IEnumerable<object> source,
      IEnumerable<object> target,
      string keyColumn = "UniqueId",
      TraceSettings settings = null)
    {
      #region 1.Null处理
      if (source == null) source = new List<object>();
      if (target == null) target = new List<object>();
      // Only two key modes exist. A null or empty key, or either of the two unique-id texts,
      // selects the unique-id key. Any other value must equal the Id key, otherwise the call fails
      // with null.
      if (keyColumn == StringTable.Text115() || keyColumn == StringTable.UniqueIdKey() || String.IsNullOrEmpty(keyColumn))
      {
        keyColumn = StringTable.UniqueIdKey();
      }
      else if (keyColumn != StringTable.IdKey())
      {
        Logger.Err(StringTable.InvalidKeyPrefix() + keyColumn + StringTable.InvalidKeySuffix());
        return null;
      }
      if (settings == null) settings = new TraceSettings();
      // When the sampler is not already a ProcessingOptions, a new one is created and
      // CopyProperties is applied with the sampler. Later steps can then always rely on a
      // ProcessingOptions.
      if (!(settings.Sampler is ProcessingOptions options))
      {
        options = new ProcessingOptions();
        ReflectionExtensions.CopyProperties<QueryConfig, ProcessingOptions>(options, settings.Sampler);
      }
      #endregion
      #region 解包取出数据
      // These queries are deferred and are evaluated again on each Count and Select. Items that
      // are not IEntity, or whose GetEntry result is null, drop out.
      var sourceEntries = source.OfType<IEntity>()
        .Select(x => MetadataExtensions.GetEntry(x))
        .Where(x => x != null);
      var targetEntries = target.OfType<IEntity>()
        .Select(x => MetadataExtensions.GetEntry(x))
        .Where(x => x != null);
      #endregion
      #region 处理元素数量不同导致的错误
      // Dropped items show up as a count gap. For example, three source objects with one
      // non-entity give 2 entries against 3 objects, so the comparison fails.
      if (sourceEntries.Count() != source.Count())
      {
        Logger.Err(StringTable.SourceTypeMismatchMessage());
        return null;
      }

      if (targetEntries.Count() != target.Count())
      {
        Logger.Err(StringTable.TargetTypeMismatchMessage());
        return null;
      }

      #endregion

      #region 1.初始处理元素集
      List<string> sourceKeys;
      List<string> targetKeys;
      // The Id key uses each entry's Size as the key string. Otherwise Payload2 is used. Keys keep
      // the source order, and this matches the position-aligned object lists later given to
      // Differ.
      if (keyColumn == StringTable.IdKey())
      {
        sourceKeys = sourceEntries.Select(y => y.Size.ToString()).ToList();
        targetKeys = targetEntries.Select(y => y.Size.ToString()).ToList();
      }
      else
      {
        sourceKeys = sourceEntries.Select(y => y.Payload2.ToString()).ToList();
        targetKeys = targetEntries.Select(y => y.Payload2.ToString()).ToList();
      }
     
      #endregion

      #region 2.重复性检查（1）

      // A repeated key shrinks the distinct count. For example, keys "1","2","2" give 3 against 2,
      // which counts as duplicates.
      bool sourceHasDuplicates = sourceKeys.Count != sourceKeys.Distinct().Count();

      bool targetHasDuplicates = targetKeys.Count != targetKeys.Distinct().Count();

      if (sourceHasDuplicates || targetHasDuplicates)
      {
        var sets = new List<string>();
        if (sourceHasDuplicates)
          sets.Add(StringTable.SourceSetName());

        if (targetHasDuplicates)
          sets.Add(StringTable.TargetSetName());

        var message = StringTable.DuplicatePrefix() + string.Join(StringTable.GetCachedText707(), sets) + StringTable.DuplicateMiddle() + keyColumn + StringTable.DuplicateSuffix();


        // An extra hint is appended only when a set that has duplicates contains an object whose
        // type namespace includes the hint text.
        if ((sourceHasDuplicates && source.Any(x => x.GetType().Namespace.Contains(StringTable.HintNamespace())))
            ||
            (targetHasDuplicates && target.Any(x => x.GetType().Namespace.Contains(StringTable.HintNamespace()))))
        {
          message += StringTable.DuplicateHint();
        }

        Logger.Err(message);
        return null;
      }
      #endregion
      // Merges the resolved options with the caller's processors and flags.
      var combined = ItemMappingExtensions.CreateSettings(options, settings);


      return Differ.CompareWithKeys(source.ToList(), sourceKeys, target.ToList(), targetKeys, combined);
    }
    
    /// <summary>
    /// Adds three entity types to the options, which must expose a non-null EntityTypes list. It
    /// starts the processors with the two data comparers and copies processors and flags from the
    /// base settings when these are given.
    /// </summary>
    private static TraceSettings CreateSettings(
      ProcessingOptions options, TraceSettings baseSettings = null)
    {
      options = options ?? new ProcessingOptions();
      options.EntityTypes.Add(typeof(KeyValueItem));
      options.EntityTypes.Add(typeof(ReadOnlyItems));
      options.EntityTypes.Add(typeof(ItemList));
      var settings = new TraceSettings
      {
        Sampler = options,
        Processors =
          new List<Func<object, object, QueryConfig, List<INoted>>>()
          {
            MetadataExtensions.CompareDataLists,
            MetadataExtensions.CompareDataItems
          }
      };

      if (baseSettings != null)
      {
        //添加不重复的新的计算规则
        if (baseSettings.Processors != null
            &&
            baseSettings.Processors.Any())
        {
          // Except skips base processors already present by delegate equality, and it also yields
          // each remaining processor only once.
          settings.Processors.AddRange(baseSettings.Processors.Except(settings.Processors));
        }

        settings.Verbose = baseSettings.Verbose;
        settings.Enabled = baseSettings.Enabled;
        settings.Sampled = baseSettings.Sampled;
        // The options set above are kept as the sampler, so the entity types added here always
        // take effect.
        settings.Sampler = options;
      }

      return settings;
    }

    /// <summary>
    /// Returns a new list in four groups: unmatched items, composite filters, preference-type
    /// items, then resources. Relative order inside each group is kept. For example, [Resource, X,
    /// Composite, Flag] becomes [X, Composite, Flag, Resource].
    /// </summary>
    public static List<ConfigBase> OrderByPriority(this List<ConfigBase> items)
    {
      List<ConfigBase> ordered =
        new List<ConfigBase>();
      List<ConfigBase> composites =
        new List<ConfigBase>();
      List<ConfigBase> preferences =
        new List<ConfigBase>();
      List<ConfigBase> resources =
        new List<ConfigBase>();

      foreach (ConfigBase item in items)
      {
        // ResourceHolder is tested first, so an item matching several types goes to resources. A
        // null item matches no pattern and stays in the first group.
        if (item is ResourceHolder)
          resources.Add(item);
        else if (item is CompositeFilterNode)
          composites.Add(item);
        else if (item is FlagHolder || item is PlainOptions || item is NicknameProfile)
          preferences.Add(item);
        else
          ordered.Add(item);
      }

      ordered.AddRange(composites);
      ordered.AddRange(preferences);
      ordered.AddRange(resources);

      return ordered;
    }

    /// <summary>
    /// Returns null for a null entity or a blank key. Otherwise First tells whether the value was
    /// found. Flag is tri-state: true reads only from the resolved data object, null tries the
    /// entity and then the resolved object, and false reads only from the entity.
    /// </summary>
    public static PairHolder<bool,object> TryResolveValue(
      this IEntity entity, OptionalFlag key)
    {
      if (entity == null)
      {
        Logger.Err(StringTable.CachedString1173());
        return null;
      }

      if (string.IsNullOrWhiteSpace(key?.Key))
      {
        Logger.Err(StringTable.CachedString1174());
        return null;
      }

      if (key.Flag == true)
      {
        var resolved =
          MetadataExtensions.ResolveDataObject(entity);

        if (resolved != null)
          entity = resolved;
        else
        {
          Logger.Warn(
            string.Format(StringTable.NoTypeMessage(), entity.Id));

          return new PairHolder<bool, object>
          {
            First = false,
            Second = null
          }; 

        }

      }

      // For Flag true, this lookup runs on the resolved data object that replaced the entity
      // above.
      var item = MetadataExtensions.FindItemByName(entity, key.Key);

      if (item == null
          &&
          key.Flag == null)
      {
        var resolved =
          MetadataExtensions.ResolveDataObject(entity);

        item = resolved != null ? MetadataExtensions.FindItemByName(resolved, key.Key) : null;

        if (item != null)
          Logger.Warn(
            string.Format(StringTable.ValueFromTypeMessage(), key.Key, entity.Id)); 
      }

      // A missing item yields First false with a null value. The warning includes the entity's
      // sequence number.
      if (item == null)
      {
        Logger.Warn(
          string.Format(StringTable.CachedString1177(), MetadataExtensions.GetSequenceNumber(entity), key.Key));
        return new PairHolder<bool, object>
        {
          First = false,
          Second = null
        };
      }

      //有参数写入为true，没参数写入为false

      return new PairHolder<bool, object>
      {
        First = true,
        Second = item.Value
      };
    }
  }
}
