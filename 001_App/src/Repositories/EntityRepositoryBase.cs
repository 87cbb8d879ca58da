/*
 * Shared base for repositories that convert incoming items into IEntity objects, group them by
 * runtime type and match mode, and reconcile them with a backing store. The store is reached only
 * through overridable hooks (QueryEntities, DeleteEntities, ValidateEntities, ApplyTagsToStore,
 * SelectEntities, ReleaseEntities); their base versions log an error or return empty, zero or
 * false, so a derived class must override them. Tags record which caller owns an entity: when a
 * tag is released, an entity is deleted only if that was its last tag, and otherwise it is only
 * retagged. A per-type cache (entityCache and loadedTypes) serves lookups within one public call;
 * Resolve, Collect and CountMatches clear it on entry. Features switches choose between the cached
 * path (EnableMetrics) and direct store calls, and decide whether identities key the cache
 * (AllowOverwrite).
 */
namespace Repositories
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using Analytics;
    using App.Binding;
    using App.Contracts2;
    using App.Creation;
    using App.Contracts3;
    using Comparers;
    using DataBuilders;
    using Diagnostics;
    using Models5;
    using Resources;

    /// <summary>
    /// Machinery shared by repositories: manipulates a store of generic entities and a transient cache,
    /// compares entities of different System.Type and resolves their identities.
    /// </summary>
    public abstract class EntityRepositoryBase : IBindingResolver
    {
        /// <summary>
        /// These explicit IBindingResolver members return whatever the public state properties
        /// hold, so a resolver consumer sees the same dictionary and list instances that this class
        /// and its subclasses change.
        /// </summary>
        Type IBindingResolver.ModelType => IdentityAttribute;
        EquatableSet IBindingResolver.Binding => Options;
        Dictionary<Type, object> IBindingResolver.Values => Registry;
        Dictionary<Type, List<Type>> IBindingResolver.Mappings => Hierarchy;
        List<Type> IBindingResolver.Types => KnownTypes;
        Guid IBindingResolver.Id => Identifier;

        #region Events

        public event EventHandler Changed;
        public void AddChangedHandler(EventHandler handler) => Changed += handler;

        /// <summary>
        /// Nothing is raised when there are no subscribers. Each handler receives this repository
        /// and a new EventArgs instance.
        /// </summary>
        protected virtual void RaiseChanged()
        {
            if (Changed != null)
                Changed(this, new EventArgs());
        }

        #endregion

        #region State

        /// <summary>
        /// The Type used as the identity component key. AttachIdentities skips all work while it is
        /// null, and GetIdentity, AttachIdentity and MergeEntity pass it to ComInterop and
        /// ComponentExtensions as the component type.
        /// </summary>
        public Type IdentityAttribute { get; set; }

        public EquatableSet Options { get; set; } = new EquatableSet();

        public Dictionary<Type, object> Registry { get; protected set; } = new Dictionary<Type, object>();

        public Dictionary<Type, List<Type>> Hierarchy { get; protected set; } = new Dictionary<Type, List<Type>>();

        public List<Type> KnownTypes { get; protected set; } = new List<Type>();

        public Guid Identifier { get; set; } = Guid.NewGuid();

        /// <summary>
        /// Options that could be set by user or derived classes
        /// </summary>
        protected SwitchSettings Features { get; set; } = new SwitchSettings();

        /// <summary>
        /// The capability flags below are set to true or false only by the matching Enable and
        /// Disable methods. Each of those methods ignores its arguments and returns true.
        /// </summary>
        protected bool Insertable { get; set; } = false;

        protected bool Deletable { get; set; } = false;

        protected bool Updatable { get; set; } = false;

        protected bool Linkable { get; set; } = false;

        protected bool Discardable { get; set; } = false;

        /// <summary>
        /// Per entity type, maps a key to a cached entity. The key is the entity's identity when
        /// Features.AllowOverwrite is set, and otherwise a running integer index. ResetCache
        /// replaces the whole dictionary.
        /// </summary>
        private Dictionary<Type, Dictionary<object, IEntity>> entityCache = new Dictionary<Type, Dictionary<object, IEntity>>();

        /// <summary>
        /// Types whose full set has already been queried since the last ResetCache. For these
        /// types, MapEntitiesByKey with no keys answers from entityCache without querying the store
        /// again.
        /// </summary>
        private HashSet<Type> loadedTypes = new HashSet<Type>();

        #endregion

        #region Interface

        /// <summary>
        /// ResolveContext, ResolveSession, ResolveTransaction and ResolveBatch share one rule: a
        /// null state is replaced by a new ToggleState, any other state is passed back unchanged,
        /// and the result is always true.
        /// </summary>
        public virtual bool ResolveContext(ToggleState state, out ToggleState resolved)
        {
            resolved = state == null ? new ToggleState() : state;
            return true;
        }

        public virtual bool EnableUpdate(DataNode node, ToggleState state = null)
        {
            this.Updatable = true;
            return true;
        }

        public virtual bool DisableUpdate(DataNode node, ToggleState state = null)
        {
            this.Updatable = false;
            return true;
        }

        /// <summary>
        /// The base version logs an error that names the concrete repository type. It returns a
        /// pair with a null list and false, so a caller can tell that evaluation is not supported.
        /// </summary>
        public virtual PairHolder<List<object>, bool> Evaluate(DataNode node, ToggleState state = null)
        {
            Logger.RecordError(StringTable.atl() + this.GetType().Name + StringTable.Text166());
            return new PairHolder<List<object>, bool>
            {
                First = null,
                Second = false
            };
        }

        /// <summary>
        /// Tests whether all resolved elements are collected by the given resolver.
        /// </summary>
        public virtual bool TryBind(IBindingResolver resolver, ConfigBase config,
            BindMode mode = BindMode.Default, ToggleState state = null, MatchMode matchMode = MatchMode.Wildcard, ToggleState collectState = null)
        {
            // The tag that Collect receives is the Text010 value, unless the config is a
            // TypedValueNode, in which case its Name is used.
            string tag = StringTable.Text010();
            if (config is TypedValueNode)
                tag = (config as TypedValueNode).Name;

            // The method resolves the config through this repository, passes the results as
            // IRecord to the other resolver's Collect, and succeeds only when the counts match.
            // With this class's own Collect, any failing group returns an empty list, so 3
            // resolved items against 0 collected gives false.
            IEnumerable<object> resolved = Resolve(config, mode, state);
            int count = resolved.Count();
            var collected = resolver.Collect(resolved.Cast<IRecord>(), tag, matchMode, collectState).Count();
            return collected == count;
        }

        public virtual bool EnableLinking(IBindingResolver resolver, ConfigBase config,
            BindMode mode = BindMode.Default, ToggleState state = null, MatchMode matchMode = MatchMode.Wildcard, ToggleState collectState = null)
        {
            this.Linkable = true;
            return true;
        }

        public virtual bool DisableLinking(IBindingResolver resolver, ConfigBase config,
            BindMode mode = BindMode.Default, ToggleState state = null, MatchMode matchMode = MatchMode.Wildcard, ToggleState collectState = null)
        {
            this.Linkable = false;
            return true;
        }

        /// <summary>
        /// Converts anything into a configuration object
        /// </summary>
        public virtual bool TryConvertToEntity(object value, out ConfigBase config)
        {
            config = null;
            if (value == null)
                config = new TypedValueNode();
            else if (value is ConfigBase)
            {
                config = value as ConfigBase;
            }
            else if (value is Type)
            {
                config = Builders.CreateRequest((Type)value, StringTable.Text010());
            }
            else return false;
            return true;
        }

        public virtual bool ResolveSession(ToggleState state, out ToggleState resolved)
        {
            resolved = state == null ? new ToggleState() : state;
            return true;
        }

        public virtual bool EnableInsert(ConfigBase config, BindMode mode = BindMode.Default, ToggleState state = null)
        {
            this.Insertable = true;
            return true;
        }

        public virtual bool DisableInsert(ConfigBase config, BindMode mode = BindMode.Default, ToggleState state = null)
        {
            this.Insertable = false;
            return true;
        }

        /// <summary>
        /// The cache is cleared first so that results from an earlier call cannot leak in. A null
        /// config queries every entity with a null type and no keys, and the cache is cleared again
        /// afterwards.
        /// </summary>
        public virtual IEnumerable<object> Resolve(ConfigBase config,
            BindMode mode = BindMode.Default, ToggleState state = null)
        {
            ResetCache();
            if (config is ITagCollections)
            {
                // Dynamic dispatch on this and on config picks the overload that matches the
                // runtime types, so a derived class can add ExtractSubElements or SelectEntities
                // overloads for its own config types. A TypedValueNode reaches the key-and-tag
                // overload, and an unmatched config type reaches the ConfigBase overload, which
                // logs.
                return ((dynamic)this).ExtractSubElements((dynamic)config, state);
            }
            else if (config != null)
            {
                return ((dynamic)this).SelectEntities((dynamic)config, state);
            }
            else
            {
                IEnumerable<object> result = QueryEntities(null, null, state);
                ResetCache();
                return result;
            }
        }

        public virtual bool ResolveTransaction(ToggleState state, out ToggleState resolved)
        {
            resolved = state == null ? new ToggleState() : state;
            return true;
        }

        /// <summary>
        /// Wildcard is a request to use the configured Features.CacheMode. Any other mode is
        /// returned unchanged, and the method always reports success.
        /// </summary>
        public virtual bool ResolveMode(MatchMode mode, out MatchMode resolved)
        {
            if (mode == MatchMode.Wildcard) resolved = Features.CacheMode;
            else resolved = mode;
            return true;
        }

        /// <summary>
        /// Main write path. It turns items into entities, splits them into typed groups, and sends
        /// each group to the handler for its mode. It returns the entities only if every handler
        /// succeeded, and an empty list otherwise. For example, 3 items of type A and 2 of type B
        /// with Prefix mode give two groups, each passed to AddEntities.
        /// </summary>
        public virtual List<object> Collect(IEnumerable<object> items, string tag = "",
            MatchMode mode = MatchMode.Wildcard, ToggleState state = null)
        {
            ResetCache();
            bool success = true;
            // Wildcard is replaced once by Features.CacheMode. If CacheMode is itself Wildcard,
            // each group reaches the default branch, which logs but leaves success unchanged.
            if (mode == MatchMode.Wildcard) mode = Features.CacheMode;
            IEnumerable<IEntity> entities = ToEntities(items, state);
            // No input, or no item that survives conversion, is treated as an error and returns an
            // empty list before any store call.
            if (entities.Count() == 0)
            {
                Logger.RecordError(StringTable.atM());
                return new List<object>();
            }
            List<Tuple<Type, MatchMode, IEnumerable<object>>> groups;
            // With EnableRetry, ComInterop.BuildOrderedGroups decides both the grouping and the
            // order. Otherwise the entities are grouped by runtime type, in the order in which
            // each type first appears, and every group uses the same mode.
            if (Features.EnableRetry)
            {
                groups = ComInterop.BuildOrderedGroups(entities, mode, this);
            }
            else
                groups = entities.GroupBy(x => x.GetType())
                    .Select(g => new Tuple<Type, MatchMode, IEnumerable<object>>(g.Key, mode, g.Cast<object>())).ToList();
            // With IsReadOnly, the groups are reordered by ComInterop.MoveTypesToFront after they
            // are built, so the store sees those types first.
            if (Features.IsReadOnly)
            {
                groups = ComInterop.MoveTypesToFront(groups, mode, this);
            }
            foreach (var group in groups)
            {
                // Enumerable.Cast is closed over the group's runtime type through reflection. This
                // lets the dynamic calls below bind TEntity to the concrete entity type rather
                // than to IEntity, so comparers, listeners and cache entries are looked up per
                // concrete type.
                System.Reflection.MethodInfo cast =
                    typeof(System.Linq.Enumerable).GetMethod("Cast").MakeGenericMethod(new Type[] { group.Item1 });
                object typed = cast.Invoke(group.Item3, new object[] { group.Item3.ToList() });
                switch (group.Item2)
                {
                    case MatchMode.Exact:
                    case MatchMode.Suffix:
                    case MatchMode.Fuzzy:
                    case MatchMode.Regex:
                        // Exact, Suffix, Fuzzy and Regex all reconcile against stored entities;
                        // Regex replaces the stored set, and the other modes only change how
                        // unmatched or matched entities are treated in ResolveMergedEntities.
                        success &= SyncEntities((dynamic)typed, group.Item2, tag, state);
                        break;
                    case MatchMode.Prefix:
                        // Prefix appends the entities without loading or comparing existing ones.
                        success &= AddEntities((dynamic)typed, tag, state);
                        break;
                    case MatchMode.Contains:
                        // Contains tags the entities and writes them straight through, with no
                        // grouping of duplicates.
                        success &= StoreTaggedEntities((dynamic)typed, tag, state);
                        break;
                    case MatchMode.Wildcard:
                    default:
                        Logger.RecordError(String.Format(StringTable.atm(), group.Item2, this.GetType().Name));
                        break;
                }
            }
            // The cache is cleared on the way out as well, so cached entities never outlive one
            // Collect call.
            ResetCache();
            return success ? entities.Cast<object>().ToList() : new List<object>();
        }

        public virtual bool EnableDelete(IEnumerable<object> items, string tag = "",
            MatchMode mode = MatchMode.Wildcard, ToggleState state = null)
        {
            this.Deletable = true;
            return true;
        }

        public virtual bool DisableDelete(IEnumerable<object> items, string tag = "",
            MatchMode mode = MatchMode.Wildcard, ToggleState state = null)
        {
            this.Deletable = false;
            return true;
        }

        /// <summary>
        /// Same conversion rules as TryConvertToEntity.
        /// </summary>
        public virtual bool TryCastEntity(object value, out ConfigBase config)
        {
            return TryConvertToEntity(value, out config);
        }

        public virtual bool ResolveBatch(ToggleState state, out ToggleState resolved)
        {
            resolved = state == null ? new ToggleState() : state;
            return true;
        }

        /// <summary>
        /// The cache is cleared, and then ReleaseEntities is dispatched on the runtime type of
        /// config. A TypedValueNode releases its tag for its ValueType and returns the number of
        /// entities chosen for deletion. Other config types reach the logging overload and return
        /// 0.
        /// </summary>
        public virtual int CountMatches(ConfigBase config, ToggleState state = null)
        {
            ResetCache();
            return ReleaseEntities((dynamic)config, state);
        }

        public virtual bool EnableDiscard(ConfigBase config, ToggleState state = null)
        {
            this.Discardable = true;
            return true;
        }

        public virtual bool DisableDiscard(ConfigBase config, ToggleState state = null)
        {
            this.Discardable = false;
            return true;
        }

        #endregion

        #region Protected

        /// <summary>
        /// The base version logs the config type together with the Name returned by
        /// x510760f4c6f7fb3b and returns an empty list.
        /// </summary>
        protected virtual IEnumerable<IOrderable> ExtractSubElements(ConfigBase config, ToggleState state = null)
        {
            string format = StringTable.atN();
            string typeName = config.GetType().Name;
            object name = ((dynamic)this).x510760f4c6f7fb3b().Name;
            Logger.RecordError(String.Format(format, typeName, name));
            return new List<IOrderable>();
        }

        /// <summary>
        /// GetIdentityValue is asked once per entity, and first stays true until a non-null value
        /// has been attached. For example, with values null, 7 and 8, the first two calls get true
        /// and the third gets false. The base GetIdentityValue returns null, so nothing is attached
        /// unless it is overridden.
        /// </summary>
        protected virtual void AttachIdentities<TEntity>(IEnumerable<TEntity> entities) where TEntity : IEntity
        {
            bool first = true;
            foreach (var entity in entities)
            {
                if (IdentityAttribute != null)
                {
                    var value = GetIdentityValue(typeof(TEntity), first);
                    if (value != null)
                    {
                        AttachIdentity(entity, value);
                        first = false;
                    }
                }
            }
        }

        /// <summary>
        /// Placeholder to get the identity value of an element from the document.
        /// </summary>
        protected virtual object GetIdentityValue(Type type, bool first = false)
        {
            return null;
        }

        /// <summary>
        /// Level 0 (the value Collect uses) chooses grouping from Features.Verbose, and any other
        /// level chooses it from Features.ValidateInput. When grouping, duplicates are merged into
        /// one representative per group, and only the representatives are stored.
        /// </summary>
        protected virtual bool AddEntities<TEntity>(IEnumerable<TEntity> entities, string tag = "", ToggleState state = null, int level = 0) where TEntity : IEntity
        {
            bool grouped = level == 0 ? Features.Verbose : Features.ValidateInput;
            List<TEntity> distinct;
            IEnumerable<IGrouping<TEntity, TEntity>> groups = null;
            if (!grouped)
                distinct = new List<TEntity>(entities);
            else
            {
                groups = GroupEntities(entities, state);
                distinct = new List<TEntity>(groups.Select(x => x.Key));
            }
            // The tag is added to the entities that will be stored, not to the duplicates that
            // were merged away.
            if (tag != StringTable.Text010()) distinct.ForEach(x => x.Tags.Add(tag));

            if (Features.AllowOverwrite)
                AttachIdentities(distinct);

            // With EnableMetrics, the entities are validated and also cached. Otherwise they only
            // pass through ValidateEntities. In both cases a false result stops the method before
            // the duplicates are touched.
            if (Features.EnableMetrics)
            {
                if (!CacheEntities(distinct, state))
                    return false;
            }
            else
            {
                if (!ValidateEntities(distinct, state))
                    return false;
            }

            // After storing, the identity component found on each representative's Origin is
            // copied onto its duplicates. For a group of 3 equal entities, the first is stored and
            // the other 2 receive its identity.
            if (grouped && Features.AllowOverwrite && groups != null)
            {
                foreach (var group in groups)
                {
                    if (Cloner.TryFindAttribute(group.Key.Origin, IdentityAttribute, out var attribute))
                    {
                        foreach (var duplicate in group.Skip(1))
                        {
                            ComponentExtensions.AddComponent(duplicate, attribute as IValueHolder);
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Reconciles incoming entities with the stored ones of the same type. Regex replaces the
        /// stored set. The other modes either merge the sets (TrackChanges) or work out additions,
        /// removals and updates in ResolveMergedEntities. An empty or null input counts as success
        /// and changes nothing.
        /// </summary>
        protected bool SyncEntities<TEntity>(IEnumerable<TEntity> entities, MatchMode mode = MatchMode.Wildcard, string tag = "", ToggleState state = null) where TEntity : IEntity
        {
            if (entities == null || !entities.Any()) return true;
            var groups = GroupEntities(entities, state);
            var distinct = groups.Select(g => g.Key).ToList();
            // Unlike AddEntities, this method adds the tag whenever it is not null or whitespace,
            // rather than comparing it with Text010.
            if (!String.IsNullOrWhiteSpace(tag))
                distinct.ForEach(x => x.Tags.Add(tag));

            IEnumerable<TEntity> existing;
            // Existing entities are loaded only when the tag differs from Text010 or a non-default
            // comparer is configured. Otherwise nothing is compared, and every incoming entity is
            // treated as new.
            if (tag != StringTable.Text010() || ComInterop.GetEqualityComparer<TEntity>(this, state) != EqualityComparer<TEntity>.Default)
            {
                if (Features.EnableMetrics)
                {
                    existing = FindEntities<TEntity>(null, StringTable.Text010(), state)?.Where(x => x != null);
                }
                else
                    existing = SelectEntities(typeof(TEntity), StringTable.Text010(), state)?.Where(x => x != null && x is TEntity).Cast<TEntity>();
            }
            else
                existing = new List<TEntity>();
            existing = existing ?? new List<TEntity>();

            IEnumerable<TEntity> merged;
            // Regex deletes every loaded existing entity of this type, by identity, through the
            // cache path or directly. All incoming entities are then stored.
            if (mode == MatchMode.Regex)
            {
                if (existing.Any())
                {
                    if (Features.EnableMetrics)
                        RemoveEntities<TEntity>(existing.Select(x => ComInterop.ResolveObject(x, IdentityAttribute)), state);
                    else
                        DeleteEntities(typeof(TEntity), existing.Select(x => ComInterop.ResolveObject(x, IdentityAttribute)), state);
                }
                merged = distinct;
            }
            else
            {
                // MergeEntities returns the retained existing entities together with all incoming
                // ones. ResolveMergedEntities handles removals and matched pairs itself and
                // returns only the new entities, which are then the only ones stored below.
                if (Features.TrackChanges)
                    merged = MergeEntities(distinct, existing, tag, state);
                else
                    merged = ResolveMergedEntities(distinct, existing, tag, state, mode);
            }

            if (Features.AllowOverwrite)
                AttachIdentities(merged);
            // An empty merged set skips the store call and still counts as success.
            if (merged.Any())
            {
                if (Features.EnableMetrics)
                {
                    if (!CacheEntities(merged, state))
                        return false;
                }
                else if (!ValidateEntities(merged, state))
                    return false;
            }

            // Unlike AddEntities, identities are copied to the duplicates whenever AllowOverwrite
            // is set, because every group here has been merged.
            if (Features.AllowOverwrite)
            {
                foreach (var group in groups)
                {
                    if (Cloner.TryFindAttribute(group.Key.Origin, IdentityAttribute, out var attribute))
                    {
                        foreach (var duplicate in group.Skip(1))
                        {
                            ComponentExtensions.AddComponent(duplicate, attribute as IValueHolder);
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Keeps the existing entities that do not depend on this tag. Entities carrying only this
        /// tag are left out of the result, entities carrying it among others lose it, and untagged
        /// ones stay as they are. For example, with tag t, existing E1{a,t}, E2{t} and E3{b} give
        /// E1 (now {a}) and E3, and E2 is dropped.
        /// </summary>
        protected IEnumerable<TEntity> MergeEntities<TEntity>(IEnumerable<TEntity> current, IEnumerable<TEntity> existing, string tag, ToggleState state, bool merge = false) where TEntity : IEntity
        {
            List<TEntity> shared = new List<TEntity>(existing.Where(x => x.Tags.Contains(tag) && x.Tags.Count > 1));
            // Evaluated before the shared entities lose the tag, so they do not show up here as
            // well. Keep this in mind before reordering these lines.
            var untagged = existing.Where(x => !x.Tags.Contains(tag)).ToList();
            shared.ForEach(x => x.Tags.Remove(tag));

            // When merge is set, incoming entities that match a retained one are merged into it
            // and reported to the listeners, and only the unmatched ones are appended.
            // SyncEntities calls this method without merge, so there all incoming entities are
            // appended.
            if (merge)
            {
                var changes = Builders.MatchBy(current, shared.Concat(untagged),
                    ComInterop.GetEqualityComparer<TEntity>(this, state));
                var listeners = ComInterop.GetTypedEntries<TEntity>(this);
                changes.Pairs.ForEach(pair =>
                {
                    this.MergeEntity(pair.Item1, pair.Item2);
                    listeners.ForEach(l => l.Compare(pair.Item1, pair.Item2));
                });
                current = changes.Added;
            }
            return shared.Concat(untagged).Concat(current);
        }

        /// <summary>
        /// Builders.MatchBy splits the two sets with the configured comparer into Added, Removed
        /// and Pairs. Removed entities that lack this tag belong to other owners and are left
        /// alone. The others lose the tag and are then deleted if they have no tags left, or
        /// retagged if they do.
        /// </summary>
        protected IEnumerable<TEntity> ResolveMergedEntities<TEntity>(IEnumerable<TEntity> current, IEnumerable<TEntity> existing, string tag, ToggleState state, MatchMode mode) where TEntity : IEntity
        {
            var comparer = ComInterop.GetEqualityComparer<TEntity>(this, state);
            var changes = Builders.MatchBy(current, existing, comparer);
            List<TEntity> added = changes.Added.ToList();
            List<TEntity> removed = changes.Removed.ToList();
            removed.RemoveAll(x => !x.Tags.Contains(tag));
            removed.ForEach(x => x.Tags.Remove(tag));

            var untagged = removed.Where(x => x.Tags.Count == 0);
            // Fuzzy keeps removed entities that have no tags left instead of deleting them.
            if (mode != MatchMode.Fuzzy)
                if (untagged != null && untagged.Any())
                {
                    if (Features.EnableMetrics)
                        RemoveEntities<TEntity>(untagged.Select(x => ComInterop.ResolveObject(x, IdentityAttribute)), state);
                    else
                        DeleteEntities(typeof(TEntity), untagged.Select(x => ComInterop.ResolveObject(x, IdentityAttribute)), state);
                }

            // Removed entities that still carry other tags get their reduced tag sets written
            // back, through the cache path (ApplyTags) or directly to the store.
            if (Features.EnableMetrics)
            {
                ApplyTags<TEntity>(
                    removed.Where(x => x.Tags.Count > 0).Select(x => ComInterop.ResolveObject(x, IdentityAttribute)),
                    removed.Where(x => x.Tags.Count > 0).Select(x => x.Tags),
                    state);
            }
            else
                ApplyTagsToStore(typeof(TEntity),
                    removed.Where(x => x.Tags.Count > 0).Select(x => ComInterop.ResolveObject(x, IdentityAttribute)),
                    removed.Where(x => x.Tags.Count > 0).Select(x => x.Tags),
                    state);

            var listeners = ComInterop.GetTypedEntries<TEntity>(this);
            // Each pair merges its second entity into the first (tags, a blank name, the identity)
            // and is reported to the typed listeners.
            changes.Pairs.ForEach(pair =>
            {
                this.MergeEntity(pair.Item1, pair.Item2);
                listeners.ForEach(l => l.Compare(pair.Item1, pair.Item2));
            });

            // Exact and Fuzzy write matched entities back to the store. With IsDirty, only pairs
            // that differ under a ConfigurableEqualityComparer are written; it uses the state's
            // Counter.Sampler query, or a DefaultQuery when that is missing.
            if (mode == MatchMode.Exact || mode == MatchMode.Fuzzy)
            {
                if (changes.Pairs != null && changes.Pairs.Any())
                {
                    List<TEntity> modified;
                    if (Features.IsDirty)
                    {
                        QueryConfig query = state?.Counter?.Sampler;
                        if (query == null)
                            query = new DefaultQuery();
                        IEqualityComparer<TEntity> configured = new ConfigurableEqualityComparer<TEntity>(query);
                        modified = changes.Pairs.Where(pair => !configured.Equals(pair.Item1, pair.Item2))
                            .Select(pair => pair.Item1).ToList();
                    }
                    else
                        modified = changes.Pairs.Select(pair => pair.Item1).ToList();
                    if (modified.Any())
                    {
                        if (Features.EnableMetrics)
                            StoreEntities(modified, state);
                        else
                            ValidateAndStore(modified, state);
                    }
                }
            }
            else if (mode == MatchMode.Suffix)
            {
                ApplyTags<TEntity>(
                    changes.Pairs.Where(pair => pair.Item1.Tags.Count > 0).Select(pair => ComInterop.ResolveObject(pair.Item1, IdentityAttribute)),
                    changes.Pairs.Where(pair => pair.Item1.Tags.Count > 0).Select(pair => pair.Item1.Tags),
                    state);
            }
            // Only the new entities are returned, and SyncEntities stores them. Removals and
            // updates have already been done here.
            return added;
        }

        /// <summary>
        /// Tags every entity unless the tag is Text010, then writes the list straight through. No
        /// duplicates are merged and nothing is compared with stored data.
        /// </summary>
        protected virtual bool StoreTaggedEntities<TEntity>(IEnumerable<TEntity> entities,
            string tag = "", ToggleState state = null) where TEntity : IEntity
        {
            var list = entities.ToList();
            if (tag != StringTable.Text010())
                list.ForEach(x => x.Tags.Add(tag));
            if (Features.EnableMetrics)
                return StoreEntities(list, state);
            else
                return ValidateAndStore(list, state);
        }

        /// <summary>
        /// The wrap flag comes from Features.EnableCaching, unless a state is given, in which case
        /// state.IsActive decides. Composite items are expanded one level, and the expanded parts
        /// are not checked for further composites.
        /// </summary>
        protected virtual IEnumerable<IEntity> ToEntities(IEnumerable<object> items, ToggleState state)
        {
            var wrap = Features.EnableCaching;
            if (state != null) wrap = state.IsActive;

            // check wrapper conformance
            var flattened = new List<object>();
            // Composite items (ICompositeItem) are expanded into their parts before any conformance check.
            foreach (var item in items)
            {
                if (item is ICompositeItem composite)
                    flattened.AddRange(Cloner.ExpandComposite(composite));
                else flattened.Add(item);
            }
            // Without wrapping, any item that is not an IEntity is logged once as a conformance
            // error and then dropped by OfType below.
            if (!(flattened.OfType<IEntity>().Count() == flattened.Count()) && !wrap)
            {
                Logger.RecordError(StringTable.atn());
            }

            IEnumerable<IEntity> entities = new List<IEntity>();
            if (wrap)
                entities = WrapAsEntities(flattened).ToList();
            else
                entities = flattened.OfType<IEntity>();

            if (Features.EnableLogging) entities = entities.Select(x => Cloner.DeepClone<IEntity>(x)).ToList(); // here changes reference in disposable copies, not the original
            // Every IEntityTransform found in Options is applied in the order Options enumerates
            // them, each working on the previous result.
            foreach (var transform in Options.OfType<RepositoryTransforms.IEntityTransform>())
            {
                entities = transform.Transform(entities);
            }
            return entities;
        }

        /// <summary>
        /// The base version changes nothing and reports 0 affected entities.
        /// </summary>
        protected virtual int ApplyChanges(Type type, IEnumerable<object> keys, object change) { return 0; }

        /// <summary>
        /// Validation runs first, and a false result leaves the cache untouched. With
        /// AllowOverwrite, entries are keyed by identity, so a later entity with the same identity
        /// replaces the earlier one. Otherwise they are appended under integer keys that continue
        /// from the current count: a cache of 2 receiving 3 entities uses keys 2, 3 and 4.
        /// </summary>
        protected bool CacheEntities<TEntity>(IEnumerable<TEntity> entities, ToggleState state = null) where TEntity : IEntity
        {
            if (!ValidateEntities(entities, state))
                return false;
            var type = typeof(TEntity);
            if (!entityCache.TryGetValue(type, out var cached))
                cached = new Dictionary<object, IEntity>();
            if (Features.AllowOverwrite)
            {
                foreach (var entity in entities)
                {
                    cached[GetIdentity(entity)] = entity;
                }
            }
            else
            {
                int index = cached.Count;
                foreach (var entity in entities)
                {
                    cached[index] = entity;
                    index++;
                }
            }
            entityCache[type] = cached;
            return true;
        }

        /// <summary>
        /// Looks up a cached entity by its identity, querying the store when it is missing.
        /// </summary>
        protected TEntity FindEntity<TEntity, TKey>(TKey key, ToggleState state = null) where TEntity : IEntity
        {
            if (!Features.AllowOverwrite)
            {
                Logger.RecordError(StringTable.atO());
                return default(TEntity);
            }
            else
                if (key == null)
            {
                return default(TEntity);
            }
            var type = typeof(TEntity);
            var cached = new Dictionary<object, IEntity>();
            if (!entityCache.TryGetValue(type, out cached))
                cached = new Dictionary<object, IEntity>();
            IEntity match = null;
            if (!cached.TryGetValue(key, out match))
            {
                var found = QueryEntities(type, new List<TKey>() { key }, state);
                foreach (var entity in found)
                {
                    var identity = GetIdentity(entity);
                    if (identity.Equals(key))
                        match = entity;
                    cached[identity] = entity;
                }
                entityCache[type] = cached;
            }
            // A matching entity of another runtime type gives default(TEntity), just as no match
            // does.
            if (match is TEntity)
                return (TEntity)match;
            return default(TEntity);
        }

        /// <summary>
        /// A null or whitespace tag returns every mapped entity. Any other tag keeps only the
        /// entities whose Tags contain it.
        /// </summary>
        protected List<TEntity> FindEntities<TEntity>(IList keys = null, string tag = "", ToggleState state = null) where TEntity : IEntity
        {
            var map = this.MapEntitiesByKey<object, TEntity>(keys, state);
            var found = map.Values.ToList();
            found = found ?? new List<TEntity>();
            if (string.IsNullOrWhiteSpace(tag)) return found;
            return found.Where(x => x.Tags.Contains(tag)).ToList();
        }

        /// <summary>
        /// With no keys, the result comes from the cache if the type was fully loaded before, and
        /// otherwise from a full query that then marks the type as loaded. With keys, cached hits
        /// are served and only the missing keys are queried. Cache keys are cast to TKey, so
        /// without AllowOverwrite (integer keys) TKey must accept int.
        /// </summary>
        protected Dictionary<TKey, TEntity> MapEntitiesByKey<TKey, TEntity>(IList keys = null, ToggleState state = null)
        {
            var type = typeof(TEntity);
            if (keys == null || keys.Count == 0)
            {
                if (loadedTypes.Contains(typeof(TEntity)))
                {
                    return entityCache.TryGetValue(type, out var cached) ?
                        cached.ToDictionary(kv => (TKey)kv.Key, kv => (TEntity)(object)kv.Value) : new Dictionary<TKey, TEntity>();
                }
                else
                {
                    var found = QueryEntities(type, keys, state);
                    loadedTypes.Add(type);
                    Dictionary<object, IEntity> byKey;
                    if (Features.AllowOverwrite)
                    {
                        // ToDictionary throws an ArgumentException if the store returns two
                        // entities with the same identity.
                        byKey = found.ToDictionary(x => GetIdentity(x), x => x);
                        entityCache[type] = byKey;
                    }
                    else
                    {
                        byKey = new Dictionary<object, IEntity>();
                        int index = 0;
                        foreach (var entity in found)
                        {
                            byKey[index] = entity;
                            index++;
                        }
                        entityCache[type] = byKey;
                    }
                    return byKey.ToDictionary(kv => (TKey)kv.Key, kv => (TEntity)(object)kv.Value);
                }
            }
            else
            {
                var result = new Dictionary<object, IEntity>();

                if (entityCache.TryGetValue(type, out var existing))
                {
                    var missing = new List<object>();
                    foreach (var key in keys)
                    {
                        if (existing.TryGetValue(key, out var entity))
                        {
                            result[key] = entity;
                        }
                        else
                            missing.Add(key);
                    }
                    // Fetched entities are added under their identity, or under the next free
                    // index, and not under the requested key. Without AllowOverwrite the result
                    // therefore cannot be looked up by the keys that were passed in.
                    if (missing.Count > 0)
                    {
                        var found = QueryEntities(type, missing, state);
                        if (Features.AllowOverwrite)
                        {
                            foreach (var item in found)
                            {
                                var identity = GetIdentity(item);
                                existing[identity] = item;
                                result[identity] = item;
                            }
                        }
                        else
                        {
                            int index = existing.Count;
                            foreach (var item in found)
                            {
                                existing[index] = item;
                                result[index] = item;
                                index++;
                            }
                        }
                        entityCache[type] = existing;
                    }
                    return result.ToDictionary(kv => (TKey)kv.Key, kv => (TEntity)(object)kv.Value);
                }
                else
                {
                    // A keyed query for an uncached type caches only what it fetched and does not
                    // mark the type as loaded, so a later call with no keys still queries the full
                    // set.
                    existing = new Dictionary<object, IEntity>();
                    var found = QueryEntities(type, keys, state);
                    if (Features.AllowOverwrite)
                    {
                        foreach (var item in found)
                        {
                            existing[GetIdentity(item)] = item;
                        }
                    }
                    else
                    {
                        int index = existing.Count;
                        foreach (var item in found)
                        {
                            existing[index] = item;
                            index++;
                        }
                    }

                    entityCache[type] = existing;
                    return existing.ToDictionary(kv => (TKey)kv.Key, kv => (TEntity)(object)kv.Value);
                }
            }
        }

        /// <summary>
        /// Writes through ValidateAndStore. Without AllowOverwrite, it logs a warning and reports
        /// success with nothing cached, because only identities can key cached updates.
        /// </summary>
        protected virtual bool StoreEntities<TEntity>(IEnumerable<TEntity> entities, ToggleState state = null) where TEntity : IEntity
        {
            if (!ValidateAndStore(entities, state))
                return false;
            if (!this.Features.AllowOverwrite)
            {
                // log
                Logger.RecordWarning(StringTable.ato());
                return true;
            }

            var type = typeof(TEntity);
            if (!entityCache.TryGetValue(type, out var cached))
                cached = new Dictionary<object, IEntity>();
            foreach (var entity in entities)
            {
                cached[GetIdentity(entity)] = entity;
            }
            entityCache[type] = cached;
            return true;
        }

        /// <summary>
        /// Tags are written to the store first. When the store reports 0 changes, the cache is left
        /// as it is. Keys and tag sets are parallel lists, and if their counts differ, only the
        /// store is updated.
        /// </summary>
        protected virtual int ApplyTags<TEntity>(IEnumerable<object> keys,
            IEnumerable<HashSet<string>> tags, ToggleState state = null)
        {
            // Get
            Type type = typeof(TEntity);
            int count = ApplyTagsToStore(type, keys, tags, state);
            if (count == 0) return 0;

            // Set
            if (!Features.AllowOverwrite)
            {
                // log No cache
                Logger.RecordWarning(StringTable.ato());
                return count;
            }
            else
            {
                var cached = entityCache.TryGetValue(type, out var existing) ? existing : new Dictionary<object, IEntity>();
                var keyList = keys.ToList();
                var tagList = tags.ToList();
                if (!(keyList.Count == tagList.Count))
                    return count;
                for (int i = 0; i < keyList.Count; i++)
                {
                    var key = keyList[i];
                    if (cached.TryGetValue(key, out var entity))
                        entity.Tags = tagList[i];
                }
                entityCache[type] = cached;
                return count;
            }
        }

        /// <summary>
        /// The store is called first, and the cache changes only if it reports deletions. Null or
        /// empty keys mean the whole type was deleted, so its cache entry and loaded mark are both
        /// dropped.
        /// </summary>
        protected int RemoveEntities<TEntity>(IEnumerable<object> keys, ToggleState state = null) where TEntity : IEntity
        {
            Type type = typeof(TEntity);
            int count = DeleteEntities(type, keys, state);
            if (count == 0) return count;

            if (keys == null || !keys.Any())
            {
                loadedTypes.Remove(type);
                entityCache.Remove(type);
                return count;
            }
            else
            {
                var cached = entityCache.TryGetValue(type, out var existing) ? existing : new Dictionary<object, IEntity>();
                foreach (var key in keys)
                {
                    cached.Remove(key);
                }
                entityCache[type] = cached;
            }
            return count;
        }

        #endregion

        #region Overridables

        /// <summary>
        /// Empties the transient cache of elements between invocations.
        /// </summary>
        protected void ResetCache()
        {
            entityCache = new Dictionary<Type, Dictionary<object, IEntity>>();
            loadedTypes = new HashSet<Type>();
        }

        /// <summary>
        /// The final write hook that every store path reaches. The base version returns false, so
        /// Collect and the other write paths report failure until a subclass overrides it.
        /// </summary>
        protected virtual bool ValidateEntities<TEntity>(IEnumerable<TEntity> entities, ToggleState state = null) where TEntity : IEntity
        {
            return false;
        }

        /// <summary>
        /// The base version logs the type and the x510760f4c6f7fb3b name and reports 0 deletions. A
        /// null keys argument is used by callers to mean every entity of the type.
        /// </summary>
        protected virtual int DeleteEntities(Type type, IEnumerable<object> keys, ToggleState state = null)
        {
            string format = StringTable.atP();
            string typeName = type.Name;
            object name = ((dynamic)this).x510760f4c6f7fb3b().Name;
            Logger.RecordError(String.Format(format, typeName, name));
            return 0;
        }

        protected virtual int ReleaseEntities(ConfigBase config, ToggleState state = null)
        {
            string format = StringTable.atp();
            string typeName = config.GetType().Name;
            object name = ((dynamic)this).x510760f4c6f7fb3b().Name;
            Logger.RecordError(String.Format(format, typeName, name));
            return 0;
        }

        /// <summary>
        /// Releases the node's Name tag for its ValueType. The state argument is not passed on.
        /// </summary>
        protected virtual int ReleaseEntities(TypedValueNode node, ToggleState state = null)
        {
            return ReleaseEntities(node.ValueType, node.Name, null);
        }

        /// <summary>
        /// Deletes the entities that carry only the given tag and updates the tags of the others.
        /// </summary>
        protected virtual int ReleaseEntities(Type type, string tag = "", ToggleState state = null)
        {
            // The Text010 tag releases everything: every entity of the type is deleted, with null
            // keys.
            if (tag == StringTable.Text010()) { return DeleteEntities(type, null, null); }
            else
            {
                IEnumerable<IEntity> selected = SelectEntities(type, tag, state);
                // Entities carrying only this tag are deleted; those carrying more tags are only
                // retagged, after the released tag is removed from them. The count returned counts
                // the deleted entities only.
                IEnumerable<object> single = selected.Where(x => x.Tags.Count == 1)
                    .Select(x => ComInterop.ResolveObject(x, IdentityAttribute)).OrderBy(x => x).ToList();
                DeleteEntities(type, single, null);
                IEnumerable<IEntity> shared = selected.Where(x => x.Tags.Count > 1).ToList();
                // The tag is removed in memory before ApplyTagsToStore runs, so the store receives
                // the reduced sets.
                foreach (var entity in shared) entity.Tags.Remove(tag);
                ApplyTagsToStore(type, shared.Select(x => ComInterop.ResolveObject(x, IdentityAttribute)), shared.Select(x => x.Tags), state);
                return single.Count();
            }
        }

        /// <summary>
        /// Base store query. Null keys are passed to mean every entity of the type. The base
        /// version logs and returns nothing.
        /// </summary>
        protected virtual IEnumerable<IEntity> QueryEntities(Type type, IList keys, ToggleState state = null)
        {
            string format = StringTable.atQ();
            string typeName = type.Name;
            object name = ((dynamic)this).x510760f4c6f7fb3b().Name;
            Logger.RecordError(String.Format(format, typeName, name));
            return new List<IEntity>();
        }

        protected virtual IEnumerable<IEntity> SelectEntities(ConfigBase config, ToggleState state = null)
        {
            string format = StringTable.atq();
            string typeName = config.GetType().Name;
            object name = ((dynamic)this).x510760f4c6f7fb3b().Name;
            Logger.RecordError(String.Format(format, typeName, name));
            return new List<IEntity>();
        }

        protected virtual IEnumerable<IEntity> SelectEntities(TypedValueNode node, ToggleState state = null)
        {
            var keys = default(IList); object value;
            // The keys come from the node's property under GetCachedText504, and only if that
            // value is an IList. Otherwise null is passed, which queries all entities.
            if (node.Properties.TryGetValue(StringTable.GetCachedText504(), out value)
                && value is IList)
                keys = value as IList;
            var found = QueryEntities(node.ValueType, keys, state);

            found = found ?? new List<IEntity>();
            if (node.Name == StringTable.Text010()) return found; else return found.Where(x => x.Tags.Contains(node.Name));
        }

        /// <summary>
        /// Always queries every entity of the type and filters by tag in memory, unless the tag is
        /// Text010.
        /// </summary>
        protected virtual IEnumerable<IEntity> SelectEntities(Type type, string tag = "", ToggleState state = null)
        {
            IEnumerable<IEntity> found = QueryEntities(type, null, state);
            found = found ?? new List<IEntity>();
            if (tag == StringTable.Text010()) return found; else return found.Where(x => x.Tags.Contains(tag));
        }

        /// <summary>
        /// With AllowOverwrite, the stored entities that share the incoming identities are deleted
        /// first, so storing acts as a replace. ValidateEntities then decides the result.
        /// </summary>
        protected virtual bool ValidateAndStore<TEntity>(IEnumerable<TEntity> entities, ToggleState state = null) where TEntity : IEntity
        {
            Logger.RecordNote(StringTable.atR() + typeof(TEntity).Name + StringTable.atr());
            Type type = typeof(TEntity);
            if (Features.AllowOverwrite)
                if (typeof(IEntity).IsAssignableFrom(type))
                {
                    DeleteEntities(typeof(TEntity), entities.Select(x => ComInterop.ResolveObject(x, IdentityAttribute)), state);
                }

            return this.ValidateEntities(entities, state);
        }

        /// <summary>
        /// The base version reports 0 updates, which makes ApplyTags return before touching the
        /// cache.
        /// </summary>
        protected virtual int ApplyTagsToStore(Type type, IEnumerable<object> keys,
            IEnumerable<HashSet<string>> tags, ToggleState state = null)
        {
            return 0;
        }

        #endregion

        #region Non-Override

        public void AttachIdentity(IEntity entity, object value)
        {
            ComponentExtensions.AttachComponent<object>(entity, IdentityAttribute, value);
        }

        public object GetIdentity(IEntity entity)
        {
            return ComInterop.ResolveObject(entity, IdentityAttribute);
        }

        public TValue GetIdentity<TValue>(IEntity entity)
        {
            return ComInterop.ResolveTyped<TValue>(entity, IdentityAttribute, true);
        }

        /// <summary>
        /// The source's tags are added to the target. The target's name is filled only if it is
        /// blank, and the source's identity component, when present, overwrites the target's. The
        /// source itself is not changed.
        /// </summary>
        public void MergeEntity<TEntity>(TEntity target, TEntity source) where TEntity : IEntity
        {
            foreach (string tag in source.Tags) target.Tags.Add(tag);
            if (string.IsNullOrWhiteSpace(target.Name))
                target.Name = source.Name;

            if (ComInterop.HasRegisteredType(source, IdentityAttribute))
                ComponentExtensions.AttachComponent<object>(target, IdentityAttribute, ComInterop.ResolveObject(source, IdentityAttribute));
        }

        /// <summary>
        /// Groups by the configured comparer and merges duplicates into the first entity of each group.
        /// </summary>
        private IEnumerable<IGrouping<TEntity, TEntity>> GroupEntities<TEntity>
            (IEnumerable<TEntity> entities, ToggleState state = null) where TEntity : IEntity
        {
            // GroupBy is deferred, so each later enumeration of the returned sequence groups the
            // input again with the comparer. The merges made here remain on the key entities and
            // are not repeated.
            var groups = entities.GroupBy(x => x, ComInterop.GetEqualityComparer<TEntity>(this, state));
            var listeners = ComInterop.GetTypedEntries<TEntity>(this);
            foreach (var group in groups)
            {
                var key = group.Key;
                foreach (var duplicate in group.Skip(1))
                {
                    MergeEntity(key, duplicate);

                    foreach (var listener in listeners)
                    {
                        listener.Compare(key, duplicate);
                    }
                }
            }
            return groups;
        }

        /// <summary>
        /// Wraps the items that are not entities.
        /// </summary>
        public IEnumerable<IEntity> WrapAsEntities(IEnumerable<object> items)
        {
            var wrapped = items.Select(x =>
            {
                if (!typeof(IEntity).IsAssignableFrom(x.GetType()))
                {
                    var holder = new ObjectHolder();
                    holder.Payload = x;
                    return holder;
                }
                else
                {
                    return x;
                }
            }).OfType<IEntity>();

            return wrapped;
        }

        #endregion
    }
}
