// The stand-in host keeps process-wide state (raised external events, idle handlers, open
// documents), so test classes run one after another rather than on parallel threads.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
