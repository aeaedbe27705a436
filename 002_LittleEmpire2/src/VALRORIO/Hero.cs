/*
 * A Warrior that also carries equipment and gem attachments. Their modifiers are layered onto the
 * base abilities whenever UpdateAbilities runs. PostTapSpell hands a tap on a spell to the battle
 * manager as a TapSpellManipulation rather than casting it directly.
 */
using VALRORIO.Configs;
using VALRORIO.Data;

namespace VALRORIO
{
    public class Hero : Warrior
    {
        private AttachmentConfig[] mEquips = new AttachmentConfig[0];
        private AttachmentConfig[] mGems = new AttachmentConfig[0];

        internal Hero(int id, HeroInfo heroInfo)
            : base(id, heroInfo)
        {
            this.SetEquips(heroInfo.GetEquips(), heroInfo.GetGems());
        }

        public AttachmentConfig[] ExtEquips
        {
            get { return mEquips; }
        }

        public AttachmentConfig[] ExtGems
        {
            get { return mGems; }
        }

        public void SetEquips(AttachmentConfig[] equips, AttachmentConfig[] gems)
        {
            // Null arrays become empty ones, so UpdateAbilities and the Ext getters always get an
            // array.
            this.mEquips = equips == null ? new AttachmentConfig[0] : equips;
            this.mGems = gems == null ? new AttachmentConfig[0] : gems;
        }

        public void PostTapSpell(int spellID)
        {
            mgr_.PostManipulation(new TapSpellManipulation(this.Info, this.team_, spellID));
        }

        internal override void UpdateAbilities()
        {
            // Base abilities are computed first. Then every equip's modifiers and after them every
            // gem's modifiers are applied through DeltaAbilities.
            base.UpdateAbilities();

            if (mEquips != null)
            {
                foreach (AttachmentConfig attach in mEquips)
                {
                    this.DeltaAbilities(attach.ExtModifiers);
                }
            }

            if (mGems != null)
            {
                foreach (AttachmentConfig attach in mGems)
                {
                    this.DeltaAbilities(attach.ExtModifiers);
                }
            }
        }
    }
}
