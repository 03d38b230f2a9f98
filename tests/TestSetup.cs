using Xunit;

// The tests share one database and build Windows Forms controls, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
