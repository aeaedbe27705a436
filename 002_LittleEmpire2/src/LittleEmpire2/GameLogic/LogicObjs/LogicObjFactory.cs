/*
 * Static builders that assemble each kind of scene unit. Each creates a type-specific loader with
 * a unit id and a numeric unit type, takes the loader's LogicObj, registers components and states,
 * starts the resource load and registers the object with the scene manager. Components are
 * registered before Load, so they receive SetResReady whenever ResReady turns true. Buildings,
 * terrain and the arena are added with AddLogicObjImm and enter their normal state at once.
 * Avatars instead give AvatarStartStateComp a target state id. Builders that need a config log an
 * error and return null when it is missing.
 */
using UnityEngine;
using LittleEmpire2.GameLogic.LogicObjs.Terrain;
using LittleEmpire2.GameLogic.LogicObjs.Building;
using LittleEmpire2.GameLogic.LogicObjs.RemoteBuilding;
using LittleEmpire2.GameLogic.LogicObjs.Avatar;
using Assets.Scripts.GameLogic.LogicObjs.Avatar;
using com.zenmera.highlordserver.proto.config;
using Assets.Scripts.GameLogic.LogicObjs.Component;
using com.zenmera.highlordserver.proto;
using LittleEmpire2.Base.Util;
using LittleEmpire2.GameLogic.LogicObjs.Adventure;
using Assets.Scripts.GameLogic.LogicObjs.Building;
using LittleEmpire2.GameLogic.LogicObjs.ArenaBuilding;

namespace LittleEmpire2.GameLogic.LogicObjs
{
    internal class LogicObjFactory
    {
        /// <summary>
        /// Wraps an existing scene GameObject under a fresh GUID, with no components or states.
        /// </summary>
        public static LogicObj CreateLevelNode(UnityEngine.GameObject go)
        {
            LogicObjLoader loader = new LevelNodeObjLoader(SysUtil.CreateGUID(), 500);
            loader.Load(new LevelNodeObjLoaderParam(go));
            App.Instance.LogicSceneMgr.AddLogicObj(loader.logicObj);
            return loader.logicObj;
        }

        /// <summary>
        /// The start-state component gets 102, which is the id given to the AvatarIdleState
        /// registered below, so the two numbers have to match.
        /// </summary>
        public static LogicObj CreateSampleAvatar(string id, string prefabName)
        {
            var loader = new AvatarLoader(id, 100);
            var avatar = loader.logicObj;
            avatar.AddComp<AvatarStartStateComp>(LogicObjCompID.AvatarStartState, (obj) =>
            {
                obj.state = 102;
            }, true);
            avatar.AddComp<WanderWarriorComp>(LogicObjCompID.WanderWarrior, null, true);
            avatar.AddComp<AvatarDataComp>(LogicObjCompID.AvatarData, null, true);

            var idleState = new AvatarIdleState(102, avatar.StateMgr);
            avatar.StateMgr.AddState(idleState);

            loader.Load(new SingleObjectLoaderParam(prefabName));
            App.Instance.LogicSceneMgr.AddLogicObj(avatar);
            return avatar;
        }

        /// <summary>
        /// AvatarPath and AvatarTopMenu start disabled. Start state 103 matches the
        /// AvatarAttackState added below. The scene size is tripled before loading, so a sceneSize
        /// of 0.5 loads at 1.5.
        /// </summary>
        public static LogicObj CreateMonster(string id, string meshName, string textureName, float sceneSize, float shadowX, float shadowY)
        {
            var loader = new MonsterLoader(id, 101);
            var avatar = loader.logicObj;

            avatar.AddComp<AvatarDataComp>(LogicObjCompID.AvatarData, null, true);
            avatar.AddComp<AvatarStartStateComp>(LogicObjCompID.AvatarStartState, (obj) =>
            {
                obj.state = 103;
            }, true);
            avatar.AddCompDisable<AvatarPathComp>(LogicObjCompID.AvatarPath);
            avatar.AddCompDisable<AvatarTopMenuComp>(LogicObjCompID.AvatarTopMenu);

            var attackState = new AvatarAttackState(103, avatar.StateMgr);
            avatar.StateMgr.AddState(attackState);

            loader.Load(new CharacterLoaderParam(meshName, textureName, sceneSize * 3, shadowX, shadowY));
            App.Instance.LogicSceneMgr.AddLogicObj(avatar);
            return avatar;
        }

