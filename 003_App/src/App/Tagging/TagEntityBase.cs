/*
 * Sorts a batch of objects by runtime type and scope, labels them and writes them into a per-type
 * item cache or only validates them; it also reads and counts labelled items by a node's type and
 * label. ApplyTags first expands the input into IResettable items through ExpandTaggables. It then
 * sends each type group to one of three write paths: the merge path, a plain path that can drop
 * duplicates, or an append path. Reads go through GetTaggedItems and CountTagged. These use
 * dynamic dispatch to overloads picked by the argument's runtime type, and they end in
 * LoadItemsOfType, which returns nothing here unless a subclass overrides it. itemCache and
 * loadedTypes are shared by every path, and ResetCaches replaces them at the start of ApplyTags,
 * GetTaggedItems and CountTagged, so each of those calls starts from an empty cache.
 */
#pragma warning disable CS0067, CS0108, CS0109, CS0219

namespace App.Tagging {
	using System;
	using System.Linq;
	using System.Data;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Input;
	using System.Collections;
	using System.Collections.Generic;
	using System.Reflection;
	using System.Resources;
	using System.Windows.Interop;
	using System.Runtime.Versioning;
	using System.Runtime.CompilerServices;
	using System.Security.Cryptography;
	using System.Windows.Documents;
	using System.Windows.Threading;
	using System.Runtime.InteropServices;
	using Microsoft.CSharp.RuntimeBinder;
	using Binder = Microsoft.CSharp.RuntimeBinder.Binder;

	/// <summary>
	/// Items are identified by the TagType component attached to them, and labels live in each
	/// item's cxb set. Most behaviour is steered by flags on Settings, such as IsDirty (register
	/// into the cache or only validate) and IsActive (key the cache by TagType or by position).
	/// </summary>
	public abstract class TagEntityBase : Configuration.Registry2
	{
		/// <summary>
		/// A null context becomes a fresh ConnectionOptions, otherwise the given instance is passed
		/// through unchanged; the method never reports failure.
		/// </summary>
		public virtual bool TryResolveContext(Configuration.ConnectionOptions o, out Configuration.ConnectionOptions p) { p = o == null ? new Configuration.ConnectionOptions() : o; return true; }
		/// <summary>
		/// The arguments are ignored; only the flag changes, and the result is always true.
		/// </summary>
		public virtual bool EnableTagUpdates(Configuration.ILabeled o, Configuration.ConnectionOptions p = null) { AllowTagUpdates = true; return true; }
		public virtual bool DisableTagUpdates(Configuration.ILabeled o, Configuration.ConnectionOptions p = null) { AllowTagUpdates = false; return true; }
		/// <summary>
		/// Logs an error built from two StringTable pieces around the runtime type name, and
		/// returns a pair whose list is null and whose flag is false.
		/// </summary>
		public virtual App.Core.Pair<List<object>, bool> LogNotSupported(Configuration.ILabeled o, Configuration.ConnectionOptions p = null) { Diagnostics.Logger.LogError(Contouring.Text.StringTable.auo() + GetType().Name + Contouring.Text.StringTable.GetString96()); return new App.Core.Pair<System.Collections.Generic.List<object>, System.Boolean>() { First = null, Second = false }; }

		/// <summary>
		/// Reads the items for p and writes them through o, and reports success when the write
		/// returns as many items as were read. When o is a TagEntityBase, its ApplyTags returns an
		/// empty list on failure. For example, 5 items read and a failed write give 0 ≠ 5, which is
		/// false. Zero items read also gives an empty list back, so 0 == 0 yields true.
		/// </summary>
		public virtual bool HasMatchingCount(Configuration.Registry2 o, SettingBases.ComponentBase p, Configuration.S q = Configuration.S.aS, Configuration.ConnectionOptions r = null, Configuration.Scope s = Configuration.Scope.av, Configuration.ConnectionOptions t = null)
		{
			// The label defaults to the GetString1 value; only a CallNode supplies its own label
			// through Dff.
			string u = Contouring.Text.StringTable.GetString1();
			if (p is SettingBases.CallNode) u = (p as SettingBases.CallNode).Dff;
			System.Collections.Generic.IEnumerable<object> v = GetTaggedItems(p, q, r);
			int x = v.Count();
			// v is counted once and then passed on, so a lazily built sequence is evaluated twice.
			return o.ApplyTags(v.Cast<App.Core.IValued>(), u, s, t).Count() == x;
		}
		public virtual bool EnableMergeFlag(Configuration.Registry2 o, SettingBases.ComponentBase p, Configuration.S q = Configuration.S.aS, Configuration.ConnectionOptions r = null, Configuration.Scope s = Configuration.Scope.av, Configuration.ConnectionOptions t = null) { AllowMergeEntries = true; return true; }
		public virtual bool DisableMergeFlag(Configuration.Registry2 o, SettingBases.ComponentBase p, Configuration.S q = Configuration.S.aS, Configuration.ConnectionOptions r = null, Configuration.Scope s = Configuration.Scope.av, Configuration.ConnectionOptions t = null) { AllowMergeEntries = false; return true; }
		/// <summary>
		/// Null becomes a new CallNode, a ComponentBase is used as is, and a Type is turned into a
		/// node by Builders2.CreateNode with the GetString1 label. Any other object leaves p null
		/// and returns false.
		/// </summary>
		public virtual bool TryConvertToTag(object o, out SettingBases.ComponentBase p) { p = null; if (o == null) p = new SettingBases.CallNode(); else if (o is SettingBases.ComponentBase) p = o as SettingBases.ComponentBase; else if (o is System.Type) p = Factories.Builders2.CreateNode((System.Type)o, Contouring.Text.StringTable.GetString1()); else return false; return true; }
		/// <summary>
		/// Same rule as TryResolveContext: null gives a new options object, otherwise the input is
		/// returned.
		/// </summary>
		public virtual bool TryEnsureContext(Configuration.ConnectionOptions o, out Configuration.ConnectionOptions p) { p = o == null ? new Configuration.ConnectionOptions() : o; return true; }

