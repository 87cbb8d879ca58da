using System.Collections;
using System.Collections.Generic;
using App.Contracts3;

namespace Repositories
{
    /// <summary>
    /// A composite item handed to a repository: its parts are stored in its place
    /// (EntityRepositoryBase.ToEntities expands it through Cloner.ExpandComposite).
    /// </summary>
    public interface ICompositeItem : IEnumerable { }
}

namespace RepositoryTransforms
{
    /// <summary>
    /// A transform a repository applies, in the order of its Options, to the entities it is about
    /// to store.
    /// </summary>
    public interface IEntityTransform
    {
        IEnumerable<IEntity> Transform(IEnumerable<IEntity> entities);
    }
}
