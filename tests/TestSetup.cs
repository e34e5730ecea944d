using Xunit;

// The native algorithm stand-in and the app keep process-wide state: run the tests one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
