using Xunit;

// The forms share Mono's one WinForms driver, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
