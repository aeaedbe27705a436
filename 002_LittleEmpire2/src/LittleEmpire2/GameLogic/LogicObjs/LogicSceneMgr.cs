/*
 * Owns the scene's logical objects, keyed by unit id, along with the game camera, the current
 * operation manager, the ground meshes and a PoolManager spawn pool for battle prefabs. Callers
 * queue adds, plain removals and destroys, and Update applies them once per frame in the order
 * destroy, remove, add, then ticks the operation manager. The type and state queries leave out ids
 * already queued for destruction. Screen positions are turned into rays through the game camera,
 * either to pick objects or to meet the ground plane at y = 0. Building placement checks a
 * footprint against the city outline for the user's city level, taken from fixed rectangle tables,
 * and tests it for overlap with every registered building. Start must run before the pool or
 * camera members are used, and ShutDown releases the camera, so Start is needed again after it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;
using com.zenmera.highlordserver.proto.config;
using LittleEmpire2.GameLogic.Camera;
using LittleEmpire2.GameLogic.LogicObjs;
using LittleEmpire2.GameLogic.Operation;
using LittleEmpire2.GameLogic.DataSystem;
using LittleEmpire2.GameLogic.LogicObjs.Building;
using LittleEmpire2.GameLogic.LogicObjs.Avatar;
using LittleEmpire2.UnityEx;
using LittleEmpire2.GameLogic.LogicObjs.Terrain;
using VALRORIO;
using VALRORIO.Actions;

namespace LittleEmpire2.GameLogic.LogicObjs
{
    public class LogicSceneMgr
    {
        /// <summary>
        /// Name given to the battle spawn pool in Start and ReCreateBattlePool. DespawnBattlePrefab
        /// also keeps a spawned object's parent when the parent's name contains this text.
        /// </summary>
        const string UNIT_POOL_DEMAND = "BattleObject";     // Warrior Pool

        public UnityEngine.Camera LogicCameraMain = null;     // 场景摄像机

        public UnityEngine.Camera LogicCameraUI = null;

        /// <summary>
        /// Start creates it only when none exists, and ShutDown releases and clears it. LateUpdate
        /// uses it directly, so LateUpdate must not run between ShutDown and the next Start.
        /// </summary>
        private GameCamera m_gameCamera = null;
        public GameCamera GameCamera
        {
            get
            {
                return m_gameCamera;
            }
        }

        /// <summary>
        /// Current operation manager, replaced through SetOpMgr, which releases the previous one
        /// first. It may be null. Update ticks it after the object queues have been flushed.
        /// </summary>
        private OperationMgr m_opMgr = null;
        public OperationMgr OpMgr
        {
            get
            {
                return m_opMgr;
            }
        }

        private bool m_mapCleared = false;
        public bool MapCleared
        {
            get { return m_mapCleared; }
            // Only a real change does anything. Each object registered at that moment is
            // deactivated when the map is marked cleared and activated again when unmarked.
            // Objects added later keep whatever active state they already have.
            set
            {
                if (m_mapCleared != value)
                {
                    m_mapCleared = value;
                    foreach (LogicObj obj in m_logicObjs.Values)
                    {
                        obj.gameObject.SetActive(!m_mapCleared);
                    }

                }
            }
        }

        /// <summary>
        /// Set by BuildGround and reset by DestroyGround, so each of them acts at most once between
        /// the other's calls.
        /// </summary>
        bool m_groundBuilded = false;
        /// <summary>
        /// Half-ground objects that BuildGround instantiates, one per unlocked city level.
        /// DestroyGround destroys them and empties the list.
        /// </summary>
        List<GameObject> m_terrains = new List<GameObject>();
        /// <summary>
        /// Objects waiting to be registered. AddLogicObj fills this list and DoAddLogicObj drains
        /// it, last of the three flushes in Update.
        /// </summary>
        List<LogicObj> m_addList = new List<LogicObj>();
        /// <summary>
        /// Ids waiting to be destroyed. DestroyLogicObj fills this list and DoDsLogicObj drains it
        /// first in Update. The type and state queries leave out any object whose id is listed
        /// here.
        /// </summary>
        List<string> m_destroyIdList = new List<string>();
        /// <summary>
        /// Layer groups for the battle observe camera, keyed by owner object. AddToFreezingLayer
        /// appends to them and ResetAllFreezingLayerObject empties the map.
        /// </summary>
        Dictionary<GameObject, List<GameObject>> m_freezingObjects = new Dictionary<GameObject, List<GameObject>>();
        /// <summary>
        /// Registered objects keyed by UnitID. AddLogicObjImm ignores a second object whose id is
        /// already present.
        /// </summary>
        Dictionary<string, LogicObj> m_logicObjs = new Dictionary<string, LogicObj>();   // 战场上角色集合
        GameObject m_ground;
        /// <summary>
        /// Horizontal plane through the origin, built in the constructor, which GetTerrainInsect
        /// intersects rays with.
        /// </summary>
        Plane m_terrainPlane;
       
        /// <summary>
        /// Created in Start with dontDestroyOnLoad set. Every spawn and despawn helper registers
        /// prefab pools in it lazily.
        /// </summary>
        SpawnPool m_battlePrefabPool;

        /// <summary>
        /// Twelve 12 by 12 tiles in x and z, opened one per city level; GetOpenningRect maps level
        /// n to entry n - 1. The tiles run around the base square x -24..0, z 0..24, starting at x
        /// -36..-24, z 0..12 and ending at the corner tile x -48..-36, z 0..12.
        /// </summary>
        Rect[] m_openingRects = new Rect[12]
        {
                new Rect(-36.0f, 0.0f, 12.0f, 12.0f),
                new Rect(-36.0f, 12.0f, 12.0f, 12.0f),
                new Rect(-36.0f, 24.0f, 12.0f, 12.0f),
                new Rect(-24.0f, 24.0f, 12.0f, 12.0f),
                new Rect(-12.0f, 24.0f, 12.0f, 12.0f),
                new Rect(-12.0f, 36.0f, 12.0f, 12.0f),
                new Rect(-24.0f, 36.0f, 12.0f, 12.0f),
                new Rect(-36.0f, 36.0f, 12.0f, 12.0f),
                new Rect(-48.0f, 36.0f, 12.0f, 12.0f),
                new Rect(-48.0f, 24.0f, 12.0f, 12.0f),
                new Rect(-48.0f, 12.0f, 12.0f, 12.0f),
                new Rect(-48.0f, 0.0f, 12.0f, 12.0f),
        };

        /// <summary>
        /// Ids waiting to be unregistered without being destroyed. RemoveLogicObj fills this list
        /// and DoRmLogicObj drains it in Update, after the destroy queue.
        /// </summary>
        List<String> m_dsLogicObjs = new List<string>();

        /// <summary>
        /// City outline per level, indexed 0 through 12. Entry n is the base square x -24..0, z
        /// 0..24 joined with the first n opening tiles, merged into fewer rectangles where they
        /// line up. For example, entry 2 is the single rectangle x -36..0, z 0..24, which is the
        /// base square plus the tiles at (-36, 0) and (-36, 12). Entry 12 is the full square x
        /// -48..0, z 0..48.
        /// </summary>
        Rect[][] m_cityTerrainRects = new Rect[13][]
            {
                new Rect[] { new Rect(-24.0f, 0.0f, 24.0f, 24.0f)
                },
                new Rect[] { new Rect(-36.0f, 0.0f, 12.0f, 12.0f),
                    new Rect(-24.0f, 0.0f, 24.0f, 24.0f)
                },
                new Rect[] { new Rect(-36.0f, 0.0f, 36.0f, 24.0f)
                },
                new Rect[] { new Rect(-36.0f, 0.0f, 36.0f, 24.0f),
                    new Rect(-36.0f, 24.0f, 12.0f, 12.0f)
                },
                new Rect[] { new Rect(-36.0f, 0.0f, 36.0f, 24.0f),
                    new Rect(-36.0f, 24.0f, 24.0f, 12.0f)
                },
                new Rect[] { new Rect(-36.0f, 0.0f, 36.0f, 36.0f)
                },
                new Rect[] { new Rect(-36.0f, 0.0f, 36.0f, 36.0f),
                    new Rect(-12.0f, 36.0f, 12.0f, 12.0f)
                },
                new Rect[] { new Rect(-36.0f, 0.0f, 36.0f, 36.0f),
                    new Rect(-24.0f, 36.0f, 24.0f, 12.0f)
                },
                new Rect[] { new Rect(-36.0f, 0.0f, 36.0f, 48.0f)
                },
                new Rect[] { new Rect(-36.0f, 0.0f, 36.0f, 48.0f),
                    new Rect(-48.0f, 36.0f, 12.0f, 12.0f)
                },
                new Rect[] { new Rect(-36.0f, 0.0f, 36.0f, 48.0f),
                    new Rect(-48.0f, 24.0f, 12.0f, 24.0f)
                },
                new Rect[] { new Rect(-36.0f, 0.0f, 36.0f, 48.0f),
                    new Rect(-48.0f, 12.0f, 12.0f, 36.0f)
                },
                new Rect[] { new Rect( -48.0f, 0.0f, 48.0f, 48.0f)
                }

            };

        public LogicSceneMgr()
        {
            // Normal Vector3.up through Vector3.zero gives the ground plane at y = 0.
            m_terrainPlane = new Plane(Vector3.up, Vector3.zero);
        }

        /// <summary>
        /// Because the camera is built only when none exists, repeated Start calls reuse it.
        /// ShutDown clears it, so the next Start registers the four camera AIs on a fresh instance.
        /// The battle pool, by contrast, is created on every call and is marked to survive scene
        /// loads.
        /// </summary>
        public void Start()
        {
            if (m_gameCamera == null)
            {
                m_gameCamera = new GameCamera();
                m_gameCamera.RegisterAI(new NormalCamAI((int)CamAID.NormalCamAID, m_gameCamera));
                m_gameCamera.RegisterAI(new BattleCamAI((int)CamAID.BattleCamAID, m_gameCamera));
                m_gameCamera.RegisterAI(new BattleObserveCamAI((int)CamAID.BattleObserveCamAID, m_gameCamera));
                m_gameCamera.RegisterAI(new AdventureChapterCameraAI(m_gameCamera));
            }
            m_battlePrefabPool = PoolManager.Pools.Create(UNIT_POOL_DEMAND);
            m_battlePrefabPool.dontDestroyOnLoad = true;
        }

        /// <summary>
        /// Empties the registry without releasing the objects in it, then releases the operation
        /// manager and the camera. Pending add, remove and destroy queues are left as they are.
        /// </summary>
        public void ShutDown()
        {
            m_logicObjs.Clear();
            if (m_opMgr != null)
            {
                m_opMgr.Release();
                m_opMgr = null;
            }
            m_gameCamera.Release();
            m_gameCamera = null;
        }

        /// <summary>
        /// Flushes the queues in a fixed order: destroys, then plain removals, then additions. A
        /// destroy or removal can therefore only find objects registered in an earlier frame or
        /// through AddLogicObjImm. The operation manager is ticked after the scene has changed.
        /// </summary>
        public void Update()
        {
            DoDsLogicObj();
            DoRmLogicObj();
            DoAddLogicObj();

            if (m_opMgr != null)
            {
                m_opMgr.Update();
            }
        }

        /// <summary>
        /// Forwards to the camera, which ShutDown sets to null, so this is valid only between Start
        /// and ShutDown.
        /// </summary>
        public void LateUpdate()
        {
            m_gameCamera.LateUpdate();
        }

        /// <summary>
        /// Casts the screen ray against the BoxCollider on each avatar's display object, up to
        /// 10000 units. It returns the first avatar hit in dictionary order, which is not
        /// necessarily the nearest. Avatars queued for destruction, or lacking a display object or
        /// a BoxCollider, are skipped, and null means nothing was hit.
        /// </summary>
        public LogicObj SelectMonster(Vector2 screenPos)
        {
            Ray ray = App.Instance.LogicSceneMgr.GameCamera.ScreenPointToRay(screenPos);
            List<LogicObj> objs = GetLogicObjsByType(LogicObjTypeID.AvatarType);
            if (objs.Count > 0)
            {
                foreach (LogicObj obj in objs)
                {
                    if (obj != null && obj.DisplayObject != null)
                    {
                        BoxCollider boxCollider = obj.DisplayObject.GetComponent<BoxCollider>();
                        RaycastHit hit;
                        if (boxCollider != null && boxCollider.Raycast(ray, out hit, 10000f))
                        {
                            return obj;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Unlike SelectMonster, which stops at the first hit, this tests every building, so a
        /// building hidden behind another is never picked over it. Returns null when no building is
        /// hit within 10000 units.
        /// </summary>
        public LogicObj SelectBuilding(Vector2 screenPos)
        {
            LogicObj result = null;
            Ray ray = App.Instance.LogicSceneMgr.GameCamera.ScreenPointToRay(screenPos);
            List<LogicObj> objs = GetLogicObjsByType(LogicObjTypeID.BuildingType);
            if (objs.Count > 0)
            {
                // Starting at float.MaxValue lets the first hit always replace it.
                float dis = float.MaxValue;
                foreach (LogicObj obj in objs)
                {
                    if (obj != null && obj.DisplayObject != null)
                    {
                        BoxCollider boxCollider = obj.DisplayObject.GetComponent<BoxCollider>();
                        RaycastHit hit;
                        if (boxCollider != null && boxCollider.Raycast(ray, out hit, 10000f))
                        {
                            // Keeps the building with the smallest hit distance among all
                            // colliders the ray crosses.
                            if(hit.distance < dis)
                            {
                                dis = hit.distance;
                                result = obj;
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Tests only the given object's BoxCollider, up to 10000 units, without checking what lies
        /// in front of it. A null object returns false, but a non-null object must have a display
        /// object.
        /// </summary>
        public bool IsSelectBuilding(Vector2 screenPos, LogicObj expected)
        {
            if (expected == null)
                return false;
            Ray ray = App.Instance.LogicSceneMgr.GameCamera.ScreenPointToRay(screenPos);
            BoxCollider boxCollider = expected.DisplayObject.GetComponent<BoxCollider>();
            RaycastHit hit;
            if(boxCollider != null && boxCollider.Raycast(ray, out hit, 10000f))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Uses a single Physics.Raycast against all scene colliders, which reports the nearest
        /// hit, and returns the object of the given type whose display object owns that collider. A
        /// nearer collider of anything else therefore hides the objects behind it. The collider
        /// must sit on the display object itself, not on a child of it.
        /// </summary>
        public LogicObj SelectObj(Vector2 screenPos, int type)
        {
            Ray ray = App.Instance.LogicSceneMgr.GameCamera.ScreenPointToRay(screenPos);
            LogicObj selecteObj = null;
            List<LogicObj> objs = GetLogicObjsByType(type);
            if (objs.Count > 0)
            {
                foreach (LogicObj obj in objs)
                {
                    RaycastHit rayHit;
                    if (obj != null && obj.DisplayObject != null && obj.UnitType == type && Physics.Raycast(ray, out rayHit) && rayHit.collider.gameObject == obj.DisplayObject)
                    {
                        selecteObj = obj;
                        break;
                    }
                }
            }
            return selecteObj;
        }

        /// <summary>
        /// Same test as IsSelectBuilding, but with a 1000-unit range and no null check on obj. The
        /// position is passed to ScreenPointToRay unchanged.
        /// </summary>
        public bool HitObj(Vector2 normalizedPos, LogicObj obj)
        {
            Ray ray = App.Instance.LogicSceneMgr.GameCamera.ScreenPointToRay(normalizedPos);
            BoxCollider boxCollider = obj.DisplayObject.GetComponent<BoxCollider>();
            float hitDistance = 1000f;
            RaycastHit rayHit;
            if(boxCollider != null && boxCollider.Raycast(ray, out rayHit, hitDistance))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the point where the screen ray meets the ground plane at y = 0. The Raycast
        /// result is ignored. For a ray parallel to the plane, Unity sets enter to 0, so the ray
        /// origin comes back. For a ray pointing away from the plane, enter is a negative distance,
        /// so a point behind the origin comes back.
        /// </summary>
        public Vector3 GetTerrainInsect(Vector2 screenPos)
        {
            Ray ray = App.Instance.LogicSceneMgr.GameCamera.ScreenPointToRay(screenPos);
            float enter;
            m_terrainPlane.Raycast(ray, out enter);
            return ray.GetPoint(enter);
        }

        /// <summary>
        /// Ray overload of the ground intersection, with the same handling of rays that never reach
        /// the plane.
        /// </summary>
        public Vector3 GetTerrainInsect(Ray ray)
        {
            float enter;
            m_terrainPlane.Raycast(ray, out enter);
            return ray.GetPoint(enter);
        }

        /// <summary>
        /// Defers registration to the next Update. Null is ignored, and a duplicate UnitID is
        /// dropped when the queue is flushed.
        /// </summary>
        public void AddLogicObj(LogicObj obj)
        {
            if (obj == null)
                return;
            m_addList.Add(obj);
        }
        
        /// <summary>
        /// Registers the object at once, bypassing the queue. An object whose UnitID is already
        /// present is ignored, and the first one stays.
        /// </summary>
        public void AddLogicObjImm(LogicObj obj)
        {
            if (obj == null)
                return;

            if (m_logicObjs.ContainsKey(obj.UnitID))
                return;

            m_logicObjs.Add(obj.UnitID, obj);
        }

        /// <summary>
        /// Queues the id for DoRmLogicObj, which releases the object without destroying it and
        /// unregisters it; an unknown id is ignored at that point. Until the flush, an object
        /// queued this way still appears in the type and state queries.
        /// </summary>
        public void RemoveLogicObj(string id)
        {
            if (id == null)
                return;
            m_dsLogicObjs.Add(id);
        }

        /// <summary>
        /// Queues the id for destruction in the next Update. From now on, GetLogicObjsByType,
        /// GetLogicObjsByTypes and GetLogicObjsByState leave the object out, while GetObj and the
        /// other lookups still return it.
        /// </summary>
        public void DestroyLogicObj(string id)
        {
            if (id == null)
                return;

            m_destroyIdList.Add(id);
        }

        /// <summary>
        /// Unregisters the object through DoRemoveLogicObj, which calls Release(false), and then
        /// calls Release(true) on the same object. An unknown id does nothing.
        /// </summary>
        public void DestroyLogicObjImm(string id)
        {
            LogicObj obj = DoRemoveLogicObj(id);
            if (obj != null)
                obj.Release(true);
        }
        
        //-----------------LogicObject Management-----------------------------
        public LogicObj GetObj(string id)
        {
            // Returns null for an id that is not registered, including one that is still waiting
            // in the add queue.
            if (!m_logicObjs.ContainsKey(id))
                return null;
            return m_logicObjs[id];
        }

        /// <summary>
        /// Linear scan over the registry comparing DataID. It returns the first match in dictionary
        /// order, or null, and it includes objects queued for destruction.
        /// </summary>
        public LogicObj GetObjByServerId(long serverId)
        {
            foreach (LogicObj obj in m_logicObjs.Values)
            {
                if (obj.DataID == serverId)
                {
                    return obj;
                }
            }
            return null;
        }

        public bool ContainsLogicObj(string id)
        {
            return m_logicObjs.ContainsKey(id);
        }

        /// <summary>
        /// When destroy is set, releases every object with Release(true); in either case it then
        /// empties the registry directly, bypassing the queues. Entries already waiting in the
        /// queues are not touched.
        /// </summary>
        public void ClearLogicObjs(bool destroy)
        {
            if (destroy)
            {
                foreach (LogicObj obj in m_logicObjs.Values)
                {
                    obj.Release(true);
                }
            }
            m_logicObjs.Clear();
        }

        /// <summary>
        /// Goes through the queues rather than the registry, so the objects stay registered until
        /// the next Update. Objects already queued for destruction are not returned by
        /// GetLogicObjsByType, so they are not queued a second time.
        /// </summary>
        public void ClearLogicObjsByType(int objType, bool destroy)
        {
            List<LogicObj> objs = GetLogicObjsByType(objType);
            foreach (LogicObj obj in objs)
            {
                if (destroy)
                    DestroyLogicObj(obj.UnitID);
                else
                    RemoveLogicObj(obj.UnitID);
            }
        }

        /// <summary>
        /// Releases the current manager before storing the new one. Null is allowed, and it leaves
        /// Update with no manager to tick.
        /// </summary>
        internal void SetOpMgr(LittleEmpire2.GameLogic.Operation.OperationMgr newMgr)
        {
            if (m_opMgr != null)
            {
                m_opMgr.Release();
            }
            m_opMgr = newMgr;
        }

        /// <summary>
        /// Matches on StateMgr.CurState.id, so every registered object needs a state manager with a
        /// current state. Objects queued for destruction are left out.
        /// </summary>
        public List<LogicObj> GetLogicObjsByState(int state)
        {
            List<LogicObj> result = new List<LogicObj>();
            foreach (LogicObj obj in m_logicObjs.Values)
            {
                if (obj.StateMgr.CurState.id == state)
                {
                    if(!m_destroyIdList.Contains(obj.UnitID))
                        result.Add(obj);
                }
            }
            return result;
        }

        /// <summary>
        /// Builds a new list on each call, so callers can queue adds or destroys while iterating
        /// over the result. Objects queued for destruction are left out, but objects queued only
        /// for plain removal are still included.
        /// </summary>
        public List<LogicObj> GetLogicObjsByType(int type)
        {
            List<LogicObj> result = new List<LogicObj>();
            foreach (LogicObj obj in m_logicObjs.Values)
            {
                if (obj.UnitType == type)
                {
                    if(!m_destroyIdList.Contains(obj.UnitID))
                        result.Add(obj);
                }
            }
            return result;
        }

        /// <summary>
        /// Results are grouped in the order the types are given, and a type listed twice adds its
        /// objects twice.
        /// </summary>
        public List<LogicObj> GetLogicObjsByTypes(int[] types)
        {
            List<LogicObj> result = new List<LogicObj>();
            foreach(int type in types)
            {
                foreach (LogicObj obj in m_logicObjs.Values)
                {
                    if (obj.UnitType == type)
                    {
                        if(!m_destroyIdList.Contains(obj.UnitID))
                            result.Add(obj);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Going through AddLogicObjImm drops any id that is already registered. The queue is
        /// cleared afterwards.
        /// </summary>
        void DoAddLogicObj()
        {
            foreach (LogicObj obj in m_addList)
            {
                AddLogicObjImm(obj);
            }
            m_addList.Clear();
        }

        /// <summary>
        /// Unregisters each queued id without destroying its object. Ids that are no longer
        /// registered are skipped.
        /// </summary>
        void DoRmLogicObj()
        {
            foreach (string id in m_dsLogicObjs)
            {
                DoRemoveLogicObj(id);
            }
            m_dsLogicObjs.Clear();
        }

        /// <summary>
        /// Runs first in Update. Each id goes through DestroyLogicObjImm, and ids that are already
        /// gone are skipped.
        /// </summary>
        void DoDsLogicObj()
        {
            foreach (string id in m_destroyIdList)
            {
                DestroyLogicObjImm(id);
            }
            m_destroyIdList.Clear();
        }

        /// <summary>
        /// Shared removal step. It calls Release(false), drops the entry and hands the object back,
        /// so DestroyLogicObjImm can then release it with true. Returns null for an unknown id.
        /// </summary>
        LogicObj DoRemoveLogicObj(string id)
        {
            if (m_logicObjs.ContainsKey(id))
            {
                LogicObj obj = m_logicObjs[id];
                obj.Release(false);
                m_logicObjs.Remove(id);
                return obj;
            }
            return null;
        }
        //------------------------------------------------

        // Resource Function
        public int GetBuildingCount(int buildingType)
        {
            // Counts every registered object that has a SampleBuildingDataComp whose view type
            // equals buildingType, including objects queued for destruction. For those objects,
            // viewData must not be null.
            int count = 0;
            foreach (LogicObj obj in m_logicObjs.Values)
            {
                SampleBuildingDataComp comp = obj.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp;
                if (comp != null && comp.viewData.type == buildingType)
                {
                    count += 1;
                }
            }
            return count;
        }

        /// <summary>
        /// Returns the first matching building in dictionary order, or null if there is none.
        /// </summary>
        public LogicObj GetFirstBuildingByType(int type)
        {
            foreach (LogicObj obj in m_logicObjs.Values)
            {
                SampleBuildingDataComp comp = obj.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp;
                if (comp != null && comp.viewData.type == type)
                {
                    return obj;
                }
            }
            return null;
        }

        // 获得当前城市人口容量
        public int GetMaxPopulation()
        {
            // Sums popCount from the population config for each building whose type is 10000003 or
            // lies in 10100001..10100014 and whose status is not 1. The initial population from
            // the init config is then added. For example, two such buildings with popCount 5 and
            // 10 and an initial population of 20 give 35. A building with no config row for its
            // type and level adds nothing.
            int num = 0;

            foreach (LogicObj obj in m_logicObjs.Values)
            {
                SampleBuildingDataComp comp = obj.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp;
                if (comp != null && comp.viewData != null)
                {
                    if (comp.viewData.type == 10000003 || (comp.viewData.type >= 10100001 && comp.viewData.type <= 10100014))
                    {
                        PBBuildingPopulationConf configDataObject = App.Instance.configMgr.GetBuildingPopulationConf(comp.viewData.type, comp.viewData.level);

                        if (configDataObject != null && comp.viewData.status != 1)
                        {
                            num += configDataObject.popCount;
                        }
                    }
                }
            }
            int initPop = App.Instance.configMgr.GetInitConfig().population;
            return num + initPop;
        }

        /// <summary>
        /// Destroys every terrain object whose TerrainDataComp type equals level. Using the queue
        /// rather than DestroyLogicObjImm keeps m_logicObjs unchanged while its values are
        /// enumerated, which a Dictionary requires. The objects go away on the next Update.
        /// </summary>
        public void ExpandTerrain(int level)
        {
            foreach (LogicObj obj in m_logicObjs.Values)
            {
                TerrainDataComp comp = obj.GetComp(LogicObjCompID.TerrainData) as TerrainDataComp;
                if (comp != null && comp.type == level)
                {
                    DestroyLogicObj(obj.UnitID);
                    Logger.Log("ExpandTerrainExpandTerrain");
                }
            }
        }

        /// <summary>
        /// Returns the first city-terrain object not queued for destruction whose TerrainDataComp
        /// type equals level, or null if there is none.
        /// </summary>
        public LogicObj GetTerrainObj(int level)
        {
            LogicObj terrain = null;
            List<LogicObj> objs = GetLogicObjsByType(LogicObjTypeID.CityTerrainType);
            foreach (LogicObj obj in objs)
            {
                TerrainDataComp comp = obj.GetComp(LogicObjCompID.TerrainData) as TerrainDataComp;
                if (comp != null && comp.type == level)
                {
                    terrain = obj;
                    break;
                }
            }

            return terrain;
        }

        /// <summary>
        /// Clamps cityLevel - 1 into 0..11. Level 1 gives the tile at (-36, 0), level 12 or higher
        /// gives the last tile, and level 0 or lower gives the first tile.
        /// </summary>
        public Rect GetOpenningRect(int cityLevel)
        {
            int index = Math.Max(0, Math.Min(cityLevel - 1, m_openingRects.Length - 1));
            return m_openingRects[index];
        }

        /// <summary>
        /// Places the tile centre on the x-z plane at height 0.1. For example, level 1 gives (-30,
        /// 0.1, 6).
        /// </summary>
        public Vector3 GetOpenningRectCenter(int cityLevel)
        {
            Vector2 center = GetOpenningRect(cityLevel).center;
            return new Vector3(center.x, 0.1f, center.y);
        }

        /// <summary>
        /// Returns a uniform random point inside the level's tile at y = 0, using
        /// UnityEngine.Random.
        /// </summary>
        public Vector3 GetRandomOpenningTarget(int cityLevel)
        {
            Rect rect = GetOpenningRect(cityLevel);
            return new Vector3(UnityEngine.Random.Range(rect.xMin, rect.xMax), 0f, UnityEngine.Random.Range(rect.yMin, rect.yMax));
        }

        /// <summary>
        /// Takes the building being moved or placed from the current operation manager and checks
        /// whether its present position is forbidden. If it is, the building is moved back to
        /// originalPos and passed to TransformBuilding of the buildings data system; this is
        /// skipped when originalPos is Vector3.zero. The building is switched to state 1 in either
        /// case. The building found must have a SampleBuildingDataComp.
        /// </summary>
        public void ResetForbiddenBuilding()
        {
            LogicObj obj = null;
            if (App.Instance.LogicSceneMgr.OpMgr is BuildingOperationMgr)
            {
                obj = (App.Instance.LogicSceneMgr.OpMgr as BuildingOperationMgr).selectedBuilding;
            }
            if(App.Instance.LogicSceneMgr.OpMgr is CreateBuildingOperation)
            {
                obj = (App.Instance.LogicSceneMgr.OpMgr as CreateBuildingOperation).createdBuilding;
            }

            if (obj != null && App.Instance.LogicSceneMgr.IsForbidenBuild(obj.DisplayObject.transform.position, obj))
            {
                SampleBuildingDataComp comp = obj.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp;
                if (comp.originalPos != Vector3.zero)
                {
                    obj.DisplayObject.transform.position = comp.originalPos;
                    DataSysBuildings buildingsDS = App.Instance.DataSysMgr.GetDataSys(DataSysID.Buildings) as DataSysBuildings;
                    buildingsDS.TransformBuilding(obj);
                }
                obj.StateMgr.ChangeToState(1);
            }
        }

        /// <summary>
        /// Instantiates the base ground at (-12, 0.1, 12), which is the centre of the base square.
        /// It then adds one half-ground per unlocked level at that level's tile centre, so city
        /// level 3 yields three tiles. Later calls do nothing until DestroyGround runs.
        /// </summary>
        public void BuildGround()
        {
            if (m_groundBuilded)
                return;
            DataSysUser dsUser = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;

            int cityLevel = dsUser.user.cityLevel;
            UnityEngine.Object prefab = App.Instance.ResMgr.LoadRes("GroundPrefab");
            m_ground = UnityEngine.Object.Instantiate(prefab) as GameObject;
            m_ground.transform.position = new Vector3(-12.0f, 0.1f, 12.0f);

            for(int i = 1; i <= cityLevel;i++)
            {
                prefab = App.Instance.ResMgr.LoadRes("HalfGroundPrefab");
                GameObject ground = UnityEngine.Object.Instantiate(prefab) as GameObject;
                ground.transform.position = GetOpenningRectCenter(i);
                m_terrains.Add(ground);
            }

            m_groundBuilded = true;
        }

        /// <summary>
        /// Destroys the base ground and every tile object, then clears the flag so BuildGround can
        /// run again. Does nothing if nothing has been built.
        /// </summary>
        public void DestroyGround()
        {
            if (!m_groundBuilded)
                return;

            if(m_ground != null)
                UnityEngine.Object.DestroyObject(m_ground);

            foreach(GameObject ground in m_terrains)
            {
                UnityEngine.Object.DestroyObject(ground);
            }
            m_terrains.Clear();
            m_groundBuilded = false;
        }

        /// <summary>
        /// Clamps level into 0..12 before indexing. Negative levels use the base square, and levels
        /// above 12 use the full 48 by 48 square. The returned array is the table's own array, not
        /// a copy.
        /// </summary>
        public Rect[] GetTerrainRects(int level)
        {
            if (level < 0)
                level = 0;
            if (level >= m_cityTerrainRects.Length)
                level = m_cityTerrainRects.Length - 1;
            return m_cityTerrainRects[level];
        }

        /// <summary>
        /// Returns the only rectangle of the last entry, x -48..0, z 0..48. This also bounds the
        /// search grid used by CanPlaceNewBuilding and FindFreeBuildingPos.
        /// </summary>
        public Rect GetMaxTerrainRect()
        {
            return m_cityTerrainRects[m_cityTerrainRects.Length - 1][0];
        }

        /// <summary>
        /// 判断一个区域是否在城市范围内
        /// </summary>
        public bool InCityTerrain(Vector3 center, int level, float halfWidth, float halfHeight)
        {
            // Builds the footprint on the x-z plane and accepts it once each of its four corners
            // passes ContainsIncludeEdge for some rectangle of the level's outline; the corners
            // may fall in different rectangles. For example, center (-12, 0, 12) with half sizes 2
            // and 2 at level 0 has corners at x -14..-10, z 10..14. All four lie inside the base
            // square, so the result is true.
            bool leftUp = false;
            bool leftDown = false;
            bool rightUp = false;
            bool rightDown = false;

            Rect[] rects = GetTerrainRects(level);
            if (rects != null)
            {
                // The Rect's x comes from center.x and its y from center.z, because the city lies
                // on the ground plane.
                Rect source = new Rect(center.x - halfWidth, center.z - halfHeight, halfWidth * 2, halfHeight * 2);
                Vector2 point_LU = new Vector2(source.xMin, source.yMin);
                Vector2 point_LD = new Vector2(source.xMin, source.yMax);
                Vector2 point_RU = new Vector2(source.xMax, source.yMin);
                Vector2 point_RD = new Vector2(source.xMax, source.yMax);
                foreach (Rect rect in rects)
                {
                    if (!leftUp && rect.ContainsIncludeEdge(point_LU))
                        leftUp = true;

                    if (!leftDown && rect.ContainsIncludeEdge(point_LD))
                        leftDown = true;

                    if (!rightUp && rect.ContainsIncludeEdge(point_RU))
                        rightUp = true;

                    if (!rightDown && rect.ContainsIncludeEdge(point_RD))
                        rightDown = true;

                    // Returns as soon as all four corners have been found. If the loop ends first,
                    // at least one corner lies outside the outline.
                    if (leftUp && leftDown && rightUp && rightDown)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// A spot is forbidden when the footprint from the type's config width and height leaves
        /// the outline for the user's city level, or when it overlaps any registered building.
        /// Overlap uses strict inequalities on centre distances, so touching edges are allowed. For
        /// example, a 4-wide footprint at x = 0 beside a 2-wide building at x = -3 gives a limit of
        /// 1 + 2 = 3 and a distance of 3, which is not an overlap.
        /// </summary>
        public bool IsForbidenCreateBuild(Vector3 target, int type)
        {
            DataSysUser dsUser = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
            int cityLevel = dsUser.user.cityLevel;
            bool result = false;
            List<LogicObj> buildings = GetLogicObjsByType(LogicObjTypeID.BuildingType);
            int width = App.Instance.configMgr.GetBuildingConf(type).width;
            int height = App.Instance.configMgr.GetBuildingConf(type).height;
            if (!InCityTerrain(target, cityLevel, width / 2.0f, height / 2.0f))
            {
                return true;
            }
            foreach (LogicObj building in buildings)
            {
                // Every building checked here must have a SampleBuildingDataComp and a display
                // object.
                SampleBuildingDataComp comp = building.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp;
                int width_L = comp.bWidth;
                int height_L = comp.bHeight;
                float width_X = width_L / 2.0f + width / 2.0f;
                float height_Z = height_L / 2.0f + height / 2.0f;
                Vector2 posDistance = new Vector2(target.x - building.DisplayObject.transform.position.x, target.z - building.DisplayObject.transform.position.z);
                if (posDistance.x < width_X && posDistance.x > -width_X && posDistance.y < height_Z && posDistance.y > -height_Z)
                {
                    result = true;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Scans candidate centres column by column, with x running from 0 down to -47 and z from 0
        /// up to 47, until IsForbidenCreateBuild accepts one, and reports whether any centre
        /// exists. The width's parity picks the grid for both axes: even widths try whole numbers,
        /// odd widths try half numbers. For example, a 3-wide building centred at 0.5 spans -1..2,
        /// so its edges fall on whole units.
        /// </summary>
        public bool CanPlaceNewBuilding(int type)
        {
            PBBuildingConf conf = App.Instance.configMgr.GetBuildingConf(type);
            int width = conf.width;
            Vector3 point = Vector3.zero;
            bool succ = false;
            // check is free square
            if (width % 2 == 0)
            {
                for (int x = 0; x > -48; x--)
                {
                    if (succ)
                        break;
                    for (int z = 0; z < 48; z++)
                    {
                        point.x = x;
                        point.y = 0;
                        point.z = z;
                        if (!IsForbidenCreateBuild(point, type))
                        {
                            succ = true;
                        }
                        if (succ)
                            break;
                    }
                }
            }
            else
            {
                for (float x = 0.5f; x > -48f; x--)
                {
                    if (succ)
                        break;
                    for (float z = 0.5f; z < 48f; z++)
                    {
                        point.x = x;
                        point.y = 0;
                        point.z = z;
                        if (!IsForbidenCreateBuild(point, type))
                        {
                            succ = true;
                        }
                        if (succ)
                            break;
                    }
                }
            }
            return succ;
        }

        /// <summary>
        /// Uses the same grid scan as CanPlaceNewBuilding, but checks with IsForbidenBuild so the
        /// building does not collide with itself, and returns the first accepted centre.
        /// Vector3.zero comes back when no centre passes.
        /// </summary>
        public Vector3 FindFreeBuildingPos(LogicObj building)
        {
            SampleBuildingDataComp comp = building.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp;
            int width = comp.bWidth;

            Vector3 pos = Vector3.zero;
            Vector3 tmp = Vector3.zero;

            bool succ = false;

            // check is free square
            if (width % 2 == 0)
            {
                for (int x = 0; x > -48; x--)
                {
                    if (succ)
                        break;
                    for (int z = 0; z < 48; z++)
                    {
                        tmp.x = x;
                        tmp.y = 0;
                        tmp.z = z;
                        if (!IsForbidenBuild(tmp, building))
                        {
                            pos = tmp;
                            succ = true;
                        }
                        if (succ)
                            break;
                    }
                }
            }
            else
            {
                for (float x = 0.5f; x > -48f; x--)
                {
                    if (succ)
                        break;
                    for (float z = 0.5f; z < 48f; z++)
                    {
                        tmp.x = x;
                        tmp.y = 0;
                        tmp.z = z;
                        if (!IsForbidenBuild(tmp, building))
                        {
                            pos = tmp;
                            succ = true;
                        }
                        if (succ)
                            break;
                    }
                }
            }
            return pos;
        }

        /// <summary>
        /// Works like IsForbidenCreateBuild, but takes the size from the building's own
        /// SampleBuildingDataComp and skips the building itself by reference. A building being
        /// moved is therefore tested only against the others.
        /// </summary>
        public bool IsForbidenBuild(Vector3 target, LogicObj building)
        {
            DataSysUser dsUser = App.Instance.DataSysMgr.GetDataSys(DataSysID.User) as DataSysUser;
            int cityLevel = dsUser.user.cityLevel;
            bool result = false;
            List<LogicObj> logicObjects = GetLogicObjsByType(LogicObjTypeID.BuildingType);
            SampleBuildingDataComp buildingData = building.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp;
            float width1 = buildingData.bWidth;
            float height1 = buildingData.bHeight;
            
            // Half sizes are computed in float here, so an odd width such as 3 gives 1.5.
            if (!InCityTerrain(target, cityLevel, (width1 / 2.0f), (height1 / 2.0f)))
            {
                return true;
            }

            foreach (LogicObj newbuilding in logicObjects)
            {
                if (newbuilding != building)
                {
                    buildingData = newbuilding.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp;
                    int width2 = buildingData.bWidth;
                    int height2 = buildingData.bHeight;
                    float width = (width2 / 2.0f) + (width1 / 2.0f);
                    float height = (height2 / 2.0f) + (height1 / 2.0f);
                    Vector2 posDistance = new Vector2(target.x - newbuilding.DisplayObject.transform.position.x, target.z - newbuilding.DisplayObject.transform.position.z);
                    if (posDistance.x < width && posDistance.x > -width && posDistance.y < height && posDistance.y > -height)
                    {
                        result = true;
                        break;
                    }
                }
            }
            
            return result;
        }

        /// <summary>
        /// Returns the last avatar in dictionary order whose current state is an AvatarIdleState,
        /// or null. Avatars queued for destruction are not considered.
        /// </summary>
        public LogicObj GetIdleWorker()
        {
            List<LogicObj> objs = GetLogicObjsByType(LogicObjTypeID.AvatarType);
            LogicObj tObj = null;
            foreach (LogicObj obj in objs)
            {
                if (obj.StateMgr.CurState is AvatarIdleState)
                {
                    tObj = obj;
                }
            }
            return tObj;
        }

        /// <summary>
        /// 找出需要【最少时间】完成升级的建筑
        /// </summary>
        public LogicObj GetMinLeftTimeBuilding()
        {
            // Only buildings with timeLeft above 0 and below 10000 qualify. A value must be
            // strictly smaller to replace the current one, so on a tie the earlier building in
            // dictionary order stays. Returns null when no building qualifies. Every building here
            // must have viewData.
            LogicObj building = null;
            long minTime = 10000;
            List<LogicObj> objs = GetLogicObjsByType(LogicObjTypeID.BuildingType);
            foreach (LogicObj obj in objs)
            {
                SampleBuildingDataComp comp = obj.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp;
                if(comp.viewData.timeLeft > 0 && comp.viewData.timeLeft < minTime)
                {
                    minTime = comp.viewData.timeLeft;
                    building = obj;
                }
            }

            return building;
        }

        /// <summary>
        /// Picks where a projectile starts, based on the skill's path type. Types 1, 2 and 4 start
        /// at an offset from the owner. Type 3 starts at SkyFallWeapon.SKYFALL_HEIGHT above the
        /// target point. Any other type gives Vector3.zero.
        /// </summary>
        public Vector3 GetWeaponStartPosition(WeaponAction action, PBSkillConf conf)
        {
            if(conf.pathType == 1 
                || conf.pathType == 2
                || conf.pathType == 4)
            {
                float x = action.Owner.StartXWorld;
                float z = action.Owner.StartZWorld;
                float y;
                float py;
                // Each offset list is indexed by the current spell's ExtAttackIndex. It falls back
                // to its first entry when there is no spell or when the index is past the end of
                // the list, so each list needs at least one entry.
                if(action.Owner.CurrSpell ==null|| action.Owner.CurrSpell.ExtAttackIndex >= conf.weaponStartPositionZs.Count)
                {
                    py = conf.weaponStartPositionZs[0];
                }
                else
                {
                    py = conf.weaponStartPositionZs[action.Owner.CurrSpell.ExtAttackIndex];
                }

                float px;
                if (action.Owner.CurrSpell == null || action.Owner.CurrSpell.ExtAttackIndex >= conf.weaponStartPositionXs.Count)
                {
                    px = conf.weaponStartPositionXs[0];
                }
                else
                {
                    px = conf.weaponStartPositionXs[action.Owner.CurrSpell.ExtAttackIndex];
                }

                float h;
                if (action.Owner.CurrSpell == null || action.Owner.CurrSpell.ExtAttackIndex >= conf.weaponStartPositionYs.Count)
                {
                    h = conf.weaponStartPositionYs[0];
                }
                else
                {
                    h = conf.weaponStartPositionYs[action.Owner.CurrSpell.ExtAttackIndex];
                }

                //根据人物的旋转计算偏移
                LogicObj obj = App.Instance.LogicSceneMgr.GetLogicObjectByWarrior(action.Owner);
                if(null != obj &&null != obj.DisplayObject)
                {
                    // The config z offset is placed on local x and the config x offset on local z.
                    // TransformPoint then applies the display object's position, rotation and
                    // scale, so the offset turns with the character.
                    Vector3 p = new Vector3(py, h, px);
                    Vector3 v = obj.DisplayObject.transform.TransformPoint(p);

                    x = v.x;
                    z = v.z;
                    y = v.y;
                }
                else
                {
                    // Without a display object, the offset is applied along world axes from the
                    // owner's start point, and rotation is ignored. The x offset is added when
                    // IsOpposite is true and subtracted otherwise.
                    x = x +(action.Owner.IsOpposite ? px : -px)  ;
                    z = z +py;
                    y = h;
                }

                return new Vector3(x, y, z);

            }
            else if (conf.pathType == 3)
            {
                return new Vector3(action.TargetWorldX, SkyFallWeapon.SKYFALL_HEIGHT, action.TargetWorldZ);
            }
            else
            {
                return Vector3.zero;
            }
        }

        /// <summary>
        /// Registers a prefab pool on first use, loading the prefab from Resources by refstr. It
        /// then spawns an instance, hands it to the effect manager and returns it deactivated, so
        /// the caller must position and activate it. A missing resource is logged and gives null.
        /// </summary>
        public GameObject SpawnBattleWeaponPrefab(string refstr)
        {
            if (!m_battlePrefabPool.prefabs.ContainsKey(refstr))
            {
                GameObject temp = Resources.Load(refstr, typeof(GameObject)) as GameObject;
                if (null == temp)
                {
                    Logger.LogError("Ref is Null : " + refstr);
                    return null;
                }
                PrefabPool pool = new PrefabPool(temp.transform);
                m_battlePrefabPool.CreatePrefabPool(pool);
            }
            
            GameObject go = m_battlePrefabPool.Spawn(refstr).gameObject;

            App.Instance.efctMgr.AddEffect(go);
            go.SetActive(false);
            return go;
        }

        /// <summary>
        /// Spawns one instance and immediately despawns it, creating the prefab pool first when
        /// needed. Null or empty refs do nothing, and a missing resource only logs an error.
        /// </summary>
        public void SpawnWarm(string refstr)
        {
            if (string.IsNullOrEmpty(refstr))
                return;
            //预热一帧，让shader产生
            if (!m_battlePrefabPool.prefabs.ContainsKey(refstr))
            {
                GameObject temp = Resources.Load(refstr, typeof(GameObject)) as GameObject;
                if (null == temp)
                {
                    Logger.LogError("Ref is Null : " + refstr);
                    return;
                }
                PrefabPool pool = new PrefabPool(temp.transform);
                m_battlePrefabPool.CreatePrefabPool(pool);
            }

            m_battlePrefabPool.Despawn(m_battlePrefabPool.Spawn(refstr));
        }

        /// <summary>
        /// Uses the same lazy pool registration as SpawnBattleWeaponPrefab, but places the instance
        /// at position and leaves it as the pool spawns it. Null or empty refs give null.
        /// </summary>
        public GameObject SpawnBattlePrefab(string refstr, Vector3 position)
        {
            if (string.IsNullOrEmpty(refstr))
                return null;

            if (!m_battlePrefabPool.prefabs.ContainsKey(refstr))
            {
                GameObject temp = Resources.Load(refstr, typeof(GameObject)) as GameObject;
                if (null == temp)
                {
                    Logger.LogError("Ref is Null : " + refstr);
                    return null;
                }
                PrefabPool pool = new PrefabPool(temp.transform);
                m_battlePrefabPool.CreatePrefabPool(pool);
            }
            
            GameObject go = m_battlePrefabPool.Spawn(refstr).gameObject;
            go.transform.position = position;
            App.Instance.efctMgr.AddEffect(go);
            return go;
        }

        /// <summary>
        /// Attaches a PoolDeleter with the given delay to a successfully spawned instance. A null
        /// result is returned unchanged.
        /// </summary>
        public GameObject SpawnBattlePrefab(string refstr, Vector3 position, float delay)
        {
            GameObject go = SpawnBattlePrefab(refstr, position);
            if (go != null)
            {
                PoolDeleter deleter = go.AddComponent<PoolDeleter>();
                deleter.SetDeleteDelay(delay);
            }
            return go;
        }

        /// <summary>
        /// 回收对象池的方法
        /// </summary>
        public void DespawnBattlePrefab(Transform trans)
        {   // 如果有跟随父对象的脚本，就移除
            FollowParent fp = trans.gameObject.GetComponent<FollowParent>();
            if (null != fp)
            {
                GameObject.Destroy(fp);
            }

            // Objects not spawned by this pool keep their parent and are left in the scene; the
            // FollowParent removal above happens for them as well. For a spawned object, a parent
            // whose name does not contain the pool name is cleared before Despawn, while a parent
            // whose name contains it is kept.
            if (m_battlePrefabPool.IsSpawned(trans))
            {
                if (null != trans.parent && !trans.parent.name.Contains(UNIT_POOL_DEMAND))
                {
                    trans.parent = null;
                }
                m_battlePrefabPool.Despawn(trans);
            }
        }

       /// <summary>
       /// Clears the pool registered under the pool name through PoolManager. m_battlePrefabPool is
       /// not reassigned here.
       /// </summary>
       public void ReCreateBattlePool()
        {
            PoolManager.Pools.ClearPool(UNIT_POOL_DEMAND);
        }

        /// <summary>
        /// Raises the preload amount of an existing prefab pool by count. Otherwise it creates a
        /// pool with preloadAmount set to count and preloadFrames set to 30. For example, two calls
        /// with count 2 first create a pool preloading 2, then raise it to 4. Missing resources are
        /// logged and skipped.
        /// </summary>
        public void NewPrefabPool(string refstr, int count = 1)
        {
            if (string.IsNullOrEmpty(refstr))
                return;
            if (m_battlePrefabPool.prefabPools.ContainsKey(refstr))
            {
                m_battlePrefabPool.prefabPools[refstr].preloadAmount += count;
            }
            else
            {
                GameObject temp = Resources.Load(refstr, typeof(GameObject)) as GameObject;
                if (null == temp)
                {
                    Logger.LogError("Ref is Null :" + refstr);
                    return;
                }
                PrefabPool pool = new PrefabPool(temp.transform);
                pool.preloadAmount = count;
                pool.preloadFrames = 30;
                m_battlePrefabPool.CreatePrefabPool(pool);
                Logger.Log("new pool: "+ refstr +"   count:" + count);
            }
        }

        /// <summary>
        /// True when any building not queued for destruction is in the transforming state and
        /// reports that it cannot be set down where it is.
        /// </summary>
        public bool HasForbidenBuildling()
        {
            bool hit = false;
            List<LogicObj> buildings = GetLogicObjsByType(LogicObjTypeID.BuildingType);
            foreach (LogicObj building in buildings)
            {
                if (IsInvalidTransforming(building))
                {
                    hit = true;
                    break;
                }
            }
            return hit;
        }

        /// <summary>
        /// Buildings in any other state count as valid.
        /// </summary>
        private bool IsInvalidTransforming(LogicObj building)
        {
            SampleBuildingTransformingState state = building.StateMgr.CurState as SampleBuildingTransformingState;
            if(state != null)
            {
                return !state.CanSetBuilding;
            }
            return false;
        }

        /// <summary>
        /// Groups layerPiece under layerOwner, creating an empty list for an owner seen for the
        /// first time. A piece joining a group that already has pieces takes the layer of the
        /// group's first piece. The first piece of a group goes to freezingLayer when isSelfGroup
        /// is set, and every piece of every other group then moves to freezing2Layer. Otherwise the
        /// first piece goes to freezing2Layer.
        /// </summary>
        public void AddToFreezingLayer(GameObject layerOwner, GameObject layerPiece, bool isSelfGroup)
        {
            List<GameObject> collections;
            m_freezingObjects.TryGetValue(layerOwner, out collections);
            if (collections == null)
            {
                collections = new List<GameObject>();
                m_freezingObjects[layerOwner] = collections;
            }

            GameObject overlapObj = null;
            if(collections.Count > 0)
            {
                overlapObj = collections[0];
            }
            if(overlapObj != null)
            {
                layerPiece.SetLayerRecursively(overlapObj.layer);
            }
            else
            {
                // if is sel group, any change will be seen  
                if (isSelfGroup)
                {
                    layerPiece.SetLayerRecursively(BattleObserveCamAI.freezingLayer);
                    // freeze other groups, invisible
                    foreach (KeyValuePair<GameObject, List<GameObject>> kv in m_freezingObjects)
                    {
                        if(kv.Key != layerOwner)
                        {
                            foreach (GameObject obj in kv.Value)
                            {
                                if (obj != null)
                                    obj.SetLayerRecursively(BattleObserveCamAI.freezing2Layer);
                            }
                        }

                    }
                }
                else
                {
                    layerPiece.SetLayerRecursively(BattleObserveCamAI.freezing2Layer);
                }
            }
            collections.Add(layerPiece);
        }

        /// <summary>
        /// 重置所有的冻结层的对象到冻结的状态
        /// </summary>
        public void ResetAllFreezingLayerObject()
        {
            // Moves every recorded piece to defaultLayer, skipping destroyed ones, and forgets all
            // groups. The next AddToFreezingLayer call then starts a new first piece.
            foreach (List<GameObject> objs in m_freezingObjects.Values)
            {
                foreach (GameObject obj in objs)
                {
                    if(obj != null)
                        obj.SetLayerRecursively(BattleObserveCamAI.defaultLayer);
                }
            }
            m_freezingObjects.Clear();
        }

        public LogicObj GetFreeBarracks()
        {
            // Returns the last building in dictionary order with type 10000008 and status 0, or
            // null.
            LogicObj obj = null;
            List<LogicObj> buildings = GetLogicObjsByType(LogicObjTypeID.BuildingType);
            foreach (LogicObj building in buildings)
            {
                SampleBuildingDataComp comp = building.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp;
                if (comp.viewData.type == 10000008 && comp.viewData.status == 0)
                {
                    obj = building;
                }
            }
            return obj;
        }

        /// <summary>
        /// 获取小精灵
        /// </summary>
        public LogicObj GetFreeElfTreeHouse()
        {
            // Same search as GetFreeBarracks, for type 10000010 and status 0; the last match wins.
            LogicObj obj = null;
            List<LogicObj> buildings = GetLogicObjsByType(LogicObjTypeID.BuildingType);
            foreach (LogicObj building in buildings)
            {
                SampleBuildingDataComp comp = building.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp;
                if (comp.viewData.type == 10000010 && comp.viewData.status == 0)
                {
                    obj = building;
                }
            }
            return obj;
        }

        //选中酒馆时，摄像机会环绕酒馆一定时间
        public void SurroundHeroTavern()
        {
            // Uses the last building of type 10000006, if there is one. The current camera AI is
            // expected to be a NormalCamAI. The surround effect starts at the building's position
            // in either surround state. When the effect resource loads, a one-off effect is
            // instantiated there with a Deleter attached.
            LogicObj herotavern = null;
            List<LogicObj> buildings = GetLogicObjsByType(LogicObjTypeID.BuildingType);
            foreach (LogicObj building in buildings)
            {
                SampleBuildingDataComp comp = building.GetComp(LogicObjCompID.BuildingData) as SampleBuildingDataComp;
                if (comp.viewData.type == 10000006)
                {
                    herotavern = building;
                }
            }

            if (herotavern != null)
            {
                NormalCamAI ai = App.Instance.LogicSceneMgr.GameCamera.CurCameraAI as NormalCamAI;
                if (ai.CurrentSurroundingState == NormalCamAI.SurroundState.Pause)
                {
                    ai.PlaySurroundingEffect(herotavern.DisplayObject.transform.position);
                }
                else
                {
                    ai.PlaySurroundingEffect(herotavern.DisplayObject.transform.position);
                }

                //effect
                UnityEngine.Object expEffect = Resources.Load("building/changjing_baoshigongfang");
                if (expEffect != null)
                {
                    GameObject obj = UnityEngine.Object.Instantiate(expEffect) as GameObject;
                    obj.transform.position = new Vector3(herotavern.DisplayObject.transform.position.x, herotavern.DisplayObject.transform.position.y, herotavern.DisplayObject.transform.position.z);
                    obj.AddComponent<Deleter>();
                }

            }
        }

        public LogicObj GetLogicObjectByWarrior(Warrior w)
        {
            // Linear scan for the object whose CharacterDataComp holds a monster warrior with the
            // same Info as w, compared with ==. w must not be null, and the first match in
            // dictionary order is returned.
            foreach (LogicObj obj in m_logicObjs.Values)
            {
                if (null != obj)
                {
                    CharacterDataComp cdc = obj.GetComp(LogicObjCompID.CharacterData) as CharacterDataComp;
                    if (null != cdc && cdc.monsterWarrior != null)
                    {
                        if (w.Info == cdc.monsterWarrior.Info)
                        {
                            return obj;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// 克隆属性列表
        /// </summary>
        private Ability[] CloneAbility(Ability[] abilities)
        {
            // Creates new Ability objects with the same type and value, so GetAddDecorateAbility
            // can add to them without changing the caller's array.
            Ability[] newAbilities = new Ability[abilities.Length];
            for (int i = 0; i < abilities.Length; i++)
            {
                newAbilities[i] = new Ability(abilities[i].type, abilities[i].value);
            }
            return newAbilities;
        }

        /// <summary>
        /// 逻辑得到增加装饰品属性效果的属性列表
        /// </summary>
        public Ability[] GetAddDecorateAbility(Ability[] abiities)
        {
            // For every building in the buildings data system that counts as a decoration, adds
            // each of its battle config values to the ability of the matching type. The abilities
            // and abilityValues lists are read in parallel, and types absent from the input are
            // ignored. For example, an input of type 3 with value 100 and two decorations that
            // each grant 5 to type 3 returns 110. Decorations without a battle config or ability
            // list are skipped.
            Ability[] result = CloneAbility(abiities);

            DataSysBuildings dsBuilding = App.Instance.DataSysMgr.GetDataSys(DataSysID.Buildings) as DataSysBuildings;
            foreach (var buildingView in dsBuilding.buildingList)
            {
                if (GlobalTypeExtension.IsDecoBuilding((GlobalType)buildingView.type))
                {
                    PBBuildingConf buildingConf = App.Instance.configMgr.GetBuildingConf(buildingView.type);
                    PBBuildingDecoBattleConf decoBattleConf = buildingConf.decoBattleConf;
                    if (decoBattleConf == null || decoBattleConf.abilities == null)
                        continue;
                    for (int i = 0; i < decoBattleConf.abilities.Count; i++)
                    {
                        // An index of -1 means the input has no ability of that type, and that
                        // entry adds nothing.
                        int index = Radical.FindIndex(result, x => (int)x.type == decoBattleConf.abilities[i]);
                        if(index != -1)
                        {
                            result[index].value += decoBattleConf.abilityValues[i];
                        }
                    }
                }
            }

            return result;
        }
    }
}
