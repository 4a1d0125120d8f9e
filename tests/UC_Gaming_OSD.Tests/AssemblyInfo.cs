using Xunit;

// The simulated monitors and the host's sent list are static, as in the program, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
