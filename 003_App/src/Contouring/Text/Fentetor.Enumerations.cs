/*
 * Returns strings by number through one-line static accessors on the partial StringTable class,
 * and declares delegate, interface, enum and constant types that have no logic of their own. Each
 * accessor reads the CachedStrings slot matching its own number and, only when that slot is null,
 * calls DecodeAndCache with that number and two integers. CachedStrings is the only shared state
 * these accessors touch directly, and they need no call order. The remaining declarations are
 * contracts for registrations, relation converters, pipeline filters, indexed lookup and message
 * display, plus enums and numeric tolerance constants.
 */
using System;
using System.Collections.Generic;

namespace Contouring.Text
{
    internal partial class StringTable
    {
        /// <summary>
        /// Sets the pattern for every accessor below. The ?? operator returns CachedStrings[5185]
        /// whenever it is non-null and calls DecodeAndCache only otherwise, so how cheap later
        /// calls are depends on whether DecodeAndCache stores into that slot. The first argument
        /// matches both the array index and the number in the method name; an entry where they
        /// differ would read one slot but pass another number on.
        /// </summary>
        public static string ResolveString5185() => CachedStrings[5185] ?? DecodeAndCache(5185, 242383, 22);
        /// <summary>
        /// Across this whole block, the second argument of each call equals the previous call's
        /// second plus third argument. Here 242383 + 22 = 242405, and for ResolveString5188 it is
        /// 242405 + 80 = 242485. Inserting, removing or resizing an entry therefore means shifting
        /// every later second argument by the same amount to keep the chain intact.
        /// </summary>
        public static string ResolveString5186() => CachedStrings[5186] ?? DecodeAndCache(5186, 242405, 80);
        public static string ResolveString5187() => CachedStrings[5187] ?? DecodeAndCache(5187, 242485, 60);
        public static string ResolveString5188() => CachedStrings[5188] ?? DecodeAndCache(5188, 242545, 35);
        public static string ResolveString5189() => CachedStrings[5189] ?? DecodeAndCache(5189, 242580, 69);
        public static string ResolveString5190() => CachedStrings[5190] ?? DecodeAndCache(5190, 242649, 51);
        public static string ResolveString5191() => CachedStrings[5191] ?? DecodeAndCache(5191, 242700, 34);
        public static string ResolveString5192() => CachedStrings[5192] ?? DecodeAndCache(5192, 242734, 3);
        public static string ResolveString5193() => CachedStrings[5193] ?? DecodeAndCache(5193, 242737, 75);
        public static string ResolveString5194() => CachedStrings[5194] ?? DecodeAndCache(5194, 242812, 5);
        public static string ResolveString5195() => CachedStrings[5195] ?? DecodeAndCache(5195, 242817, 50);
        public static string ResolveString5196() => CachedStrings[5196] ?? DecodeAndCache(5196, 242867, 85);
        public static string ResolveString5197() => CachedStrings[5197] ?? DecodeAndCache(5197, 242952, 9);
        public static string ResolveString5198() => CachedStrings[5198] ?? DecodeAndCache(5198, 242961, 16);
        public static string ResolveString5199() => CachedStrings[5199] ?? DecodeAndCache(5199, 242977, 10);
        public static string ResolveString5200() => CachedStrings[5200] ?? DecodeAndCache(5200, 242987, 6);
        public static string ResolveString5201() => CachedStrings[5201] ?? DecodeAndCache(5201, 242993, 21);
        public static string ResolveString5202() => CachedStrings[5202] ?? DecodeAndCache(5202, 243014, 57);
        public static string ResolveString5203() => CachedStrings[5203] ?? DecodeAndCache(5203, 243071, 18);
        public static string ResolveString5204() => CachedStrings[5204] ?? DecodeAndCache(5204, 243089, 20);
        public static string ResolveString5205() => CachedStrings[5205] ?? DecodeAndCache(5205, 243109, 5);
        public static string ResolveString5206() => CachedStrings[5206] ?? DecodeAndCache(5206, 243114, 7);
        public static string ResolveString5207() => CachedStrings[5207] ?? DecodeAndCache(5207, 243121, 5);
        public static string ResolveString5208() => CachedStrings[5208] ?? DecodeAndCache(5208, 243126, 8);
        public static string ResolveString5209() => CachedStrings[5209] ?? DecodeAndCache(5209, 243134, 18);
        public static string ResolveString5210() => CachedStrings[5210] ?? DecodeAndCache(5210, 243152, 6);
        public static string ResolveString5211() => CachedStrings[5211] ?? DecodeAndCache(5211, 243158, 5);
        public static string ResolveString5212() => CachedStrings[5212] ?? DecodeAndCache(5212, 243163, 4);
        public static string ResolveString5213() => CachedStrings[5213] ?? DecodeAndCache(5213, 243167, 8);
        public static string ResolveString5214() => CachedStrings[5214] ?? DecodeAndCache(5214, 243175, 17);
        public static string ResolveString5215() => CachedStrings[5215] ?? DecodeAndCache(5215, 243192, 5);
        public static string ResolveString5216() => CachedStrings[5216] ?? DecodeAndCache(5216, 243197, 9);
        public static string ResolveString5217() => CachedStrings[5217] ?? DecodeAndCache(5217, 243206, 18);
        public static string ResolveString5218() => CachedStrings[5218] ?? DecodeAndCache(5218, 243224, 11);
        public static string ResolveString5219() => CachedStrings[5219] ?? DecodeAndCache(5219, 243235, 3);
        public static string ResolveString5220() => CachedStrings[5220] ?? DecodeAndCache(5220, 243238, 7);
        public static string ResolveString5221() => CachedStrings[5221] ?? DecodeAndCache(5221, 243245, 5);
        public static string ResolveString5222() => CachedStrings[5222] ?? DecodeAndCache(5222, 243250, 3);
        public static string ResolveString5223() => CachedStrings[5223] ?? DecodeAndCache(5223, 243253, 5);
        public static string ResolveString5224() => CachedStrings[5224] ?? DecodeAndCache(5224, 243258, 9);
        public static string ResolveString5225() => CachedStrings[5225] ?? DecodeAndCache(5225, 243267, 18);
        public static string ResolveString5226() => CachedStrings[5226] ?? DecodeAndCache(5226, 243285, 6);
        public static string ResolveString5227() => CachedStrings[5227] ?? DecodeAndCache(5227, 243291, 3);
        public static string ResolveString5228() => CachedStrings[5228] ?? DecodeAndCache(5228, 243294, 10);
        public static string ResolveString5229() => CachedStrings[5229] ?? DecodeAndCache(5229, 243304, 6);
        public static string ResolveString5230() => CachedStrings[5230] ?? DecodeAndCache(5230, 243310, 7);
        public static string ResolveString5231() => CachedStrings[5231] ?? DecodeAndCache(5231, 243317, 16);
        public static string ResolveString5232() => CachedStrings[5232] ?? DecodeAndCache(5232, 243333, 7);
        public static string ResolveString5233() => CachedStrings[5233] ?? DecodeAndCache(5233, 243340, 16);
        public static string ResolveString5234() => CachedStrings[5234] ?? DecodeAndCache(5234, 243356, 18);
        public static string ResolveString5235() => CachedStrings[5235] ?? DecodeAndCache(5235, 243374, 27);
        public static string ResolveString5236() => CachedStrings[5236] ?? DecodeAndCache(5236, 243401, 8);
        public static string ResolveString5237() => CachedStrings[5237] ?? DecodeAndCache(5237, 243409, 17);
        public static string ResolveString5238() => CachedStrings[5238] ?? DecodeAndCache(5238, 243426, 3);
        public static string ResolveString5239() => CachedStrings[5239] ?? DecodeAndCache(5239, 243429, 2);
        public static string ResolveString5240() => CachedStrings[5240] ?? DecodeAndCache(5240, 243431, 3);
        public static string ResolveString5241() => CachedStrings[5241] ?? DecodeAndCache(5241, 243434, 2);
        public static string ResolveString5242() => CachedStrings[5242] ?? DecodeAndCache(5242, 243436, 5);
        public static string ResolveString5243() => CachedStrings[5243] ?? DecodeAndCache(5243, 243441, 6);
        public static string ResolveString5244() => CachedStrings[5244] ?? DecodeAndCache(5244, 243447, 4);
        public static string ResolveString5245() => CachedStrings[5245] ?? DecodeAndCache(5245, 243451, 6);
        public static string ResolveString5246() => CachedStrings[5246] ?? DecodeAndCache(5246, 243457, 8);
        public static string ResolveString5247() => CachedStrings[5247] ?? DecodeAndCache(5247, 243465, 3);
        public static string ResolveString5248() => CachedStrings[5248] ?? DecodeAndCache(5248, 243468, 7);
        public static string ResolveString5249() => CachedStrings[5249] ?? DecodeAndCache(5249, 243475, 5);
        public static string ResolveString5250() => CachedStrings[5250] ?? DecodeAndCache(5250, 243480, 11);
        public static string ResolveString5251() => CachedStrings[5251] ?? DecodeAndCache(5251, 243491, 20);
        public static string ResolveString5252() => CachedStrings[5252] ?? DecodeAndCache(5252, 243511, 11);
        public static string ResolveString5253() => CachedStrings[5253] ?? DecodeAndCache(5253, 243522, 14);
        public static string ResolveString5254() => CachedStrings[5254] ?? DecodeAndCache(5254, 243536, 23);
        public static string ResolveString5255() => CachedStrings[5255] ?? DecodeAndCache(5255, 243559, 20);
        public static string ResolveString5256() => CachedStrings[5256] ?? DecodeAndCache(5256, 243579, 10);
        public static string ResolveString5257() => CachedStrings[5257] ?? DecodeAndCache(5257, 243589, 19);
        public static string ResolveString5258() => CachedStrings[5258] ?? DecodeAndCache(5258, 243608, 2);
        public static string ResolveString5259() => CachedStrings[5259] ?? DecodeAndCache(5259, 243610, 4);
        public static string ResolveString5260() => CachedStrings[5260] ?? DecodeAndCache(5260, 243614, 3);
        public static string ResolveString5261() => CachedStrings[5261] ?? DecodeAndCache(5261, 243617, 2);
        /// <summary>
        /// The chain also holds for the smallest third argument in the block: 243619 + 1 = 243620
        /// on the next accessor.
        /// </summary>
        public static string ResolveString5262() => CachedStrings[5262] ?? DecodeAndCache(5262, 243619, 1);
        public static string ResolveString5263() => CachedStrings[5263] ?? DecodeAndCache(5263, 243620, 3);
        public static string ResolveString5264() => CachedStrings[5264] ?? DecodeAndCache(5264, 243623, 9);
        public static string ResolveString5265() => CachedStrings[5265] ?? DecodeAndCache(5265, 243632, 3);
        public static string ResolveString5266() => CachedStrings[5266] ?? DecodeAndCache(5266, 243635, 12);
        public static string ResolveString5267() => CachedStrings[5267] ?? DecodeAndCache(5267, 243647, 5);
        /// <summary>
        /// The chain ends here at 243652 + 4 = 243656, which is the second argument an accessor
        /// appended after this one would need.
        /// </summary>
        public static string ResolveString5268() => CachedStrings[5268] ?? DecodeAndCache(5268, 243652, 4);
    }
}

