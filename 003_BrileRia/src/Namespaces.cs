// Namespaces that the files import and whose types are not in this part (yet): declared so that the imports resolve.
namespace BrileRia.Core.AppOfflineState { }
namespace BrileRia.ExceptionHandling { }
namespace BrileRia.Notification { }
namespace BrileRia.Data { }
namespace RecipeDatabaseClient.Dtos { }
namespace RecipeDatabaseClient.Helpers { }
namespace BrileRia.Resources { }
namespace BrileRia.Views.DialogWindow { }
namespace Microsoft.AppCenter.Analytics { }
