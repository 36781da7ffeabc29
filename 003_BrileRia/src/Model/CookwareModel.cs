/*
 * Holds one Cookware from RecipeDatabaseClient.Models in the settable ThisCw and implements
 * INotifyPropertyChanged by declaring its PropertyChanged event.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using BrileRia.I18n;
using BrileRia.Services;
using BrileRia.Storage.Settings;
using BrileRia.ViewModel;
using RecipeDatabaseClient.Models;

namespace BrileRia.Model
{
    public class CookwareModel : INotifyPropertyChanged
    {
        Cookware _thisCw;
        public event PropertyChangedEventHandler PropertyChanged;

        public Cookware ThisCw { get; set; }
    }
}
