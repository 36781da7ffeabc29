using System;
using ComfortControl.Facade;
using BrileRia.Core.Cooktop;
using BrileRia.Core.CookAssistant.Assistants;
using ComfortControl.Facade.ControllerEvents;
#if OTHER_COOKTOP_APP
using BrileRia.CookWizard;
using BrileRia.Navigation;
using DataModel.Cooktop;
using DataModel.States;
#endif
using GalaSoft.MvvmLight;
using BrileRia.Core.CookAssistant.Instructions;
using BrileRia.Services;
#if OTHER_COOKTOP_APP
using BrileRia.Services.Logger;
#endif
using BrileRia.Storage;
using BrileRia.ViewModel;
using BrileRia.Views.Dialogs;
#if OTHER_COOKTOP_APP
using BrileRia.Views.Views;
using Notification = BrileRia.Views.Models.Notification;
#endif
using HobController.Communication;
using HobController.Control;
using Xamarin.Forms;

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
            protected get { return _cookProcess; }
            set
            {
                _cookProcess = value;
                if (_hobConnected)
                {
                    ChooseControlArea();
                }
            }
        }

        protected CooktopControl(Assistant assistant)
        {
            Assistant = assistant;
            MainThreadDispatcher = DependencyService.Get<IMainThreadDispatcherService>();
            _hobService = DependencyService.Get<IHobService>();
            _hobControl = new HobControl(_hobService);
            _hobControl.OnSerialNumberRead += OnHobRead;
            _hobControl.Initialize();
        }

        private bool _hobConnected;

        /// <summary>
        /// The hob is connected and read: the zone can be chosen (choosing it stops the search for the hob).
        /// </summary>
        private void OnHobRead(object sender, string serialNumber)
        {
            _hobConnected = true;
            if (_cookProcess != null)
            {
                ChooseControlArea();
            }
        }

        /// <summary>
        /// The hob the power requests go to, and its control of the zone chosen.
        /// </summary>
        protected IHobService _hobService;
        protected HobControl _hobControl;

        /// <summary>
        /// The zone chosen: the hob's levels are set on its control area.
        /// </summary>
        public virtual void OnDidSelectZone(Zone zone)
        {
            _hobControl.SelectControlArea((byte)zone.ZoneIndex);
            _zoneSelected = true;
            if (_powerEvent != null)
            {
                OnNewControllerPowerLevelEvent(_powerEvent);
            }
        }

        /// <summary>
        /// The controller's last power request, kept until a zone is chosen to take it.
        /// </summary>
        private Power _powerEvent;
        private bool _zoneSelected;

        /// <summary>
        /// The controller's levels (0 to the stove's levels) are shares of the zone's power, which the hob takes in percent.
        /// </summary>
        protected static int Levels => Repository.Instance.StoveParameters.PowerLevels;

        /// <summary>
        /// Once cooking starts, the zone the assistant was put on is chosen; without one the user chooses it in the zone chooser.
        /// </summary>
        protected virtual void ChooseControlArea()
        {
            if (Assistant.SelectedZone != null)
            {
                OnDidSelectZone(Assistant.SelectedZone);
            }
            else
            {
                MainThreadDispatcher.BeginInvokeOnMainThread(() => DependencyService.Get<INavigationService>().NavigateTo(ViewModelLocator.CooktopSelectorPageKey, Assistant));
            }
        }

        /// <summary>
        /// The controller's power request: the zone's level.
        /// </summary>
        public virtual void OnNewControllerPowerLevelEvent(Power powerEvent)
        {
            _powerEvent = powerEvent;
            if (_zoneSelected)
            {
                _hobControl.SetDiscreteLevel((byte)Math.Round(powerEvent.PowerLevel * (double)HobRestrictions.MaxPercent / Levels), 0, 0);
            }
        }

        public virtual void Dispose()
        {
            _hobControl.Dispose();
        }
    }
}
