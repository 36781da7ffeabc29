// Namespaces the cooktop models import whose types belong to other apps' code (cooktop states and
// commands, cook-process extensions, resources, settings service); declared so the imports resolve.
namespace BrileRia.Core.Cooktop.States { }
namespace BrileRia.Core.CookProcessExtensions { }
namespace BrileRia.Properties { }
namespace BrileRia.Services.Settings { }
namespace DataModel.Cooktop { }
