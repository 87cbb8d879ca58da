/*
 * Resolves entities to the values of their members and collects typed resources along the type
 * links held by an IBindingResolver, plus a lookup of running COM objects by ProgID.
 * GroupByTypeAndScope groups resources by runtime type and calls AccumulateResults, which uses
 * CollectTypedResults to add members of linked types recursively. BuildOrderedGroups then folds
 * those groups onto linked base types or interfaces and sorts them by link counts from
 * AccumulateTypeCounts. A separate chain scans public static methods, caches those whose declaring
 * type has a given suffix, and buckets them by name fragment and then by parameter or return type.
 * GetRunningComObject turns a ProgID into a class ID through ole32 and asks oleaut32 for the
 * running instance.
 */
#region Namespaces

using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using App.Binding;
using App.Contracts3;
using Comparers;
using Diagnostics;
using Reflection.Documentation;
using Resources;
#endregion

namespace App.Creation
{

    public static class ComInterop
    {
        internal const string OleAut32Dll = "oleaut32.dll";
        internal const string Ole32Dll = "ole32.dll";

        /// <summary>
        /// With PreserveSig false, a failing HRESULT is thrown as an exception instead of being
        /// returned, and GetRunningComObject relies on this to fall back between the two lookups.
        /// </summary>
        [DllImport( "ole32.dll", PreserveSig = false )]
        [SuppressUnmanagedCodeSecurity]
        [SecurityCritical]
        private static extern void CLSIDFromProgIDEx( [MarshalAs( UnmanagedType.LPWStr )] string progId, out Guid clsid );

        [DllImport( "ole32.dll", PreserveSig = false )]
        [SuppressUnmanagedCodeSecurity]
        [SecurityCritical]
        private static extern void CLSIDFromProgID( [MarshalAs( UnmanagedType.LPWStr )] string progId, out Guid clsid );

        /// <summary>
        /// Fetches the object that a COM server has registered as active for the class ID; the
        /// reserved pointer is passed as zero.
        /// </summary>
        [DllImport( OleAut32Dll, PreserveSig = false )]
        [SuppressUnmanagedCodeSecurity]
        [SecurityCritical]
        private static extern void GetActiveObject( ref Guid rclsid, IntPtr reserved, [MarshalAs( UnmanagedType.Interface )] out object ppunk );


        /// <summary>
        /// Attempts to return an object with the specified characteristics from the entity. 
        /// If the object is an IEnumerable, or cannot be converted to the target type, 
        /// an error is presented to the user and no value is returned.
        /// <para></para><b>This method will cast the object to type.</b>
        /// </summary>
        /// <typeparam name="T">The type of the object to return. The object will be cast to this type.</typeparam>
        /// <param name="type">The type of object to search for.</param>
        /// <param name="showError">Should an error be shown if the item is not found?</param>
        public static T ResolveTyped<T>( this IEntity @this, Type type, bool showError = true )
        {
            // ResolveObject returns null, a single value, or a sequence when several holders
            // match, and the checks below tell these apart.
            var o                     = @this.ResolveObject( type );

            if( o == null ) { if( showError ) Logger.Error( StringTable.Text165() + @this.GetType().Name + StringTable.Text166() ); return default; }

            if( o is T value ) return value;                    // if the object IS type T, return

            // A sequence means several holders matched, so it is rejected rather than cast; a
            // string is let through because it is enumerable yet a single value.
            if( o is IEnumerable && !( o is string ) ) { Logger.Error( StringTable.Text167() + type.Name + StringTable.Text166() ); return default; }

            try
            {
                // Convert.ChangeType works on IConvertible values, so a boxed int 3 requested as
                // double yields 3.0; only InvalidCastException is caught here, so other conversion
                // exceptions reach the caller.
                return ( T )Convert.ChangeType( o, typeof( T ) ); //cast it to T and return it.
            }
            catch( InvalidCastException )
            {
                Logger.RuntimeError( StringTable.Text168() + o.GetType().Name + StringTable.Text169() + typeof( T ).Name + StringTable.Text164() );
                return default;
            }
        }


