/*
 * Turns entity collections, dictionaries and parallel key/value lists into entity wrappers, builds
 * randomly populated instances of arbitrary types through reflection, packs up to ten values into
 * fixed-arity holder objects, and resolves type-name strings into Type objects. Random
 * construction runs getInstance, then getCriticalInstance, then GetDefaultForType, which recurses
 * through properties, constructor parameters and element types. A depth counter makes the
 * interface and class branches return null once it passes 50. That path shares
 * defaultTypeImplementations, an interface-or-base to concrete-type map that
 * initialiseTypeDictionary fills before the first build, and MakeGeneric reads it to replace
 * interfaces, abstract types and open generics with creatable ones. Name resolution goes from
 * getTypeFromNameString into one of two string parsers, which split out generic argument names and
 * pass them to getTypeFromStem, recursing again for nested generic arguments.
 */
using System;
using Configuration;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using App.Contracts3;
using Geometry;
using Resources;

namespace Diagnostics
{
    public static partial class ArgumentInvoker
    {
        /// <summary>
        /// Used only to draw a seed when getInstance is called without one. Each build then runs on
        /// its own Random created from that seed, so choices driven by it repeat for a repeated
        /// seed, apart from Guid.NewGuid values and DateTime values whose upper bound depends on
        /// today's date.
        /// </summary>
        private static Random randomGenerator = new Random();
        /// <summary>
        /// Maps every interface a concrete type implements, and its direct base type, to that
        /// concrete type. Later types overwrite earlier ones, so the entry is the last match in
        /// Cloner.GetAllTypes order. It stays empty until the first getInstance call.
        /// </summary>
        private static Dictionary<Type, Type> defaultTypeImplementations = new Dictionary<Type, Type>();

        /// <summary>
        /// Short names that getTypeFromStem consults only after the stem misses
        /// AssemblyTracker.TypesByNamespace and before it falls back to Type.GetType.
        /// </summary>
        private static Dictionary<string, Type> specialSolverTypes = new Dictionary<string, Type>
        {
            {"Complex", typeof(System.Numerics.Complex)},
            {"Color", typeof(System.Drawing.Color)},
            {"Regex", typeof(System.Text.RegularExpressions.Regex)},
            {"Bitmap", typeof(System.Drawing.Bitmap)},
            {"SortedDictionary<,>", typeof(System.Collections.Generic.SortedDictionary<,>)},
            {"DataTable", typeof(System.Data.DataTable) },
            {"HashSet<>", typeof(System.Collections.Generic.HashSet<>) },
        };

        /// <summary>
        /// Narrowing example: with A = IEntity and every element of runtime class X, the result is
        /// built by the reflection overload as EntityList&lt;X&gt;. Mixed X and Y elements, or a
        /// first element whose type is exactly A, give EntityList&lt;A&gt; instead.
        /// </summary>
        public static IValidatable valueFromList<A>(IEnumerable<A> collection, bool attemptNarrowed = true, string name = "") where A : IEntity  // A comes in dervied but is explicitly cast as IEntity without dot notation or type ref otherwise
        {
            // The collection is enumerated here and again by whichever branch builds the result,
            // so it must yield the same elements on each pass.
            if (attemptNarrowed)
            {
                List<A> list = collection.ToList();
                // An empty collection has no runtime type to narrow to, so it falls through to an
                // empty EntityList<A>.
                if (list.Count > 0)
                {
                    Type typeA = list[0].GetType();
                    // When the first element is exactly A, narrowing is abandoned without
                    // inspecting the remaining elements.
                    if (typeA != typeof(A))
                    {
                        bool isTypeAConsistent = true;
                        // Starts at 1 because element 0 defines typeA. The first element of any
                        // other type ends the scan and keeps the wide list.
                        for (int i = 1; i < list.Count; i++)
                        {
                            if (list[i].GetType() != typeA)
                            {
                                isTypeAConsistent = false;
                                break;
                            }
                        }
                        // typeA is passed as a Type, so the element type is chosen at runtime
                        // rather than by the compiler.
                        if (isTypeAConsistent) return valueFromList(collection, typeA, name);
                    }
                }
            }
            // Fallback result holds a fresh List copy of the elements, with name stored in
            // Description.
            return new EntityList<A>() { Entries = collection.ToList(), Description = name };
        }



        // Reflection control cast, to cast to dervied use valueFromList<A>(<elements>) instead
        public static IValidatable valueFromList<A>(IEnumerable<A> collection, Type t, string name = "") where A : IEntity
        {
            // The element type is only known as a Type here, so EntityList<t> is closed and
            // created through reflection. MakeGenericType throws if t breaks EntityList's
            // constraints.
            Type castTypeTNr = typeof(EntityList<>).MakeGenericType(t);
            IValidatable outputNr = Activator.CreateInstance(castTypeTNr) as IValidatable;
            // nameof(stateValue) evaluates to the local variable's own name, so this looks up a
            // property literally named "stateValue" on the closed type.
            PropertyInfo stateValue = castTypeTNr.GetProperty(nameof(stateValue));
            // Elements are added through the non-generic IList interface, so each Add is
            // type-checked only at runtime against the list's element type.
            IList stateValueElementsT = stateValue.GetValue(outputNr) as IList;

            foreach (A e in collection)
            {
                IEntity entity = e as IEntity;
                stateValueElementsT.Add(entity);
            }
            outputNr.Name = name;
            return outputNr;
        }

        // Dictionary based caster

        public static DefaultEntity valueFromDict(Dictionary<string, object> input, string name = "")
        {
            // The dictionary copy constructor gives the entity its own key set: later additions or
            // removals on input do not reach it, while the value objects themselves are shared.
            return new DefaultEntity()
            {
                Attributes2 = new Dictionary<string, object>(input),
                Description = name
            };
        }

