/*
 * Contract that works out a double value from a given bullet.
 */
using VALRORIO.Actions;

namespace VALRORIO.Configs
{
    public interface ParamGetter
    {
        double Get(Bullet bullet);
    }
}
