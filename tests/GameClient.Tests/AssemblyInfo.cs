// The engine stand-in keeps one scene and the game keeps singletons: tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