/// <summary>
/// Unlike System.Func, this delegate takes its eighth argument by reference. The target may
/// therefore reassign the caller's variable, and the caller must pass an assignable variable with
/// ref.
/// </summary>
internal delegate TResult TransformFunc<T1, T2, T3, T4, T5, T6, T7, T8, TResult>(T1 arg1, T2 arg2, T3 arg3, T4 arg4, T5 arg5, T6 arg6, T7 arg7, ref T8 arg8);

/// <summary>
/// Same shape, with four by-value arguments and a fifth passed by ref.
/// </summary>
internal delegate TResult ReferenceTransform<T1, T2, T3, T4, T5, TResult>(T1 arg1, T2 arg2, T3 arg3, T4 arg4, ref T5 arg5);

namespace PipelineContracts
{
    public interface IPipelineFilter : Configuration.IRegistrationBase
    {
        /// <summary>
        /// Input and output are both plain sequences of IResettable, so one filter's result can be
        /// passed straight to the next; whether results are computed lazily depends on each
        /// implementation.
        /// </summary>
        System.Collections.Generic.IEnumerable<App.Core.IResettable> Filter(System.Collections.Generic.IEnumerable<App.Core.IResettable> items);
    }
}

namespace Charts.Data
{
    public interface SeriesResult : App.Core.IValued
    {
        string Caption { get; set; }
    }
}

