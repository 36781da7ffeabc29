using Xunit;

// The app keeps its state in statics (Repository.Instance, DependencyService, SimpleIoc), as the app does:
// the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
