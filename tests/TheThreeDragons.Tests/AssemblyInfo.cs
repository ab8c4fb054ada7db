using Xunit;

// The game's server, the roll and the client's window events are shared by the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
