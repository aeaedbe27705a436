/*
 * Names the game's sound effects and music tracks; no member sets a number, so each value is its
 * position in declaration order.
 */
using UnityEngine;

namespace LittleEmpire2.Base.Sound
{
    public enum AudioResources
    {
        addresources,
        adorning,
        bad_move,
        bubble,
        build_placing,
        build_up,
        build_fall,
        castle,
        clickbutton,
        coins_collect,
        good_move,
        hero,
        produce1,
        produce2,
        produce3,
        produce4,
        sell,
        reward,
        tavern,
        technology,
        training_finished,
        win,
        lose
    }

    public enum MusicResources
    {
        /// <summary>
        /// none is 0, the default value of any unset MusicResources field.
        /// </summary>
        none,
        city,
        fight,
        beach,
    }
}
