/*
 * Keeps one shared navigation helper: CreateNewMessageNavService wraps a Prism INavigationService
 * in a new instance and publishes it as Current. Navigate then sends the app to the calibration
 * message page, passing a fixed title in the query string.
 */
using Prism.Navigation;
using Pelnenix.VelneVel.Core.Base.Prism;

namespace Pelnenix.VelneVel.Core.RequestMessage
{
    public class MessageNavigationService
    {
        private static MessageNavigationService current;
        private INavigationService _navigationService;


        /// <summary>
        /// Current is null until the factory has run once, and each later factory call replaces it.
        /// </summary>
        public static MessageNavigationService Current => current;

        /// <summary>
        /// The constructor is private, so the factory is the only way to get an instance with a
        /// navigation service set.
        /// </summary>
        private MessageNavigationService()
        {
        }


        public static MessageNavigationService CreateNewMessageNavService(INavigationService navigationService)
        {
            var mns = new MessageNavigationService();
            mns.SetNavService(navigationService);
            current = mns;            
            return mns;
        }



        protected void SetNavService(INavigationService navigationService)
        {
            _navigationService = navigationService;
        }
        public void Navigate()
        {
            _navigationService.FiNavigateAsync("DoCalibrationMessagePage?title=Hello%20from%20Xamarin.Forms", null);
        }
    }
}
