/*
 * Wraps an alternative spell that a parent Spell tries before its own cast. It pairs the branch's
 * Conditions with a Spell built from the branch's spell ID, using the parent's level as force
 * type.
 */
using VALRORIO.Configs;
using VALRORIO.Data;

namespace VALRORIO
{
    class BranchSpell
    {
        public Conditions mConditions;
        public Spell mSpell;

        public BranchSpell(SpellConfig.BranchSpellConfig config, int forceType, Warrior caster)
        {
            mConditions = config.condition;
            mSpell = Spell.Create(ConfigsManager.Instance.GetSpellConfig(config.spellID, forceType), caster);
        }

        public bool ExtCanLaunch
        {
            get
            {
                // The caster's shared bullet object is re-initialised with this branch's spell
                // config, and the conditions are tested against it. Other callers overwrite the
                // same object.
                Actions.Bullet bullet = this.mSpell.mCaster.bullet_;
                bullet.Initiate(mSpell.mCaster, mSpell.mConfig);
                return mConditions.Pass(bullet);
            }
        }
    }
}