namespace Configuration
{
    /// <summary>
    /// The in modifier makes T contravariant. A Registration&lt;App.Core.IResettable&gt; can
    /// therefore be assigned where a Registration of a more derived reference type is expected,
    /// since it accepts any IResettable. Compare returns nothing, so any outcome is kept by the
    /// implementer.
    /// </summary>
    public interface Registration<in T> : IRegistrationBase where T : App.Core.IResettable
    {
        void Compare(T first, T second);
    }

    /// <summary>
    /// TSource is contravariant and TResult covariant. A converter from a base source type to a
    /// derived result type can stand in for one declared with a more derived source and a more
    /// general result, but only when the type arguments are reference types.
    /// </summary>
    public interface RelationRegistration<in TSource, out TResult> : IRegistrationBase where TSource : App.Core.IResettable where TResult : App.Core.IResettable
    {
        System.Collections.Generic.IEnumerable<TResult> Convert(System.Collections.Generic.IEnumerable<TSource> items);
    }

    public enum ItemFlag
    {
        /// <summary>
        /// The only member, 0, so ItemFlag.Default is also default(ItemFlag).
        /// </summary>
        Default,
    }

    public interface Registry2
    {
        System.Type ItemType { get; }
        UniqueSet Owner { get; }
        System.Collections.Generic.Dictionary<System.Type, object> Attributes { get; }
        System.Collections.Generic.Dictionary<System.Type, System.Collections.Generic.List<System.Type>> Relations { get; }
        System.Collections.Generic.List<System.Type> Children { get; }
        System.Guid Identifier { get; }
        /// <summary>
        /// Optional parameter defaults are fixed at each call site from the declaration the caller
        /// sees. A call through Registry2 uses Scope.End and null options even if an implementing
        /// class declares different defaults, and changing these defaults takes effect only where
        /// callers are recompiled.
        /// </summary>
        System.Collections.Generic.List<object> FilterItems(System.Collections.Generic.IEnumerable<object> items, string text = "", Scope scope = Scope.End, ConnectionOptions options = null);
        System.Collections.Generic.IEnumerable<object> GetItems(Components.ComponentBase component, ItemFlag flag = ItemFlag.Default, ConnectionOptions options = null);
        bool IsMatch(Registry2 other, Components.ComponentBase component, ItemFlag flag = ItemFlag.Default, ConnectionOptions options = null, Scope scope = Scope.End, ConnectionOptions scopeOptions = null);
        int CountItems(Components.ComponentBase component, ConnectionOptions options = null);
        App.Core.Pair<System.Collections.Generic.List<object>, bool> ValidateItems(ILabeled labeled, ConnectionOptions options = null);
    }

