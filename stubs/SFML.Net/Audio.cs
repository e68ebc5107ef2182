// This project's replacement for SFML.Net over Debian's CSFML 2.5: the SFML.Audio types the game calls.
using System;
using System.Runtime.InteropServices;

namespace SFML.Audio
{
    public enum SoundStatus
    {
        Stopped,
        Paused,
        Playing,
    }

    public class SoundBuffer
    {
        /// <summary>
        /// The native buffer is never destroyed in this stub, unlike SFML.Net's SoundBuffer, which
        /// frees it on Dispose or finalization.
        /// </summary>
        internal nint handle;

        public SoundBuffer(string fileName)
        {
            handle = sfSoundBuffer_createFromFile(fileName);
            // SFML.Net throws LoadingFailedException here; this stub throws a plain Exception.
            if (handle == 0)
                throw new Exception("Failed to load sound " + fileName);
        }

        [DllImport("csfml-audio")] static extern nint sfSoundBuffer_createFromFile(string file);
    }

    public class Sound : IDisposable
    {
        private nint handle;
        private readonly SoundBuffer buffer;

        public Sound(SoundBuffer buffer)
        {
            this.buffer = buffer;
            handle = sfSound_create();
            sfSound_setBuffer(handle, buffer.handle);
        }

        ~Sound() => Dispose();

        public void Dispose()
        {
            if (handle != 0)
                sfSound_destroy(handle);
            handle = 0;
            GC.SuppressFinalize(this);
        }

        public float Volume { set => sfSound_setVolume(handle, value); }
        public SoundStatus Status => sfSound_getStatus(handle);
        public void Play() => sfSound_play(handle);

        [DllImport("csfml-audio")] static extern nint sfSound_create();
        [DllImport("csfml-audio")] static extern void sfSound_destroy(nint sound);
        [DllImport("csfml-audio")] static extern void sfSound_setBuffer(nint sound, nint buffer);
        [DllImport("csfml-audio")] static extern void sfSound_setVolume(nint sound, float volume);
        [DllImport("csfml-audio")] static extern SoundStatus sfSound_getStatus(nint sound);
        [DllImport("csfml-audio")] static extern void sfSound_play(nint sound);
    }

    public class Music
    {
        private readonly nint handle;

        public Music(string fileName)
        {
            handle = sfMusic_createFromFile(fileName);
            if (handle == 0)
                throw new Exception("Failed to load music " + fileName);
        }

        public float Volume { set => sfMusic_setVolume(handle, value); }
        public SoundStatus Status => sfMusic_getStatus(handle);
        public void Play() => sfMusic_play(handle);
        public void Pause() => sfMusic_pause(handle);
        public void Stop() => sfMusic_stop(handle);

        [DllImport("csfml-audio")] static extern nint sfMusic_createFromFile(string file);
        [DllImport("csfml-audio")] static extern void sfMusic_setVolume(nint music, float volume);
        [DllImport("csfml-audio")] static extern SoundStatus sfMusic_getStatus(nint music);
        [DllImport("csfml-audio")] static extern void sfMusic_play(nint music);
        [DllImport("csfml-audio")] static extern void sfMusic_pause(nint music);
        [DllImport("csfml-audio")] static extern void sfMusic_stop(nint music);
    }
}
