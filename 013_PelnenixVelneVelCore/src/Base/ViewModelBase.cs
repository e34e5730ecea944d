/*
 * Common view-model base that inherits Prism's BindableBase change notification unchanged.
 */
using Prism.Mvvm;

namespace Pelnenix.VelneVel.Core.Base.Prism
{
    public class ViewModelBase : BindableBase
    {
        public ViewModelBase()
        {
        }
    }
}