		public virtual bool EnableAutoTagOnInsert(SettingBases.ComponentBase o, Configuration.S p = Configuration.S.aS, Configuration.ConnectionOptions q = null) { AutoTagOnInsert = true; return true; }
		public virtual bool DisableAutoTagOnInsert(SettingBases.ComponentBase o, Configuration.S p = Configuration.S.aS, Configuration.ConnectionOptions q = null) { AutoTagOnInsert = false; return true; }
		/// <summary>
		/// The parameter p is not used. An IIdentifiable goes to xce2252ea90b1c745, which in this
		/// class logs and returns nothing. Any other non-null node binds at run time to the most
		/// specific x9b9a8d05a7ec353b overload, so a CallNode takes the keyed, label-filtered path.
		/// Only null reaches LoadItemsOfType directly, and the cache is reset again after that
		/// load.
		/// </summary>
		public virtual System.Collections.Generic.IEnumerable<object> GetTaggedItems(SettingBases.ComponentBase o, Configuration.S p = Configuration.S.aS, Configuration.ConnectionOptions q = null) { ResetCaches(); if (o is SettingBases.IIdentifiable) { return ((dynamic)this).xce2252ea90b1c745((dynamic)o, q); } else if (o != null) { return ((dynamic)this).x9b9a8d05a7ec353b((dynamic)o, q); } var r = LoadItemsOfType(null, null, q); ResetCaches(); return r; }

		public virtual bool TryCopyContext(Configuration.ConnectionOptions o, out Configuration.ConnectionOptions p) { p = o == null ? new Configuration.ConnectionOptions() : o; return true; }
		/// <summary>
		/// Scope.av is treated as "use the configured default" and is swapped for Settings.Source;
		/// every other scope passes through.
		/// </summary>
		public virtual bool TryResolveSettings(Configuration.Scope o, out Configuration.Scope p) { if (o == Configuration.Scope.av) p = Settings.Source; else p = o; return true; }
		public virtual System.Collections.Generic.List<object> ApplyTags(System.Collections.Generic.IEnumerable<object> o, string p = "", Configuration.Scope q = Configuration.Scope.av, Configuration.ConnectionOptions r = null)
		{
			// The scope is copied so the av default can be replaced without touching the
			// parameter.
			var s = q;
			ResetCaches();
			// t collects success across all type groups; a single failing group turns the whole
			// call into an empty result.
			var t = true;
			if (s == Configuration.Scope.av) s = Settings.Source;
			var u = ExpandTaggables(o, r);
			// Nothing left after expansion returns the same empty list as a failure, so callers
			// cannot tell the two apart by the result.
			if (u.Count() == 0) { Diagnostics.Logger.LogError(Contouring.Text.StringTable.auP()); return new System.Collections.Generic.List<object>(); }
			System.Collections.Generic.List<System.Tuple<System.Type, Configuration.Scope, System.Collections.Generic.IEnumerable<object>>> v;
			// With IsReadOnly the grouping and order come from OrderByDependencies. Otherwise
			// items are grouped by runtime type and every group gets the resolved scope. For
			// example, [A1, B1, A2] gives (A, [A1, A2]) and then (B, [B1]).
			if (Settings.IsReadOnly) { v = App.ServiceLocator.ServiceHelpers.OrderByDependencies(u, s, this); } else { v = u.GroupBy(e => e.GetType()).Select(g => new System.Tuple<System.Type, Configuration.Scope, System.Collections.Generic.IEnumerable<object>>(g.Key, s, g.Cast<object>())).ToList(); }
			if (Settings.IsHidden) { v = App.ServiceLocator.ServiceHelpers.PrioritizeByTypes(v, s, this); }
			foreach (var y in v)
			{
				// Enumerable.Cast is built for the group's runtime type, so the dynamic calls
				// below bind their generic A to that concrete type rather than to object.
				var z = typeof(Enumerable).GetMethod("Cast").MakeGenericMethod(new Type[] { y.Item1 }).Invoke(y.Item2, new object[] { y.Item3.ToList() });
				// The switch reads each group's own scope, not s, because OrderByDependencies or
				// PrioritizeByTypes may give groups different scopes.
				switch (y.Item2)
				{
					case Configuration.Scope.@as:
					case Configuration.Scope.aV:
					case Configuration.Scope.at:
					// These scopes share the merge path, which receives the scope so it can
					// tell replace (aV), keep (au) and set-pairs (at) apart.
					case Configuration.Scope.au: t &= xb276b7b394188c7a((dynamic)z, y.Item2, p, r); break;
					// The plain path is called with its r left at 0, so its duplicate grouping is
					// controlled by Settings.IsLocked.
					case Configuration.Scope.aT: t &= xa38d25d323449ed7((dynamic)z, p, r); break;
					case Configuration.Scope.aU: t &= x36f265d97c30c31e((dynamic)z, p, r); break;
					// An unknown scope is only logged; t stays unchanged, so the items of that
					// group still appear in the successful result.
					default: Diagnostics.Logger.LogError(string.Format(Contouring.Text.StringTable.aup(), y.Item2, GetType().Name)); break;
				}
			}
			ResetCaches();
			// On success the method returns every expanded item, not only those a write path
			// accepted.
			if (!t) return new System.Collections.Generic.List<object>();
			return u.Cast<object>().ToList();
		}
		public virtual bool EnableTracking(System.Collections.Generic.IEnumerable<object> o, string p = "", Configuration.Scope q = Configuration.Scope.av, Configuration.ConnectionOptions r = null) { TrackNewEntries = true; return true; }
		public virtual bool DisableTracking(System.Collections.Generic.IEnumerable<object> o, string p = "", Configuration.Scope q = Configuration.Scope.av, Configuration.ConnectionOptions r = null) { TrackNewEntries = false; return true; }
		/// <summary>
		/// Plain alias of TryConvertToTag with identical results.
		/// </summary>
		public virtual bool TryConvertObjectToTag(object o, out SettingBases.ComponentBase p) => TryConvertToTag(o, out p);
		public virtual bool TryNormalizeContext(Configuration.ConnectionOptions o, out Configuration.ConnectionOptions p) { p = o == null ? new Configuration.ConnectionOptions() : o; return true; }
		/// <summary>
		/// The overload of xe2d0a54968ead24e is chosen by o's runtime type. A CallNode is counted
		/// through its type and label, and any other ComponentBase is logged and counts as 0.
		/// </summary>
		public virtual int CountTagged(SettingBases.ComponentBase o, Configuration.ConnectionOptions p = null) { ResetCaches(); return xe2d0a54968ead24e((dynamic)o, p); }
		public virtual bool EnableDeletes(SettingBases.ComponentBase o, Configuration.ConnectionOptions p = null) { AllowDeletes = true; return true; }
		public virtual bool DisableDeletes(SettingBases.ComponentBase o, Configuration.ConnectionOptions p = null) { AllowDeletes = false; return true; }