        /// <summary>
        /// Returns null before creating anything when there is no warrior config for configId. The
        /// model, texture, size and shadow values all come from that config.
        /// </summary>
        public static LogicObj CreateHarvestSoldier(string id, int configId, long buildingUnitId, long startFadeInTime)
        {
            var conf = App.Instance.configMgr.GetWarriorConf(configId, 0);
            if (conf == null)
            {
                Logger.LogError("HarvestSoldier no such type: " + configId);
                return null;
            }

            var loader = new MonsterLoader(id, 100);
            var avatar = loader.logicObj;
            avatar.AddComp<AvatarStartStateComp>(LogicObjCompID.AvatarStartState, (obj) =>
            {
                obj.state = 104;
            }, true);

            // These three states take no id argument, so their ids come from their own classes,
            // and start state 104 has to be one of them.
            avatar.StateMgr.AddState(new AvatarFadeInState(avatar.StateMgr, startFadeInTime));
            avatar.StateMgr.AddState(new AvatarFollowBuildingState(avatar.StateMgr, configId, buildingUnitId));
            avatar.StateMgr.AddState(new AvatarFadeOutState(avatar.StateMgr));

            loader.Load(new CharacterLoaderParam(conf.model, conf.texture, conf.sceneSize * 3, conf.shadowX, conf.shadowY));
            App.Instance.LogicSceneMgr.AddLogicObj(avatar);
            return avatar;
        }

        /// <summary>
        /// Terrain gets a data component carrying the node type and three states with ids 17, 18
        /// and 19, and it begins in the normal one.
        /// </summary>
        public static LogicObj CreateTerrain(UnityEngine.GameObject gameObject, int node)
        {
            var tmpNode = node;

            LogicObjLoader loader = new TerrainLoader(SysUtil.CreateGUID(), 600);
            var terrain = loader.logicObj;
            terrain.AddComp<TerrainDataComp>(LogicObjCompID.TerrainData, (obj) =>
            {
                obj.type = tmpNode;
            }, true);

            LogicObjState normalState = new TerrainNormalState(17, terrain.StateMgr);
            terrain.StateMgr.AddState(normalState);
            LogicObjState state = new TerrainSelectedState(18, terrain.StateMgr);
            terrain.StateMgr.AddState(state);

            state = new TerrainReadyState(19, terrain.StateMgr);
            terrain.StateMgr.AddState(state);

            loader.Load(new TerrainLoaderParam(gameObject));
            App.Instance.LogicSceneMgr.AddLogicObjImm(terrain);

            // StartState comes after AddLogicObjImm, so the object is already registered with the
            // scene when it enters its first state.
            terrain.StateMgr.StartState(normalState);
            return terrain;
        }

        /// <summary>
        /// The arena reuses TerrainLoader with unit type 3 but has no data component. It has only a
        /// normal state (20) and a selected state (21).
        /// </summary>
        public static LogicObj CreateArena(UnityEngine.GameObject gameObject)
        {
            LogicObjLoader loader = new TerrainLoader(SysUtil.CreateGUID(), 3);
            var arena = loader.logicObj;

            LogicObjState normalState = new ArenaNormalState(20, arena.StateMgr);
            arena.StateMgr.AddState(normalState);
            LogicObjState state = new ArenaSelectedState(21, arena.StateMgr);
            arena.StateMgr.AddState(state);

            loader.Load(new TerrainLoaderParam(gameObject));
            App.Instance.LogicSceneMgr.AddLogicObjImm(arena);

            arena.StateMgr.StartState(normalState);
            return arena;
        }

        /// <summary>
        /// Takes the model name from the upgrade config for this building id and level.
        /// </summary>
        public static string GetBuildingMeshName(int buildingId, int level)
        {
            var conf = App.Instance.configMgr.GetBuildingUpgradeConf(buildingId, level);
            return conf.model;
        }

