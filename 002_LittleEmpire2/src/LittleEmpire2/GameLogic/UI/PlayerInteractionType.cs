namespace LittleEmpire2.GameLogic.UI
{
    /// <summary>
    /// Values of PlayerInteractionFrame.type, the social relation of the player shown:
    /// 0 friend, 1 recommended (around), 2 friend request, 3 blacklist.
    /// </summary>
    public class PlayerInteractionType
    {
        public const int FRIEND = 0;
        public const int AROUND = 1;
        public const int INVITE_USER = 2;
        public const int BLACK_USER = 3;
    }
}
