/*
 * Represents an aura tied to a warrior, holding the owner plus the spell and effect configs. Buff
 * applies the effect to a target through the owner's bullet, and Debuff takes it back with
 * RevertDirect. Equals treats two Halo objects as the same aura when owner and both configs are
 * the same references.
 */
using VALRORIO.Configs;

namespace VALRORIO
{
    class Halo
    {
        private Warrior mOwner;
        private SpellConfig mSpellConfig;
        private EffectConfig mEffectConfig;

        public Halo(Warrior owner, SpellConfig sConfig, EffectConfig eConfig)
        {
            this.mOwner = owner;
            this.mSpellConfig = sConfig;
            this.mEffectConfig = eConfig;
        }

        public Warrior getOwner()
        {
            return mOwner;
        }

        public EffectConfig getEffectConfig()
        {
            return mEffectConfig;
        }

        public override bool Equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }

            Halo h = obj as Halo;
            if (h != null)
            {
                // Each field is compared with ==, so separate Halo instances built from the same
                // owner and configs compare equal.
                return this.mOwner == h.mOwner && this.mSpellConfig == h.mSpellConfig && this.mEffectConfig == h.mEffectConfig;
            }

            return false;
        }

        public void Buff(Warrior target)
        {
            // The owner's bullet_ is reused as scratch: it is re-initialised with the owner and
            // this spell config before the effect runs, with 1 as the last argument.
            Actions.Bullet sourceEffect = this.mOwner.bullet_;
            sourceEffect.Initiate(this.mOwner, mSpellConfig);
            mEffectConfig.ExecuteDirect(sourceEffect, mOwner, target, 1);
        }

        public void Debuff(Warrior target)
        {
            mEffectConfig.RevertDirect(target);
        }

        public int GetSpellType()
        {
            return mSpellConfig.configID;
        }
    }
}