        /// <summary>
        /// Returns an object of the specified type from this entity.
        /// </summary>
        /// <param name="type">The type to find.</param>
        public static object ResolveObject( this IEntity @this, Type type = null )
        {
            if( @this is null ) { Logger.RuntimeError( StringTable.Text170() ); return null; }

            // A null type also fails here, because IsAssignableFrom(null) is false, and the
            // message then shows an empty name.
            if( !typeof( IValueHolder ).IsAssignableFrom( type ) ) { Logger.RuntimeError( StringTable.Text162() + type?.Name + StringTable.Text163() + typeof( IValueHolder ).Name + StringTable.Text164() ); return null; }

            // Only members that implement IValueHolder are kept, and their Value properties are
            // what get returned.
            List<IValueHolder> refs = Cloner.FindMembers( @this, type ).OfType<IValueHolder>().ToList();

            if( refs.Count > 0 )
            {
                IEnumerable<object> rtn = refs.Select( c => c.Value ) ;
                // With one holder the bare value is returned; with more, the lazy sequence itself
                // is returned, so the values are read from the holders again each time it is
                // enumerated.
                if( rtn.Count() == 1 ) return rtn.First();
                else return rtn;
            }
            else
                return null;
        }


        /// <summary>
        /// Cache for GetCandidateMethods, shared by all callers and not locked.
        /// </summary>
        private static List<MethodInfo> ResourceMethodList = new List<MethodInfo>();


        public static List<MethodInfo> GetCandidateMethods()
        {
            // An empty cache counts as unfilled, so if no method qualifies, the full scan repeats
            // on every call.
            if( ResourceMethodList != null && ResourceMethodList.Count > 0 ) return ResourceMethodList;     //this list is already populated. Prevents multiple calls to the list being populated.

            List<MethodInfo> methods = Cloner.GetAllPublicStaticMethods().OfType<MethodInfo>().ToList();
            ResourceMethodList = methods.Where( m => m.DeclaringType.Name.EndsWith( StringTable.MethodOwnerSuffix() ) ).ToList();      // only produce methods whose declaring type carries the expected suffix.
            return ResourceMethodList;
        }


        public static Dictionary<string, List<MethodInfo>> GroupMethodsByNameFragment()
        {
            Dictionary<string, List<MethodInfo>> dict = new Dictionary<string, List<MethodInfo>>();

            List<MethodInfo> resMethods = GetCandidateMethods();
            // The first group matches any of three fragments and the other three match one
            // fragment each; a method whose name holds fragments from several groups lands in each
            // of them.
            var criteriaLists = new List<List<string>>
            {
                new List<string> { StringTable.Text171(), StringTable.Text172(), StringTable.Text173() },
                new List<string> { StringTable.Text174() },
                new List<string> { StringTable.Text175() },
                new List<string> { StringTable.Text176() }
            };

            // Each key is the first fragment of its criteria list, and GroupMethodsByParameterType
            // looks the groups up again by those keys.
            dict[ StringTable.Text171() ] = resMethods.Where(m => criteriaLists[ 0 ].Any( c => m.Name.Contains( c ) ) ).ToList();
            dict[ StringTable.Text174() ] = resMethods.Where( m => criteriaLists[ 1 ].Any( c => m.Name.Contains( c ) ) ).ToList();
            dict[ StringTable.Text175() ] = resMethods.Where( m => criteriaLists[ 2 ].Any( c => m.Name.Contains( c ) ) ).ToList();
            dict[ StringTable.Text176() ] = resMethods.Where( m => criteriaLists[ 3 ].Any( c => m.Name.Contains( c ) ) ).ToList();

            return dict;
        }


