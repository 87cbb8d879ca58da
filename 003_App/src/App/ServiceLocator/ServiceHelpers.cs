/*
 * Static extension helpers resolve model values from IResettable objects, build reflection indexes
 * of candidate methods, and turn a set of objects into an ordered, scope-tagged work list driven
 * by the dependency and relation registrations held in a Registry2. In OrderByDependencies,
 * GroupByTypeAndScope and CollectRelated gather the items plus every object reachable through
 * registered dependencies via ResolveByTypes. The entries are then relabeled to dependency types,
 * sorted by the visit depth from CountDependencyDepth, and reordered by scope. PrioritizeByTypes
 * separately moves listed types to the front, the method index is cached in a static list, and one
 * helper fetches a running COM object by ProgID.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Windows;
using x5f5280ce7ec0d42d;
using App.Core;
using App.Reflection;
using Configuration;
using Diagnostics2;
using Contouring.Text;

namespace App.ServiceLocator
{
	public static class ServiceHelpers
	{
		internal const string OleDll = "ole32.dll";

		internal const string OleAut32Dll = "oleaut32.dll";

		/// <summary>
		/// PreserveSig = false makes the runtime turn a failing HRESULT from each of these imports
		/// into a thrown exception instead of a return code.
		/// </summary>
		[DllImport("ole32.dll", EntryPoint = "CLSIDFromProgIDEx", PreserveSig = false)]
		[SecurityCritical]
		[SuppressUnmanagedCodeSecurity]
		private static extern void CLSIDFromProgIDEx([MarshalAs(UnmanagedType.LPWStr)] string progId, out Guid clsid);

		[DllImport("ole32.dll", EntryPoint = "CLSIDFromProgID", PreserveSig = false)]
		[SecurityCritical]
		[SuppressUnmanagedCodeSecurity]
		private static extern void CLSIDFromProgID([MarshalAs(UnmanagedType.LPWStr)] string progId, out Guid clsid);

		[DllImport("oleaut32.dll", EntryPoint = "GetActiveObject", PreserveSig = false)]
		[SecurityCritical]
		[SuppressUnmanagedCodeSecurity]
		private static extern void GetActiveObject(ref Guid clsid, IntPtr reserved, [MarshalAs(UnmanagedType.Interface)] out object instance);

		[SecurityCritical]
		public static object GetActiveComObject(string progId)
		{
			object result = null;
			Guid clsid;
			// Any exception from the Ex variant falls back to plain CLSIDFromProgID, so a ProgID
			// unknown to both calls surfaces as the exception from the second call.
			try
			{
				CLSIDFromProgIDEx(progId, out clsid);
			}
			catch (Exception)
			{
				CLSIDFromProgID(progId, out clsid);
			}
			// When no instance of the class is registered as running, the failing HRESULT becomes
			// an exception here, so callers get an exception rather than null.
			GetActiveObject(ref clsid, IntPtr.Zero, out result);
			return result;
		}

		/// <summary>
		/// Cache for GetCandidateMethods; it is reused only while non-empty, so a filter that
		/// matches nothing is recomputed on every call.
		/// </summary>
		private static List<MethodInfo> candidateMethods = new List<MethodInfo>();

		public static TResult GetService<TResult>(this IResettable source, Type type, bool warnIfMissing = true)
		{
			// ResolveObjects yields null for no match, a single value for one model, or a sequence
			// of values for several models.
			object value = source.ResolveObjects(type);
			TResult result;
			// A single model whose Value is null also lands here and is reported as missing.
			if (value == null)
			{
				if (warnIfMissing)
				{
					Logger.LogWarning(StringTable.GetString95() + source.GetType().Name + StringTable.GetString96());
				}
				result = default(TResult);
				return result;
			}
			if (value is TResult)
			{
				return (TResult)value;
			}
			// Several matched models come back as a sequence, which cannot become one TResult, so
			// this case logs and returns the default; strings are excluded because they are
			// enumerable too.
			if (value is IEnumerable && !(value is string))
			{
				Logger.LogWarning(StringTable.GetString97() + type.Name + StringTable.GetString96());
				result = default(TResult);
				return result;
			}
			try
			{
				// ChangeType works only for values it can convert; only InvalidCastException is
				// caught, so other conversion exceptions propagate to the caller.
				result = (TResult)Convert.ChangeType(value, typeof(TResult));
			}
			catch (InvalidCastException)
			{
				Logger.LogError(StringTable.GetString98() + value.GetType().Name + StringTable.GetString99() + typeof(TResult).Name + StringTable.GetString94());
				TResult fallback;
				fallback = default(TResult);
				result = fallback;
			}
			return result;
		}

		public static object ResolveObjects(this IResettable source, Type type = null)
		{
			if (source == null)
			{
				Logger.LogError(StringTable.GetString100());
				return null;
			}
			// If type is null, IsAssignableFrom returns false, and the error is logged without a
			// type name.
			if (!typeof(IModelType).IsAssignableFrom(type))
			{
				Logger.LogError(StringTable.GetString92() + type?.Name + StringTable.GetString93() + typeof(IModelType).Name + StringTable.GetString94());
				return null;
			}
			// Only results that implement IModelType are kept; anything else the lookup returns is
			// dropped before counting.
			List<IModelType> models = (from model in Cloner.xf5e0051092fd78b3(source, type).OfType<IModelType>()
			select model).ToList();
			if (models.Count != 0)
			{
				// The values are projected lazily from the materialized models list, so the
				// returned sequence reads Value at enumeration time.
				IEnumerable<object> values = from model in models
				select model.Value;
				if (values.Count() == 1)
				{
					return values.First();
				}
				return values;
			}
			return null;
		}

		public static List<MethodInfo> GetCandidateMethods()
		{
			if (candidateMethods != null && candidateMethods.Count > 0)
			{
				return candidateMethods;
			}
			// The filter keeps methods whose declaring type name ends with the string-table
			// suffix; the result is stored in the static cache.
			candidateMethods = (from method in Cloner.xa25d72990fb36372().OfType<MethodInfo>().ToList()
			where method.DeclaringType.Name.EndsWith(StringTable.aun())
			select method).ToList();
			return candidateMethods;
		}

		/// <summary>
		/// Builds four buckets keyed by the first name part of each list; a method whose name
		/// contains parts from several lists appears in each matching bucket, and a method matching
		/// none is omitted.
		/// </summary>
		public static Dictionary<string, List<MethodInfo>> GroupMethodsByCategory()
		{
			List<MethodInfo> methods = GetCandidateMethods();
			List<string> firstNameParts = new List<string>
			{
				StringTable.GetString101(),
				StringTable.GetString102(),
				StringTable.GetString103()
			};
			List<string> secondNameParts = new List<string>
			{
				StringTable.GetString104()
			};
			List<string> thirdNameParts = new List<string>
			{
				StringTable.GetString105()
			};
			List<string> fourthNameParts = new List<string>
			{
				StringTable.GetString106()
			};
			return new Dictionary<string, List<MethodInfo>>
			{
				{
					StringTable.GetString101(),
					(from method in methods
					where firstNameParts.Any((string part) => method.Name.Contains(part))
					select method).ToList()
				},
				{
					StringTable.GetString104(),
					(from method in methods
					where secondNameParts.Any((string part) => method.Name.Contains(part))
					select method).ToList()
				},
				{
					StringTable.GetString105(),
					(from method in methods
					where thirdNameParts.Any((string part) => method.Name.Contains(part))
					select method).ToList()
				},
				{
					StringTable.GetString106(),
					(from method in methods
					where fourthNameParts.Any((string part) => method.Name.Contains(part))
					select method).ToList()
				}
			};
		}

		/// <summary>
		/// Only the first two buckets are indexed: the first by the type of each method's first
		/// parameter, the second by return type; the other two buckets are computed but not used
		/// here.
		/// </summary>
		public static Dictionary<string, Dictionary<Type, List<MethodInfo>>> BuildMethodIndex()
		{
			Dictionary<string, Dictionary<Type, List<MethodInfo>>> dictionary = new Dictionary<string, Dictionary<Type, List<MethodInfo>>>();
			Dictionary<string, List<MethodInfo>> dictionary2 = GroupMethodsByCategory();
			dictionary[StringTable.GetString101()] = IndexByFirstParameterType(dictionary2[StringTable.GetString101()]);
			dictionary[StringTable.GetString104()] = IndexByReturnType(dictionary2[StringTable.GetString104()]);
			return dictionary;
		}

		private static Dictionary<Type, List<MethodInfo>> IndexByFirstParameterType(List<MethodInfo> methods)
		{
			Dictionary<Type, List<MethodInfo>> dictionary = new Dictionary<Type, List<MethodInfo>>();
			for (int i = 0; i < methods.Count; i++)
			{
				// Methods without parameters give null here and are skipped.
				ParameterInfo parameterInfo = methods[i].GetParameters().FirstOrDefault();
				if (parameterInfo != null && IsIndexableType(parameterInfo.ParameterType))
				{
					// Methods sharing a parameter type are appended in their order in the input
					// list.
					if (!dictionary.ContainsKey(parameterInfo.ParameterType))
					{
						dictionary[parameterInfo.ParameterType] = new List<MethodInfo>
						{
							methods[i]
						};
					}
					else
					{
						dictionary[parameterInfo.ParameterType].Add(methods[i]);
					}
				}
			}
			return dictionary;
		}

		private static Dictionary<Type, List<MethodInfo>> IndexByReturnType(List<MethodInfo> methods)
		{
			Dictionary<Type, List<MethodInfo>> dictionary = new Dictionary<Type, List<MethodInfo>>();
			for (int i = 0; i < methods.Count; i++)
			{
				Type returnType = methods[i].ReturnType;
				if (returnType != null && IsIndexableType(returnType))
				{
					if (!dictionary.ContainsKey(returnType))
					{
						dictionary[returnType] = new List<MethodInfo>
						{
							methods[i]
						};
					}
					else
					{
						dictionary[returnType].Add(methods[i]);
					}
				}
			}
			return dictionary;
		}

		/// <summary>
		/// For a generic type the first generic argument is tested instead, so List&lt;Foo&gt; is
		/// judged by Foo and Dictionary&lt;K, V&gt; by K.
		/// </summary>
		private static bool IsIndexableType(this Type type)
		{
			bool result = false;
			Type genericArgument = type.GetGenericArguments().FirstOrDefault();
			if (genericArgument != null)
			{
				type = genericArgument;
			}
			// IsSubclassOf is false for EntityBase itself, so only derived entity types pass this
			// check.
			if (type.IsSubclassOf(typeof(EntityBase)))
			{
				result = true;
			}
			if (typeof(IValued).IsAssignableFrom(type) && type != typeof(EntityBase))
			{
				result = true;
			}
			// This check runs last, so an AttributeInfo-derived type is rejected even if it passed
			// the checks above.
			if (typeof(AttributeInfo).IsAssignableFrom(type))
			{
				result = false;
			}
			return result;
		}

		public static IEqualityComparer<TItem> GetEqualityComparer<TItem>(this Registry2 registry, ConnectionOptions options = null) where TItem : IResettable
		{
			Type targetType = typeof(TItem);
			// An exact registration wins; the as cast returns null when the stored object is not
			// an IEqualityComparer<TItem>, and that null is returned without trying the other
			// sources.
			if (registry.cqL.ContainsKey(targetType))
			{
				return registry.cqL[targetType] as IEqualityComparer<TItem>;
			}
			// Otherwise the first registration whose key is a base type or interface of TItem is
			// used, in the dictionary's enumeration order.
			IEnumerable<KeyValuePair<Type, object>> source = from pair in registry.cqL
			where pair.Key.IsAssignableFrom(targetType)
			select pair;
			if (source.Any())
			{
				return source.First().Value as IEqualityComparer<TItem>;
			}
			if (options != null && options.IsCompressed)
			{
				return new ComparerAdapter<TItem>(options.Timeouts.cyx);
			}
			return EqualityComparer<TItem>.Default;
		}

		public static List<Registration<TItem>> GetRegisteredItems<TItem>(this Registry2 registry) where TItem : IResettable
		{
			return registry.cqk.OfType<Registration<TItem>>().ToList();
		}

		private static List<TTarget> x0aafe74582c29dde<TSource, TTarget>(this IEnumerable<TSource> source, Registry2 registry) where TSource : IResettable where TTarget : IResettable
		{
			if (registry != null)
			{
				// Registered relations for the exact TSource and TTarget pair take precedence;
				// their results are concatenated without removing duplicates.
				List<RelationRegistration<TSource, TTarget>> list = registry.cqk.OfType<RelationRegistration<TSource, TTarget>>().ToList();
				if (list.Count != 0)
				{
					return (from relation in list
					from related in relation.x1282388b30811eb7(source)
					select related).ToList();
				}
			}
			// Used when no registry is given or no relation is registered for the pair.
			return ObjectConverter.xf4d3800f65ea98a6<TSource, TTarget>(source).ToList();
		}

		public static Dictionary<Type, IEnumerable> ResolveByTypes<TSource>(this IEnumerable<TSource> source, List<Type> types, Registry2 registry = null) where TSource : IResettable
		{
			// A null or empty source, or a null or empty type list, yields an empty dictionary
			// rather than null.
			if (source == null || !source.Any() || types == null || !types.Any())
			{
				return new Dictionary<Type, IEnumerable>();
			}
			Dictionary<Type, IEnumerable> dictionary = new Dictionary<Type, IEnumerable>();
			// Finds the private generic two-parameter resolver by name; Single throws if no such
			// method, or more than one, exists.
			MethodInfo resolver = typeof(ServiceHelpers).GetMethods(BindingFlags.Static | BindingFlags.NonPublic).Single((MethodInfo method) => method.Name == StringTable.auO() && method.IsGenericMethodDefinition && method.GetParameters().Count() == 2);
			foreach (Type item in types)
			{
				// Each target type needs its own closed generic call, so reflection binds TSource
				// and the target type before invoking.
				IList value = resolver.MakeGenericMethod(typeof(TSource), item).Invoke(null, new object[2] { source, registry }) as IList;
				if (value == null || value.Count == 0)
				{
					continue;
				}
				// Types that resolve to nothing are left out, and a type listed twice makes Add
				// throw.
				dictionary.Add(item, value);
			}
			return dictionary;
		}

		public static List<Tuple<Type, Scope, IEnumerable<object>>> OrderByDependencies(this IEnumerable<IResettable> items, Scope scope, Registry2 registry)
		{
			if (items == null || !items.Any() || registry == null)
			{
				return new List<Tuple<Type, Scope, IEnumerable<object>>>();
			}
			// Each grouped key becomes one tuple of type, scope and objects, including related
			// objects gathered by GroupByTypeAndScope.
			List<Tuple<Type, Scope, IEnumerable<object>>> list = items.GroupByTypeAndScope(scope, registry).Select((KeyValuePair<Tuple<Type, Scope>, List<IResettable>> pair) => new Tuple<Type, Scope, IEnumerable<object>>(pair.Key.Item1, pair.Key.Item2, pair.Value)).ToList();
			// Every type that appears as a dependency of any registered type, with duplicates
			// removed.
			IEnumerable<Type> enumerable = registry.cql.Values.SelectMany((List<Type> dependencies) => dependencies).Distinct();
			for (int m = 0; m < list.Count; m++)
			{
				Tuple<Type, Scope, IEnumerable<object>> current = list.ElementAt(m);
				// The first type yielded for the entry's type that is also a dependency type
				// relabels the entry; later yielded types are not examined.
				foreach (Type baseType in ObjectConverter.x792b1da984b10f9a(current.Item1))
				{
					bool flag = false;
					foreach (Type item in enumerable)
					{
						if (!(baseType != item))
						{
							// When an entry with that type and scope already exists, the two are
							// merged into the lower index, the other is removed, and m is stepped
							// back so the shifted list is scanned again.
							int num = list.IndexOf(list.FirstOrDefault((Tuple<Type, Scope, IEnumerable<object>> entry) => entry.Item1 == baseType && entry.Item2 == current.Item2));
							if (num == -1)
							{
								list[m] = new Tuple<Type, Scope, IEnumerable<object>>(baseType, current.Item2, current.Item3);
							}
							else
							{
								Tuple<Type, Scope, IEnumerable<object>> value = new Tuple<Type, Scope, IEnumerable<object>>(baseType, list[num].Item2, list[num].Item3.Concat(current.Item3));
								int index = Math.Min(m, num);
								int index2 = Math.Max(m, num);
								list[index] = value;
								list.RemoveAt(index2);
								m--;
							}
							flag = true;
							break;
						}
					}
					if (flag)
					{
						break;
					}
				}
			}
			Dictionary<Type, int> depthByType = new Dictionary<Type, int>();
			// Depths are computed over the distinct entry types; OrderBy is stable, so entries of
			// equal depth keep their order.
			registry.CountDependencyDepth(list.Select((Tuple<Type, Scope, IEnumerable<object>> entry) => entry.Item1).Distinct(), depthByType);
			List<Tuple<Type, Scope, IEnumerable<object>>> list2 = (from entry in list
			orderby depthByType[entry.Item1]
			select entry).ToList();
			for (int n = 0; n < list2.Count; n++)
			{
				Tuple<Type, Scope, IEnumerable<object>> tuple = list2[n];
				for (int num2 = n + 1; num2 < list2.Count; num2++)
				{
					Tuple<Type, Scope, IEnumerable<object>> tuple2 = list2[num2];
					// For the same type, an aU entry found after an X entry is moved in front of
					// it.
					if (tuple.Item1 == tuple2.Item1 && tuple.Item2 == Scope.X && tuple2.Item2 == Scope.aU)
					{
						list2.RemoveAt(num2);
						list2.Insert(n, tuple2);
					}
				}
			}
			return list2;
		}

		private static void CountDependencyDepth(this Registry2 registry, IEnumerable<Type> types, Dictionary<Type, int> depthByType, HashSet<Type> chain = null)
		{
			// Each further visit of a type adds one to its depth. A type already on the current
			// chain is not entered again, so a dependency cycle in cql ends.
			chain = chain ?? new HashSet<Type>();
			foreach (Type item in types)
			{
				if (!depthByType.ContainsKey(item))
				{
					depthByType[item] = 0;
				}
				else
				{
					depthByType[item]++;
				}
				if (!chain.Add(item))
				{
					continue;
				}
				registry.CountDependencyDepth(registry.GetDependencyList(item), depthByType, chain);
				chain.Remove(item);
			}
		}

		public static Dictionary<Tuple<Type, Scope>, List<IResettable>> GroupByTypeAndScope(this IEnumerable<IResettable> items, Scope scope, Registry2 registry)
		{
			// Grouping is by runtime type, so subclasses of a common base form separate groups.
			IEnumerable<IGrouping<Type, IResettable>> enumerable = items.GroupBy((IResettable item) => item.GetType());
			Dictionary<Tuple<Type, Scope>, List<IResettable>> dictionary = new Dictionary<Tuple<Type, Scope>, List<IResettable>>();
			foreach (IGrouping<Type, IResettable> grouping in enumerable)
			{
				Tuple<Type, Scope> key = new Tuple<Type, Scope>(grouping.Key, scope);
				if (dictionary.ContainsKey(key))
				{
					dictionary[key].AddRange(grouping.Cast<IResettable>());
				}
				else
				{
					dictionary[key] = grouping.Cast<IResettable>().ToList();
				}
				// Casts the group to its runtime element type so the dynamic call below binds
				// CollectRelated to that type and its registered dependencies.
				object typedItems = typeof(Enumerable).GetMethod("Cast").MakeGenericMethod(grouping.Key).Invoke(grouping, new object[1] { grouping });
				// Related objects of an aU call are filed under the @as scope; any other scope is
				// passed on unchanged.
				Scope relatedScope = ((scope == Scope.aU) ? Scope.@as : scope);
				CollectRelated((dynamic)typedItems, dictionary, relatedScope, registry);
			}
			return dictionary;
		}

		private static void CollectRelated<TSource>(this IEnumerable<TSource> source, Dictionary<Tuple<Type, Scope>, List<IResettable>> groups, Scope scope, Registry2 registry) where TSource : IResettable
		{
			List<Type> types = registry.GetDependencies<TSource>();
			foreach (KeyValuePair<Type, IEnumerable> item in source.ResolveByTypes(types, registry))
			{
				Tuple<Type, Scope> key = new Tuple<Type, Scope>(item.Key, scope);
				// The known set is captured before the group grows, so fresh holds only objects
				// not already filed under this type and scope.
				List<IResettable> known = groups.ContainsKey(key) ? groups[key] : new List<IResettable>();
				List<IResettable> fresh = item.Value.Cast<IResettable>().Where((IResettable r) => !known.Contains(r)).ToList();
				// The group receives every resolved object, including ones already present; only
				// the fresh ones drive the recursion below.
				if (groups.ContainsKey(key))
				{
					groups[key].AddRange(item.Value.Cast<IResettable>());
				}
				else
				{
					groups[key] = item.Value.Cast<IResettable>().ToList();
				}
				// Recurses through dynamic dispatch so that each resolved type looks up its own
				// dependencies, for the newly found objects only, so a dependency cycle ends.
				if (fresh.Count == 0)
				{
					continue;
				}
				object typedFresh = typeof(Enumerable).GetMethod("Cast").MakeGenericMethod(item.Key).Invoke(null, new object[1] { fresh });
				CollectRelated((dynamic)typedFresh, groups, scope, registry);
			}
		}

		public static List<Tuple<Type, Scope, IEnumerable<object>>> PrioritizeByTypes(this List<Tuple<Type, Scope, IEnumerable<object>>> entries, Scope scope, Registry2 registry)
		{
			// Without a registry or priority list the input list itself is returned, not a copy.
			List<Type> list = registry?.cqM;
			if (entries == null || entries.Count == 0 || list == null || list.Count == 0)
			{
				return entries;
			}
			List<Tuple<Type, Scope, IEnumerable<object>>> list2 = entries.ToList();
			// Priority types are taken from the end of cqM, so types listed earlier are moved
			// later and end up nearer the front.
			for (int num = list.Count - 1; num >= 0; num--)
			{
				Type priorityType = list[num];
				int moved = 0;
				// Each match is moved to index 0 and num2 is bumped so the element that shifted
				// into its slot is checked next; moved raises the lower bound past the entries
				// already brought forward.
				for (int num2 = list2.Count - 1; num2 >= moved + 1; num2--)
				{
					if (list2[num2].Item1 == priorityType)
					{
						Tuple<Type, Scope, IEnumerable<object>> item = list2[num2];
						list2.RemoveAt(num2);
						list2.Insert(0, item);
						moved++;
						num2++;
					}
				}
			}
			return list2;
		}

		public static List<Type> GetDependencies<TSource>(this Registry2 registry)
		{
			return registry.GetDependencyList(typeof(TSource));
		}

		/// <summary>
		/// Collects the dependencies registered for the type, its immediate base type only and
		/// every interface it implements, with duplicates removed.
		/// </summary>
		public static List<Type> GetDependencyList(this Registry2 registry, Type type)
		{
			List<Type> list = new List<Type>();
			if (registry.cql.ContainsKey(type))
			{
				list.AddRange(registry.cql[type]);
			}
			if (type.BaseType != null && registry.cql.ContainsKey(type.BaseType))
			{
				list.AddRange(registry.cql[type.BaseType]);
			}
			Type[] interfaces = type.GetInterfaces();
			foreach (Type interfaceType in interfaces)
			{
				if (registry.cql.ContainsKey(interfaceType))
				{
					list.AddRange(registry.cql[interfaceType]);
				}
			}
			return list.Distinct().ToList();
		}

		public static string GetFullPath(this ValueSettings settings)
		{
			if (settings == null)
			{
				// A null settings object is logged and answered with a fixed string-table value
				// rather than an exception.
				Logger.LogError(StringTable.GetString107());
				return StringTable.GetString1();
			}
			// Path.Combine returns Host alone when Host is an absolute path.
			return Path.Combine(settings.Path, settings.Host);
		}

		public static bool IsRegistered(this IResettable source, Type type)
		{
			if (source == null)
			{
				return false;
			}
			if (type == null)
			{
				Logger.LogError(StringTable.GetString108());
				return false;
			}
			AttributeInfo attribute;
			// The lookup reports through its out parameter; a non-null attribute is what counts as
			// registered.
			Cloner.x9200e42f41b933d6(source.Components, type, out attribute);
			return attribute != null;
		}
	}
}