        // Envelope caster

        public static DefaultEntity valueFromList(List<string> keyVarStrings, List<object> keyVarValues, string name = "")
        {
            // Pairs keys and values by index. The reserved keys Name, tempID, the Labels property
            // name and "Fragments" go to dedicated members; every other key lands in Attributes2.
            // Lists of unequal length throw before anything is read.
            DefaultEntity output = new DefaultEntity();
            if (keyVarStrings.Count == keyVarValues.Count)
            {
                for (int i = 0; i < keyVarValues.Count; i++)
                {
                    string paramAttributeKey = keyVarStrings[i];
                    object paramAttributeValue = keyVarValues[i];

                    // Trace: keys ["Name","Width"] with values ["Box",3] give Description "Box"
                    // and Attributes2["Width"] = 3. A "Name" value that is not a string, or a
                    // "tempID" that is not a Guid, fails its type test and is stored in
                    // Attributes2 under that key.
                    if (paramAttributeKey == "Name" && paramAttributeValue is string) output.Description = paramAttributeValue as string;
                    else if (paramAttributeKey == "tempID" && paramAttributeValue is Guid) output.UniqueId = (Guid)paramAttributeValue;
                    else if (paramAttributeKey == nameof(EntityBase.Labels)) getStateNamesFromValue(output, paramAttributeValue as dynamic);
                    else if (paramAttributeKey == "Fragments") getFragmentsFromValue(output, paramAttributeValue as dynamic);
                    else output.Attributes2.Add(paramAttributeKey, paramAttributeValue);
                }
            }
            else throw new Exception("Failed valueFromList caster, lists different lengths");
            // A non-empty name argument overrides any "Name" key taken from the lists, because it
            // is applied after the loop.
            if (!string.IsNullOrEmpty(name)) output.Description = name;
            return output;
        }

        private static void getFragmentsFromValue<A>(DefaultEntity output, IEnumerable<A> value)
        {
            // The sequence is enumerated twice, once here and once by Count, and the two counts
            // must agree for it to be accepted.
            List<Attribute2> list = value.OfType<Attribute2>().ToList();
            if (list.Count == value.Count())
            {
                // Only when every element is an Attribute2 is the existing Collection replaced
                // wholesale by a new TypeKeyedCollection.
                output.Collection = new TypeKeyedCollection(list);
            }
            else
                getFragmentsFromValue(output, (object)value);
        }

        private static void getFragmentsFromValue(DefaultEntity output, Attribute2 value)
        {
            // A single fragment is appended to the entity's existing Collection instead of
            // replacing it.
            output.Collection.Add(value);
        }

        private static void getFragmentsFromValue(DefaultEntity output, object value)
        {
            Logger.LogAndBreak("Fragments value was not of type Fragment");
            // A value that cannot be read as fragments is still kept, under the "Fragments" key of
            // Attributes2; the indexer overwrites any earlier entry there rather than throwing.
            output.Attributes2["Fragments"] = value;
        }

        private static void getStateNamesFromValue<A>(DefaultEntity output, IEnumerable<A> value)
        {
            // Mirrors the fragment handling. Example: ["a","b","a"] becomes the label set {a, b},
            // because the HashSet drops duplicates. ["a", 1] fails the count check and goes to the
            // object overload.
            List<string> list = value.OfType<string>().ToList();
            if (list.Count == value.Count()) output.Labels = new HashSet<string>(list);
            else getStateNamesFromValue(output, (object)value);
        }

        private static void getStateNamesFromValue(DefaultEntity output, string value)
        {
            // A single label string is added to the existing Labels set, not substituted for it.
            output.Labels.Add(value);
        }

        private static void getStateNamesFromValue(DefaultEntity output, object value)
        {
            Logger.LogAndBreak("stateNames state names stored an input which was not of type string");
            // The raw value is stored under the literal key "stateNames", not under the Labels
            // property name used for matching.
            output.Attributes2["stateNames"] = value;
        }

        public static A getScriptVariableFromTypeName<A>(string typeName) where A : NamedValue
        {
            // Returns null both when nothing matches and when the found value is not an A, because
            // of the as cast.
            return getScriptVariableFromTypeName(typeof(A), typeName) as A;
        }

