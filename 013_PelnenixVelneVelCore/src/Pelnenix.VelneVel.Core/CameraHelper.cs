/*
 * Takes a photo with the rear camera or lets the user pick one from the gallery, and returns the
 * image as a byte array, or null when no image was obtained. Both paths first run a one-time media
 * plugin initialization tracked by a static flag. They then check device support, copy the
 * plugin's file stream into memory and dispose the media file. Taking a photo catches and logs
 * every exception; picking lets exceptions reach the caller.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Pelnenix.VelneVel.Tools.Contract.Logging;
using Plugin.Media;
using Plugin.Media.Abstractions;

namespace Pelnenix.VelneVel.Core
{
    public class CameraHelper
    {
        /// <summary>
        /// Static, so every CameraHelper instance shares one initialization for the life of the
        /// process.
        /// </summary>
        private static bool _isInitialized;

        public async Task<byte[]> TakePhotoAsync()
        {
            byte[] rueckgabe = null;
            try
            {

                // Initialization must finish before the availability flags below are read.
                await InitializeAsync();

                if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
                {
                    LogManager.DebugWriteLine($"Camera not available or taking photos not supported!");
                }
                else
                {
                    // PhotoSize.Small makes the plugin scale the image down. The photo is stored
                    // under a fixed name in the Sample directory and not in the album. The using
                    // disposes the MediaFile once its bytes are copied.
                    using (var file = await CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions
                    {
                        PhotoSize = PhotoSize.Small,
                        Directory = "Sample",
                        Name = "test.jpg",
                        SaveToAlbum = false,
                        DefaultCamera = CameraDevice.Rear
                    }))
                    {
                        // Null when the user cancels the capture.
                        if (file != null)
                        {
                            using (MemoryStream memStream = new MemoryStream())
                            {
                                file.GetStream().CopyTo(memStream);
                                rueckgabe = memStream.ToArray();
                            }
                        }
                    }
                }

                // An unavailable camera, a cancelled capture and a missing file all end here with
                // null.
                if (rueckgabe == null)
                {
                    LogManager.DebugWriteLine($"No Photo taken.");
                }

            }
            catch (Exception ex)
            {
                // Errors from initialization or capture end here, so callers only ever see a null
                // result.
                LogManager.DebugWriteLine($"{GetType()}.TakePhotoAsync(): {ex}");
            }
            return rueckgabe;
        }

        public async Task<byte[]> PickPhotoAsync()
        {
            byte[] rueckgabe = null;
            // Unlike TakePhotoAsync there is no try/catch, so initialization and picker exceptions
            // propagate to the caller.
            await InitializeAsync();

            if (!CrossMedia.Current.IsPickPhotoSupported)
            {
                LogManager.DebugWriteLine($"Picking photos not supported!");
            }
            else
            {
                using (var file = await CrossMedia.Current.PickPhotoAsync(new PickMediaOptions
                {
                    PhotoSize = PhotoSize.Small
                }))
                {
                    if (file != null)
                    {
                        using (MemoryStream memStream = new MemoryStream())
                        {
                            file.GetStream().CopyTo(memStream);
                            rueckgabe = memStream.ToArray();
                        }
                    }
                }
            }

            if (rueckgabe == null)
            {
                LogManager.DebugWriteLine($"No Photo picked.");
            }
            return rueckgabe;
        }


        private async Task InitializeAsync()
        {
            if (!_isInitialized)
            {
                await CrossMedia.Current.Initialize();
                // Set only after Initialize completes, so a failed initialization is tried again
                // on the next call.
                _isInitialized = true;
            }
        }
    }
}
