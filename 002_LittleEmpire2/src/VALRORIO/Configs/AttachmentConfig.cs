namespace VALRORIO.Configs
{
    /// <summary>
    /// Something a hero wears (an equip at its level, a gem, an artifact): the abilities it adds.
    /// </summary>
    public class AttachmentConfig
    {
        public int gid;
        private Ability[] modifiers = new Ability[0];

        public AttachmentConfig()
        {
        }

        public Ability[] ExtModifiers
        {
            get { return this.modifiers; }
        }

        public void Initiate(int gid, Ability[] modifiers)
        {
            this.gid = gid;
            this.modifiers = modifiers ?? new Ability[0];
        }
    }
}
