/// <summary>
/// Config gids. The category of a gid is its value divided by 1000000 (DataSysUser.IsHero and its
/// siblings): 10 buildings, 11 decorations, 20 heroes, 21 soldiers, 28 hero souls, 30 equips,
/// 31 artifacts, 32 artifact fragments, 33 equip fragments, 40 skills, 50 items, 55 gems, and 98
/// player properties (the ResourceType ids). Monsters, compositions and soul names take the free
/// categories 22, 23 and 29. The _START/_END pairs bound each category for GlobalTypeExtension;
/// the named members are single gids.
/// </summary>
public enum GlobalType
{
    _BUILDING_START = 10000000,
    Castle = 10000001,
    Goldmine = 10000002,
    Mine = Goldmine,
    Residence = 10000003,
    Warehouse = 10000004,
    Forgingshop = 10000005,
    BUILDING_MATERIALCOLLETE = 10000006,
    Barracks = 10000008,
    ElfTreeHouse = 10000010,
    TrainingInstitute = 10000011,
    Knowledgetrees = 10000013,
    elfpavilion = 10000014,
    GemFactory = 10000015,
    mgctree = 10000017,
    Arena = 10000019,
    _BUILDING_END = 10999999,

    _DECOBUILDING_START = 11000000,
    _DECOBUILDING_END = 11999999,

    _HERO_START = 20000000,
    _HERO_END = 20999999,

    _SOLDIER_START = 21000000,
    _SOLDIER_END = 21999999,

    _MONSTER_START = 22000000,
    _MONSTER_END = 22999999,

    _COMPOSITION_START = 23000000,
    _COMPOSITION_END = 23999999,

    _HEROSOUL_START = 28000000,
    _HEROSOUL_END = 28999999,

    _HEROSOUL_NAME_START = 29000000,
    _HEROSOUL_NAME_END = 29999999,

    _EQUIP_START = 30000000,
    _EQUIP_END = 30999999,

    _ARTIFACT_START = 31000000,
    _ARTIFACT_END = 31999999,

    _ARTIFACT_FRAGMENT_START = 32000000,
    _ARTIFACT_FRAGMENT_END = 32999999,

    _EQUIP_FRAGMENT_START = 33000000,
    _EQUIP_FRAGMENT_END = 33999999,

    _SKILL_START = 40000000,
    _SKILL_END = 40999999,

    _ITEM_START = 50000000,
    _ITEM_END = 50999999,

    _GEM_START = 55000000,
    _GEM_END = 55999999,

    _PLAYER_PROP_START = 98000000,
    // The currency gids are those of DataSystem.ResourceType.
    Gold = 98000001,
    Golds = Gold,
    Mojo = 98000002,
    BindMojo = 98000003,
    PlayerXP = 98000005,
    Experience = PlayerXP,
    ArenaScore = 98000011,
    _PLAYER_PROP_END = 98999999,
}
