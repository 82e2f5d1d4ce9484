using Xunit;

// The game runs on one static scene and static singletons, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