        public static string GetBuildingTexName(int buildingId, int level)
        {
            var conf = App.Instance.configMgr.GetBuildingUpgradeConf(buildingId, 0);
            return conf.texture;
        }

        /// <summary>
        /// Builds a local building. The lambdas capture local copies of the id and level.
        /// </summary>
        public static LogicObj CreateSampleBuilding(string unitID, int buildingId, int level = 0)
        {
            var tmpBuildingId = buildingId;
            var tmpLevel = level;
            var mesh = GetBuildingMeshName(tmpBuildingId, tmpLevel);
            var tex = GetBuildingTexName(tmpBuildingId, tmpLevel);
            var loader = new BuildingLoader(unitID, 1);

            var building = loader.logicObj;

            var data = building.AddComp<SampleBuildingDataComp>(LogicObjCompID.BuildingData, (obj) =>
            {
                obj.Initiate(tmpBuildingId, tmpLevel);
                // The ground-effect component is registered from inside BuildingData's setup
                // handler and kept in mGroundEffect, so it exists before the other visual
                // components.
                obj.mGroundEffect = building.AddCompDisable<SampleBuildingGroundEffectComp>(LogicObjCompID.BuildingGroundEffect);
            }, true);

            // These visual components start disabled and are not switched on by SetResReady.
            building.AddCompDisable<SampleBuildingSelectedAnimComp>(LogicObjCompID.BuildingSelectedAnim);
            building.AddCompDisable<SampleBuildingSelectEffectComp>(LogicObjCompID.BuildingSelectEffect);
            building.AddCompDisable<SampleBuildingClrEffectComp>(LogicObjCompID.BuildingClrEffect);
            building.AddCompDisable<SampleBuildingCountDownComp>(LogicObjCompID.BuildingCountDown);
            building.AddCompDisable<SampleBuildingHelperComp>(LogicObjCompID.BuildingHelper);
            building.AddCompDisable<SampleBuildingNormalEffectComp>(LogicObjCompID.BuildingNormalEffect);

            // Ids 10100001 and 10100002 get a road ConnectionComp and no BuildingAStar. Ids
            // 10100006 and 10100007 get BuildingAStar plus a wall ConnectionComp. Every other id
            // gets only BuildingAStar.
            if (tmpBuildingId != 10100001 && tmpBuildingId != 10100002)
            {
                building.AddComp<BuildingAStar>(LogicObjCompID.BuildingAStar, (obj) =>
                {
                    // data is already assigned when this handler runs, because the AddComp call
                    // for BuildingData has returned by then.
                    obj.Initiate(data.mCongifErl);
                }, true);
            }
            if (tmpBuildingId == 10100001 || tmpBuildingId == 10100002)
            {
                building.AddComp<ConnectionComp>(LogicObjCompID.RoadConnection, (comp) =>
                {
                    comp.Initiate("PrefabRoadSide", 2, true);
                }, true);
            }
            else if (tmpBuildingId == 10100006 || tmpBuildingId == 10100007)
            {
                building.AddComp<ConnectionComp>(LogicObjCompID.WallConnection, (comp) =>
                {
                    comp.Initiate("CityWallPrefab", 3, false);
                }, true);
            }



            // Registers states 1, 2, 3, 4, 9, 11, 12 and 13, and the building starts in state 1.
            LogicObjState normalState = new SampleBuildingNormalState(1, building.StateMgr);
            building.StateMgr.AddState(normalState);
            LogicObjState state = new SampleBuildingSelectedState(2, building.StateMgr);
            building.StateMgr.AddState(state);
            state = new SampleBuildingCreatingState(3, building.StateMgr);
            building.StateMgr.AddState(state);
            state = new SampleBuildingTransformingState(4, building.StateMgr);
            building.StateMgr.AddState(state);
            state = new SampleBuildingCountdownState(9, building.StateMgr);
            building.StateMgr.AddState(state);
            state = new SampleBuildingToBagState(11, building.StateMgr);
            building.StateMgr.AddState(state);
            state = new SampleBuildingProduceState(12, building.StateMgr);
            building.StateMgr.AddState(state);
            state = new SampleBuildingProduceCompleteState(13, building.StateMgr);
            building.StateMgr.AddState(state);

            // The lightmap name is the texture name with "_lm" appended, so a texture "house"
            // loads "house_lm". The last argument is false here and true for remote buildings.
            loader.Load(new BuildingLoaderParam(mesh, tex, tex + "_lm", false));
            App.Instance.LogicSceneMgr.AddLogicObjImm(building);

            building.StateMgr.StartState(normalState);

            return building;
        }