		/// <summary>
		/// Logs an error with the node's type name and the Name of the value x510760f4c6f7fb3b
		/// returns, and yields an empty list.
		/// </summary>
		protected virtual System.Collections.Generic.IEnumerable<Annotations5.IComparableSample> xce2252ea90b1c745(SettingBases.ComponentBase o, Configuration.ConnectionOptions p = null) { string q = Contouring.Text.StringTable.auQ(); string r = o.GetType().Name; Diagnostics.Logger.LogError(string.Format(q, r, (object)((dynamic)this).x510760f4c6f7fb3b().Name)); return new System.Collections.Generic.List<Annotations5.IComparableSample>(); }

		/// <summary>
		/// When TagType is set, ResolveTagValue is asked once per item. Its flag is true until the
		/// first non-null value has been attached and false after that. For example, with values
		/// v1, v2 and v3, the first call gets true and the next two get false. In this class
		/// ResolveTagValue returns null, so nothing is attached.
		/// </summary>
		protected virtual void AddTagsToItems<A>(System.Collections.Generic.IEnumerable<A> o) where A : App.Core.IResettable { var p = true; foreach (A r in o) if (TagType != null) { var s = ResolveTagValue(typeof(A), p); if (s != null) { App.ServiceLocator.ComponentExtensions.AttachComponent(r, TagType, s); p = false; } } }
		protected virtual object ResolveTagValue(System.Type o, bool p = false) => null;

		/// <summary>
		/// r picks which setting turns on duplicate grouping: 0 uses IsLocked and any other value
		/// uses IsSealed.
		/// </summary>
		protected virtual bool xa38d25d323449ed7<A>(System.Collections.Generic.IEnumerable<A> o, string p = "", Configuration.ConnectionOptions q = null, int r = 0) where A : App.Core.IResettable
		{
			var t = r == 0 ? Settings.IsLocked : Settings.IsSealed;
			System.Collections.Generic.List<A> u;
			System.Collections.Generic.IEnumerable<System.Linq.IGrouping<A, A>> v = null; if (!t)
			{
				u = o.ToList();
			}
			else
			{
				// Duplicates are first folded into the first item of each group, so only group
				// keys are labelled and written.
				v = this.GroupDuplicates(o, q);
				u = v.Select(e => e.Key).ToList();
			}
			// The label is added unless it equals the GetString1 value, which serves as the "no
			// label" marker here.
			if (p != Contouring.Text.StringTable.GetString1()) u.ForEach(e => e.cxb.Add(p));
			if (Settings.IsActive) this.AddTagsToItems(u);
			// RegisterItems validates first and then caches, while the else branch only validates;
			// either failure aborts the path with false.
			if (Settings.IsDirty)
			{
				if (!this.RegisterItems<A>(u, q)) return false;
			}
			else
			{
				if (!this.ValidateItems<A>(u, q)) return false;
			}
			// This runs after AddTagsToItems, so a TagType component attached to a group key can
			// be found. The AttributeInfo that Cloner.x9200e42f41b933d6 returns for that key is
			// then attached to every duplicate that was dropped from the write.
			if (t && Settings.IsActive && v != null) { foreach (var z in v) { if (Diagnostics2.Cloner.x9200e42f41b933d6(z.Key.Components, TagType, out App.Core.AttributeInfo aa)) { foreach (var ab in z.Skip(1)) App.ServiceLocator.ComponentExtensions.AttachComponent(ab, (object)aa as App.Core.IModelType); } } } return true;
		}

		protected bool xb276b7b394188c7a<A>(System.Collections.Generic.IEnumerable<A> o, Configuration.Scope p = Configuration.Scope.av, string q = "", Configuration.ConnectionOptions r = null) where A : App.Core.IResettable
		{
			// An empty or null batch counts as success and touches nothing.
			if (o == null || !o.Any()) return true;
			// Unlike the plain path, this path always groups duplicates, whatever the settings
			// say.
			var t = this.GroupDuplicates(o, r);
			var u = t.Select(e => e.Key).ToList();
			// The label test here skips only blank labels, while the other paths compare against
			// the GetString1 value.
			if (!string.IsNullOrWhiteSpace(q)) u.ForEach(e => e.cxb.Add(q));
			System.Collections.Generic.IEnumerable<A> v;
			// Existing items are loaded only when a real label is given or a non-default comparer
			// is registered for A; otherwise there is nothing to compare against, and the new
			// items pass through.
			if (q != Contouring.Text.StringTable.GetString1() || (object)App.ServiceLocator.ServiceHelpers.GetEqualityComparer<A>(this, r) != (object)System.Collections.Generic.EqualityComparer<A>.Default)
			{
				// With IsDirty the existing items come from the cache through FindItemsByTag;
				// otherwise they are loaded through x9b9a8d05a7ec353b. Nulls and items of other
				// types are filtered out either way.
				if (Settings.IsDirty) { var w = this.FindItemsByTag<A>(null, Contouring.Text.StringTable.GetString1(), r); v = w == null ? null : w.Where(e => e != null); }
				else { var x = x9b9a8d05a7ec353b(typeof(A), Contouring.Text.StringTable.GetString1(), r); v = x == null ? null : x.Where(e => e != null && e is A).Cast<A>(); }
			}
			else v = new System.Collections.Generic.List<A>();
			// A null result from either lookup is treated like "no existing items".
			v = v ?? new System.Collections.Generic.List<A>();
			System.Collections.Generic.IEnumerable<A> y;
			// Every existing item's TagType key is handed to UnregisterItems (IsDirty) or
			// ReportInvalidTypes, and the deduplicated new items then form the whole write set.
			if (p == Configuration.Scope.aV) { if (v.Any()) if (Settings.IsDirty) this.UnregisterItems<A>(v.Select(e => App.ServiceLocator.ServiceHelpers.ResolveObjects(e, TagType)), r); else ReportInvalidTypes(typeof(A), v.Select(e => App.ServiceLocator.ServiceHelpers.ResolveObjects(e, TagType)), r); y = u; }
			else if (Settings.IsEnabled) y = this.MergeWithExisting(u, v, q, r); else y = this.MergeItems(u, v, q, r, p);
			// Components are attached before registration, so RegisterItems can key the cache by
			// them when IsActive is set.
			if (Settings.IsActive) this.AddTagsToItems(y);
			// An empty merge result skips the write entirely, so validation failure cannot occur
			// for it.
			if (y.Any()) { if (Settings.IsDirty) { if (!this.RegisterItems<A>(y, r)) return false; } else { if (!this.ValidateItems<A>(y, r)) return false; } }
			if (Settings.IsActive) { foreach (var z in t) { if (Diagnostics2.Cloner.x9200e42f41b933d6(z.Key.Components, TagType, out App.Core.AttributeInfo aa)) { foreach (var ab in z.Skip(1)) App.ServiceLocator.ComponentExtensions.AttachComponent(ab, (object)aa as App.Core.IModelType); } } }
			return true;
		}

