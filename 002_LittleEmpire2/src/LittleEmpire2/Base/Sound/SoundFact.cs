/*
 * Registers member names of the MusicResources and AudioResources enums through
 * App.Instance.SoundMgr.Register, so those names become the keys that later play calls look up.
 */
using System;

namespace LittleEmpire2.Base.Sound
{
    /// <summary>
    /// 声音工厂
    /// </summary>
    class SoundFact
    {
        public SoundFact()
        {
            
        }

        /// <summary>
        /// 构建音乐资源
        /// </summary>
        public static void BuildMusic()
        {
            string[] names = Enum.GetNames(typeof(MusicResources));
            foreach (string name in names)
            {
                // none is the value MusicMgr.Stop assigns when no music is set, so it is skipped
                // rather than loaded as an asset.
                if (name.Equals(MusicResources.none.ToString()))
                {
                    continue;
                }

                App.Instance.SoundMgr.Register(name);

            }
        }

        /// <summary>
        /// 构建音效资源
        /// </summary>
        public static void BuildSound()
        {
            string[] names = Enum.GetNames(typeof(AudioResources));
            foreach (string name in names)
            {
                // Unlike BuildMusic, no member is skipped here.
                App.Instance.SoundMgr.Register(name);
            }
        }
    }
}