        /// <summary>
        /// This method returns a dictionary of type methods that are arranged by return and parameter type.
        /// </summary>
        public static Dictionary<string, Dictionary<System.Type, List<MethodInfo>>> GroupMethodsByParameterType()
        {
            Dictionary<string, Dictionary<System.Type, List<MethodInfo>>> relListDict = new Dictionary<string, Dictionary<System.Type, List<MethodInfo>>>(); //outermost dictionary. keyed by method group, value is dictionary of arranged methods. 
            var listDict = GroupMethodsByNameFragment();   // middle dictionary. keyed by method group, value is list of methods of that group.
            // Only the first two name groups are arranged: the first by the type of each method's
            // first parameter, the second by return type; the other two groups are not carried
            // over.
            relListDict[ StringTable.Text171() ] = ArrangeTypeMethods( listDict[ StringTable.Text171() ] );
            relListDict[ StringTable.Text174() ] = ArrangeConverterMethods( listDict[ StringTable.Text174() ] );
            return relListDict;
        }



        /// <summary>
        /// Buckets methods by the type of their first parameter, skipping methods without
        /// parameters and those whose first parameter fails IsResourceType.
        /// </summary>
        private static Dictionary<Type, List<MethodInfo>> ArrangeTypeMethods( List<MethodInfo> info )
        {
            Dictionary<Type, List<MethodInfo>> dict = new Dictionary<Type, List<MethodInfo>>();

            for( int i = 0; i < info.Count; i++ )
            {
                var sourceParam   = info[ i ].GetParameters().FirstOrDefault();
                if( sourceParam != null && IsResourceType( sourceParam.ParameterType ) )
                {
                    if(!dict.ContainsKey( sourceParam.ParameterType ))
                        dict[ sourceParam.ParameterType ] = new List<MethodInfo>() {info[ i ]};
                    else
                        dict[ sourceParam.ParameterType ].Add( info[ i ] );
                }
            }
            return dict;
        }

        /// <summary>
        /// Same bucketing as ArrangeTypeMethods, keyed by return type instead.
        /// </summary>
        private static Dictionary<Type, List<MethodInfo>> ArrangeConverterMethods( List<MethodInfo> info )
        {
            Dictionary<Type, List<MethodInfo>> dict = new Dictionary<Type, List<MethodInfo>>();

            for( int i = 0; i < info.Count; i++ )
            {
                var returnType   = info[ i ].ReturnType;
                if( returnType != null && IsResourceType( returnType ) )
                {
                    if( !dict.ContainsKey( returnType ) )
                        dict[ returnType ] = new List<MethodInfo>() { info[ i ] };
                    else
                        dict[ returnType ].Add( info[ i ] );
                }
            }
            return dict;
        }


        /// <summary>
        /// For a generic type only its first type argument is tested, so List&lt;X&gt; is judged as
        /// X. A type qualifies if it derives from EntityBase or implements IRecord, with EntityBase
        /// itself excluded, and anything assignable to Attribute2 is rejected last, overriding both
        /// tests.
        /// </summary>
        private static bool IsResourceType( this System.Type source )
        {

            bool rtn = false;

            System.Type t = source.GetGenericArguments().FirstOrDefault();
            if( t != null ) source = t;  // for a generic type, check its first type argument instead
            
            if( source.IsSubclassOf( typeof( EntityBase ) ) ) rtn = true ;
            if( typeof( IRecord ).IsAssignableFrom( source ) && source != typeof( EntityBase )) rtn = true;
            if( typeof( Attribute2 ).IsAssignableFrom( source ) ) rtn = false;
            return rtn;
        }



        [SecurityCritical]
        public static object GetRunningComObject( string objName )
        {
            object obj = null;
            Guid id;

            try
            {
                // The extended lookup is tried first; any exception from it falls back to the
                // plain lookup, whose own failure propagates to the caller.
                CLSIDFromProgIDEx( objName, out id );
            }
            catch( Exception )
            {
                CLSIDFromProgID( objName, out id );
            }

            // Throws, through PreserveSig, when no active instance is registered for the class ID;
            // on success obj holds the runtime wrapper for the COM object.
            GetActiveObject( ref id, IntPtr.Zero, out obj );
            return obj;
        }