		/// <summary>
		/// Existing items that carry label q together with other labels lose q and are kept, items
		/// without q are kept, and items whose only label is q are left out. For example, existing
		/// E1{q} and E3{x} with new N1 give E3, N1. The flag s is never set by the merge path, so
		/// the comparison branch only runs for callers that pass true.
		/// </summary>
		protected System.Collections.Generic.IEnumerable<A> MergeWithExisting<A>(System.Collections.Generic.IEnumerable<A> o, System.Collections.Generic.IEnumerable<A> p, string q, Configuration.ConnectionOptions r, bool s = false) where A : App.Core.IResettable
		{
			var u = p.Where(e => e.cxb.Contains(q) && e.cxb.Count > 1).ToList();
			var v = p.Where(e => !e.cxb.Contains(q));
			u.ForEach(e => e.cxb.Remove(q));
			if (s)
			{
				// The new items are compared against the kept existing ones. Each matched pair is
				// merged into its first element, and every registered item is told through
				// x244a1154eb65ee30. Only the DfV part of the comparison continues as the new
				// items.
				var y = Factories.Builders2.CompareSets(o, u.Concat(v), App.ServiceLocator.ServiceHelpers.GetEqualityComparer<A>(this, r));
				var x = App.ServiceLocator.ServiceHelpers.GetRegisteredItems<A>(this);
				y.Dfu.ForEach(e => { this.MergeTags(e.Item1, e.Item2); x.ForEach(g => g.x244a1154eb65ee30(e.Item1, e.Item2)); });
				o = y.DfV;
			}
			return u.Concat(v).Concat(o);
		}

		/// <summary>
		/// Returns only the DfV part of the comparison of new against existing. Every other outcome
		/// is applied here as a side effect, so the caller writes just the returned items.
		/// </summary>
		protected System.Collections.Generic.IEnumerable<A> MergeItems<A>(System.Collections.Generic.IEnumerable<A> o, System.Collections.Generic.IEnumerable<A> p, string q, Configuration.ConnectionOptions r, Configuration.Scope s) where A : App.Core.IResettable
		{
			var u = App.ServiceLocator.ServiceHelpers.GetEqualityComparer<A>(this, r);
			var v = Factories.Builders2.CompareSets(o, p, u);
			var ab = v.DfV.ToList();
			var x = v.Dfv.ToList();
			// Only Dfv items that carried label q are affected; q is taken off each of them.
			x.RemoveAll(e => !e.cxb.Contains(q));
			x.ForEach(e => e.cxb.Remove(q));
			// y is evaluated lazily, after the removal above, so it holds the items whose last
			// label was q.
			var y = x.Where(e => e.cxb.Count == 0);
			// Unless the scope is au, these now-unlabelled items are removed by key: unregistered
			// when IsDirty is set, otherwise only reported.
			if (s != Configuration.Scope.au && y != null && y.Any()) if (Settings.IsDirty) this.UnregisterItems<A>(y.Select(e => App.ServiceLocator.ServiceHelpers.ResolveObjects(e, TagType)), r); else this.ReportInvalidTypes(typeof(A), y.Select(e => App.ServiceLocator.ServiceHelpers.ResolveObjects(e, TagType)), r);
			// Items that keep some labels get their remaining label sets written back, paired by
			// position with their keys.
			if (Settings.IsDirty) this.SetPairTagSets<A>(x.Where(e => e.cxb.Count > 0).Select(e => App.ServiceLocator.ServiceHelpers.ResolveObjects(e, TagType)), x.Where(e => e.cxb.Count > 0).Select(e => e.cxb), r);
			else this.CountPairTagSets(typeof(A), x.Where(e => e.cxb.Count > 0).Select(e => App.ServiceLocator.ServiceHelpers.ResolveObjects(e, TagType)), x.Where(e => e.cxb.Count > 0).Select(e => e.cxb), r);
			var w = App.ServiceLocator.ServiceHelpers.GetRegisteredItems<A>(this);
			// For each matched pair, the existing item's labels and key are merged into the new
			// item, and registered items are notified.
			v.Dfu.ForEach(e => { this.MergeTags(e.Item1, e.Item2); w.ForEach(g => g.x244a1154eb65ee30((dynamic)e.Item1, (dynamic)e.Item2)); });
			// With the default scope or au, matched new items are rewritten. With IsSecure, only
			// pairs that differ under ComparerAdapter are rewritten, using the options' cyx
			// settings or a fresh QueryConfig. Scope at instead writes the label sets of matched
			// items that have labels. All branches return the DfV list.
			if (s == default(Configuration.Scope) || s == Configuration.Scope.au) { if (v.Dfu != null && v.Dfu.Any()) { System.Collections.Generic.List<A> z; if (Settings.IsSecure) { System.Collections.Generic.IEqualityComparer<A> aa = new x5f5280ce7ec0d42d.ComparerAdapter<A>(r?.Timeouts?.cyx ?? new App.Core.QueryConfig()); z = v.Dfu.Where(e => !aa.Equals(e.Item1, e.Item2)).Select(e => e.Item1).ToList(); } else z = v.Dfu.Select(e => e.Item1).ToList(); if (z.Any()) if (Settings.IsDirty) { this.RegisterAllItems(z, r); return ab; } else { this.ValidateTypedItems(z, r); return ab; } } } else if (s == Configuration.Scope.at) this.SetPairTagSets<A>(v.Dfu.Where(e => e.Item1.cxb.Count > 0).Select(e => App.ServiceLocator.ServiceHelpers.ResolveObjects(e.Item1, TagType)), v.Dfu.Where(e => e.Item1.cxb.Count > 0).Select(e => e.Item1.cxb), r); return ab;
		}

		/// <summary>
		/// Appends without grouping: every item gets the label (unless it is the GetString1 value)
		/// and goes to RegisterAllItems or ValidateTypedItems.
		/// </summary>
		protected virtual bool x36f265d97c30c31e<A>(System.Collections.Generic.IEnumerable<A> o, string p = "", Configuration.ConnectionOptions q = null) where A : App.Core.IResettable { var s = o.ToList(); if (p != Contouring.Text.StringTable.GetString1()) s.ForEach(e => e.cxb.Add(p)); if (Settings.IsDirty) return this.RegisterAllItems(s, q); else return this.ValidateTypedItems(s, q); }

