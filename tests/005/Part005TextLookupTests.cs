using System;
using CurveIntersections;
using Xunit;

namespace Tests.Part005
{
    public class Part005TextLookupTests
    {
        /// <summary>
        /// The lower-case lookup folds the case of its keys only: a stored value is found again,
        /// in its own case, by the reverse lookup.
        /// </summary>
        [Fact]
        public void ReverseLookupFindsAValueWithCapitals()
        {
            var type = typeof(RoutePlanner).Assembly.GetType("TextHelpers.LowerCaseLookup");
            object lookup = Activator.CreateInstance(type, true);
            type.GetMethod("Add").Invoke(lookup, new object[] { "Key", "Value" });

            Assert.Equal("key", type.GetMethod("Find").Invoke(lookup, new object[] { "Value" }));
        }
    }
}
