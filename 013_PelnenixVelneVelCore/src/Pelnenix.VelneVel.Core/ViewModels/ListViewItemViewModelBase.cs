/*
 * Base for list entries. It holds the caption, optional detail text, image and automation id that
 * a list row binds to, and each setter raises change notification through SetProperty.
 */
namespace Pelnenix.VelneVel.Core.ViewModels
{
    using Base.Prism;
    using Xamarin.Forms;

    public abstract class ListViewItemViewModelBase : ViewModelBase
    {
        private string _caption;
        private string _detail;
        /// <summary>
        /// Holds an ImageSource itself, not a key that is looked up elsewhere.
        /// </summary>
        private ImageSource _imageKey;
        private string _automationId;

        /// <summary>
        /// Detail is not a constructor parameter, so it stays null until a derived class or a
        /// caller sets it.
        /// </summary>
        protected ListViewItemViewModelBase(string automationId, string caption, ImageSource imageKey)
        {
            AutomationId = automationId;
            Caption = caption;
            ImageKey = imageKey;
            
        }

        #region Properties for UI binding.
        #region Caption

        #region detail
        public string Caption
        {
            get { return _caption; }
            set { SetProperty(ref _caption, value); }
        }

        public string Detail
        {
            get { return _detail; }
            set { SetProperty(ref _detail, value); }
        }

        #region image
        public ImageSource ImageKey
        {
            get { return _imageKey; }
            set { SetProperty(ref _imageKey, value); }
        }
        #endregion

        public string AutomationId
        {
            get { return _automationId; }
            set { SetProperty(ref _automationId, value); }
        }
        #endregion
        #endregion
        #endregion
    }
}