		/// <summary>
		/// Wrapping is on when Settings.EnableCache is set, but a given context's IsSecure
		/// overrides that. GZ composites are flattened through Cloner.ExpandComposite.
		/// Non-IResettable entries are wrapped in ObjectSettings when wrapping is on; otherwise
		/// they are dropped, after a warning. For example, with wrapping on, [gz(a, b), 5] becomes
		/// a, b and ObjectSettings{Value = 5}, assuming a and b are IResettable. Every GW in
		/// Registry then transforms the sequence in order.
		/// </summary>
		protected virtual System.Collections.Generic.IEnumerable<App.Core.IResettable> ExpandTaggables(System.Collections.Generic.IEnumerable<object> o, Configuration.ConnectionOptions p) { var q = Settings.EnableCache; if (p != null) q = p.IsSecure; var r = new System.Collections.Generic.List<object>(); foreach (var u in o) if (u is App.Core.GZ v) r.AddRange((System.Collections.Generic.IEnumerable<object>)Diagnostics2.Cloner.ExpandComposite(v)); else r.Add(u); if (r.OfType<App.Core.IResettable>().Count() != r.Count() && !q) Diagnostics.Logger.LogWarning(Contouring.Text.StringTable.auq()); System.Collections.Generic.IEnumerable<App.Core.IResettable> s = new System.Collections.Generic.List<App.Core.IResettable>(); if (q) s = WrapAsItems(r); else s = r.OfType<App.Core.IResettable>(); if (Settings.EnableLogging) s = s.Select(e => Diagnostics2.Cloner.x7214900d59106f62<App.Core.IResettable>(e)).ToList(); foreach (var aa in Registry.OfType<RepositoryTransforms.GW>()) s = aa.Transform(s); return s;
		}

		protected virtual int CountTagMatches(System.Type o, System.Collections.Generic.IEnumerable<object> p, object q) { return 0; }

		/// <summary>
		/// The component type that serves as each item's identity key: GetKeyOf, AddTagsToItems and
		/// MergeTags all read or attach it.
		/// </summary>
		public System.Type TagType { get { return tagType; } set { tagType = value; } } private System.Type tagType;
		/// <summary>
		/// Besides any other use, ExpandTaggables scans this set for GW transforms and applies them
		/// in enumeration order.
		/// </summary>
		public Configuration.UniqueSet Registry { get { return registry; } set { registry = value; } } private Configuration.UniqueSet registry = new Configuration.UniqueSet();
		public System.Collections.Generic.Dictionary<System.Type, object> TypeValues { get { return typeValues; } protected set { typeValues = value; } } private System.Collections.Generic.Dictionary<System.Type, object> typeValues = new System.Collections.Generic.Dictionary<System.Type, object>();
		public System.Collections.Generic.Dictionary<System.Type, System.Collections.Generic.List<System.Type>> TypeHierarchy { get { return typeHierarchy; } protected set { typeHierarchy = value; } } private System.Collections.Generic.Dictionary<System.Type, System.Collections.Generic.List<System.Type>> typeHierarchy = new System.Collections.Generic.Dictionary<System.Type, System.Collections.Generic.List<System.Type>>();
		public System.Collections.Generic.List<System.Type> KnownTypes { get { return knownTypes; } protected set { knownTypes = value; } } private System.Collections.Generic.List<System.Type> knownTypes = new System.Collections.Generic.List<System.Type>();
		/// <summary>
		/// A new Guid is drawn for each instance and can be replaced through the setter.
		/// </summary>
		public System.Guid InstanceId { get { return instanceId; } set { instanceId = value; } } private System.Guid instanceId = System.Guid.NewGuid();
		/// <summary>
		/// Holds the flags that pick write mode, cache keying, grouping and wrapping throughout the
		/// class.
		/// </summary>
		protected Configuration.ProfileOptions Settings { get { return settings; } set { settings = value; } } private Configuration.ProfileOptions settings = new Configuration.ProfileOptions();
		/// <summary>
		/// In this class the flags below change only through their Enable and Disable methods; the
		/// defaults are off for insert tagging, tracking and deletes, and on for tag updates and
		/// merges.
		/// </summary>
		protected bool AutoTagOnInsert { get { return autoTagOnInsert; } set { autoTagOnInsert = value; } } private bool autoTagOnInsert = false;
		protected bool TrackNewEntries { get { return trackNewEntries; } set { trackNewEntries = value; } } private bool trackNewEntries = false;
		protected bool AllowTagUpdates { get { return allowTagUpdates; } set { allowTagUpdates = value; } } private bool allowTagUpdates = true;
		protected bool AllowMergeEntries { get { return allowMergeEntries; } set { allowMergeEntries = value; } } private bool allowMergeEntries = true;
		protected bool AllowDeletes { get { return allowDeletes; } set { allowDeletes = value; } } private bool allowDeletes = false;

		/// <summary>
		/// A lock-free add: the combined delegate is stored only if the field still holds the value
		/// read, and the loop retries when another thread changed it in between.
		/// </summary>
		public void AddChanged(System.EventHandler o) { System.EventHandler p = changed, q; do { q = p; System.EventHandler r = (System.EventHandler)System.Delegate.Combine(q, o); p = System.Threading.Interlocked.CompareExchange(ref changed, r, q); } while ((object)p != (object)q); }
		/// <summary>
		/// Same compare-and-swap loop as AddChanged, but using Delegate.Remove.
		/// </summary>
		public void RemoveChanged(System.EventHandler o) { System.EventHandler p = changed, q; do { q = p; System.EventHandler r = (System.EventHandler)System.Delegate.Remove(q, o); p = System.Threading.Interlocked.CompareExchange(ref changed, r, q); } while ((object)p != (object)q); }
		private System.EventHandler changed;

		/// <summary>
		/// Raises the event with this as sender and a new EventArgs, but only when at least one
		/// handler is attached.
		/// </summary>
		protected virtual void RaiseChanged() { if (changed != (System.EventHandler)null) changed(this, new System.EventArgs()); }
		/// <summary>
		/// Nothing is cached if ValidateItems fails, and in this class ValidateItems always returns
		/// false. With IsActive, items are keyed by their TagType key, and a later item with the
		/// same key replaces an earlier one. Otherwise keys are running integers that start at the
		/// current count. For example, 2 cached entries plus 3 new items give keys 2, 3 and 4.
		/// </summary>
		protected bool RegisterItems<A>(System.Collections.Generic.IEnumerable<A> o, Configuration.ConnectionOptions p = null) where A : App.Core.IResettable { if (!this.ValidateItems<A>(o, p)) return false; var q = typeof(A); if (!itemCache.TryGetValue(q, out System.Collections.Generic.Dictionary<object, App.Core.IResettable> r)) r = new System.Collections.Generic.Dictionary<object, App.Core.IResettable>(); if (Settings.IsActive) { foreach (A s in o) { var t = (App.Core.IResettable)(object)s; r[GetKeyOf(t)] = t; } } else { var u = r.Count; foreach (A v in o) { var x = (App.Core.IResettable)(object)v; r[u] = x; u++; } } itemCache[q] = r; return true; }