        /// <summary>
        /// Picks a comparer in this order: an entry registered for exactly A, then the first entry
        /// whose key type A is assignable to (in dictionary enumeration order), then a configurable
        /// comparer when the toggle state is visible, and otherwise the default comparer. A stored
        /// value that is not an IEqualityComparer&lt;A&gt; comes back as null through the as casts.
        /// </summary>
        public static IEqualityComparer<A> GetEqualityComparer<A>( this IBindingResolver @this, ToggleState ctx = null ) where A : IEntity
        {
            Type entryType = typeof( A );
            if( @this.Values.ContainsKey( entryType ) ) return @this.Values[ entryType ] as IEqualityComparer<A>;

            var doOnly = @this.Values.Where(c => c.Key.IsAssignableFrom( entryType ));
            if(doOnly.Any()) return doOnly.First().Value as IEqualityComparer<A>;
            else if(ctx != null && ctx.IsVisible) return new ConfigurableEqualityComparer<A>( ctx.Counter.Sampler );
            else return EqualityComparer<A>.Default;
        }



        /// <summary>
        /// Return a list of entries that are attached to the binding. 
        /// </summary>
        public static List<IPairComparer<A>> GetTypedEntries<A>( this IBindingResolver @this ) where A : IEntity
        {
            // Only binding entries that implement IPairComparer<A> for this exact A are returned.
            return @this.Binding.OfType<IPairComparer<A>>().ToList();
        }


        /// <summary>
        /// Resolves members of each of the given types from the passed resources.
        /// </summary>
        public static Dictionary<System.Type, IEnumerable> CollectTypedResults<A>( this IEnumerable<A> resources, List<System.Type> types, IBindingResolver graph = null ) where A : IEntity
        {
            // Null or empty resources, or a null or empty type list, give an empty dictionary
            // rather than null.
            if( !( resources != null && resources.Any() && types != null )) return new Dictionary<System.Type, IEnumerable>();
            if( !types.Any() ) return new Dictionary<System.Type, IEnumerable>();
            Dictionary<System.Type, IEnumerable> rtn = new Dictionary<System.Type, IEnumerable>();
            // The private two-argument generic overload is found by name so it can be closed over
            // each target type at runtime; Single throws unless exactly one method matches.
            var method = typeof( ComInterop ).GetMethods( BindingFlags.Static | BindingFlags.NonPublic ).Single( m => m.Name == StringTable.CollectMethodName() && m.IsGenericMethodDefinition && m.GetParameters().Count() == 2 );

            foreach(var t in types)
            {
                // Closes the overload as <A, t>; for example, a sequence of Folder resources and a
                // target type File become <Folder, File>.
                var current = method.MakeGenericMethod( new System.Type[] { typeof(A), t } );
                var results = current.Invoke( null, new object[] { resources, graph } ) as IList;
                // Types that resolve to nothing are left out, so the dictionary holds only
                // non-empty lists.
                if( results != null && results.Count != 0 ) rtn.Add( t, results );
            }

            return rtn;
        }



        /// <summary>
        /// Resolves members of a given type from the passed resources, 
        /// ignoring all other information.
        /// </summary>
        /// <typeparam name="A">The type of the sequence to pass in.</typeparam>
        /// <typeparam name="a">The type object to resolve.</typeparam>
        private static List<a> CollectTypedResults<A, a>( this IEnumerable<A> resources, IBindingResolver graph) where A : IEntity where a: IEntity
        {
            if( graph != null )
            {
                // Every converter from A to a in the binding contributes, and their outputs are
                // concatenated without removing duplicates; reflection over property values is
                // used only when no converter exists.
                var resolvers = graph.Binding.OfType<IConverter<A, a>>().ToList();
                if( resolvers.Count != 0 )
                {
                    return resolvers.SelectMany( r => r.Transform( resources ) ).ToList();
                }
            }
            //do extraction process manually.

            return ReflectionHelpers.SelectPropertyValues<A, a>( resources ).ToList();
        }



