using Xunit;

// The tests share the working directory (CustomFormats.txt) and the simulated radio: run them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