    /// <summary>
    /// Values run from None = 0 to End = 6; the optional parameters of Registry2 default to End,
    /// not to the enum's default None.
    /// </summary>
    public enum Scope
    {
        None,
        First,
        Last,
        Next,
        Previous,
        Start,
        End,
    }
}

namespace MessageContracts
{
    public interface IMessageBox
    {
        /// <summary>
        /// Takes the WPF MessageBoxButton and MessageBoxImage enums and returns the
        /// MessageBoxResult naming the button that closed the box. Callers can depend on this
        /// interface instead of showing a window directly.
        /// </summary>
        System.Windows.MessageBoxResult ShowMessage(string message, string caption, System.Windows.MessageBoxButton buttons, System.Windows.MessageBoxImage icon);
    }
}

namespace PageLayouts
{
    public enum UnitKind
    {
        Low,
        Medium,
        High,
    }
}

namespace Geometry.Model
{
    /// <summary>
    /// All four are const, so their values are copied into each consuming assembly at compile time,
    /// and changing one needs those assemblies rebuilt. SnapTolerance equals DefaultTolerance at
    /// 1e-06. PreciseTolerance is a thousand times tighter than that, and LooseTolerance a thousand
    /// times looser.
    /// </summary>
    public static class Tolerances
    {
        public const double PreciseTolerance = 1e-09;
        public const double DefaultTolerance = 1e-06;
        public const double LooseTolerance = 0.001;
        public const double SnapTolerance = 1e-06;
    }
}

namespace App.Models2
{
    public interface IIndexedSource : App.Core.IValued
    {
        /// <summary>
        /// Every lookup takes an int index alongside a type argument; what the index selects and
        /// what happens outside its range are left to implementers.
        /// </summary>
        T GetAt<T>(int index);
        System.Collections.Generic.List<T> GetRange<T>(int index);
        System.Collections.Generic.List<System.Collections.Generic.List<T>> GetGroups<T>(int index);
        System.Collections.Generic.List<object> GetAll(int index);
        bool Contains<T>(int index, T value);
        /// <summary>
        /// ContainsAll takes a flat sequence of values, whereas ContainsAny takes a sequence of
        /// sequences.
        /// </summary>
        bool ContainsAll<T>(int index, System.Collections.Generic.IEnumerable<T> values);
        bool ContainsAny<T>(int index, System.Collections.Generic.IEnumerable<System.Collections.Generic.IEnumerable<T>> values);
    }
}