        /// <summary>
        /// Resolves multiple collections of resources simultaneously, merges the groups onto linked types
        /// and orders them by how often their types are linked.
        /// </summary>
        public static List<Tuple<System.Type, MatchMode, IEnumerable<object>>> BuildOrderedGroups( this IEnumerable<IEntity> resources, MatchMode type, IBindingResolver graph )
        {
            // Returns an empty list for null or empty resources or a missing graph.
            if( !( resources != null && resources.Any() && graph != null ) )
            {
                return new List<Tuple<System.Type, MatchMode, IEnumerable<object>>>();
            }
            var resDict = resources.GroupByTypeAndScope( type, graph );
            var groups = resDict.Select( kvp => new Tuple<System.Type, MatchMode, IEnumerable<object>>( kvp.Key.Item1, kvp.Key.Item2, kvp.Value ) ).ToList();
            // Every type that appears as a link target anywhere in the graph's mappings; a group
            // whose type, base type or interface is among them is folded onto that type.
            var linkedTypes = graph.Mappings.Values.SelectMany( l => l ).Distinct();

            int s = 0;
            // Uses a manual index because merging removes entries. For each group, the first of
            // its own type, base types and interfaces that is a link target wins: if no group of
            // that type and mode exists, the group is relabelled; otherwise the two are
            // concatenated at the lower index and the higher one is removed.
            while( s < groups.Count )
            {
                var group = groups[ s ];
                foreach( Type candidate in ReflectionHelpers.GetInterfacesAndBaseTypes( group.Item1 ) )
                {
                    bool found = false;
                    foreach( Type linked in linkedTypes )
                    {
                        if( candidate != linked ) continue;

                        var match = groups.FirstOrDefault( g => g.Item1 == candidate && g.Item2 == group.Item2 );
                        int index = match != null ? groups.IndexOf( match ) : -1;
                        if( index == -1 )
                        {
                            groups[ s ] = new Tuple<System.Type, MatchMode, IEnumerable<object>>( candidate, group.Item2, group.Item3 );
                        }
                        else
                        {
                            var merged = new Tuple<System.Type, MatchMode, IEnumerable<object>>( candidate, groups[ index ].Item2, groups[ index ].Item3.Concat( group.Item3 ) );
                            int low = Math.Min( s, index );
                            int high = Math.Max( s, index );
                            groups[ low ] = merged;
                            groups.RemoveAt( high );
                            // Together with the s++ below, this revisits position s: if the merge
                            // landed at s it is checked again for further folding, and if it
                            // landed earlier, the next group has shifted into s.
                            s--;
                        }
                        found = true;
                        break;
                    }
                    if( found ) break;
                }
                s++;
            }

            var typeOrder = new Dictionary<System.Type, int>();
            // Every group type is seeded here, so typeOrder has a key for each group and the
            // lookup below cannot miss.
            graph.AccumulateTypeCounts( groups.Select( g => g.Item1 ).Distinct(), typeOrder );
            var ordered = groups.OrderByDescending( g => typeOrder[ g.Item1 ] ).ToList();

            for( int i = 0; i < ordered.Count; i++ )
            {
                var current = ordered[ i ];
                for( int j = i + 1; j < ordered.Count; j++ )
                {
                    var other = ordered[ j ];
                    // When a group of one type in the default MatchMode comes before a Contains
                    // group of the same type, the Contains group is moved in front of it.
                    if( current.Item1 == other.Item1 && current.Item2 == default( MatchMode ) && other.Item2 == MatchMode.Contains )
                    {
                        ordered.RemoveAt( j );
                        ordered.Insert( i, other );
                    }
                }
            }
            return ordered;
        }


