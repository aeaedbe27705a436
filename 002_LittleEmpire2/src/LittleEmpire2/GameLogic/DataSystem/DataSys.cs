/*
 * Abstract base for data systems: keeps an integer type id set at construction and an active flag
 * toggled by internal Active and DeActive, with empty virtual Release and Update hooks.
 */
namespace LittleEmpire2.GameLogic.DataSystem
{
    public abstract class DataSys
    {
        protected int mtypeId;
        public int TypeId { get { return mtypeId; } }

        protected bool mIsActive;
        public bool IsActive { get { return mIsActive; } }

        public virtual void Release() { }
        public virtual void Update() { }
        internal virtual void Active() { mIsActive = true; }
        internal virtual void DeActive() { mIsActive = false; }

        public DataSys(int typeId)
        {
            mtypeId = typeId;
        }
    }
}
