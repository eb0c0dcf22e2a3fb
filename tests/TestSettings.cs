using Xunit;

// The parts configure log4net's one process-wide repository, and the stand-in host keeps static state
// (schemas, raised events, dialogs): the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