		/// <summary>
		/// Works only with IsActive, because positional keys cannot be looked up. On a cache miss,
		/// the single key is loaded, every returned item is cached by its own key, and the one
		/// equal to o is returned if it has type A.
		/// </summary>
		protected A FindItemByKey<A, a>(a o, Configuration.ConnectionOptions p = null) where A : App.Core.IResettable { if (!Settings.IsActive) { Diagnostics.Logger.LogWarning(Contouring.Text.StringTable.auR()); return default(A); } if ((object)o == null) return default(A); var q = typeof(A); if (!itemCache.TryGetValue(q, out System.Collections.Generic.Dictionary<object, App.Core.IResettable> r)) r = new System.Collections.Generic.Dictionary<object, App.Core.IResettable>(); App.Core.IResettable s = null; if (!r.TryGetValue((object)o, out s)) { var t = this.LoadItemsOfType(q, new System.Collections.Generic.List<a>() { o }, p); foreach (var v in t) { var x = this.GetKeyOf(v); if (x.Equals((object)o)) s = v; r[x] = v; } itemCache[q] = r; } if (s is A) return (A)s; return default(A); }

		/// <summary>
		/// Without a label, every item of type A is returned. With a label, only the items whose
		/// cxb contains it are returned. Keys are typed as object, so any cache key fits.
		/// </summary>
		protected System.Collections.Generic.List<A> FindItemsByTag<A>(System.Collections.IList o = null, string p = "", Configuration.ConnectionOptions q = null) where A : App.Core.IResettable { var s = this.BuildKeyedMap<object, A>(o, q).Values.ToList(); s = s ?? new System.Collections.Generic.List<A>(); if (string.IsNullOrWhiteSpace(p)) return s; return s.Where(e => e.cxb.Contains(p)).ToList(); }

		/// <summary>
		/// Loads items of type a into itemCache and returns them keyed as A. The cast of each cache
		/// key to A must hold, whether the keys are TagType keys (IsActive) or positional integers.
		/// </summary>
		protected System.Collections.Generic.Dictionary<A, a> BuildKeyedMap<A, a>(System.Collections.IList o = null, Configuration.ConnectionOptions p = null)
		{
			var q = typeof(a);
			System.Collections.Generic.Dictionary<object, App.Core.IResettable> r;
			if (o == null || o.Count == 0)
			{
				// Without keys, the whole type is loaded only once until loadedTypes is reset.
				// Later calls are served from the cache, or return an empty map if the cache entry
				// has since been removed.
				if (loadedTypes.Contains(typeof(a))) { if (itemCache.TryGetValue(q, out r)) return r.ToDictionary(e => (A)e.Key, e => (a)(object)e.Value); return new System.Collections.Generic.Dictionary<A, a>(); }
				var v = LoadItemsOfType(q, o, p);
				loadedTypes.Add(q);
				System.Collections.Generic.Dictionary<object, App.Core.IResettable> z;
				if (Settings.IsActive) { z = v.ToDictionary(this.SelectKey<A, a>, e => e); itemCache[q] = z; } else { z = new System.Collections.Generic.Dictionary<object, App.Core.IResettable>(); int ab = 0; foreach (var x in v) { z[ab] = x; ab++; } itemCache[q] = z; }
				return z.ToDictionary(e => (A)e.Key, e => (a)(object)e.Value);
			}
			System.Collections.Generic.Dictionary<object, App.Core.IResettable> z2 = new System.Collections.Generic.Dictionary<object, App.Core.IResettable>();
			System.Collections.Generic.Dictionary<object, App.Core.IResettable> z3;
			if (itemCache.TryGetValue(q, out z3))
			{
				var aa = new System.Collections.Generic.List<object>();
				// Keys already cached are served directly, and only the misses are gathered for
				// one load. For example, keys [k1, k2] with k1 cached load only [k2].
				foreach (var ae in o) if (z3.TryGetValue(ae, out App.Core.IResettable af)) z2[ae] = af; else aa.Add(ae);
				if (aa.Count > 0) { var ah = this.LoadItemsOfType(q, aa, p); if (Settings.IsActive) { foreach (var ag in ah) { var ai = this.GetKeyOf(ag); z3[ai] = ag; z2[ai] = ag; } } else { var aj = z3.Count; foreach (var ak in ah) { z3[aj] = ak; z2[aj] = ak; aj++; } } itemCache[q] = z3; }
				return z2.ToDictionary(e => (A)e.Key, e => (a)(object)e.Value);
			}
			// No cache entry yet for this type: the given keys are loaded, and a new map is
			// stored.
			z3 = new System.Collections.Generic.Dictionary<object, App.Core.IResettable>();
			var am = this.LoadItemsOfType(q, o, p);
			if (Settings.IsActive) { foreach (var an in am) z3[this.GetKeyOf(an)] = an; } else { var ap = z3.Count; foreach (var aq in am) { z3[ap] = aq; ap++; } }
			itemCache[q] = z3;
			return z3.ToDictionary(e => (A)e.Key, e => (a)(object)e.Value);
		}

		/// <summary>
		/// Runs ValidateTypedItems first. Without IsActive, it only warns and still returns true,
		/// because positional keys cannot be overwritten by identity. With IsActive, it overwrites
		/// cache entries by TagType key.
		/// </summary>
		protected virtual bool RegisterAllItems<A>(System.Collections.Generic.IEnumerable<A> o, Configuration.ConnectionOptions p = null) where A : App.Core.IResettable { if (!this.ValidateTypedItems<A>(o, p)) return false; if (!Settings.IsActive) { Diagnostics.Logger.LogWarning(Contouring.Text.StringTable.aur()); return true; } var q = typeof(A); if (!itemCache.TryGetValue(q, out System.Collections.Generic.Dictionary<object, App.Core.IResettable> r)) r = new System.Collections.Generic.Dictionary<object, App.Core.IResettable>(); foreach (A s in o) { var t = (App.Core.IResettable)(object)s; r[GetKeyOf(t)] = t; } itemCache[q] = r; return true; }

