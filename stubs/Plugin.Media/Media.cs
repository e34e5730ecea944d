// Stands in for Plugin.Media: there is no camera or gallery here, so taking or picking a photo gives a blank white placeholder JPEG.
using System;
using System.IO;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;

namespace Plugin.Media.Abstractions
{
    public enum PhotoSize { Small }

    public enum CameraDevice { Rear }

    public class StoreCameraMediaOptions
    {
        public string Directory { get; set; }
        public string Name { get; set; }
        public bool SaveToAlbum { get; set; }
        public CameraDevice DefaultCamera { get; set; }
        public PhotoSize PhotoSize { get; set; }
    }

    public class PickMediaOptions
    {
        public PhotoSize PhotoSize { get; set; }
    }

    public class MediaFile : IDisposable
    {
        private readonly byte[] _data;

        public MediaFile(byte[] data)
        {
            _data = data;
        }

        public Stream GetStream()
        {
            return new MemoryStream(_data, false);
        }

        public void Dispose()
        {
        }
    }

    public interface IMedia
    {
        bool IsCameraAvailable { get; }
        bool IsTakePhotoSupported { get; }
        bool IsPickPhotoSupported { get; }

        Task<bool> Initialize();

        Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options);

        Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null);
    }
}

namespace Plugin.Media
{
    public static class CrossMedia
    {
        public static IMedia Current { get; } = new MediaImplementation();

        private class MediaImplementation : IMedia
        {
            public bool IsCameraAvailable => true;
            public bool IsTakePhotoSupported => true;
            public bool IsPickPhotoSupported => true;

            public Task<bool> Initialize()
            {
                return Task.FromResult(true);
            }

            /// <summary>
            /// Options are ignored: nothing is saved to a directory or an album, and each call
            /// returns a new 320x240 white JPEG.
            /// </summary>
            public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options)
            {
                return Task.FromResult(BlankPhoto());
            }

            /// <summary>
            /// This never returns null, while the plugin gives null when the user cancels the
            /// picker.
            /// </summary>
            public Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null)
            {
                return Task.FromResult(BlankPhoto());
            }

            // PhotoSize.Small: a quarter of a 1280x960 camera picture.
            private static MediaFile BlankPhoto()
            {
                using (var image = new Image<Rgb24>(320, 240, new Rgb24(255, 255, 255)))
                using (var stream = new MemoryStream())
                {
                    image.SaveAsJpeg(stream);
                    return new MediaFile(stream.ToArray());
                }
            }
        }
    }
}
