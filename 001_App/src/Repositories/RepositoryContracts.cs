using System.Collections;
using System.Collections.Generic;
using App.Contracts3;

namespace Repositories
{
    /// <summary>
    /// A composite item handed to a repository: its parts are stored in its place
    /// (EntityRepositoryBase.ToEntities expands it through Cloner.x900689db8e06a068).
    /// </summary>
    public interface Go : IEnumerable { }
}

namespace x0c47c181bd8e39f0
{
    /// <summary>
    /// A transform a repository applies, in the order of its Options, to the entities it is about
    /// to store.
    /// </summary>
    public interface Gl
    {
        IEnumerable<IEntity> xd8418929971201dc(IEnumerable<IEntity> entities);
    }
}
