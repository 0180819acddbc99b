using Xunit;

// The engine stand-in, the Lua VM and the game's singletons are process-wide, so tests run one
// at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
