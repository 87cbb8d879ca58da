/*
 * Wraps a repository collection filter as a compute node. FilterAndVerify resolves the transaction
 * and the match mode, turns deletion on around Collect, turns it off again, and returns the
 * collected items with a count check. ShouldRecompute casts the last argument to bool to decide
 * whether to evaluate, and clears the flag of an existing pair output when that argument is false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Binding;
using App.Contracts3;
using ComputeNodes;
using Diagnostics;
using Repositories;
using Resources;

namespace App.Actions
{
    public class CollectionCompareAction : NodeBase
    {
        public override System.Drawing.Bitmap Icon { get; protected set; }
        public override Guid NodeId { get; protected set; }
        public override string Namespace { get; protected set; }

        protected override bool ShouldRecompute(List<object> arguments, ref object extra)
        {
            var valid = (bool)arguments.Last();
            // PairHolder is a reference type (the ?? in ConditionalAction needs that), so this
            // sets the flag on the pair object already stored as the output; any other kind of
            // extra value is left untouched.
            if (!valid && outputSetters.Count > 0)
                if (extra is PairHolder<List<object>, bool> payload)
                    payload.Second = false;
            return valid;
        }

        public static PairHolder<List<object>, bool> FilterAndVerify(EntityRepositoryBase repository,
            IEnumerable<object> items, string filter = "", MatchMode mode = MatchMode.Wildcard,
            ToggleState transaction = null, bool valid = false)
        {
            // Every early return hands back this pair of an empty list and false.
            var payload = ArgumentInvoker.CreatePair(new List<object>(), false);
            if (!valid)
                return payload;

            if (!repository.ResolveTransaction(transaction, out var transaction_))
            {
                Logger.Error(StringTable.InvalidContextMessage());
                return payload;
            }

            if (!repository.ResolveMode(mode, out var mode_))
            {
                Logger.Error(StringTable.InvalidModeMessage());
                return payload;
            }

            if (!repository.EnableDelete(items, filter, mode_, transaction_))
            {
                Logger.Error(StringTable.DeleteNotAllowedMessage());
                return payload;
            }

            var result = repository.Collect(items, filter, mode_, transaction_);
            // Deletion is turned off only after Collect has produced its result, and a failure
            // here is only logged as a warning; it does not change what is returned.
            if (!repository.DisableDelete(items, filter, mode_, transaction_))
                Logger.Warning(StringTable.DeleteNotRestoredMessage());

            // The flag is true only when the input and result counts agree: 5 items filtered down
            // to 4 give false.
            return ArgumentInvoker.CreatePair(result, items?.Count() == result?.Count());
        }
    }
}
