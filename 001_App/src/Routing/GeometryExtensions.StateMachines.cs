// The state machines of the route build and refresh of GeometryExtensions. This file is not
// compiled (001_App.csproj leaves it out).
namespace Routing
{
    public static partial class GeometryExtensions
    {
        private sealed partial class BuildStateMachine : global::System.Runtime.CompilerServices.IAsyncStateMachine
        {
            /// <summary>
            /// Resumes the build: a state other than 0 runs the setup and starts the tasks, state 0
            /// picks up after the parallel merge tasks finish. Every path ends with State set to -2
            /// and the result or exception handed to Builder.
            /// </summary>
            public void MoveNext()
            {
                int currentState = this.State;
                global::System.Collections.Generic.Dictionary<global::Diagram.Model.Network2, global::Routing.BagContainer> retval;
                try
                {
                    global::System.Runtime.CompilerServices.ConfiguredTaskAwaitable.ConfiguredTaskAwaiter taskAwaiter;
                    if (currentState != 0)
                    {
                        // One BatchOperations instance is shared by every task started below, so
                        // its fields must be fully set before the first Task.Run. A field assigned
                        // after that point could be read unset by a running merge.
                        this.stageContext = new global::Routing.GeometryExtensions.BatchOperations();
                        this.stageContext.Config = this.Input;
                        global::Routing.RoutingExtensions.ReportProgress(global::Resources.StringTable.ProgressText());
                        // The static cache is replaced on every build, so a second build running
                        // at the same time would swap it out under the first. The merge tasks
                        // write into it from several threads, which is why it is a
                        // ConcurrentDictionary.
                        global::Routing.GeometryExtensions.segmentCache = new global::System.Collections.Concurrent.ConcurrentDictionary<global::Diagram.Model.Network2, global::Routing.BagContainer>();
                        // Distance tolerance shared by all merge steps. RefreshStateMachine uses
                        // the same value, so the two paths group geometry the same way only while
                        // both stay 0.0008.
                        this.stageContext.Tolerance = 0.0008;
                        this.stageContext.Connections = this.stageContext.Config.Frames;
                        this.stageContext.Items = global::System.Linq.Enumerable.ToList<global::Diagram.Model.Network2>(global::System.Linq.Enumerable.Cast<global::Diagram.Model.Network2>(this.stageContext.Config.Stripes));
                        this.stageContext.MergedItems = global::System.Linq.Enumerable.ToList<global::Diagram.Model.Network2>(global::System.Linq.Enumerable.Cast<global::Diagram.Model.Network2>(this.stageContext.Config.Rules));
                        // MergeItems and MergeFirstGroup always run. The mode check below can add
                        // at most one more task: MergeSelf for Kind2 and Kind3, or otherwise
                        // MergeInto when some segment passes the filter.
                        this.tasks = new global::System.Collections.Generic.List<global::System.Threading.Tasks.Task> { global::System.Threading.Tasks.Task.Run(new global::System.Action(this.stageContext.MergeItems)), global::System.Threading.Tasks.Task.Run(new global::System.Action(this.stageContext.MergeFirstGroup)) };
                        this.mode = global::Routing.SharedState.Instance.Config.Options.Mode;
                        if (this.mode == global::Diagram.Model.SharedKindJ.Kind2 || this.mode == global::Diagram.Model.SharedKindJ.Kind3)
                        {
                            this.tasks.Add(global::System.Threading.Tasks.Task.Run(new global::System.Action(this.stageContext.MergeSelf)));
                        }
                        else
                        {
                            // Any stops at the first matching segment. An empty Segments list
                            // gives false, so no nested merge task is added.
                            if (global::System.Linq.Enumerable.Any<global::Diagram.Model.Segment2>(this.stageContext.Config.Segments, global::Routing.GeometryExtensions.DelegateCache.CacheAnyDLKdCI ?? (global::Routing.GeometryExtensions.DelegateCache.CacheAnyDLKdCI = new global::System.Func<global::Diagram.Model.Segment2, bool>(global::Routing.GeometryExtensions.DelegateCache.Instance2.AnyDLKdCI))))
                            {
                                this.branchContext = new global::Routing.GeometryExtensions.NestedMerge();
                                this.branchContext.Parent = this.stageContext;
                                // CollectNodes runs here on the calling thread, before the task
                                // starts, so only MergeInto runs in parallel.
                                this.branchContext.Items = global::Routing.GeometryExtensions.CollectNodes(this.branchContext.Parent.Config);
                                this.tasks.Add(global::System.Threading.Tasks.Task.Run(new global::System.Action(this.branchContext.MergeInto)));
                                // The task already holds its own delegate to branchContext, so
                                // clearing the field does not affect it. It only drops the
                                // reference from the state machine.
                                this.branchContext = null;
                            }
                        }

                        // ConfigureAwait(false) lets the rest of this method resume on a
                        // thread-pool thread instead of the caller's context. Everything after the
                        // await therefore runs off the calling thread.
                        taskAwaiter = global::System.Threading.Tasks.Task.WhenAll(this.tasks).ConfigureAwait(false).GetAwaiter();
                        if (!taskAwaiter.IsCompleted)
                        {
                            // State 0 marks the await as pending. The next MoveNext call takes the
                            // else branch and reads the awaiter saved here.
                            this.State = currentState = 0;
                            this.awaiter = taskAwaiter;
                            global::Routing.GeometryExtensions.BuildStateMachine stateMachine = this;
                            this.Builder.AwaitUnsafeOnCompleted<global::System.Runtime.CompilerServices.ConfiguredTaskAwaitable.ConfiguredTaskAwaiter, global::Routing.GeometryExtensions.BuildStateMachine>(ref taskAwaiter, ref stateMachine);
                            return;
                        }
                    }
                    else
                    {
                        taskAwaiter = this.awaiter;
                        this.awaiter = default(global::System.Runtime.CompilerServices.ConfiguredTaskAwaitable.ConfiguredTaskAwaiter);
                        this.State = currentState = -1;
                    }

                    // GetResult rethrows the first task failure. The catch then passes it to
                    // Builder, and the ForEach steps below do not run.
                    taskAwaiter.GetResult();
                    // The per-path and per-group steps run one after another, and only after every
                    // merge task has finished, so they see the completed merge results.
                    this.stageContext.Config.Paths.ForEach(new global::System.Action<global::Diagram.Model.PathSet>(this.stageContext.ForEachPoint));
                    this.stageContext.Config.PathGroups.ForEach(new global::System.Action<global::Diagram.Model.PathGroup>(this.stageContext.ForEachGroup));
                    // Copies the filtered entries into a new Dictionary, so the caller's result no
                    // longer changes if the static cache is refilled later. If two cache keys were
                    // equal, ToDictionary would throw, and that exception reaches Builder through
                    // the catch.
                    this.result = global::System.Linq.Enumerable.ToDictionary<global::System.Collections.Generic.KeyValuePair<global::Diagram.Model.Network2, global::Routing.BagContainer>, global::Diagram.Model.Network2, global::Routing.BagContainer>(global::System.Linq.Enumerable.Where<global::System.Collections.Generic.KeyValuePair<global::Diagram.Model.Network2, global::Routing.BagContainer>>(global::Routing.GeometryExtensions.segmentCache, global::Routing.GeometryExtensions.DelegateCache.CacheHasFaceOrDcI ?? (global::Routing.GeometryExtensions.DelegateCache.CacheHasFaceOrDcI = new global::System.Func<global::System.Collections.Generic.KeyValuePair<global::Diagram.Model.Network2, global::Routing.BagContainer>, bool>(global::Routing.GeometryExtensions.DelegateCache.Instance2.HasFaceOrDcI))), global::Routing.GeometryExtensions.DelegateCache.CacheKeyOfPair ?? (global::Routing.GeometryExtensions.DelegateCache.CacheKeyOfPair = new global::System.Func<global::System.Collections.Generic.KeyValuePair<global::Diagram.Model.Network2, global::Routing.BagContainer>, global::Diagram.Model.Network2>(global::Routing.GeometryExtensions.DelegateCache.Instance2.KeyOfPair)), global::Routing.GeometryExtensions.DelegateCache.CacheValueOfPair ?? (global::Routing.GeometryExtensions.DelegateCache.CacheValueOfPair = new global::System.Func<global::System.Collections.Generic.KeyValuePair<global::Diagram.Model.Network2, global::Routing.BagContainer>, global::Routing.BagContainer>(global::Routing.GeometryExtensions.DelegateCache.Instance2.ValueOfPair)));
                    retval = this.result;
                }
                catch (global::System.Exception exception)
                {
                    // State -2 means the method has finished. Clearing the fields lets the context
                    // and the task list be collected even while the state machine itself is still
                    // referenced.
                    this.State = -2;
                    this.stageContext = null;
                    this.tasks = null;
                    this.result = null;
                    this.Builder.SetException(exception);
                    return;
                }

                this.State = -2;
                this.stageContext = null;
                this.tasks = null;
                this.result = null;
                Builder.SetResult(retval);
            }

