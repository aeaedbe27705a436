namespace LittleEmpire2.GameLogic.GameEvent
{
    /// <summary>
    /// Base for all game events. Name is the key EventMgr matches handlers on and is fixed at
    /// construction.
    /// </summary>
    public abstract class Event
    {
        private string m_Name;

        public Event(string name)
        {
            m_Name = name;
        }

        public string Name
        {
            get { return m_Name; }
        }
    }

    /// <summary>
    /// Carries only a name.
    /// </summary>
    public class NorGameEvent : Event
    {
        public NorGameEvent(string name)
            : base(name)
        {
        }
    }

    /// <summary>
    /// A named event with one string payload.
    /// </summary>
    public class StringGameEvent : Event
    {
        public string Param;

        public StringGameEvent(string name, string param)
            : base(name)
        {
            Param = param;
        }
    }

    /// <summary>
    /// Always sent under the name "HarvestSoldier", so handlers must register with that exact
    /// string. Handled starts false and is not set here.
    /// </summary>
    public class HarvestSoldierEvent : Event
    {
        public long ObjId;
        public int Count;
        public int SoldierType;
        public bool Handled;
        /// <summary>
        /// True for a hero just recruited at the tavern rather than harvested from a building.
        /// </summary>
        public bool isRecruit;
        /// <summary>
        /// True when the soldiers were finished at once by a speed-up.
        /// </summary>
        public bool isSpeedUp;

        /// <summary>
        /// True when the soldiers wait at their building until its SoldierGoEvent: a recruit or a
        /// speed-up harvest.
        /// </summary>
        public bool isBuilt
        {
            get { return isRecruit || isSpeedUp; }
        }

        public HarvestSoldierEvent(int soldierType, int count, long objId)
            : base("HarvestSoldier")
        {
            SoldierType = soldierType;
            Count = count;
            ObjId = objId;
        }
    }

    public class ArriveHomeEvent : Event
    {
        public long ObjId;
        public int ObjType;

        /// <summary>
        /// Always named "ArriveHome".
        /// </summary>
        public ArriveHomeEvent(int objType, long objId)
            : base("ArriveHome")
        {
            ObjType = objType;
            ObjId = objId;
        }
    }

    public class SoldierGoEvent : Event
    {
        public long ObjId;
        public bool Flag;

        /// <summary>
        /// Always named "SoldierGo".
        /// </summary>
        public SoldierGoEvent(long objId, bool flag)
            : base("SoldierGo")
        {
            ObjId = objId;
            Flag = flag;
        }
    }
}
