/*
 * Holds two compute nodes that each wrap one repository operation in an enable and disable pair.
 * ConditionalAction.ExecuteSafely resolves a context, turns updating on, evaluates the node and
 * turns updating off. FlaggedAction.ExecuteChecked converts the entity, resolves the session and
 * transaction, turns linking on, binds to the target and turns linking off. In both, a failed
 * conversion, resolve or enable step is logged as an error and ends the call with an empty result,
 * while a failed disable step is only logged as a warning. Each ShouldRecompute reads the last
 * argument as the bool valid flag.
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
    public class ConditionalAction : NodeBase
    {
        public override System.Drawing.Bitmap Icon { get; protected set; }
        public override Guid NodeId { get; protected set; }
        public override string Namespace { get; protected set; }

        protected override bool ShouldRecompute(List<object> arguments, ref object extra)
        {
            var valid = (bool)arguments.Last();
            if (!valid && outputSetters.Count > 0)
                if (extra is PairHolder<List<object>, bool> payload)
                    payload.Second = false;
            return valid;
        }

        public static PairHolder<List<object>, bool> ExecuteSafely(EntityRepositoryBase repository, DataNode node,
            ToggleState context = null, bool valid = false)
        {
            // Here the fallback pair holds a null list, not an empty one, so code reading First
            // must handle null on every failure path.
            var payload = new PairHolder<List<object>, bool> { First = null, Second = false };
            if (!valid)
                return payload;

            if (!repository.ResolveContext(context, out var context_))
            {
                Logger.Error(StringTable.InvalidContextMessage());
                return payload;
            }

            if (!repository.EnableUpdate(node, context_))
            {
                Logger.Error(StringTable.UpdateNotAllowedMessage());
                return payload;
            }

            // The evaluated pair replaces the fallback. If Evaluate returns null, the coalesce on
            // the return line builds a new null and false pair, so this method never returns null.
            payload = repository.Evaluate(node, context_);
            if (!repository.DisableUpdate(node, context_))
                Logger.Warning(StringTable.UpdateNotRestoredMessage());

            return payload ?? new PairHolder<List<object>, bool> { First = null, Second = false };
        }
    }

    public class FlaggedAction : NodeBase
    {
        public override System.Drawing.Bitmap Icon { get; protected set; }
        public override Guid NodeId { get; protected set; }
        public override string Namespace { get; protected set; }

        protected override bool ShouldRecompute(List<object> arguments, ref object extra)
        {
            var valid = (bool)arguments.Last();
            // Unlike ConditionalAction, this node replaces extra itself with false instead of
            // editing an existing pair in place.
            if (!valid && outputSetters.Count > 0)
                extra = false;
            return valid;
        }

        public static bool ExecuteChecked(EntityRepositoryBase repository, EntityRepositoryBase target,
            object entity = null, BindMode mode = BindMode.Default, ToggleState session = null,
            MatchMode matchMode = MatchMode.Wildcard, ToggleState transaction = null, bool valid = false)
        {
            // A node switched off by its input returns false without logging anything.
            if (!valid)
                return false;

            if (!repository.TryConvertToEntity(entity, out var config))
            {
                Logger.Error(StringTable.InvalidEntityMessage());
                return false;
            }

            if (!repository.ResolveSession(session, out var session_))
            {
                Logger.Error(StringTable.InvalidSessionMessage());
                return false;
            }

            if (!repository.ResolveTransaction(transaction, out var transaction_))
            {
                Logger.Error(StringTable.InvalidTransactionMessage());
                return false;
            }

            // EnableLinking, TryBind and DisableLinking all receive the same target, config, mode,
            // session, match mode and transaction, so linking is turned off with the same
            // arguments that turned it on.
            if (!repository.EnableLinking(target, config, mode, session_, matchMode, transaction_))
            {
                Logger.Error(StringTable.LinkingNotAllowedMessage());
                return false;
            }

            var success = repository.TryBind(target, config, mode, session_, matchMode, transaction_);
            if (!repository.DisableLinking(target, config, mode, session_, matchMode, transaction_))
                Logger.Warning(StringTable.LinkingNotRestoredMessage());

            // The bind result is returned even when turning linking off failed.
            return success;
        }
    }
}
