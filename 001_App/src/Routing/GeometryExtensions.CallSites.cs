/*
 * Keeps dynamic call sites in two static holder classes that have the same four delegate shapes:
 * an object in and an object out, an object and an int in with an object out, and an object in
 * with an int out.
 */
namespace Routing
{
    public static partial class GeometryExtensions
    {
        private static class CallSiteCacheOne
        {
            /// <summary>
            /// These fields start null, so a caller must create each site with
            /// CallSite&lt;T&gt;.Create and a binder before calling its Target; after that, the
            /// site caches the binding it resolved for the runtime types it has seen.
            /// </summary>
            public static global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object>> ObjectCallSite;
            public static global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, int, object>> ObjectIntCallSite;
            public static global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object>> ObjectValueCallSite;
            public static global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, int>> ObjectToIntCallSite;
        }

        private static class CallSiteCacheTwo
        {
            /// <summary>
            /// These are separate site instances with the same signatures as CallSiteCacheOne, so
            /// their binding caches do not mix with the caches of that class.
            /// </summary>
            public static global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object>> LookupObjectSite;
            public static global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, int, object>> LookupIndexSite;
            public static global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, object>> LookupValueSite;
            public static global::System.Runtime.CompilerServices.CallSite<global::System.Func<global::System.Runtime.CompilerServices.CallSite, object, int>> LookupIntSite;
        }
    }
}
