using Xunit;

// The test classes share one database; they run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