        /// <summary>
        /// A remote building uses unit type 2. It has only a data component carrying the id and
        /// level, and its states are normal (15) and need-speed-up (16).
        /// </summary>
        public static LogicObj CreateRemoteBuilding(string unitId, int buildingId, int level = 0)
        {
            var tmpBuildingId = buildingId;
            var tmpLevel = level;
            var mesh = GetBuildingMeshName(tmpBuildingId, tmpLevel);
            var tex = GetBuildingTexName(tmpBuildingId, tmpLevel);
            var loader = new BuildingLoader(unitId, 2);

            var building = loader.logicObj;
            building.AddComp<RemoteBuildingDataComp>(LogicObjCompID.RemoteBuildingData, (comp) =>
            {
                comp.BuildingID = tmpBuildingId;
                comp.Level = tmpLevel;
            }, true);

            LogicObjState normalState = new RemoteBuildingNormalState(15, building.StateMgr);
            building.StateMgr.AddState(normalState);
            LogicObjState state = new RemoteBuildingNeedSpeedUpState(16, building.StateMgr);
            building.StateMgr.AddState(state);

            loader.Load(new BuildingLoaderParam(mesh, tex, tex + "_lm", true));
            App.Instance.LogicSceneMgr.AddLogicObjImm(building);

            building.StateMgr.StartState(normalState);

            return building;
        }

        /// <summary>
        /// Builds a placeholder warrior around an already existing prefab through a fake loader. It
        /// has only a CharacterData component and unit type 302.
        /// </summary>
        public static LogicObj CreateTempWarroir(string unitId, UnityEngine.GameObject prefab)
        {
            var loader = new LogicObjFakeLoader(unitId, 302);
            var logicObj = loader.logicObj;
            logicObj.AddComp<CharacterDataComp>(LogicObjCompID.CharacterData, null, true);
            loader.Load(new SingleObjectFakeLoaderParam(prefab));
            App.Instance.LogicSceneMgr.AddLogicObj(logicObj);
            return logicObj;
        }

        /// <summary>
        /// Same placeholder, but it loads a mesh and texture at scale 1 instead of wrapping a
        /// prefab.
        /// </summary>
        public static LogicObj CreateTempWarroir(string unitId, string meshName, string textureName, float shadowX, float shadowY)
        {
            var loader = new CharacterLoader(unitId, 302);
            var logicObj = loader.logicObj;
            logicObj.AddComp<CharacterDataComp>(LogicObjCompID.CharacterData, null, true);
            loader.Load(new CharacterLoaderParam(meshName, textureName, 1, shadowX, shadowY));
            App.Instance.LogicSceneMgr.AddLogicObj(logicObj);
            return logicObj;
        }

        /// <summary>
        /// Promotes a placeholder in place. The unit type changes from 302 to 300, CharacterData
        /// receives the warrior, and the battle components are added. Because the object already
        /// exists, AddComp readies each new component at once if the owner is already ResReady.
        /// </summary>
        public static LogicObj CreateWarroirByTempWarroir(LogicObj tempWarroir, VALRORIO.Warrior warrior)
        {
            tempWarroir.UnitType = 300;
            var comp = tempWarroir.GetComp(LogicObjCompID.CharacterData) as CharacterDataComp;
            comp.monsterWarrior = warrior;
            AddWarriorComps(warrior, tempWarroir);
            return tempWarroir;
        }

