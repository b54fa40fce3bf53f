using Xunit;

// The spooled package and its streams are copied to temporary files whose name comes from a hidden string
// (XpsInternal.StringTable.TempPathFormat, DecodedText14), so every copy gets the same name: test classes that
// open packages must not run at the same time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