		/// <summary>
		/// The result of CountPairTagSets decides everything: 0 means no cache change, and in this
		/// class it is always 0. Otherwise the keys and label sets are paired by index, and each
		/// cached item found by key gets its cxb replaced. The cache is skipped when the two counts
		/// differ.
		/// </summary>
		protected virtual int SetPairTagSets<A>(System.Collections.Generic.IEnumerable<object> o, System.Collections.Generic.IEnumerable<System.Collections.Generic.HashSet<string>> p, Configuration.ConnectionOptions q = null) { var r = typeof(A); var s = this.CountPairTagSets(r, o, p, q); if (s == 0) return 0; if (!Settings.IsActive) { Diagnostics.Logger.LogWarning(Contouring.Text.StringTable.aur()); return s; } if (!itemCache.TryGetValue(r, out System.Collections.Generic.Dictionary<object, App.Core.IResettable> t)) t = new System.Collections.Generic.Dictionary<object, App.Core.IResettable>(); var u = o.ToList(); var v = p.ToList(); if (u.Count != v.Count) return s; for (var x = 0; x < u.Count; x++) { var y = u[x]; if (t.TryGetValue(y, out App.Core.IResettable z)) z.cxb = v[x]; } itemCache[r] = t; return s; }

		/// <summary>
		/// The cache is touched only when ReportInvalidTypes returns a non-zero count. A null or
		/// empty key list then drops the whole type and its loaded mark, so the next keyless
		/// BuildKeyedMap call reloads it; otherwise only the listed keys are removed.
		/// </summary>
		protected int UnregisterItems<A>(System.Collections.Generic.IEnumerable<object> o, Configuration.ConnectionOptions p = null) where A : App.Core.IResettable { var q = typeof(A); var r = ReportInvalidTypes(q, o, p); if (r == 0) return r; if (o == null || !o.Any()) { loadedTypes.Remove(q); itemCache.Remove(q); } else { if (itemCache.TryGetValue(q, out System.Collections.Generic.Dictionary<object, App.Core.IResettable> s)) { foreach (var u in o) s.Remove(u); itemCache[q] = s; } } return r; }
		/// <summary>
		/// New instances replace both fields rather than being cleared, so earlier references to
		/// the old maps are not affected.
		/// </summary>
		protected void ResetCaches() { itemCache = new System.Collections.Generic.Dictionary<System.Type, Dictionary<object, App.Core.IResettable>>(); loadedTypes = new System.Collections.Generic.HashSet<System.Type>(); }
		protected virtual bool ValidateItems<A>(System.Collections.Generic.IEnumerable<A> o, Configuration.ConnectionOptions p = null) where A : App.Core.IResettable => false;
		/// <summary>
		/// Logs an error with the type name and the Name of x510760f4c6f7fb3b's result, and reports
		/// 0 items handled.
		/// </summary>
		protected virtual int ReportInvalidTypes(System.Type o, System.Collections.Generic.IEnumerable<object> p, Configuration.ConnectionOptions q = null) { string a = Contouring.Text.StringTable.auS(); var b = o.Name; Diagnostics.Logger.LogError(string.Format(a, b, (object)((dynamic)this).x510760f4c6f7fb3b().Name)); return 0; }

		protected virtual int xe2d0a54968ead24e(SettingBases.ComponentBase o, Configuration.ConnectionOptions p = null) { string a = Contouring.Text.StringTable.aus(); var b = o.GetType().Name; Diagnostics.Logger.LogError(string.Format(a, b, (object)((dynamic)this).x510760f4c6f7fb3b().Name)); return 0; }
		/// <summary>
		/// The context is dropped and the Type overload gets null, so counting through a CallNode
		/// always loads without options.
		/// </summary>
		protected virtual int xe2d0a54968ead24e(SettingBases.CallNode o, Configuration.ConnectionOptions p = null) => xe2d0a54968ead24e(o.DfG, o.Dff, null);
		/// <summary>
		/// The GetString1 label goes straight to ReportInvalidTypes without loading. Otherwise,
		/// items with exactly one label have their sorted keys reported, items with more labels go
		/// to CountPairTagSets along with their label sets, and the count of single-label items is
		/// returned. For example, items {L}, {L} and {L, M} report 2 keys, pass 1 label set on and
		/// return 2.
		/// </summary>
		protected virtual int xe2d0a54968ead24e(System.Type o, string p = "", Configuration.ConnectionOptions q = null) { if (p == Contouring.Text.StringTable.GetString1()) return ReportInvalidTypes(o, null, null); System.Collections.Generic.IEnumerable<App.Core.IResettable> t = x9b9a8d05a7ec353b(o, p, q); System.Collections.Generic.IEnumerable<object> r = t.Where(e => e.cxb.Count == 1).Select(ResolveSingleKey).OrderBy(e => e); ReportInvalidTypes(o, r, null); System.Collections.Generic.IEnumerable<App.Core.IResettable> s = t.Where(e => e.cxb.Count > 1); CountPairTagSets(o, s.Select(ResolveMultiKey), s.Select(e => e.cxb), q); return r.Count(); }

		/// <summary>
		/// The single load hook used by every read and cache-fill path; here it only logs an error
		/// and returns an empty list. The error message calls o.Name.
		/// </summary>
		protected virtual System.Collections.Generic.IEnumerable<App.Core.IResettable> LoadItemsOfType(System.Type o, System.Collections.IList p, Configuration.ConnectionOptions q = null) { string r = Contouring.Text.StringTable.auT(); var s = o.Name; Diagnostics.Logger.LogError(string.Format(r, s, (object)((dynamic)this).x510760f4c6f7fb3b().Name)); return new System.Collections.Generic.List<App.Core.IResettable>(); }
		protected virtual System.Collections.Generic.IEnumerable<App.Core.IResettable> x9b9a8d05a7ec353b(SettingBases.ComponentBase o, Configuration.ConnectionOptions p = null) { string q = Contouring.Text.StringTable.aut(); var r = o.GetType().Name; Diagnostics.Logger.LogError(string.Format(q, r, (object)((dynamic)this).x510760f4c6f7fb3b().Name)); return new System.Collections.Generic.List<App.Core.IResettable>(); }
		/// <summary>
		/// An IList stored in Dfg under the Text449 key becomes the key filter for the load. The
		/// results are then filtered by the node's Dff label unless it is the GetString1 value.
		/// </summary>
		protected virtual System.Collections.Generic.IEnumerable<App.Core.IResettable> x9b9a8d05a7ec353b(SettingBases.CallNode o, Configuration.ConnectionOptions p = null) { System.Collections.IList r = null; if (o.Dfg.TryGetValue(Contouring.Text.StringTable.Text449(), out object s) && s is System.Collections.IList) r = s as System.Collections.IList; System.Collections.Generic.IEnumerable<App.Core.IResettable> t = LoadItemsOfType(o.DfG, r, p); t = t ?? new System.Collections.Generic.List<App.Core.IResettable>(); if (o.Dff == Contouring.Text.StringTable.GetString1()) return t; return t.Where(e => e.cxb.Contains(o.Dff)); }