        /// <summary>
        /// Heroes look up their config by type and level, while other warriors use the type with
        /// level 0. The model spawns at StartXWorld and StartZWorld with y set to 0.
        /// </summary>
        public static LogicObj CreateWarroir(string unitId, VALRORIO.Warrior warrior)
        {
            var tmpWarrior = warrior;

            PBWarriorConf conf = null;
            if (tmpWarrior.IsHero)
            {
                conf = App.Instance.configMgr.GetHeroConf(tmpWarrior.TypeID, tmpWarrior.Level);
            }
            else
            {
                conf = App.Instance.configMgr.GetWarriorConf(tmpWarrior.TypeID, 0);
            }
            if (conf == null)
            {
                Logger.LogError("can't find Warrior config, gid: " + (tmpWarrior.TypeID));
                return null;
            }

            var loader = new CharacterLoader(unitId, 300);
            var logicObj = loader.logicObj;
            logicObj.AddComp<CharacterDataComp>(LogicObjCompID.CharacterData, (comp) =>
            {
                comp.monsterWarrior = tmpWarrior;
            }, true);

            AddWarriorComps(tmpWarrior, logicObj);

            loader.Load(new CharacterLoaderParam(conf.model, conf.texture, 1, conf.shadowX, conf.shadowY, new UnityEngine.Vector3(tmpWarrior.StartXWorld, 0, tmpWarrior.StartZWorld)));
            App.Instance.LogicSceneMgr.AddLogicObj(logicObj);
            return logicObj;
        }

        /// <summary>
        /// Used by both CreateWarroir and CreateWarroirByTempWarroir. EffectComp is added first
        /// because the AnimationComp handler needs a reference to it.
        /// </summary>
        private static void AddWarriorComps(VALRORIO.Warrior warrior, LogicObj logicObj)
        {
            var tmpWarrior = warrior;

            var effectcomp = logicObj.AddComp<EffectComp>(LogicObjCompID.Effect, null, true);

            logicObj.AddComp<AnimationComp>(LogicObjCompID.Animation, (comp) =>
            {
                comp.Initiate(effectcomp, WarriorComp.GetWalkSpeedScale(tmpWarrior.TypeID, tmpWarrior.Level));
            }, true);
            logicObj.AddComp<HPComp>(LogicObjCompID.HP, (comp) =>
            {
                comp.Initiate(tmpWarrior);
            }, true);
            logicObj.AddComp<MoveComp>(LogicObjCompID.Move, (comp) =>
            {
                comp.Initiate(tmpWarrior);
            }, true);
            logicObj.AddComp<WarriorComp>(LogicObjCompID.Warrior, (comp) =>
            {
                comp.Initiate(tmpWarrior);
            }, true);
            // PrespellComp is added only for heroes whose army IsLeft.
            if (tmpWarrior.Army.IsLeft && tmpWarrior.IsHero)
            {
                logicObj.AddComp<PrespellComp>(LogicObjCompID.Prespell, (comp) =>
                {
                    comp.Initiate(tmpWarrior);
                }, true);
            }
        }

        /// <summary>
        /// A wall has no model. A fake loader wraps a new empty GameObject named "wall", and the
        /// position is applied after Load, which is where DisplayObject comes from.
        /// </summary>
        public static LogicObj CreateWall(string unitId, VALRORIO.Warrior warrior, Vector3 pos)
        {
            var tmpWarrior = warrior;

            PBWarriorConf conf = App.Instance.configMgr.GetWarriorConf(tmpWarrior.TypeID, 0);
            if (conf == null)
            {
                Logger.LogError("can't find Warrior config, gid: " + (tmpWarrior.TypeID));
                return null;
            }

            var loader = new LogicObjFakeLoader(unitId, 300);
            var logicObj = loader.logicObj;
            logicObj.AddComp<EffectComp>(LogicObjCompID.Effect, null, true);
            logicObj.AddComp<WarriorComp>(LogicObjCompID.Warrior, (comp) =>
            {
                comp.Initiate(tmpWarrior);
            }, true);

            loader.Load(new SingleObjectFakeLoaderParam(new GameObject("wall")));

            logicObj.DisplayObject.transform.position = pos;
            App.Instance.LogicSceneMgr.AddLogicObj(logicObj);
            return logicObj;
        }

