using System;
using System.IO;
using briribex.shell;
using pelvario.ui.utility;
using NAudio.Wave;

namespace pelvario.ui
{
    /// <summary>
    /// Plays one of the shell's system sounds: the wave file sounds/NAME.wav beside the program,
    /// from the byte position its SilenceBuffer attribute gives (past the leading silence).
    /// </summary>
    internal sealed class NAudioPlayer : IDisposable
    {
        readonly WaveFileReader _reader;
        readonly WaveOutEvent _output = new WaveOutEvent();
        readonly long _start;

        NAudioPlayer(string path, long start)
        {
            _reader = new WaveFileReader(path);
            _start = start;
            _output.Init(_reader);
        }

        public static string path_of(SoundNotification.SystemSound sound) =>
            Path.Combine(AppContext.BaseDirectory, "sounds", sound + ".wav");

        /// <summary>
        /// False, with no player, when the sound has no file.
        /// </summary>
        public static bool try_create(SoundNotification.SystemSound sound, out NAudioPlayer player)
        {
            var path = path_of(sound);
            player = File.Exists(path)
                ? new NAudioPlayer(path, sound.get_attribute<SoundNotification.SystemSound, SilenceBufferAttribute>()?.start_position ?? 0)
                : null;
            return player != null;
        }

        /// <summary>
        /// Plays the sound once on a player of its own, disposed when it stops.
        /// </summary>
        public static void play(SoundNotification.SystemSound sound)
        {
            if (!try_create(sound, out var player)) return;
            player._output.PlaybackStopped += (s, e) => player.Dispose();
            player.play();
        }

        /// <summary>
        /// Plays from the start; while it is playing, starts it over.
        /// </summary>
        public void play()
        {
            _reader.Position = _start;
            if (_output.PlaybackState != PlaybackState.Playing) _output.Play();
        }

        public void Dispose()
        {
            _output.Dispose();
            _reader.Dispose();
        }
    }
}
