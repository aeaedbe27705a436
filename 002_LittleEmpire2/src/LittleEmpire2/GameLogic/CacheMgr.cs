namespace LittleEmpire2.GameLogic
{
    /// <summary>
    /// Game's cache manager: Game starts, updates and shuts it down; nothing is cached through it.
    /// </summary>
    public class CacheMgr
    {
        public void Start()
        {
        }

        public void Update()
        {
        }

        public void Shutdown()
        {
        }
    }
}
