using com.zenmera.highlordserver.proto.config;

namespace LittleEmpire2.GameLogic.Conf
{
    /// <summary>
    /// One line of a story scene: who speaks (an NPC with its own model, or the player's hero),
    /// the animation it plays and the text ids it shows.
    /// </summary>
    public class ScenarioLineConfig
    {
        /// <summary>
        /// Position of the line in its scene, counted from 1.
        /// </summary>
        public int Sequence;

        public PBScenarioConf.PBInterlocutorType Interlocutor;

        public int ActionType;

        /// <summary>
        /// Warrior gid of an NPC speaker; the player's lines take the player's own hero.
        /// </summary>
        public int Speaker;

        public string SpeakerName;

        public string Model;

        public string Texture;

        public string Text;

        public ScenarioLineConfig(PBScenarioConf config)
        {
            Sequence = config.sequence;
            Interlocutor = config.interlocutor;
            ActionType = config.actionType;
            Speaker = config.speaker;
            SpeakerName = config.speakerName;
            Model = config.model;
            Texture = config.texture;
            Text = config.text;
        }
    }
}