        /// <summary>
        /// The first visit of a type sets its count to 0 and each later visit adds 1. For groups A
        /// and B where A links to B, A gets 0, the recursion into A's links gives B 0, then the
        /// outer loop reaches B again and raises it to 1, so B sorts before A.
        /// </summary>
        private static void AccumulateTypeCounts( this IBindingResolver @this, IEnumerable<System.Type> types, Dictionary<System.Type, int> counts, HashSet<System.Type> chain = null )
        {
            chain = chain ?? new HashSet<System.Type>();
            foreach( var t in types )
            {
                if( !counts.ContainsKey( t ) ) counts[ t ] = 0;
                else counts[ t ]++;
                // Recurses into the linked types of each type, so indirect links also raise the
                // counts; a type already on the current chain is not entered again, so cyclic
                // mappings end.
                if( !chain.Add( t ) ) continue;
                AccumulateTypeCounts( @this, GetLinkedTypes( @this, t ), counts, chain );
                chain.Remove( t );
            }
        }


        public static List<System.Type> GetLinkedTypes<A>( this IBindingResolver @this )
        {
            return GetLinkedTypes( @this, typeof( A ) );
        }


        /// <summary>
        /// Collects the mapped links for the type, its immediate base type and each interface it
        /// implements, without duplicates; base types further up are not looked up directly.
        /// </summary>
        public static List<System.Type> GetLinkedTypes( this IBindingResolver @this, System.Type type )
        {
            List<System.Type> rtn = new List<System.Type>();
            if( @this.Mappings.ContainsKey( type ) ) rtn.AddRange( @this.Mappings[ type ] );
            if( type.BaseType != null && @this.Mappings.ContainsKey( type.BaseType ) ) rtn.AddRange( @this.Mappings[ type.BaseType ] );
            foreach( var i in type.GetInterfaces() )
            {
                if( @this.Mappings.ContainsKey( i ) ) rtn.AddRange( @this.Mappings[ i ] );
            }
            return rtn.Distinct().ToList();
        }


        public static string GetFilePath( this TextPair @this )
        {
            // A null pair is logged and a fixed fallback text is returned instead of a path.
            if( @this == null ) { Logger.RuntimeError( StringTable.Text177() ); return StringTable.Text010(); }
            // SecondaryText is the directory and PrimaryText the name, so "docs" and "a.txt" give
            // "docs\a.txt" on Windows; if PrimaryText is rooted, Path.Combine returns it alone.
            return Path.Combine( @this.SecondaryText, @this.PrimaryText );
        }


        /// <summary>
        /// Groups the resources by their type and the given match mode, and adds the members resolved from each group. 
        /// </summary>
        public static Dictionary<Tuple<System.Type, MatchMode>, List<IEntity>> GroupByTypeAndScope( this IEnumerable<IEntity> resources, MatchMode type, IBindingResolver graph )
        {
            // Each runtime type forms one group under the given mode; its members are then cast to
            // that runtime type so that the dynamic call binds AccumulateResults with the concrete
            // type as A.
            var resourcesGrouped = resources.GroupBy( r => r.GetType() );
            var resDict   = new Dictionary<Tuple<System.Type, MatchMode>, List<IEntity>>();

            foreach(var grp in resourcesGrouped)
            {
                var key = new Tuple<System.Type, MatchMode>( grp.Key, type );
                if( resDict.ContainsKey( key ) )
                    resDict[ key ].AddRange( grp.Cast<IEntity>() );
                else
                    resDict[ key ] = grp.Cast<IEntity>().ToList();

                // Enumerable.Cast is static, so the first Invoke argument is ignored and the
                // sequence travels in the argument array.
                var m = typeof( Enumerable ).GetMethod( "Cast" ).MakeGenericMethod( grp.Key );
                var e = m.Invoke( grp, new object[] { grp } );

                // Linked results are filed under Exact when grouping in Contains mode, and under
                // the same mode otherwise.
                MatchMode cvr = ( type == MatchMode.Contains ) ? MatchMode.Exact : type ;

                ComInterop.AccumulateResults( ( dynamic )e, resDict, cvr, graph );
            }

            return resDict;
        }


