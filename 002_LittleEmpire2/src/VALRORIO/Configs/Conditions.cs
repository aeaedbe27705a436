using VALRORIO.Actions;

namespace VALRORIO.Configs
{
    /// <summary>
    /// A condition set from the table, found by gid: it passes when every condition holds.
    /// </summary>
    public class Conditions
    {
        public int gid;
        public Condition[] conditions = new Condition[0];

        public Conditions()
        {
        }

        public bool Pass(Bullet bullet)
        {
            foreach (Condition condition in this.conditions)
            {
                if (!condition.Test(bullet))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