        /// <summary>
        /// Looks only at public static fields declared directly on t, excluding inherited ones. It
        /// reads each field's value and keeps the NamedValue instances. The first one whose Key or
        /// DisplayLabel equals typeName exactly, case-sensitively, is returned, in the order
        /// reflection lists the fields.
        /// </summary>
        public static NamedValue getScriptVariableFromTypeName(Type t, string typeName)
        {
            if (t == null)
            {
                Logger.Print("Invalid type");
                return null;
            }
            List<NamedValue> list = t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.DeclaredOnly).Select(x => x.GetValue(null)).OfType<NamedValue>().ToList();
            // Returns null when nothing matches; that case is logged on the next line.
            NamedValue output = t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.DeclaredOnly)
                .Select(x => x.GetValue(null)).OfType<NamedValue>().Where(x => x.Key == typeName || x.DisplayLabel == typeName).FirstOrDefault();
            if (output == null) Logger.Print("Reflection not found for type name string: " + t.ToString() + ": " + typeName);
            return output;
        }

        public static IRecord getInstance(Type t)
        {
            // A fresh seed from the shared generator makes successive calls produce different
            // instances.
            return getInstance(t, randomGenerator.Next());
        }

        public static IRecord getInstance(Type t, int seed)
        {
            // Types outside IRecord are rejected with a log entry and null before the type map is
            // built.
            if (!typeof(IRecord).IsAssignableFrom(t))
            {
                Logger.Print("Requested type must inherit from Reflection");
                return null;
            }
            // The map is built lazily. The test is on emptiness, so a scan that registers nothing
            // is repeated on each call.
            if (defaultTypeImplementations.Count == 0) initialiseTypeDictionary();
            // Depth starts at 0. Every value in this build comes from this one Random, so the
            // order of generation decides which number each property receives.
            return getCriticalInstance(t, new Random(seed), 0) as IRecord;
        }

        /// <summary>
        /// Registers each concrete, non-interface, non-enum type under all its interfaces and its
        /// direct base type only, so a grandparent class gets an entry only through some type
        /// deriving from it directly. Example: if types P then Q both implement IShape, IShape maps
        /// to Q.
        /// </summary>
        private static void initialiseTypeDictionary()
        {
            List<Type> types = Cloner.GetAllTypes();

            foreach (Type type in types)
            {
                try
                {
                    if (!type.IsAbstract && !type.IsInterface && !type.IsEnum)
                    {
                        foreach (Type implementedInterface in type.GetInterfaces())
                        {
                            defaultTypeImplementations[implementedInterface] = type;
                        }

                        Type baseType = type.BaseType;
                        if (baseType != null)
                        {
                            defaultTypeImplementations[baseType] = type;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A type whose interfaces or base cannot be read is logged and skipped, so one
                    // bad type does not stop the scan.
                    Logger.LogAndBreak(ex.ToString());
                    continue;
                }
            }
        }

        /// <summary>
        /// Creates the object in one of four ways, then gives every writable public property a
        /// generated value at the same depth. Types implementing the interface named by
        /// StringTable.Text265 go through their widest constructor, generic types are closed by
        /// MakeGeneric first, and Attribute2 types turn creation failures into null. All others
        /// need a parameterless constructor.
        /// </summary>
        private static object getCriticalInstance(Type t, Random random, int counter = 0)
        {
            object instance = null;

            if (t.GetInterface(StringTable.Text265()) != null)
            {
                instance = GetEnumerableImplementation(t, random, counter);
            }
            else if (t.IsGenericType)
            {
                // t is reassigned so the property loop below reads properties of the closed type
                // that was actually created.
                t = MakeGeneric(t);
                instance = Activator.CreateInstance(t);
            }
            else if (typeof(Attribute2).IsAssignableFrom(t))
            {
                try
                {
                    instance = Activator.CreateInstance(t);
                }
                catch (Exception ex)
                {
                    Logger.Print($"Type {t.Name} could not be instantiated: {ex.Message}");
                    return null;
                }
            }
            else
            {
                instance = Activator.CreateInstance(t);
            }

            if (instance == null) return null;
            // The depth is not incremented here. GetDefaultForType adds one only when it recurses
            // into nested objects, collections or interface implementations.
            foreach (var prop in t.GetProperties())
            {
                if (prop.CanWrite) prop.SetValue(instance, GetDefaultForType(prop.PropertyType, random, counter));
            }

            return instance;
        }

        /// <summary>
        /// Picks the constructor with the most parameters, taking the first in reflection order on
        /// a tie, and fills each parameter with a generated value. A type with no public
        /// constructor makes First throw.
        /// </summary>
        private static object GetEnumerableImplementation(Type t, Random random, int counter)
        {
            // Use the constructor with the most parameters
            ConstructorInfo constructorForInstance = t.GetConstructors().OrderByDescending(x => x.GetParameters().Count()).First();
            object[] paramValues = constructorForInstance.GetParameters().Select(x => GetDefaultForType(x.ParameterType, random, counter)).ToArray();
            return constructorForInstance.Invoke(paramValues);
            
        }

        /// <summary>
        /// Makes a type creatable. An interface or abstract type becomes its registered
        /// implementation, and a missing entry throws KeyNotFoundException, which is rethrown. A
        /// type whose name starts with the prefix checked below becomes Int32. An open generic has
        /// each parameter closed, and any other type is returned unchanged.
        /// </summary>
        private static Type MakeGeneric(Type t)
        {
            try
            {
                if (t.Name.StartsWith("Calcium.PriceElasticity"))
                {
                    return typeof(Int32);
                }

                if (t.IsInterface || t.IsAbstract)
                {
                    return defaultTypeImplementations[t];
                }
                else if (t.ContainsGenericParameters)
                {
                    List<Type> genTypes = new List<Type>();
                    foreach (Type x in t.GetGenericArguments())
                    {
                        // Each open parameter uses its first type constraint, itself passed
                        // through MakeGeneric, or Vector3D when it has none. Example: the open
                        // List<T> definition becomes List<Vector3D>, and Dictionary<TKey,TValue>
                        // becomes Dictionary<Vector3D,Vector3D>.
                        if (x.GetGenericParameterConstraints().Count() > 0)
                            genTypes.Add(MakeGeneric(x.GetGenericParameterConstraints()[0]));
                        else
                            genTypes.Add(typeof(Vector3D));
                    }
                    return t.MakeGenericType(genTypes.ToArray());
                }
                return t;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Chooses a value by the type's short Name first, so a type of any namespace with a
        /// matching name takes that case, then by structural checks in a fixed order. counter is
        /// the recursion depth. Past 50 the interface and class branches give null, which ends
        /// cycles such as a class holding a property of its own type.
        /// </summary>
        private static object GetDefaultForType(Type t, Random random, int counter)
        {
            // Identify specific type properties
            switch (t.Name)
            {
                // Primatives
                case "Boolean":
                    // True for draws of 0.5 or more, so roughly half the time.
                    return random.NextDouble() >= 0.5;
                case "Int32":
                    // A non-negative Int32 below int.MaxValue.
                    return random.Next();
                case "Double":
                    // Uniform in [0, 1).
                    return random.NextDouble();
                case "Single":
                    return Convert.ToSingle(random.NextDouble());
                case "Char":
                    return (char)(97 + random.Next(0, 26));  // a-z char
                case "Guid":
                    return Guid.NewGuid();

                // Common
                case "String":
                    // Draws a random list of lowercase letters through ListGenerator, so the
                    // string has fewer than 20 characters and may be empty.
                    return new string(ListGenerator(typeof(IEnumerable<char>), random, counter).Cast<char>().ToArray());
                case "Color":
                    return System.Drawing.Color.FromArgb(1, 2, 3, 4);

                // The type is closed by MakeGeneric and filled with random key/value pairs at
                // depth + 1. A repeated key overwrites through the indexer, so the final count can
                // be smaller than the number of draws.
                case "SortedDictionary`2":
                    IDictionary dictInstance = Activator.CreateInstance(MakeGeneric(t)) as IDictionary;
                    Type[] args = t.GetGenericArguments();
                    for (int j = 0; j < random.Next(20); j++)
                        dictInstance[GetDefaultForType(args[0], random, counter + 1)] = GetDefaultForType(args[1], random, counter + 1);
                    return dictInstance;
                case "HashSet`1":
                    // Add is invoked through reflection because the element type is known only at
                    // runtime; HashSet ignores duplicate elements.
                    object setInstance = Activator.CreateInstance(MakeGeneric(t));
                    MethodInfo setAdd = setInstance.GetType().GetMethod("Add");
                    for (int j = 0; j < random.Next(20); j++)
                        setAdd.Invoke(setInstance, new object[] { GetDefaultForType(t.GetGenericArguments()[0], random, counter + 1) });
                    return setInstance;
                case "DenseMatrix":
                    // Matrices are deliberately left unset.
                    return null;
                case "DateTime":
                    DateTime baseEpoch = new DateTime(1970, 1, 1);
                    // A random whole day from the fixed base date up to the day before today, plus
                    // 0 to 86399 seconds within that day.
                    return baseEpoch.AddDays(random.Next((DateTime.Today - baseEpoch).Days)).AddSeconds(random.Next(86400));
                }
            // Types whose names equal the StringTable entries compared here get a random
            // non-negative Int32, and the next two checks route further names to an empty
            // enumerable or a random Vector3D.
            if (t.Name == StringTable.Text270() || t.Name == StringTable.Text271()) return random.Next();
            if (t.Name == StringTable.Text279()) return IEnumerableGenerator(t, random, counter);
            if (t.Name == StringTable.Text197()) return new Vector3D() { X = random.NextDouble(), Y = random.NextDouble(), Z = random.NextDouble() };

            // Arrays
            if (t.IsPrimitive) return Activator.CreateInstance(t);
            // Primitives not named in the switch got their zero value on the previous line. Enums
            // get one of their declared values chosen with random.
            if (t.IsEnum)
            {
                Array values = Enum.GetValues(t);
                return Enum.GetValues(t).GetValue(random.Next(values.Length - 1));
            }

            // From here the order is: arrays, value tuples, IEnumerable<T> (a filled List<T>),
            // single-argument generic interfaces that List<T> satisfies (an empty List<T>), other
            // enumerable types (empty via a parameterless constructor), interfaces and abstract
            // types, and finally any other class.
            if (t.IsArray) return GetDefaultForArrayType(t, random, counter);

            // Generics
            else if (t.Name.StartsWith("ValueTuple`")) return GetDefaultForTupleType(t, random, counter);
            else if (t.Name == "IEnumerable`1") return ListGenerator(t, random, counter);

            // General
            else if (t.IsInterface && t.IsGenericType && t.GetGenericArguments().Length == 1 && t.IsAssignableFrom(typeof(List<>).MakeGenericType(t.GetGenericArguments()))) return Activator.CreateInstance(typeof(List<>).MakeGenericType(t.GetGenericArguments()));
            else if (typeof(IEnumerable).IsAssignableFrom(t)) return Activator.CreateInstance(t);
            else if (t.IsInterface || t.IsAbstract)
            {
                // An interface or abstract type is generated as its registered implementation at
                // depth + 1; with no registered implementation the result is null.
                if (counter > 50) return null;
                Type output = null;
                if (!defaultTypeImplementations.TryGetValue(t, out output)) return null;
                return GetDefaultForType(output, random, counter + 1);
            }
            else
            {
                if (counter > 50) return null;
                // Any other type is built in full, properties included, one level deeper.
                return getCriticalInstance(t, random, counter + 1);
            }
        }

        private static object GetDefaultForArrayType(Type t, Random random, int counter)
        {
            // Invokes the first constructor reflection lists, with a length of 1 for each
            // parameter. One parameter fills element [0] and two fill [0,0]. Example: int[]
            // becomes a one-element array holding a random Int32.
            ConstructorInfo constructor = t.GetConstructors().First();
            ParameterInfo[] parameters = constructor.GetParameters();
            object[] parameterDefaults = parameters.Select(p => 1).OfType<object>().ToArray();
            Array output = constructor.Invoke(parameterDefaults) as Array;
            if (parameters.Length == 1) output.SetValue(GetDefaultForType(t.GetElementType(), random, counter + 1), 0);
            else if (parameters.Length == 2) output.SetValue(GetDefaultForType(t.GetElementType(), random, counter + 1), 0, 0);
            return output;
        }

        private static IList IListGenerator(Type t, Random random, int counter)
        {
            // Creates the closed list type and adds fewer than 20 generated elements of its first
            // generic argument.
            Type genericType = t.GetGenericArguments()[0];
            IList list = Activator.CreateInstance(MakeGeneric(t)) as IList;
            for (int j = 0; j < random.Next(20); j++)
                list.Add(GetDefaultForType(genericType, random, counter + 1));
            return list;
        }

        private static IEnumerable IEnumerableGenerator(Type t, Random random, int counter)
        {
            Type genericType = t.GetGenericArguments()[0];
            // Only creates an empty instance of the closed type, with no elements; an interface
            // type is replaced by its registered implementation.
            IEnumerable IEnum = Activator.CreateInstance(MakeGeneric(t)) as IEnumerable;
            return IEnum;
        }

        private static object GetDefaultForTupleType(Type t, Random random, int counter)
        {
            Type[] genericTypes = t.GetGenericArguments();

            // Rebuilds ValueTuple`N by arity from the core library, then passes one generated
            // value per component to its constructor.
            Type valueTupleType = Type.GetType($"System.ValueTuple`{genericTypes.Length}");
            Type valueTupleTypeGeneric = valueTupleType.MakeGenericType(genericTypes);

            return Activator.CreateInstance(valueTupleTypeGeneric, genericTypes.Select(x => GetDefaultForType(x, random, counter + 1)).ToArray());
        }

        private static IEnumerable ListGenerator(Type t, Random random, int counter)
        {
            // Always returns a List<T> of the closed element type, whatever collection type t
            // names. t must have at least one generic argument.
            Type genericType = MakeGeneric(t.GetGenericArguments()[0]);
            Type listType = typeof(List<>).MakeGenericType(genericType);
            IList list = Activator.CreateInstance(listType) as IList;
            for (int j = 0; j < random.Next(20); j++)
                list.Add(GetDefaultForType(genericType, random, counter + 1));
            return list;
        }

        public static ValueHolder<t_data1> reassembleFromPipeline<t_data1>
        (t_data1 Data1)
        {
            // Each overload packs its arguments, in order, into the matching holder. The compiler
            // picks the overload by argument count, from one value up to ten.
            return new ValueHolder<t_data1>()
            {
                Value = Data1,
            };
        }

        public static PairHolder<t_data1, t_data2> reassembleFromPipeline<t_data1, t_data2>
        (t_data1 Data1, t_data2 Data2)
        {
            return new PairHolder<t_data1, t_data2>()
            {
                First = Data1,
                Second = Data2,
            };
        }

        public static TripleHolder<t_data1, t_data2, t_data3> reassembleFromPipeline<t_data1, t_data2, t_data3>
        (t_data1 Data1, t_data2 Data2, t_data3 Data3)
        {
            return new TripleHolder<t_data1, t_data2, t_data3>()
            {
                First = Data1,
                Second = Data2,
                Third = Data3,
            };
        }

        public static QuadHolder<t_data1, t_data2, t_data3, t_data4> reassembleFromPipeline<t_data1, t_data2, t_data3, t_data4>
        (t_data1 Data1, t_data2 Data2, t_data3 Data3, t_data4 Data4)
        {
            return new QuadHolder<t_data1, t_data2, t_data3, t_data4>()
            {
                First = Data1,
                Second = Data2,
                Third = Data3,
                Fourth = Data4,
            };
        }

        public static QuintHolder<t_data1, t_data2, t_data3, t_data4, t_data5> reassembleFromPipeline<t_data1, t_data2, t_data3, t_data4, t_data5>
        (t_data1 Data1, t_data2 Data2, t_data3 Data3, t_data4 Data4, t_data5 Data5)
        {
            return new QuintHolder<t_data1, t_data2, t_data3, t_data4, t_data5>()
            {
                First = Data1,
                Second = Data2,
                Third = Data3,
                Fourth = Data4,
                Fifth = Data5,
            };
        }

        public static SextHolder<t_data1, t_data2, t_data3, t_data4, t_data5, t_data6> reassembleFromPipeline<t_data1, t_data2, t_data3, t_data4, t_data5, t_data6>
        (t_data1 Data1, t_data2 Data2, t_data3 Data3, t_data4 Data4, t_data5 Data5, t_data6 Data6)
        {
            return new SextHolder<t_data1, t_data2, t_data3, t_data4, t_data5, t_data6>()
            {
                First = Data1,
                Second = Data2,
                Third = Data3,
                Fourth = Data4,
                Fifth = Data5,
                Sixth = Data6,
            };
        }

        public static SeptHolder<t_data1, t_data2, t_data3, t_data4, t_data5, t_data6, t_data7> reassembleFromPipeline<t_data1, t_data2, t_data3, t_data4, t_data5, t_data6, t_data7>
        (t_data1 Data1, t_data2 Data2, t_data3 Data3, t_data4 Data4, t_data5 Data5, t_data6 Data6, t_data7 Data7)
        {
            return new SeptHolder<t_data1, t_data2, t_data3, t_data4, t_data5, t_data6, t_data7>()
            {
                First = Data1,
                Second = Data2,
                Third = Data3,
                Fourth = Data4,
                Fifth = Data5,
                Sixth = Data6,
                Seventh = Data7,
            };
        }

        public static OctHolder<t_data1, t_data2, t_data3, t_data4, t_data5, t_data6, t_data7, t_data8> reassembleFromPipeline<t_data1, t_data2, t_data3, t_data4, t_data5, t_data6, t_data7, t_data8>
        (t_data1 Data1, t_data2 Data2, t_data3 Data3, t_data4 Data4, t_data5 Data5, t_data6 Data6, t_data7 Data7, t_data8 Data8)
        {
            return new OctHolder<t_data1, t_data2, t_data3, t_data4, t_data5, t_data6, t_data7, t_data8>()
            {
                First = Data1,
                Second = Data2,
                Third = Data3,
                Fourth = Data4,
                Fifth = Data5,
                Sixth = Data6,
                Seventh = Data7,
                Eighth = Data8,
            };
        }

        public static NonaHolder<t_data1, t_data2, t_data3, t_data4, t_data5, t_data6, t_data7, t_data8, t_data9> reassembleFromPipeline<t_data1, t_data2, t_data3, t_data4, t_data5, t_data6, t_data7, t_data8, t_data9>
        (t_data1 Data1, t_data2 Data2, t_data3 Data3, t_data4 Data4, t_data5 Data5, t_data6 Data6, t_data7 Data7, t_data8 Data8, t_data9 Data9)
        {
            return new NonaHolder<t_data1, t_data2, t_data3, t_data4, t_data5, t_data6, t_data7, t_data8, t_data9>()
            {
                First = Data1,
                Second = Data2,
                Third = Data3,
                Fourth = Data4,
                Fifth = Data5,
                Sixth = Data6,
                Seventh = Data7,
                Eighth = Data8,
                Ninth = Data9,
            };
        }

        public static DecaHolder<t_data1, t_data2, t_data3, t_data4, t_data5, t_data6, t_data7, t_data8, t_data9, t_datA> reassembleFromPipeline<t_data1, t_data2, t_data3, t_data4, t_data5, t_data6, t_data7, t_data8, t_data9, t_datA>
        (t_data1 Data1, t_data2 Data2, t_data3 Data3, t_data4 Data4, t_data5 Data5, t_data6 Data6, t_data7 Data7, t_data8 Data8, t_data9 Data9, t_datA DatA)
        {
            // The tenth argument fills Tenth, completing the same positional pattern as the
            // smaller overloads.
            return new DecaHolder<t_data1, t_data2, t_data3, t_data4, t_data5, t_data6, t_data7, t_data8, t_data9, t_datA>()
            {
                First = Data1,
                Second = Data2,
                Third = Data3,
                Fourth = Data4,
                Fifth = Data5,
                Sixth = Data6,
                Seventh = Data7,
                Eighth = Data8,
                Ninth = Data9,
                Tenth = DatA,
            };
        }

        /// <summary>
        /// Never returns null. A null prefix or no match gives an empty list, so callers test
        /// Count.
        /// </summary>
        public static List<Type> convertPrefixToType(string prefix, bool suppress = false)
        {
            if (prefix == null)
            {
                Logger.Print("Prefix is null, filtering through available types will not happen");
                return new List<Type>();
            }
            List<Type> types = Cloner.GetAllTypes(); // Use cached list
            List<Type> output;
            // A comma marks an assembly-qualified name, matched as a substring of
            // AssemblyQualifiedName. Otherwise FullName must end with the prefix, so "Point" also
            // matches a type named "DataPoint" in any namespace.
            if (prefix.Contains(','))
                output = types.Where(x => x.AssemblyQualifiedName.Contains(prefix)).ToList();
            else output = types.Where(x => x.FullName.EndsWith(prefix)).ToList();

            // Without a scan match, the prefix is tried as a loadable type name directly, then
            // after Cloner converts it from its JSON description form.
            if (output.Count == 0)
            {
                Type t = Type.GetType(prefix);
                if(t == null) t = Type.GetType(Cloner.JsonLongDescriptionToFullTypeName(prefix));
                if (t == null)
                {
                    if (!suppress) Logger.Print("Type not found for: " + prefix + " verify it is of a dll in the project/loaded");
                    return new List<Type>();
                }
                else return new List<Type> { t };
            }
            else return output;
        }

        /// <summary>
        /// Resolution order: exact AssemblyQualifiedName, then exact FullName, narrowed by assembly
        /// name when several match, then Type.GetType on the raw and converted strings. A single
        /// match is returned. Several matches are resolved only when allowAmbiguous is set.
        /// </summary>
        public static Type typeFromName(string prefix, bool suppress = false, bool allowAmbiguous = false)
        {
            if (string.IsNullOrWhiteSpace(prefix))
            {
                Logger.Print("Prefix is null or empty - aborting filtering of Types");
                return null;
            }

            var filteredTypes = AssemblyTracker.ExportedTypes.Where(x => x.AssemblyQualifiedName == prefix).ToList();
            if (filteredTypes.Count == 0)
            {
                string name = prefix;
                string assemblyName = null;
                if (prefix.Contains(','))
                {
                    // If Assembly has been specified try without
                    string[] splitString = prefix.Split(',');
                    // For "Ns.Name, Asm, Version=..." the name is "Ns.Name" and the assembly is
                    // "Asm"; segments after the second are ignored.
                    name = splitString[0];
                    assemblyName = splitString[1].Trim();
                }
                filteredTypes = AssemblyTracker.ExportedTypes.Where(x => x.FullName == name).ToList();
                if (filteredTypes.Count > 1 && assemblyName != null)
                {
                    List<Type> filteredTypes2 = filteredTypes.Where(x => x.Assembly.GetName().Name == assemblyName).ToList();
                    // The assembly filter is applied only when it leaves at least one candidate,
                    // so a wrong assembly name keeps the full-name matches.
                    if (filteredTypes2.Any()) filteredTypes = filteredTypes2;
                }
            }

            if (filteredTypes.Count == 1)
            {
                return filteredTypes[0];
            }

            else if (filteredTypes.Count > 1 & allowAmbiguous)
            {
                // This is inherently faulty approach, but always generates deterministic behaviour and usually right outcome
                if (!suppress) Logger.LogAndBreak("preferring those from assembly: " + string.Join(";", filteredTypes.Select(x => x.FullName)));
                // Sorting by assembly full name makes the choice repeatable; candidates from
                // assemblies "B.Core" and "A.Core" give the one from "A.Core".
                return filteredTypes.OrderBy(x => x.Assembly.FullName).First();
            }
            else
            {
                // The false flag makes a failed lookup return null rather than throw, so both
                // fallbacks can be tried in turn.
                Type output = Type.GetType(prefix, false);
                if (output == null) output = Type.GetType(Cloner.JsonLongDescriptionToFullTypeName(prefix), false);
                if (output == null && !suppress)
                {
                    if (filteredTypes.Count == 0) Logger.Print("Type not found for: " + prefix + " verify it is of a dll in the project/loaded");
                    else
                    {
                        string text = "Multiple matches in Type search\nYour choices are: ";
                        // The candidate list is logged only when every fallback also failed.
                        foreach (Type type in filteredTypes) text += StringTable.Text292() + type.FullName + ";";
                        text += "\n Or you can also use strict full name.";
                        Logger.Print(text);
                    }
                }
                return output;
            }
        }

        public static Type getTypeFromNameString(string typeString, bool suppress = false, bool allowAmbiguous = false)
        {
            // Only generic forms are handled here. A string containing the StringTable.Text242
            // marker goes to the angle-bracket parser, and one with a backtick plus the Text294
            // marker goes to the bracket parser. Anything else is logged and yields null, so plain
            // names belong to typeFromName or getTypeFromStem.
            if (string.IsNullOrWhiteSpace(typeString))
            {
                Logger.Print("Prefix is null or empty - aborting filtering of Types");
                return null;
            }
            else if (typeString.Contains(StringTable.Text242())) return getGenericFromString(typeString, suppress, allowAmbiguous);
            else if (typeString.Contains('`') && typeString.Contains(StringTable.Text294())) return getMultiGenericArrayFromString(typeString, suppress, allowAmbiguous);
            Logger.Print("Unexpected format of input string: " + typeString + " for type");
            return null;
        }

        private static Type getGenericFromString(string typeString, bool suppress = false, bool allowAmbiguous = false)
        {
            if (string.IsNullOrWhiteSpace(typeString))
            {
                Logger.Print("Prefix is null or empty - aborting filtering of Types");
                return null;
            }
            // Yield type list
            int index = 0;
            // Collects boundary positions: the outermost '<', each depth-one comma, and the
            // matching outermost '>'.
            List<int> nestedIndicies = new List<int>();
            int holding = 0;
            // Select along index to find each of the <...> top level brace types
            // And take note of where they start/end as nested lists, ignore deeper nesting
            foreach (char c in typeString)
            {
                // Brackets are counted so that commas and brackets inside deeper nesting are
                // skipped; they stay inside a single argument string.
                if (c == '<')
                {
                    if (holding == 0) nestedIndicies.Add(index);
                    holding += 1;
                }
                else if (c == '>')
                {
                    holding -= 1;
                    if (holding == 0) nestedIndicies.Add(index);
                }
                else if (holding == 1 && c == ',')
                {
                    nestedIndicies.Add(index);
                }
                index += 1;
            }
            // A string with no '<' at all yields no boundaries and is rejected.
            if (nestedIndicies.Count == 0)
            {
                Logger.Print("Invalid Type input string, or not generic");
                return null;
            }

            // Using the start/end points recursively embed back into the generated list of Types
            List<string> genericArgs = new List<string>();
            // Each consecutive pair of boundaries encloses one argument. Trace:
            // "Dictionary<string, List<int>>" gives boundaries 10, 17 and 28, so the arguments are
            // "string" and "List<int>" and the stem is "Dictionary`2".
            for (int i = 0; i < nestedIndicies.Count - 1; i++)
            {
                genericArgs.Add(typeString.Substring(nestedIndicies[i] + 1, nestedIndicies[i + 1] - nestedIndicies[i] - 1).Trim());
            }
            // The stem is rebuilt as "Name`argCount", e.g. "Dictionary`2", and that whole string
            // is resolved as a type name before the arguments are applied.
            return getTypeFromNameString(typeString.Substring(0, nestedIndicies[0]) + '`' + (nestedIndicies.Count - 1).ToString(), genericArgs, suppress, allowAmbiguous);
        }

        /// <summary>
        /// Recursive type generator from typeStrings in the style '[[...]],[...][...]]([[Type1,Type2]])' where the first group of nested [] include the GenericArgument forms of Types ([...],[...]) to reinsert into the generic type
        /// Where Type, is the GenericArgument inside '[...]', which are the type args to a Generic, into the Generic Type. These Type args are separated by ',' seperation marks in the inner most nest-less [], 'Type1,Type2' and further args.
        /// Generates Generic Class as opposed to subtypes like arrays, Dictionaries, etc. that take other approach.
        /// </summary>
        /// <param name="typeString"></param>
        /// <param name="suppress"></param>
        /// <param name="allowAmbiguous"></param>
        /// <returns></returns>
        private static Type getMultiGenericArrayFromString(string typeString, bool suppress = false, bool allowAmbiguous = false)
        {
            if (string.IsNullOrWhiteSpace(typeString))
            {
                Logger.Print("Prefix is null or empty - aborting filtering of Types");
                return null;
            }

            // Yield type list
            int lastEmbedMarkBeginingIndex = -1;
            List<int> nestedStartIndicies = new List<int>();
            List<int> nestedEndIndicies = new List<int>();
            int holding = 0;
            // Select along index to find each of the ([...]) innermost brace types
            // And take note of where they start/end as nested lists, ignore deeper nesting
            char[] typeStringChars = typeString.ToCharArray();
            for (int i = 0; i < typeStringChars.Length; i++)
            {
                char c = typeStringChars[i];
                // An outermost "[[" records where the stem ends and where the first argument
                // starts, two characters later. The index then skips the second '[' so it is not
                // counted again.
                if (c == '[' && typeStringChars[i + 1] == '[')
                {
                    if (holding == 0)
                    {
                        lastEmbedMarkBeginingIndex = i;
                        nestedStartIndicies.Add(i + 2); // bypass this one cause it's obvs a start
                    }
                    holding += 1;
                    i++; // another skip to avoid this doubling up as embedded
                }
                else if (c == ']' && typeStringChars[i + 1] == ']') // Only check embedded start marks deal with other formatting errors elsewhere
                {
                    // An outermost "]]" closes the last argument. Inner "]]" pairs only lower the
                    // depth.
                    holding -= 1;
                    if (holding == 0) nestedEndIndicies.Add(i);
                    i++; // skip the embedded ]]'s
                }
                else if (holding == 1 && c == ']' && typeStringChars[i + 1] == ',' && typeStringChars[i + 2] == '[')
                {
                    // At depth one, "],[" ends one argument and starts the next. Trace:
                    // "Ns.Pair`2[[A, AsmA],[B, AsmB]]" gives the arguments "A, AsmA" and "B, AsmB"
                    // and the stem "Ns.Pair`2".
                    nestedEndIndicies.Add(i);
                    nestedStartIndicies.Add(i + 3);
                    i += 2; // two index skip for the set of three ending
                }
            }
            // Identify the class of the multigeneric
            if (nestedStartIndicies.Count == 0 || nestedStartIndicies.Count != nestedEndIndicies.Count)
            {
                // Unequal start and end counts mean the brackets did not pair up, so no argument
                // list can be cut out safely.
                Logger.Print("Invalid Type input string, or not nested");
                return null;
            }

            List<string> genericArgs = new List<string>();
            for (int i = 0; i < nestedStartIndicies.Count; i++)
            {
                genericArgs.Add(typeString.Substring(nestedStartIndicies[i], nestedEndIndicies[i] - nestedStartIndicies[i]).Trim());
            }

            // The stem is everything before the last outermost "[[".
            var input = typeString.Substring(0, lastEmbedMarkBeginingIndex);
            return getTypeFromNameString(input, genericArgs, suppress, allowAmbiguous);
        }

        public static Type getTypeFromNameString(string prefix, List<string> generics, bool suppress = false, bool allowAmbiguous = false)
        {
            // Resolves the generic definition from its stem. Each argument goes through
            // getTypeFromStem, which recurses into the parsers for nested generics. Any failure
            // while closing is caught and gives null, whether from a wrong argument count, an
            // unresolved argument passed as null, or a constraint violation.
            Type t_stem = getTypeFromStem(prefix, suppress, allowAmbiguous);
            if (t_stem == null) return null;
            try
            {
                return t_stem.MakeGenericType(generics.Select(x => getTypeFromStem(x, suppress, allowAmbiguous)).ToArray());
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Generic syntax goes to the parsers. Otherwise the text before the first comma is looked
        /// up in AssemblyTracker.TypesByNamespace. On a miss the order is the special short names,
        /// Type.GetType on the full prefix, Type.GetType on the stem, and finally a by-reference
        /// retry.
        /// </summary>
        public static Type getTypeFromStem(string prefix, bool suppress = false, bool allowAmbiguous = false)
        {
            if (prefix == null)
            {
                Logger.Print("Prefix is null or empty - aborting filtering of Types");
                return null;
            }

            if (prefix.Contains('<')) return getGenericFromString(prefix, suppress, allowAmbiguous);
            else if (prefix.Contains('`') && prefix.Contains(StringTable.Text294())) return getMultiGenericArrayFromString(prefix, suppress, allowAmbiguous);
            string stem = prefix.Contains(',') ? prefix.Split(',')[0] : prefix;

            List<Type> myTypes = null;
            if (!AssemblyTracker.TypesByNamespace.TryGetValue(stem, out myTypes))
            {
                Type input;
                if (specialSolverTypes.TryGetValue(stem, out input)) return input;
                input = Type.GetType(prefix, false);
                if (input == null) input = Type.GetType(stem);
                if (input == null && prefix.EndsWith("&"))
                {
                    // For "System.Int32&" the trimmed name resolves to Int32 and becomes Int32&.
                    // The retry suppresses logging so a miss is reported only once, below.
                    input = getTypeFromStem(prefix.TrimEnd('&'), true);
                    if (input != null) input = input.MakeByRefType();
                }
                if ((input == null) && !suppress) Logger.Print("Type not found for: " + prefix + " verify it is of a dll in the project/loaded");
                return input;
            }
            else if (myTypes.Count == 1)
            {
                return myTypes[0];
            }
            else if (myTypes.Count > 1 & allowAmbiguous)
            {
                // This is inherently faulty approach, but always generates deterministic behaviour and usually right outcome
                if (!suppress) Logger.LogAndBreak("preferring those from assembly: " + string.Join(";", myTypes.Select(x => x.FullName)));
                // With several candidates, sorting by assembly full name keeps the choice the same
                // from run to run.
                return myTypes.OrderBy(x => x.Assembly.FullName).First();
            }
            else
            {
                // Ambiguity without allowAmbiguous yields null, after listing the candidates
                // unless suppress is set.
                if (!suppress) Logger.Print("Multiple matches in type search\nYour choices are: " + string.Join(";", myTypes.Select(x => x.FullName)));
                return null;
            }
        }
    }
}
