// Stand-in for Xamarin.Android's runtime class Android.Runtime.ResourceIdManager,
// which Resource.cs calls. Off Android there are no app resource ids to update.
namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues()
        {
        }
    }
}