        /// <summary>
        /// Resolves a collection of resources of differing types. 
        /// </summary>
        private static void AccumulateResults<A>( this IEnumerable<A> resources, Dictionary<Tuple<System.Type, MatchMode>, List<IEntity>> resDict, MatchMode type, IBindingResolver graph ) where A : IEntity
        {
            // A is the runtime element type chosen by the dynamic call, so links are looked up for
            // the concrete resource type.
            List<System.Type> linkedTypes = graph.GetLinkedTypes<A>();

            Dictionary<System.Type, IEnumerable> results = resources.CollectTypedResults( linkedTypes, graph );  // resolved type, members of that type

            foreach( var kvp in results )
            {
                var key = new Tuple<System.Type, MatchMode>( kvp.Key, type );
                var known = resDict.ContainsKey( key ) ? resDict[ key ] : new List<IEntity>();
                // Computed before the dictionary is extended, so it holds only members not yet
                // recorded under this key, even though the whole result is appended.
                var fresh = kvp.Value.Cast<IEntity>().Where( r => !known.Contains( r ) ).ToList();
                if( resDict.ContainsKey( key ) )
                    resDict[ key ].AddRange( kvp.Value.Cast<IEntity>() );
                else
                    resDict[ key ] = kvp.Value.Cast<IEntity>().ToList();

                // Newly resolved members are resolved again through their own linked types, so the
                // dictionary collects the whole chain of linked members.
                if( fresh.Count == 0 ) continue;
                // Casts the new members to the resolved type so that the recursive dynamic call
                // binds A to it; recursion ends once a pass finds no new members.
                var typedFresh = typeof( Enumerable ).GetMethod( "Cast" ).MakeGenericMethod( kvp.Key ).Invoke( null, new object[] { fresh } );
                ComInterop.AccumulateResults( ( dynamic )typedFresh, resDict, type, graph );
            }
        }


        /// <summary>
        /// Moves groups of the graph's priority types to the front. Priorities are walked from last
        /// to first and each one's groups go to index 0, so with priorities [X, Y] Y's groups move
        /// first and X's end up in front of them. Without a graph, groups or priority types the
        /// same list is returned; otherwise a reordered copy.
        /// </summary>
        public static List<Tuple<System.Type, MatchMode, IEnumerable<object>>> MoveTypesToFront( this List<Tuple<System.Type, MatchMode, IEnumerable<object>>> groups, MatchMode type, IBindingResolver graph )
        {
            List<System.Type> priority = graph != null ? graph.Types : null;
            if( !( groups != null && groups.Count != 0 && priority != null ) || priority.Count == 0 ) return groups;

            var rtn = groups.ToList();
            for( int n = priority.Count - 1; n >= 0; n-- )
            {
                System.Type t = priority[ n ];
                int moved = 0;
                // Scans back from the end; after a move, p++ makes the loop read the same index
                // again, which now holds the element that stood before the moved one. The loop
                // stops at Math.Max(moved, 1), so index 0 is never examined.
                for( int p = rtn.Count - 1; p >= Math.Max( moved, 1 ); p-- )
                {
                    if( rtn[ p ].Item1 == t )
                    {
                        var item = rtn[ p ];
                        rtn.RemoveAt( p );
                        rtn.Insert( 0, item );
                        moved++;
                        p++;
                    }
                }
            }
            return rtn;
        }


        public static bool HasRegisteredType( this IEntity @this, System.Type type )
        {
            // A null entity returns false without logging, while a null type is logged.
            if( @this is null ) return false;

            if( type is null ) { Logger.RuntimeError( StringTable.Text178() ); return false; }

            Attribute2 found;
            // Looks up an attribute of the given type on the entity's Origin; the outcome depends
            // only on whether found is non-null, and the return value of TryFindAttribute is not
            // used.
            Cloner.TryFindAttribute( @this.Origin, type, out found );

            return found != null;
        }
    }
}
