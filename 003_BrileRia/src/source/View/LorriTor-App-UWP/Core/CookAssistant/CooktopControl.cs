using ComfortControl.Facade;
using BrileRia.Core.Cooktop;
using BrileRia.Core.CookAssistant.Assistants;
using ComfortControl.Facade.ControllerEvents;
using BrileRia.CookWizard;
using BrileRia.Navigation;
using DataModel.Cooktop;
using DataModel.States;
using GalaSoft.MvvmLight;
using BrileRia.Core.CookAssistant.Instructions;
using BrileRia.Services;
using BrileRia.Services.Logger;
using BrileRia.ViewModel;
using BrileRia.Views.Dialogs;
using BrileRia.Views.Views;
using Notification = BrileRia.Views.Models.Notification;

namespace BrileRia.Core.CookAssistant
{
    public abstract class CooktopControl
    {
        protected readonly IMainThreadDispatcherService MainThreadDispatcher;
        protected Assistant Assistant;

        private ICooktopDialog _chooseDialog;

        protected BaseCooktop _cooktop;

        private CachingCookProcess _cookProcess;

        public CachingCookProcess CookProcess
        {
            set { _cookProcess = value; }
        }

        protected CooktopControl(Assistant assistant)
        {
            Assistant = assistant;
        }
    }
}
