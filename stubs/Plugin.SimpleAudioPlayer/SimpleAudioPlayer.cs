// Stands in for Plugin.SimpleAudioPlayer: there is no speaker here, so loading and playing a sound are written to the trace.
using System.Diagnostics;
using Plugin.SimpleAudioPlayer.Abstractions;

namespace Plugin.SimpleAudioPlayer.Abstractions
{
    public interface ISimpleAudioPlayer
    {
        bool Load(string fileName);

        void Play();
    }
}

namespace Plugin.SimpleAudioPlayer
{
    public static class CrossSimpleAudioPlayer
    {
        public static ISimpleAudioPlayer Current { get; } = new SimpleAudioPlayerImplementation();

        private class SimpleAudioPlayerImplementation : ISimpleAudioPlayer
        {
            private string _fileName;

            public bool Load(string fileName)
            {
                _fileName = fileName;
                Trace.WriteLine($"Audio load {fileName}");
                return true;
            }

            public void Play()
            {
                Trace.WriteLine($"Audio play {_fileName}");
            }
        }
    }
}
