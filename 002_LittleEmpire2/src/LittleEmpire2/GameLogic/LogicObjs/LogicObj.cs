/*
 * Acts as the logic side of a scene unit. It holds the unit's identifiers, a state manager that is
 * created on first use and ticked from Update, and a map of LogicObjComp components keyed by
 * component id. Its own GameObject sits under a separate display GameObject, which can be swapped
 * or destroyed. AddComp wires each component's owner and forwards the resource-ready signal, and
 * setting ResReady later pushes that signal to every registered component. Release exits the
 * current state, releases all states, clears the map and destroys the logic GameObject, and
 * destroys the display object only if asked.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace LittleEmpire2.GameLogic.LogicObjs
{
    public class LogicObj : MonoBehaviour
    {
        /// <summary>
        /// Parents this GameObject under the display object only if one is already assigned;
        /// otherwise the DisplayObject setter does the parenting when a display is set.
        /// </summary>
        public void Initiate(string unitID, int unitType)
        {
            this.unitID = unitID;
            this.unitType = unitType;

            if (displayObject != null)
            {
                gameObject.transform.parent = displayObject.transform;
            }
        }

        #region Basic Properties

        public string UnitID { get { return unitID; } }

        public long DataID { get { return dataID; } set { dataID = value; } }

        public string ObjName { get { return name; } set { name = value; } }

        public int UnitType { get { return unitType; } set { unitType = value; } }

        #endregion

        public LittleEmpire2.GameLogic.LogicObjs.LogicObjStateMgr StateMgr
        {
            get
            {
                // Because the manager is created on first access, Update and Release treat a null
                // field as "no states yet" and skip it.
                if (stateMgr == null)
                {
                    stateMgr = new LogicObjStateMgr(this);
                }
                return stateMgr;
            }
        }

        public UnityEngine.GameObject DisplayObject
        {
            get { return displayObject; }
            set
            {
                // Assigning the current object does nothing. A different object first detaches
                // this GameObject from the old display, then destroys the old display, and then
                // re-parents this GameObject under the new one. Detaching first keeps the logic
                // GameObject out of the destroyed hierarchy.
                if (displayObject != value)
                {
                    if (displayObject != null)
                    {
                        gameObject.transform.parent = null;
                        GameObject.DestroyObject(displayObject);
                    }

                    displayObject = value;
                    gameObject.transform.parent = displayObject.transform;
                }
            }
        }
        public bool ResReady
        {
            get { return resReady; }
            set
            {
                // Components are notified only when the value changes from false to true. Setting
                // it to true a second time, or setting it to false, does not reach them.
                if (resReady != value)
                {
                    resReady = value;

                    if (resReady)
                    {
                        // Values are copied into an array first, so the loop does not enumerate
                        // the dictionary itself while the components' SetResReady and enable
                        // callbacks run.
                        var things = comps.Values.ToArray();
                        foreach (var v in things)
                        {
                            v.SetResReady();
                        }
                    }
                }
            }
        }

        void Update()
        {
            // States are ticked only after StateMgr has been accessed at least once.
            if (stateMgr != null) { stateMgr.Update(); }
        }

        /// <summary>
        /// The current state exits before every state is released, and stateMgr is set to null so
        /// Update stops ticking. The logic GameObject is unparented and destroyed in every case.
        /// The display object is handled afterwards by the overridable hook.
        /// </summary>
        public void Release(bool destoryGameObject)
        {
            if (stateMgr != null)
            {
                if (stateMgr.CurState != null)
                {
                    stateMgr.CurState.Exit();
                }
                foreach (var v in stateMgr.States)
                {
                    v.Release();
                }
                stateMgr = null;
            }

            comps.Clear();

            gameObject.transform.parent = null;
            GameObject.DestroyObject(gameObject);

            DestoryGameObject(destoryGameObject);
        }

        /// <summary>
        /// The base version destroys the display object and clears the field only when the flag is
        /// true, so a caller can keep the display alive.
        /// </summary>
        protected virtual void DestoryGameObject(bool destoryGameObject)
        {
            if (destoryGameObject)
            {
                GameObject.DestroyObject(displayObject);
                displayObject = null;
            }
        }

        /// <summary>
        /// Same as AddComp with enable set to false. pendingEnable stays false, so SetResReady will
        /// not switch the component on; it stays disabled until something sets enabled to true.
        /// </summary>
        public T AddCompDisable<T>(int compID, CompHandler<T> handler = null) where T : LogicObjComp
        {
            return AddComp<T>(compID, handler, false);
        }

        /// <summary>
        /// A duplicate compID logs a warning and returns null, and the component already registered
        /// stays in place. On success the handler runs after Owner is set, so it can reach the
        /// owner, and before pendingEnable is set. If the owner is already ResReady, SetResReady
        /// fires immediately, so a component added with enable true switches on at once.
        /// </summary>
        public T AddComp<T>(int compID, CompHandler<T> handler = null, bool enable = true) where T : LogicObjComp
        {
            var comp = gameObject.AddComponent<T>();
            comp.CompID = compID;
            if (comps.ContainsKey(comp.CompID))
            {
                Logger.LogWarning("duplicate component: " + comp.CompID);
                return null;
            }
            comps.Add(comp.CompID, comp);
            comp.Owner = this;
            if (handler != null)
            {
                handler(comp);
            }
            comp.pendingEnable = enable;
            if (ResReady)
            {
                comp.SetResReady();
            }
            return comp;
        }

        /// <summary>
        /// Unknown ids are ignored. Destroy removes the Unity component, which runs its OnDestroy
        /// hook.
        /// </summary>
        public void RemoveComp(int compID)
        {
            if (comps.ContainsKey(compID))
            {
                var comp = comps[compID];
                comps.Remove(compID);
                GameObject.Destroy(comp);
            }
        }

        public LogicObjComp GetComp(int compId)
        {
            // Returns null for unknown ids, and callers cast the result with "as" to the concrete
            // component type.
            return comps.ContainsKey(compId) ? comps[compId] : null;
        }

        public LittleEmpire2.GameLogic.LogicObjs.LogicObjState GetState(int state)
        {
            return stateMgr != null ? stateMgr.GetState(state) : null;
        }

        /// <summary>
        /// Whether the building data component has something ready to harvest; false for objects
        /// without one.
        /// </summary>
        public bool HasResourceToCollect
        {
            get
            {
                var data = GetComp(LogicObjCompID.BuildingData) as Building.SampleBuildingDataComp;
                return data != null && data.HasResourceToCollect;
            }
        }

        public bool ContainsComp(int compID)
        {
            return comps.ContainsKey(compID);
        }

        /// <summary>
        /// Configures a component after it is registered and owned but before it can be enabled.
        /// </summary>
        public delegate void CompHandler<T>(T obj) where T : LogicObjComp;


        /// <summary>
        /// Protected so that subclasses overriding DestoryGameObject can reach the display object.
        /// </summary>
        protected GameObject displayObject;
        #region 单位类型、ID等
        private string unitID;

        private int unitType;

        /// <summary>
        /// Stays -1 until DataID is assigned.
        /// </summary>
        private long dataID = -1;
        #endregion
        private LogicObjStateMgr stateMgr;

        #region Comp
        private Dictionary<int, LogicObjComp> comps = new Dictionary<int, LogicObjComp>();
        #endregion

        bool resReady;
    }
}