            [global::System.Diagnostics.DebuggerHidden]
            public void SetStateMachine(global::System.Runtime.CompilerServices.IAsyncStateMachine machine)
            {
            }
        }

        /// <summary>
        /// Same shape as BuildStateMachine, but it always starts three fixed passes and has no mode
        /// branch.
        /// </summary>
        private sealed class RefreshStateMachine : global::System.Runtime.CompilerServices.IAsyncStateMachine
        {
            public int State;
            public global::System.Runtime.CompilerServices.AsyncTaskMethodBuilder<global::System.Collections.Generic.Dictionary<global::Diagram.Model.Network2, global::Routing.BagContainer>> Builder;
            public global::Diagram.Model.Document2 Input;
            private global::Routing.GeometryExtensions.PathBuildContext context;
            private global::System.Collections.Generic.List<global::System.Threading.Tasks.Task> tasks;
            private global::System.Collections.Generic.Dictionary<global::Diagram.Model.Network2, global::Routing.BagContainer> result;
            private global::System.Runtime.CompilerServices.ConfiguredTaskAwaitable.ConfiguredTaskAwaiter awaiter;
            public void MoveNext()
            {
                int currentState = this.State;
                global::System.Collections.Generic.Dictionary<global::Diagram.Model.Network2, global::Routing.BagContainer> retval;
                try
                {
                    global::System.Runtime.CompilerServices.ConfiguredTaskAwaitable.ConfiguredTaskAwaiter taskAwaiter;
                    if (currentState != 0)
                    {
                        this.context = new global::Routing.GeometryExtensions.PathBuildContext();
                        this.context.Document = this.Input;
                        global::Routing.RoutingExtensions.ReportProgress(global::Resources.StringTable.ProgressText());
                        // Must match the tolerance used in BuildStateMachine.
                        this.context.Tolerance = 0.0008;
                        this.context.Frames = this.context.Document.Frames;
                        this.context.RuleItems = global::System.Linq.Enumerable.ToList<global::Diagram.Model.Network2>(global::System.Linq.Enumerable.Cast<global::Diagram.Model.Network2>(this.context.Document.Rules));
                        this.context.FrameItems = global::System.Linq.Enumerable.ToList<global::Diagram.Model.Network2>(global::System.Linq.Enumerable.Cast<global::Diagram.Model.Network2>(this.context.Frames));
                        // Unlike the build path, this does not reset segmentCache. The result is
                        // read from whatever cache the most recent build created.
                        this.tasks = new global::System.Collections.Generic.List<global::System.Threading.Tasks.Task> { global::System.Threading.Tasks.Task.Run(new global::System.Action(this.context.RunFirstPass)), global::System.Threading.Tasks.Task.Run(new global::System.Action(this.context.RunSecondPass)), global::System.Threading.Tasks.Task.Run(new global::System.Action(this.context.RunThirdPass)) };
                        taskAwaiter = global::System.Threading.Tasks.Task.WhenAll(this.tasks).ConfigureAwait(false).GetAwaiter();
                        if (!taskAwaiter.IsCompleted)
                        {
                            this.State = currentState = 0;
                            this.awaiter = taskAwaiter;
                            global::Routing.GeometryExtensions.RefreshStateMachine stateMachine = this;
                            this.Builder.AwaitUnsafeOnCompleted<global::System.Runtime.CompilerServices.ConfiguredTaskAwaitable.ConfiguredTaskAwaiter, global::Routing.GeometryExtensions.RefreshStateMachine>(ref taskAwaiter, ref stateMachine);
                            return;
                        }
                    }
                    else
                    {
                        taskAwaiter = this.awaiter;
                        this.awaiter = default(global::System.Runtime.CompilerServices.ConfiguredTaskAwaitable.ConfiguredTaskAwaiter);
                        this.State = currentState = -1;
                    }

                    taskAwaiter.GetResult();
                    this.context.Document.Paths.ForEach(new global::System.Action<global::Diagram.Model.PathSet>(this.context.ForEachPath));
                    this.context.Document.PathGroups.ForEach(new global::System.Action<global::Diagram.Model.PathGroup>(this.context.ForEachGroup));
                    // The filter is HasPairOrCxq, not the one used in the build path, so the two
                    // methods can return different subsets of the same cache.
                    this.result = global::System.Linq.Enumerable.ToDictionary<global::System.Collections.Generic.KeyValuePair<global::Diagram.Model.Network2, global::Routing.BagContainer>, global::Diagram.Model.Network2, global::Routing.BagContainer>(global::System.Linq.Enumerable.Where<global::System.Collections.Generic.KeyValuePair<global::Diagram.Model.Network2, global::Routing.BagContainer>>(global::Routing.GeometryExtensions.segmentCache, global::Routing.GeometryExtensions.DelegateCache.CacheHasPairOrCxq ?? (global::Routing.GeometryExtensions.DelegateCache.CacheHasPairOrCxq = new global::System.Func<global::System.Collections.Generic.KeyValuePair<global::Diagram.Model.Network2, global::Routing.BagContainer>, bool>(global::Routing.GeometryExtensions.DelegateCache.Instance2.HasPairOrCxq))), global::Routing.GeometryExtensions.DelegateCache.CacheKeyOfPairCopy ?? (global::Routing.GeometryExtensions.DelegateCache.CacheKeyOfPairCopy = new global::System.Func<global::System.Collections.Generic.KeyValuePair<global::Diagram.Model.Network2, global::Routing.BagContainer>, global::Diagram.Model.Network2>(global::Routing.GeometryExtensions.DelegateCache.Instance2.KeyOfPairCopy)), global::Routing.GeometryExtensions.DelegateCache.CacheValueOfPairCopy ?? (global::Routing.GeometryExtensions.DelegateCache.CacheValueOfPairCopy = new global::System.Func<global::System.Collections.Generic.KeyValuePair<global::Diagram.Model.Network2, global::Routing.BagContainer>, global::Routing.BagContainer>(global::Routing.GeometryExtensions.DelegateCache.Instance2.ValueOfPairCopy)));
                    retval = this.result;
                }
                catch (global::System.Exception exception)
                {
                    this.State = -2;
                    this.context = null;
                    this.tasks = null;
                    this.result = null;
                    this.Builder.SetException(exception);
                    return;
                }

                this.State = -2;
                this.context = null;
                this.tasks = null;
                this.result = null;
                Builder.SetResult(retval);
            }

            [global::System.Diagnostics.DebuggerHidden]
            public void SetStateMachine(global::System.Runtime.CompilerServices.IAsyncStateMachine machine)
            {
            }
        }

    }
}
