// Stand-in for Prism.Common.IPageAware (Prism.Forms): the page a navigation service is bound to.
using Xamarin.Forms;

namespace Prism.Common
{
    public interface IPageAware
    {
        Page Page { get; set; }
    }
}
