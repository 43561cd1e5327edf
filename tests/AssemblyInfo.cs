using Xunit;

// The engine stand-in is one process-wide engine, as Unity's is: tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
