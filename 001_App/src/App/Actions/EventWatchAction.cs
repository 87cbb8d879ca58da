/*
 * Queries items from a repository and re-notifies the node when that repository reports a change.
 * Run looks at the first argument before the normal evaluation: if it is a repository whose
 * Identifier differs from the last one seen, Run registers OnChanged on it and stores that
 * identifier, and OnChanged raises OnNotified. QueryItems converts the entity, resolves the
 * session, and wraps Resolve in EnableInsert and DisableInsert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Binding;
using ComputeNodes;
using Diagnostics;
using Repositories;
using Resources;

namespace App.Actions
{
    public class EventWatchAction : NodeBase
    {
        public override System.Drawing.Bitmap Icon { get; protected set; }
        public override Guid NodeId { get; protected set; }
        public override string Namespace { get; protected set; }

        /// <summary>
        /// Holds the Identifier of the repository most recently subscribed to, so the change
        /// handler is added once for each new identifier rather than on every run.
        /// </summary>
        private Guid LastIdentifier = new Guid();

        public override object Run(List<object> arguments)
        {
            // Arguments whose first element is not a repository skip the subscription and go
            // straight to the normal evaluation.
            if (arguments.Count > 0 && arguments[0] is EntityRepositoryBase repository)
            {
                var identifier = repository.Identifier;
                if (identifier != LastIdentifier)
                {
                    LastIdentifier = identifier;
                    repository.AddChangedHandler(OnChanged);
                }
            }

            return base.Run(arguments);
        }

        protected override bool ShouldRecompute(List<object> arguments, ref object extra)
        {
            return (bool)arguments.Last();
        }

        public static IEnumerable<object> QueryItems(EntityRepositoryBase repository,
            object entity = null, BindMode mode = BindMode.Default, ToggleState session = null, bool valid = false)
        {
            // An input marked not valid gives an empty list, while a failed conversion, resolve or
            // enable step gives null, so callers can tell the two cases apart.
            if (!valid)
                return new List<object>();

            if (!repository.TryConvertToEntity(entity, out var config))
            {
                Logger.Error(StringTable.InvalidEntityMessage());
                return null;
            }

            if (!repository.ResolveSession(session, out var session_))
            {
                Logger.Error(StringTable.InvalidContextMessage());
                return null;
            }

            if (!repository.EnableInsert(config, mode, session_))
            {
                Logger.Error(StringTable.InsertNotAllowedMessage());
                return null;
            }

            var items = repository.Resolve(config, mode, session_);
            if (!repository.DisableInsert(config, mode, session_))
                Logger.Warning(StringTable.InsertNotRestoredMessage());

            return items;
        }

        private void OnChanged(object sender, EventArgs e) => OnNotified();
    }
}
