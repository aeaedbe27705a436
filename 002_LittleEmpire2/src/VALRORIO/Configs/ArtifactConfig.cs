namespace VALRORIO.Configs
{
    /// <summary>
    /// One level of an artifact: the abilities it adds, a passive spell its hero gets, and its
    /// quality, which also weighs in the power rank.
    /// </summary>
    public class ArtifactConfig : AttachmentConfig
    {
        public int quality;
        public SpellConfig passive;

        public ArtifactConfig()
        {
        }

        public void Initiate(int gid, Ability[] modifiers, SpellConfig passive)
        {
            this.Initiate(gid, modifiers);
            this.passive = passive;
        }
    }
}
