using Xunit;

// The device stand-ins and the clients' short reply deadlines share the machine: run the test classes one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
