/*
 * Counts lifeLabel down by each Update's dt. Once it reaches zero or below, it calls StartDie on
 * the reference warrior, on that Update and on every later one.
 */
namespace VALRORIO
{
    class GhostBehaviour
    {
        public float lifeLabel;
        public Warrior own;
        public Warrior reference;
        public GhostBehaviour(Warrior own, Warrior r, float lifeLabel)
        {
            this.own = own;
            this.reference = r;
            this.lifeLabel = lifeLabel;
        }

        public void Update(float dt)
        {
            lifeLabel -= dt;
            if (lifeLabel <= 0)
            {
                reference.StartDie();
            }
        }
    }
}
