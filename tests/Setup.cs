// The game keeps static state (CONTROLLER, the engine's scene), so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
