/*
 * Declares the binding contracts: a resolver exposing its model type, binding set, per-type values
 * and type mappings, with operations to collect, resolve, bind, count and evaluate. The match and
 * bind mode enums supply those operations' options, and two variant interfaces convert and compare
 * entities.
 */
namespace App.Binding {
    using System;
    using System.Collections.Generic;
    using App.Contracts3;
    using ErrorCode = App.Codes.ErrorCode;
    
    
    /// <summary>
    /// Default is the only bind mode, so every BindMode parameter below has one possible value.
    /// </summary>
    public enum BindMode {
        
        Default = 0,
    }
    
    public interface IBindingResolver {
        
        System.Type ModelType {
            get;
        }
        
        EquatableSet Binding {
            get;
        }
        
        System.Collections.Generic.Dictionary<System.Type, object> Values {
            get;
        }
        
        System.Collections.Generic.Dictionary<System.Type, System.Collections.Generic.List<System.Type>> Mappings {
            get;
        }
        
        System.Collections.Generic.List<System.Type> Types {
            get;
        }
        
        System.Guid Id {
            get;
        }
        
        /// <summary>
        /// Callers that omit the optional arguments get an empty filter string, Wildcard matching
        /// and a null toggle state.
        /// </summary>
        System.Collections.Generic.List<object> Collect(System.Collections.Generic.IEnumerable<object> items, string filter = "", MatchMode matchMode = MatchMode.Wildcard, ToggleState state = null);
        
        System.Collections.Generic.IEnumerable<object> Resolve(Models5.ConfigBase config, BindMode mode = BindMode.Default, ToggleState state = null);
        
        /// <summary>
        /// TryBind takes two toggle states: state follows mode in the parameter list, and
        /// matchState follows matchMode.
        /// </summary>
        bool TryBind(IBindingResolver other, Models5.ConfigBase config, BindMode mode = BindMode.Default, ToggleState state = null, MatchMode matchMode = MatchMode.Wildcard, ToggleState matchState = null);
        
        int CountMatches(Models5.ConfigBase config, ToggleState state = null);
        
        App.Contracts3.PairHolder<System.Collections.Generic.List<object>, bool> Evaluate(DataNode node, ToggleState state = null);
    }
    
    public enum MatchMode {
        
        Exact = 0,
        
        Prefix = 1,
        
        Suffix = 2,
        
        Contains = 3,
        
        Fuzzy = 4,
        
        Regex = 5,
        
        Wildcard = 6,
    }
    
    /// <summary>
    /// TSource is contravariant and TResult covariant, so a converter from a base source type to a
    /// derived result type can stand in where a converter from a derived source to a base result is
    /// expected.
    /// </summary>
    public interface IConverter<in TSource, out TResult> : IBindingBase where TSource : App.Contracts3.IEntity where TResult : App.Contracts3.IEntity {
        
        System.Collections.Generic.IEnumerable<TResult> Transform(System.Collections.Generic.IEnumerable<TSource> items);
    }
    
    /// <summary>
    /// T is contravariant, so a comparer for a base entity type can be used where a comparer for a
    /// derived type is expected.
    /// </summary>
    public interface IPairComparer<in T> : IBindingBase where T : App.Contracts3.IEntity {
        
        void Compare(T first, T second);
    }
}
