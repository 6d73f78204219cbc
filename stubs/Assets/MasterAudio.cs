// Stand-in for the DarkTonic "Master Audio" asset: a silent audio device. The volumes and the
// current playlist are kept for the host and tests.
using System;

namespace DarkTonic.MasterAudio
{
    /// <summary>Marks a string field as holding a sound group name (inspector drop-down in the asset).</summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class SoundGroupAttribute : Attribute
    {
    }

    public class MasterAudio
    {
        static readonly PlaylistController playlistController = new PlaylistController();

        /// <summary>Sound effects volume, 0..1.</summary>
        public static float MasterVolumeLevel = 1f;
        /// <summary>Music volume, 0..1.</summary>
        public static float PlaylistMasterVolume = 1f;

        public static PlaylistController OnlyPlaylistController
        {
            get { return playlistController; }
        }

        /// <summary>Plays nothing.</summary>
        public static void PlaySound(string sType, float volumePercentage = 1f, float? pitch = null,
            float delaySoundTime = 0f, string variationName = null, bool isChaining = false,
            bool isSingleSubscribedPlay = false)
        {
        }
    }

    public class PlaylistController
    {
        /// <summary>Name of the playlist last chosen (null before any).</summary>
        public string CurrentPlaylist;

        public void ChangePlaylist(string playlistName, bool playFirstClip = true)
        {
            CurrentPlaylist = playlistName;
            UnityEngine.Debug.Log("[music] playlist " + playlistName);
        }
    }
}
