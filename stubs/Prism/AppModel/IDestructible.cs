// Stand-in for Prism's IDestructible: called on a page's view model when navigation removes the page.
namespace Prism.AppModel
{
    public interface IDestructible
    {
        void Destroy();
    }
}
