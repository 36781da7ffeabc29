/*
 * Declares two view models in the MainVM namespace that add nothing to BaseViewModel except a
 * PageKey equal to their own class name.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using BrileRia.Data;
using BrileRia.Messages;
using BrileRia.Model;
using BrileRia.Resources;
using BrileRia.Services;
using BrileRia.Storage.Settings;
using BrileRia.Storage;
using BrileRia.Views.DialogWindow;
using Xamarin.Essentials;
using BrileRia.Utils;
using Newtonsoft.Json;
using Microsoft.AppCenter.Analytics;

namespace BrileRia.ViewModel.MainVM
{
  public class StartBaseRecipeViewModel : BaseViewModel
  {
    /// <summary>
    /// The key comes from nameof, so renaming this class also changes its key.
    /// </summary>
    public override string PageKey { get; } = nameof(StartBaseRecipeViewModel);

    //-----------------------------------------------------------------------------
    public StartBaseRecipeViewModel()
    {
    }
  }
}


namespace BrileRia.ViewModel.MainVM
{
  public class StartRecipeViewModel : BaseViewModel
  {
    /// <summary>
    /// Also taken from nameof, so the two classes never share a key while their names differ.
    /// </summary>
    public override string PageKey { get; } = nameof(StartRecipeViewModel);

    //-----------------------------------------------------------------------------
    public StartRecipeViewModel()
    {
    }
  }
}
