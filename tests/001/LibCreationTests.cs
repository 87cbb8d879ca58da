using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using App.Binding;
using App.Contracts3;
using App.Creation;
using Models5;
using Repositories;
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

        public class Fitting : EntityBase { }
        public class Elbow : Fitting { }
        public class LongElbow : Elbow { }
        public class Support : EntityBase { }

        class LinkRepository : EntityRepositoryBase
        {
            protected override IEnumerable<IEntity> QueryEntities(Type type, IList keys, ToggleState state = null) => new List<IEntity>();
            protected override int DeleteEntities(Type type, IEnumerable<object> keys, ToggleState state = null) => 0;
        }

        [Fact]
        public void ResourcesAreGroupedUnderTheirLinkedBaseTypeWhenTheMappingsFormACycle()
        {
            // Fittings link to supports and supports back to fittings.
            var repository = new LinkRepository();
            repository.Hierarchy[typeof(Fitting)] = new List<Type> { typeof(Support) };
            repository.Hierarchy[typeof(Support)] = new List<Type> { typeof(Fitting) };
            var elbow = new LongElbow();

            var group = Assert.Single(new List<IEntity> { elbow }.BuildOrderedGroups(MatchMode.Exact, repository));

            Assert.Equal(typeof(Fitting), group.Item1);
            Assert.Same(elbow, Assert.Single(group.Item3));
        }
    }
}
