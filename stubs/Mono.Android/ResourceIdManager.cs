// Stands in for Android.Runtime.ResourceIdManager (Mono.Android): there are no library resource ids to renumber off Android.
namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }
}
