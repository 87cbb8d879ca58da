using App.Contracts3;
using App.Creation;
using Xunit;

namespace Tests.Part001
{
    public class Part001LibCreationTests
    {
        public class Weight : IValueHolder
        {
            public object Value { get; set; }
        }

        [Fact]
        public void ValuesAttachedAsComponentsAreResolvedByTheirHolderType()
        {
            var entity = new EntityBase();
            entity.AttachComponent(typeof(Weight), 12.5);

            Assert.Equal(12.5, entity.ResolveObject(typeof(Weight)));
            Assert.Equal(12.5, entity.ResolveTyped<double>(typeof(Weight)));
            // A type that is no value holder is refused.
            Assert.Null(entity.ResolveObject(typeof(string)));
        }
    }
}
