/*
 * A list entry that pairs a fixed id with a name that notifies bindings when it is renamed.
 */
using Pelnenix.VelneVel.Core.Base.Prism;

namespace Pelnenix.VelneVel.Core.Measurements.ViewModels
{
  public class ListItemViewModel : ViewModelBase
  {
    private string _name;

    public ListItemViewModel(int id, string name)
    {
      Id = id;
      Name = name;
    }

    public int Id { get; }
    public string Name { get { return _name; } set { SetProperty(ref _name, value); } }
  }
}