        /// <summary>
        /// Builds a wandering hero that fades in, then goes idle, then follows and fades out, using
        /// the warrior config for the model.
        /// </summary>
        public static LogicObj CreateWonderHero(string unitId, int configId, long startFadeInTime)
        {
            var tmpConfigId = configId;
            var conf = App.Instance.configMgr.GetWarriorConf(tmpConfigId, 0);
            if (conf == null)
            {
                Logger.LogError("CreateWonderHero no such type: " + tmpConfigId);
                return null;
            }

            var loader = new MonsterLoader(unitId, 100);
            var avatar = loader.logicObj;
            avatar.AddComp<AvatarStartStateComp>(LogicObjCompID.AvatarStartState, (obj) =>
            {
                obj.state = 104;
            }, true);
            avatar.AddComp<WanderWarriorComp>(LogicObjCompID.WanderWarrior, (comp) =>
            {
                comp.warriorId = tmpConfigId;
            }, true);

            var fadeInState = new AvatarFadeInState(avatar.StateMgr, startFadeInTime);
            // TO_STATE sends the fade-in state on to the idle state registered with id 102.
            fadeInState.TO_STATE = 102;
            avatar.StateMgr.AddState(fadeInState);

            var idleState = new AvatarIdleState(102, avatar.StateMgr);
            idleState.isActive = false;
            // With integer arguments, Unity's Random.Range excludes the upper bound, so the idle
            // limit is between 30 and 119.
            idleState.maxDuration = UnityEngine.Random.Range(30, 120);
            avatar.StateMgr.AddState(idleState);

            avatar.StateMgr.AddState(new AvatarFollowBuildingState(avatar.StateMgr, tmpConfigId, startFadeInTime));

            avatar.StateMgr.AddState(new AvatarFadeOutState(avatar.StateMgr));

            loader.Load(new CharacterLoaderParam(conf.model, conf.texture, conf.sceneSize * 3, conf.shadowX, conf.shadowY));
            App.Instance.LogicSceneMgr.AddLogicObj(avatar);
            return avatar;
        }

        /// <summary>
        /// The fly image defaults to "imageBall". A non-zero spell config id with no config returns
        /// null, and a config with an empty flyEffect keeps the default. The config is fetched even
        /// when the id is 0.
        /// </summary>
        public static LogicObj CreateWeapon(string unitId, VALRORIO.Actions.WeaponAction action)
        {
            var tmpAction = action;
            var imageName = "imageBall";
            var skillConfig = App.Instance.configMgr.GetSkillConf(tmpAction.Spell.configID);
            if (tmpAction.Spell.configID != 0)
            {
                if (skillConfig == null)
                {
                    Logger.LogError("can't find skill config, gid: " + (tmpAction.Spell.configID));
                    return null;
                }
                if (!string.IsNullOrEmpty(skillConfig.flyEffect))
                {
                    imageName = skillConfig.flyEffect;
                }
            }
            else
            {
                Logger.LogError("can't find warroir config, gid: " + (tmpAction.Owner.TypeID));
            }
            var loader = new LogicObjSpawnLoader(unitId, 301);
            var logicObj = loader.logicObj;
            logicObj.AddComp<EffectComp>(LogicObjCompID.Effect, null, true);
            loader.Load(new SingleObjectFakeLoaderParam(App.Instance.LogicSceneMgr.SpawnBattleWeaponPrefab(imageName)));
            App.Instance.LogicSceneMgr.AddLogicObj(logicObj);
            // WeaponComp is added only after the object is loaded and registered. Its position and
            // rotation are set before the display is activated, so the weapon is placed before it
            // is shown.
            var comp = logicObj.AddComp<WeaponComp>(LogicObjCompID.Weapon, (obj) =>
            {
                obj.Initiate(tmpAction);
            }, true);
            comp.UpdatePositionAndRotation();
            loader.logicObj.DisplayObject.SetActive(true);
            return logicObj;
        }
    }
}
