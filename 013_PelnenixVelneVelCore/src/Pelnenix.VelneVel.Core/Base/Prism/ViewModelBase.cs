/*
 * Bindable view-model base whose Destroy hook does nothing unless a subclass overrides it.
 */
using Prism.AppModel;
using Prism.Mvvm;

namespace Pelnenix.VelneVel.Core.Base.Prism
{
    public class ViewModelBase : BindableBase, IDestructible
    {
        public virtual void Destroy()
        {
        }
    }
}
