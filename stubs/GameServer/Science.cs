// Stand-in for the game server (not the real one): the defence formation of the arena (the layout
// the battle screen saves).
using System.Collections.Generic;
using com.zenmera.highlordserver.proto.rpc;
using com.zenmera.highlordserver.proto.view;

namespace GameServerStandIn
{
    public partial class GameServer
    {
        public const int ErrorBadLayout = 60;

        partial class Account
        {
            public PBViewLayout defenceLayout;
        }

        partial void AddScienceHandlers()
        {
            accountHandlers["layoutArmy"] = (account, req, resp, common) => LayoutArmy(account, ((PBLayoutArmyMessage.PBRequest)req).layout, common);
        }

        // The defence layout: heroes as (hero id, gid, x, y) groups, soldiers as (type, x, y) groups,
        // as DataSysFormantion.GenerateFormantionByActorList packs them; each hero must be the
        // account's, of that gid, and listed once. The layout's heroes become the city's layoutHeros.
        private bool LayoutArmy(Account account, PBViewLayout layout, PBCommonResponse common)
        {
            if (layout == null || layout.heroLayoutData.Count % 4 != 0 || layout.warriorLayoutData.Count % 3 != 0) return Fail(common, ErrorBadLayout);
            List<PBViewHero> heroes = new List<PBViewHero>();
            for (int i = 0; i < layout.heroLayoutData.Count; i += 4)
            {
                PBViewHero hero = account.city.heroes.Find(h => h.id == layout.heroLayoutData[i] && h.gid == layout.heroLayoutData[i + 1]);
                if (hero == null || heroes.Contains(hero)) return Fail(common, ErrorBadLayout);
                heroes.Add(hero);
            }
            account.defenceLayout = layout;
            account.city.layoutHeros.Clear();
            account.city.layoutHeros.AddRange(heroes);
            account.city.hasLayoutHero = true;
            common.city = new PBViewUser { hasLayoutHero = true };
            common.city.layoutHeros.AddRange(heroes);
            return true;
        }
    }
}
