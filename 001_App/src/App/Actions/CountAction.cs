/*
 * Counts entity matches in a repository as a compute node. CountMatches casts the entity, resolves
 * a batch, turns discard on, counts, and then turns discard off again. ShouldRecompute just
 * returns the last argument cast to bool.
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
    public class CountAction : NodeBase
    {
        public override System.Drawing.Bitmap Icon { get; protected set; }
        public override Guid NodeId { get; protected set; }
        public override string Namespace { get; protected set; }

        protected override bool ShouldRecompute(List<object> arguments, ref object extra)
        {
            return (bool)arguments.Last();
        }

        public static int CountMatches(EntityRepositoryBase repository, object entity = null,
            ToggleState batch = null, bool valid = false)
        {
            // When valid is false, this returns 0 without logging anything.
            if (!valid)
                return 0;

            if (!repository.TryCastEntity(entity, out var config))
            {
                Logger.Error(StringTable.InvalidEntityMessage());
                return 0;
            }

            if (!repository.ResolveBatch(batch, out var batch_))
            {
                Logger.Error(StringTable.InvalidContextMessage());
                return 0;
            }

            if (!repository.EnableDiscard(config, batch_))
            {
                Logger.Error(StringTable.DiscardNotAllowedMessage());
                return 0;
            }

            // Every failure path, and a false valid flag, also yields 0, so a count of 0 alone
            // cannot tell "no matches" apart from "not counted"; only the logged error can.
            var count = repository.CountMatches(config, batch_);
            if (!repository.DisableDiscard(config, batch_))
                Logger.Warning(StringTable.DiscardNotRestoredMessage());
            return count;
        }
    }
}
