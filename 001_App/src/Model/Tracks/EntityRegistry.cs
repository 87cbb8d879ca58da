using System;
using System.Collections.Generic;
using System.Diagnostics;
using App.Contracts3;

namespace Model.Tracks
{
    /// <summary>
    /// Lookup of entities by Guid, plus a separate list of relations.
    /// </summary>
    public class EntityRegistry : EntityBase
    {
        #region Private Fields

        /// <summary>
        /// Gets /sets reference of <see cref="IEntity"/> elements against its Guid 
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Dictionary<Guid, IEntity> entities = new Dictionary<Guid, IEntity>();

        /// <summary>
        /// Gets and sets the attachments - Intentionally EMPTY on construction
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<ILinkedItem> relations = new List<ILinkedItem>();
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets /sets reference of <see cref="IEntity"/> elements against its Guid 
        /// </summary>

        public virtual Dictionary<Guid, IEntity> Entities
        {
            // Keyed by Guid, so adding a second entity with the same Guid through Add throws.
            get => entities;
            set => entities = value;
        }

        /// <summary>
        /// Gets and sets the attachments - Intentionally EMPTY on construction
        /// </summary>

        public virtual List<ILinkedItem> Relations
        {
            get => relations;
            set => relations = value;
        }
        #endregion
    }
}
