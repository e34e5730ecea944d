using Pelnenix.VelneVel.UIData.Base;

namespace Pelnenix.VelneVel.UIData
{
    public class LogoUi : IHaveAPictureViewModel
    {
        private byte[] _picture;

        public byte[] Picture
        {
            get => _picture;
            set
            {
                if (value != _picture)
                {
                    _picture = value;
                    // payload - we do not want to have OnProperty calls each second, so we do not do this
                }
            }
        }
    }
}
