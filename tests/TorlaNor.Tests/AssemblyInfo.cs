using Xunit;

// The engine stand-in keeps one world: tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