		/// <summary>
		/// Loads every item of the type and keeps only the ones whose cxb contains the label; the
		/// GetString1 label keeps all of them.
		/// </summary>
		protected virtual System.Collections.Generic.IEnumerable<App.Core.IResettable> x9b9a8d05a7ec353b(System.Type o, string p = "", Configuration.ConnectionOptions q = null) { System.Collections.Generic.IEnumerable<App.Core.IResettable> s = LoadItemsOfType(o, null, q); s = s ?? new System.Collections.Generic.List<App.Core.IResettable>(); if (p == Contouring.Text.StringTable.GetString1()) return s; return s.Where(e => e.cxb.Contains(p)); }
		/// <summary>
		/// The IsAssignableFrom test always holds, because A is constrained to IResettable. So with
		/// IsActive, the keys of the items are reported through ReportInvalidTypes before
		/// ValidateItems decides the result.
		/// </summary>
		protected virtual bool ValidateTypedItems<A>(System.Collections.Generic.IEnumerable<A> o, Configuration.ConnectionOptions p = null) where A : App.Core.IResettable { Diagnostics.Logger.RecordNote(Contouring.Text.StringTable.auU() + typeof(A).Name + Contouring.Text.StringTable.auu()); var q = typeof(A); if (Settings.IsActive && typeof(App.Core.IResettable).IsAssignableFrom(q)) ReportInvalidTypes(typeof(A), o.Select(this.ResolveItemKey<A>), p); return this.ValidateItems<A>(o, p); }

		protected virtual int CountPairTagSets(System.Type o, System.Collections.Generic.IEnumerable<object> p, System.Collections.Generic.IEnumerable<System.Collections.Generic.HashSet<string>> q, Configuration.ConnectionOptions r = null) { return 0; }
		public void SetTagOnItem(App.Core.IResettable o, object p) => App.ServiceLocator.ComponentExtensions.AttachComponent(o, TagType, p);

		public object GetKeyOf(App.Core.IResettable o) => App.ServiceLocator.ServiceHelpers.ResolveObjects(o, TagType);
		/// <summary>
		/// Generic form of the key lookup: it asks GetService for an A from the item's TagType
		/// component, passing true as the flag.
		/// </summary>
		public A GetKeyOf<A>(App.Core.IResettable o) => App.ServiceLocator.ServiceHelpers.GetService<A>(o, TagType, true);

		/// <summary>
		/// Merges p into o. Labels are unioned, so o{a} and p{b} leave o{a, b}. o's cxa is filled
		/// from p only when it is blank. If p carries a TagType component, o gets p's key, so the
		/// merged item takes over p's identity.
		/// </summary>
		public void MergeTags<A>(A o, A p) where A : App.Core.IResettable
		{
			foreach (var r in p.cxb) o.cxb.Add(r);
			if (string.IsNullOrWhiteSpace(o.cxa)) o.cxa = p.cxa;
			if (App.ServiceLocator.ServiceHelpers.IsRegistered(p, TagType))
			{
				App.ServiceLocator.ComponentExtensions.AttachComponent(o, TagType, App.ServiceLocator.ServiceHelpers.ResolveObjects(p, TagType));
			}
		}
		/// <summary>
		/// Groups by the comparer that ServiceHelpers provides for A. Every later member of a group
		/// is folded into the group's first member, and each registered item is told about the
		/// pair. For example, [x1, y, x2] with x1 ≡ x2 merges x2 into x1.
		/// </summary>
		private System.Collections.Generic.IEnumerable<System.Linq.IGrouping<A, A>> GroupDuplicates<A>(System.Collections.Generic.IEnumerable<A> o, Configuration.ConnectionOptions p = null) where A : App.Core.IResettable
		{
			// GroupBy is deferred, so each later enumeration of the result groups the source
			// again. The keys are still the first occurrences, so the same objects that received
			// the merges come back.
			var q = o.GroupBy(e => e, App.ServiceLocator.ServiceHelpers.GetEqualityComparer<A>(this, p));
			var r = App.ServiceLocator.ServiceHelpers.GetRegisteredItems<A>(this);
			foreach (var s in q) {
				var t = s.Key;
				foreach (A u in s.Skip(1)) { this.MergeTags(t, u); foreach (var v in r) v.x244a1154eb65ee30(t, u); }
			}
			return q;
		}
		/// <summary>
		/// Lazily wraps each non-IResettable object in an ObjectSettings holding it, and passes
		/// IResettable objects through as they are.
		/// </summary>
		public System.Collections.Generic.IEnumerable<App.Core.IResettable> WrapAsItems(System.Collections.Generic.IEnumerable<object> o) => o.Select(e => { if (!typeof(App.Core.IResettable).IsAssignableFrom(e.GetType())) return new Configuration.ObjectSettings() { Value = e }; return e; }).OfType<App.Core.IResettable>();
		/// <summary>
		/// For each item type, maps a cache key to its item. The key is the TagType key when
		/// IsActive is set, otherwise a running integer.
		/// </summary>
		private System.Collections.Generic.Dictionary<System.Type, System.Collections.Generic.Dictionary<object, App.Core.IResettable>> itemCache = new System.Collections.Generic.Dictionary<System.Type, System.Collections.Generic.Dictionary<object, App.Core.IResettable>>();
		private object SelectKey<A, a>(App.Core.IResettable o) => this.GetKeyOf(o);
		/// <summary>
		/// Records the types that BuildKeyedMap loaded in full, so later keyless reads come from
		/// the cache.
		/// </summary>
		private System.Collections.Generic.HashSet<System.Type> loadedTypes = new System.Collections.Generic.HashSet<System.Type>();

		private object ResolveSingleKey(App.Core.IResettable o) => App.ServiceLocator.ServiceHelpers.ResolveObjects(o, TagType);
		private object ResolveMultiKey(App.Core.IResettable o) => App.ServiceLocator.ServiceHelpers.ResolveObjects(o, TagType);

		private object ResolveItemKey<A>(A o) where A : App.Core.IResettable => App.ServiceLocator.ServiceHelpers.ResolveObjects(o, TagType);
	}
}
