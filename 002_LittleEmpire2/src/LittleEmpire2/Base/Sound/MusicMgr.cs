/*
 * Keeps AudioClips loaded from Resources under "Audio/" in a name-keyed cache and plays them on
 * two persistent GameObjects: one AudioSource for background music and a second for sound effects.
 * Start must run before playing, since it creates both objects, and Shutdown clears the cache and
 * destroys them. Every Play overload plays only clips already added through Register. The music
 * overloads store playingName, volume and loop, which PlayClip then applies, while Stop resets
 * them along with musicResource. The enable flag makes every play call return early.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace LittleEmpire2.Base.Sound
{
    /// <summary>
    /// 背景音乐管理器
    /// 管理播放的音乐
    /// </summary>
    public class MusicMgr
    {
        //音乐路径

        private const string resPath = "Audio/";

        //是否循环播放

        private bool loop = false;

        /// <summary>
        /// 音乐对象
        /// </summary>
        private GameObject musicObject = null;

        /// <summary>
        /// 音效对象: sound effects play on their own source, so they do not stop the music
        /// </summary>
        private GameObject soundObject = null;

        /// <summary>
        /// 当前播放的音乐
        /// </summary>
        private MusicResources musicResource;

        /// <summary>
        /// 是否播放
        /// </summary>
        private bool enable = true;

        /// <summary>
        /// 当前播放的音乐
        /// </summary>
        private string playingName = string.Empty;

        /// <summary>
        /// 音量大小
        /// </summary>
        private float volume = 0.600000f;

        /// <summary>
        /// 音频剪辑缓存
        /// </summary>
        private Dictionary<string, AudioClip> audioClips = new Dictionary<string, AudioClip>();

        #region Init

        public MusicMgr()
        {
            
        }

        /// <summary>
        /// 启动
        /// </summary>
        public void Start()
        {
            // DontDestroyOnLoad keeps both sources alive across scene loads, so music does not cut
            // out when a scene changes.
            musicObject = new GameObject();
            musicObject.AddComponent<AudioSource>();
            musicObject.name = "musicObject";

            GameObject.DontDestroyOnLoad(musicObject);

            soundObject = new GameObject();
            soundObject.AddComponent<AudioSource>();
            soundObject.name = "soundObject";
            GameObject.DontDestroyOnLoad(soundObject);
            
        }

        /// <summary>
        /// 关闭
        /// </summary>
        public void Shutdown()
        {
            // Clear stops the music first, so the music source no longer holds a clip that is
            // about to be unloaded.
            Clear();
            GameObject.Destroy(musicObject);
            musicObject = null;
            GameObject.Destroy(soundObject);
            soundObject = null;
        }

        /// <summary>
        /// 清理缓存
        /// </summary>
        public void Clear()
        {
            Stop();
            // Unloads each cached clip from Resources, then empties the map, so later IsRegister
            // calls return false until clips are registered again.
            foreach (AudioClip clip in audioClips.Values)
            {
                if (clip != null)
                {
                    Resources.UnloadAsset(clip);
                }
            }
            audioClips.Clear();
        }

        #endregion

        #region Common

        /// <summary>
        /// 更新
        /// </summary>
        public void Update()
        {
            
        }

        /// <summary>
        /// 是否能播放
        /// </summary>
        public bool Enable
        {
            get
            {
                return enable;
            }
            set
            {
                // Setting the same value does nothing. Only the music source is muted and the
                // sound source is left as it is, but every Play overload returns early while
                // enable is false.
                if (value == enable)
                {
                    return;
                }
                enable = value;
                if (AudioSource != null)
                {
                    AudioSource.mute = !enable;
                }
            }
        }

        /// <summary>
        /// 获取音频源组件
        /// </summary>
        public AudioSource AudioSource
        {
            get
            {
                // Fetched with GetComponent on every access; it returns null before Start and
                // after Shutdown, which Enable and Stop check for.
                if (musicObject != null)
                {
                    return musicObject.GetComponent<AudioSource>();
                }
                return null;
            }
        }

        public bool IsPlaying
        {
            get
            {
                // Reports only the music source; sound effects on the other source are not
                // counted.
                return AudioSource.isPlaying;
            }
        }

        public string CurMusicName
        {
            get { return playingName; }
        }

        #endregion

        #region Audio

        /// <summary>
        /// 是否已经注册（预加载）
        /// </summary>
        public bool IsRegister(string name)
        {
            // Null and empty names are never cached, so both count as unregistered.
            if (name == null || name == string.Empty)
            {
                return false;
            }

            return audioClips.ContainsKey(name);
        }

        /// <summary>
        /// 注册（预加载）
        /// </summary>
        public void Register(string name)
        {
            // Duplicates are rejected before loading, so a clip is never loaded twice under one
            // key. Example: name "x" loads the Resources path "Audio/x"; if that asset is missing
            // or is not an AudioClip, the as-cast yields null and nothing is cached.
            if (IsRegister(name))
            {
                Logger.LogWarning("duplicate sound register: " + name);
                return;
            }

            AudioClip clip = Resources.Load(resPath + name) as AudioClip;
            if (null == clip)
            {
                Logger.LogWarning("audioClip assets not register: " + name);
                return;
            }

            audioClips.Add(name, clip);
        }

        /// <summary>
        /// 撤销注册
        /// </summary>
        public void UnRegister(string name)
        {
            // Stopping first when this is the current music makes the source drop the clip before
            // it is unloaded.
            if (playingName == name)
            {
                Stop();
            }
            if (IsRegister(name))
            {
                Resources.UnloadAsset(audioClips[name]);
                audioClips.Remove(name);
            }
        }

        /// <summary>
        /// 使用name名字播放音乐
        /// </summary>
        /// <param name="name"></param>
        public void Play(string name, float ivolume = 0.600000f, bool iloop = true)
        {
            // When disabled, the call returns before Stop, so the current state is kept. Because
            // the second parameter is a float, a call such as Play(name, true) binds to the
            // sound-effect overload instead.
            if (!enable)
            {
                return;
            }

            // Stop runs before the registration check, so an unregistered name still ends the
            // current music; it also resets musicResource to none.
            Stop();

            if (!IsRegister(name))
            {
                Logger.LogWarning("not registered audio: " + name);
                return;
            }
            // PlayClip applies these fields to the source, so they must be set before it is
            // called.
            playingName = name;
            volume = ivolume;
            loop = iloop;

            AudioClip clip = GetClip(name);
            PlayClip(name, clip);
        }

        /// <summary>
        /// 使用music播放音乐
        /// </summary>
        /// <param name="music"></param>
        /// <param name="ivolume"></param>
        /// <param name="iloop"></param>
        public void Play(MusicResources music, float ivolume = 0.600000f, bool iloop = true,bool restart = false)
        {
            if (!enable)
            {
                return;
            }

            // Asking for the track already set returns at once, so the music keeps playing from
            // its current position; restart forces a replay.
            if (!restart && musicResource == music)
            {
                return;
            }
            // musicResource is stored before the registration check, so a later non-restart call
            // for the same track returns early until Stop resets it.
            musicResource = music;
            // The enum member's name is the cache key, matching the names SoundFact.BuildMusic
            // passes to Register.
            string name = Enum.GetName(typeof(MusicResources), music);

            // Without restart, the old clip is not stopped first; PlayClip simply replaces the
            // source's clip.
            if (restart)
            {
                Stop();
            }
            if (!IsRegister(name))
            {
                Logger.LogWarning("not registered audio: " + name);
                return;
            }
            playingName = name;
            volume = ivolume;
            loop = iloop;
            
            AudioClip clip = GetClip(name);
            PlayClip(name, clip);
        }

        /// <summary>
        /// 播放音效: a sound registered by SoundFact.BuildSound, played on the sound source. The
        /// same sound still playing is left alone unless restart is set.
        /// </summary>
        public void Play(string name, bool isLoop, bool restart = false, float soundVolume = 1f)
        {
            // Needs Start to have created the sound source; for a missing or unregistered clip,
            // GetClip logs and returns null, and nothing plays.
            if (!enable || soundObject == null)
            {
                return;
            }
            AudioClip clip = GetClip(name);
            if (clip == null)
            {
                return;
            }
            AudioSource source = soundObject.GetComponent<AudioSource>();
            // Example: a looping clip already playing is left running when it is requested again
            // with restart false; a different clip, or restart true, replaces it and plays from
            // the start.
            if (!restart && source.isPlaying && source.clip == clip)
            {
                return;
            }
            // Loop and volume go straight to the sound source and leave the music fields volume,
            // loop and playingName untouched.
            source.loop = isLoop;
            source.volume = soundVolume;
            source.clip = clip;
            source.Play();
        }

        /// <summary>
        /// 使用sound播放音效; the enum name is the registration key, as in SoundFact.BuildSound.
        /// </summary>
        public void Play(AudioResources sound, bool isLoop = false, bool restart = false, float soundVolume = 1f)
        {
            // Enum.GetName gives the member's name, the same key that SoundFact.BuildSound
            // registers.
            Play(Enum.GetName(typeof(AudioResources), sound), isLoop, restart, soundVolume);
        }

        /// <summary>
        /// 停止
        /// </summary>
        public void Stop()
        {

            // musicResource is reset even when there is no source, so the enum Play guard is
            // cleared either way; the zeroed volume is set again by each music Play before
            // PlayClip.
            musicResource = MusicResources.none;
            if (AudioSource == null)
            {
                return;
            }
            AudioSource.Stop();
            AudioSource.clip = null;
            playingName = string.Empty;
            loop = false;
            volume = 0.0f;
        }

        #endregion

        #region private
        /// <summary>
        /// 获得剪辑
        /// </summary>
        private AudioClip GetClip(string name)
        {
            // Shared by all play paths; it logs and returns null for an unknown name or a cached
            // entry that is null, and a destroyed Unity object also compares equal to null.
            if (!IsRegister(name))
            {
                Logger.LogWarning("unregistered audio: " + name);
                return null;
            }
            if (audioClips[name] == null)
            {
                Logger.LogWarning("audio clip is null: " + name);
                return null;
            }
            return audioClips[name];
        }

        private void PlayClip(string music, AudioClip clip)
        {
            if (clip == null)
            {
                Logger.LogError("clip is null: " + music);
                return;
            }
            // A clip that is not ready to play is refused with an error instead of being handed to
            // the source.
            if (!clip.isReadyToPlay)
            {
                Logger.LogError("clip is not ready to play: " + music);
                return;
            }

            // Applies the loop and volume stored by the calling Play overload, then starts the
            // music source.
            AudioSource.loop = loop;
            AudioSource.volume = volume;
            AudioSource.clip = clip;
            AudioSource.Play();
        }

        #endregion
        
    }
}
