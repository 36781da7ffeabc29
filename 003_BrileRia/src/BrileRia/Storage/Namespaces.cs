// Namespaces Repository imports whose types live in other parts
// or come with the settings view models; declared so the imports resolve.
namespace BrileRia.Settings { }
namespace RecipeDatabaseClient.Options { }
