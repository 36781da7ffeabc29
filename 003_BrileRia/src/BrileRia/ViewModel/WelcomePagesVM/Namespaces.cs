// Namespaces the welcome pages import whose types belong to other apps' code (hob and cooktop devices,
// security, parameter helpers, constants); declared so the imports resolve.
namespace BrileRia.Constants { }
namespace BrileRia.Security { }
namespace BrileRia.Utils.Params { }
namespace BrileRia.Device.Cooktop { }
namespace BrileRia.Device.Hob { }
// and the settings pages (another app's dialog controller, the welcome pages' content views)
namespace BrileRia.Views.Dialogs.Controller { }
namespace BrileRia.ViewModel.WelcomePagesVM.ContentView { }
