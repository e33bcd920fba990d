using Xunit;

// The engine stand-in is one player per process: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
