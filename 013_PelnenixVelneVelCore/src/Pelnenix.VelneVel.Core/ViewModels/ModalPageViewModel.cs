/*
 * Shows string options as a modal selection page and hands the chosen name back to whoever opened
 * it. The opener passes item names, a title, a SemaphoreSlim and an Action<string> through the
 * navigation parameters, and OnNavigatedTo reads them and numbers the items from 1. Selecting
 * records a name and navigates back; cancelling navigates back without one. OnNavigatedFrom then
 * passes the recorded name, null if none, to the action and releases the semaphore.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Windows.Input;
using Pelnenix.VelneVel.Core.Base.Prism;
using Pelnenix.VelneVel.Core.DataManager.ViewModels;
using Pelnenix.VelneVel.Tools.Contract.Logging;
using Prism.Commands;
using Prism.Navigation;

namespace Pelnenix.VelneVel.Core.ViewModels
{
  public class ModalPageViewModel : ViewModelBaseNavigationAware
  {
    readonly INavigationService _navigationService;
    private SemaphoreSlim _closedSemaphore;
    private string _title;
    private System.Action<string> _saveAction;
    private ObservableCollection<SelectableListItemViewModel> _items = new ObservableCollection<SelectableListItemViewModel>();
    private string _selectedOption;

    public ModalPageViewModel(INavigationService navigationService) : base(navigationService)
    {
      this._navigationService = navigationService;
    }

    /// <summary>
    /// Each read of these properties creates a new command instance.
    /// </summary>
    public ICommand SelectItemCommand => new DelegateCommand<SelectableListItemViewModel>(SelectItem);
    public ICommand CancelCommand => new DelegateCommand(Cancel);

    private void Cancel()
    {
      _navigationService.GoBackAsync();
    }

    private void SelectItem(SelectableListItemViewModel selectedItem)
    {
      _selectedOption = selectedItem.Name;
      _navigationService.GoBackAsync();
    }

    public ObservableCollection<SelectableListItemViewModel> Items
    {
      get => _items;
      set => SetProperty(ref _items, value);
    }

    public string Title
    {
      get => _title;
      set => SetProperty(ref _title, value);
    }

    public override void OnNavigatedTo(NavigationParameters parameters)
    {
      base.OnNavigatedTo(parameters);
      var itemNames = GetObjectFromNavigationContext<IEnumerable<string>>(parameters);
      Title = GetObjectFromNavigationContext<string>(parameters);
      _closedSemaphore = GetObjectFromNavigationContext<SemaphoreSlim>(parameters);
      _saveAction = GetObjectFromNavigationContext<Action<string>>(parameters);
      var id = 0;
      // Items are appended to the existing collection, so navigating to the same instance again
      // adds to the earlier entries.
      foreach (var itemName in itemNames)
      {
        id++;
        Items.Add(new SelectableListItemViewModel(id ,itemName));
      }
    }

    public override void OnNavigatedFrom(NavigationParameters parameters)
    {
      base.OnNavigatedFrom(parameters);
      LogManager.DebugWriteLine("Rueckgabe=" + _selectedOption);
      // The callback runs before the semaphore is released, so the value is stored before a
      // waiting opener resumes; a missing callback throws here.
      _saveAction.Invoke(_selectedOption);
      _closedSemaphore?.Release();
    }
  }
}
