/*
 * Describes a team by its default avatar, the built ids it needs and its abilities. CanBuilt
 * checks whether every needed id appears in a given list.
 */
namespace VALRORIO.Configs
{ 
    public class Team
    {
        public readonly int defaultAvatar;
        public readonly int[] builtNeeded;
        public readonly Ability[] abilities;

        public Team(int defaultAvatar, int[] built, Ability[] abilities)
        {
            this.defaultAvatar = defaultAvatar;
            this.builtNeeded = built;
            this.abilities = abilities;
        }

        /// <summary>
        /// Needs [1, 4] with [4, 2, 1] gives true; with [1] it gives false. A null or empty list
        /// gives false even when nothing is needed.
        /// </summary>
        public bool CanBuilt( int[] builtCanUsed )
        {
            if( builtCanUsed != null && builtCanUsed.Length > 0 )
            {
                foreach( var built in builtNeeded )
                {
                    bool has = false;
                    foreach( var builtUsed in builtCanUsed )
                    {
                        if( built == builtUsed )
                        {
                            has = true;
                            break;
                        }
                    }
                    if( !has )
                    {
                        return false;
                    }
                }
                return true;
            }
            return false;
        }


    }
}
