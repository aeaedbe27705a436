/*
 * Keeps a box collider on the pathfinding collision layer under a building's display object and
 * pushes its bounds into the shared PathfindingManager grid. Initiate must run first: it stores
 * the building config, finds the manager on the "APath" object, and holds back the first graph
 * scan until OnEnableInternal creates the collider and releases that hold. The box's footprint
 * comes from the config size and, when the owner has a road connection component, from which sides
 * are linked. Each link change sets a pending flag, and Update turns that flag into a recomputed
 * box and a graph update over the old and new bounds.
 */
namespace Assets.Scripts.GameLogic.LogicObjs.Building
{
    using System;
    using com.zenmera.highlordserver.proto.config;
    using LittleEmpire2.GameLogic.Camera;
    using LittleEmpire2.GameLogic.LogicObjs;
    using LittleEmpire2.GameLogic.LogicObjs.Building;
    using UnityEngine;


    /// <summary>
    /// 为一个建筑描绘寻路碰撞体，同时添加到总的寻路系统中进行更新
    /// </summary>
    class BuildingAStar : LogicObjComp
    {
        /// <summary>
        /// 寻路网格碰撞体
        /// </summary>
        private BoxCollider mCollider;
        /// <summary>
        /// Building config supplying the footprint width, height and id; set by Initiate and read
        /// by OnEnableInternal and CalBC, so Initiate must come first.
        /// </summary>
        private PBBuildingConf mPbBuildingConf;
        /// <summary>
        /// Road connection component of the same owner, fetched once; while it is null, CalBC uses
        /// the fixed 0.8 shrink instead of link-based shapes.
        /// </summary>
        private ConnectionComp mConnectionComp;
        /// <summary>
        /// Bounds last sent to the graph; RefreshAstar compares against them and updates this old
        /// area again so cells the previous box covered are recalculated.
        /// </summary>
        private Bounds mBounds;
        /// <summary>
        /// Pending-recompute flag, set by RequestRefresh and by connection changes and cleared at
        /// the end of CalBC.
        /// </summary>
        private bool mRefreshAstar;
        private bool mForceRefresh;
        private PathfindingManager mPathfindMgr;

        /// <summary>
        /// 初始化寻路碰撞体
        /// </summary>
        /// <param name="c"></param>
        public void Initiate(PBBuildingConf c)
        {
            mPbBuildingConf = c;
            GameObject aPath = GameObject.Find("APath");
            // The result of Find is used without a check, so an object named "APath" carrying a
            // PathfindingManager must exist in the scene.
            mPathfindMgr = aPath.GetComponent<PathfindingManager>();
            // Raises the manager's wait count so the first scan is postponed until this building's
            // collider exists; OnEnableInternal lowers it again.
            mPathfindMgr.WaitBuilding(true);
        }

        /// <summary>
        /// 请求更新网格数据
        /// </summary>
        public void RequestRefresh()
        {
            // Setting mForceRefresh makes the next RefreshAstar update the graph even if the size
            // stays the same.
            mForceRefresh = true;
            mRefreshAstar = true;
        }

        /// <summary>
        /// 更新网格数据
        /// </summary>
        public void RefreshAstar()
        {
            // Runs only once the collider exists, and only when forced or when the recomputed box
            // differs from the bounds last pushed.
            if ((null != mCollider) && (mForceRefresh || !mBounds.Equals(mCollider.bounds)))
            {
                mForceRefresh = false;
                // The old area is updated first so cells the previous box blocked are
                // re-evaluated, then the new area; both calls do nothing until the manager has
                // finished its first scan.
                mPathfindMgr.UpdateGraphs(mBounds);
                mPathfindMgr.UpdateGraphs(mCollider.bounds);
                mBounds = mCollider.bounds;
            }
        }

        protected override void OnEnableInternal()
        {
            base.OnEnableInternal();

            // The collider is built only once; later enables with an existing collider skip this
            // block and leave the wait count alone.
            if (null == mCollider)
            {
                if (null == mConnectionComp)
                {
                    mConnectionComp = Owner.GetComp(LogicObjCompID.RoadConnection) as ConnectionComp;
                    if (null != mConnectionComp)
                    {
                        // Each link change only sets the pending flag; the box itself is
                        // recomputed in the next Update.
                        mConnectionComp.OnTested += connectionComp_OnTested;
                    }
                }

                GameObject colliderObj = new GameObject("Building"+mPbBuildingConf.gId);
                mCollider = colliderObj.AddComponent<BoxCollider>();
                // This layer is the one the grid's collision mask uses in PathfindingManager, so
                // this box blocks nodes in scans and graph updates.
                colliderObj.layer = NormalCamAI.CollisionLayer;
                colliderObj.transform.parent = Owner.DisplayObject.transform;
                colliderObj.transform.localPosition = Vector3.zero;
                // When a refresh is already pending, sizing is left to Update; mBounds then keeps
                // its default value, which RefreshAstar compares against.
                if (!mRefreshAstar)
                {
                    CalBC();
                    mBounds = mCollider.bounds;
                }
                // Releases the hold taken in Initiate; once the count reaches zero the manager
                // scans after a short delay.
                mPathfindMgr.WaitBuilding(false);
            }
        }

        protected override void OnDestoryInternal()
        {
            DestroyCollision();
            // The event is unsubscribed so later link changes on the connection component no
            // longer reach this destroyed component.
            if (null != mConnectionComp)
            {
                mConnectionComp.OnTested -= connectionComp_OnTested;
                mConnectionComp = null;
            }
        }

        private void Update()
        {
            if (null == mCollider) return;
            if (mRefreshAstar)
            {
                // CalBC clears the pending flag, so this pair runs once per request; RefreshAstar
                // then decides whether the graph needs updating.
                CalBC();
                RefreshAstar();
            }
        }

        private void connectionComp_OnTested(object sender, EventArgs e)
        {
            mRefreshAstar = true;
        }

        /// <summary>
        /// 计算碰撞体属性，比原规格小一格
        /// </summary>
        private void CalBC()
        {
            float width = (float)(mPbBuildingConf.width);
            float height = (float)(mPbBuildingConf.height);

            // Buildings smaller than 2 in either direction skip every adjustment below and get a
            // box of exactly the config size.
            Vector3 center = new Vector3();

            // 第一个参数是规格长宽最小值
            if (width >= 2 && height >= 2)
            {
                if (null != mConnectionComp)
                {
                    int count = mConnectionComp.GetConnectedCount();
                    switch (count)
                    {
                        // No linked side: the box is one unit smaller on both axes, e.g. a 3 by 3
                        // building gets a 2 by 2 box centred on it.
                        case 0:
                            {
                                width -= 1;
                                height -= 1;
                                break;
                            }
                        case 1:
                            {
                                // One linked side: the box keeps its full length along the link
                                // axis, is moved half a unit toward the link and is one unit
                                // thinner across it. E.g. for 2 by 2 with only the left side
                                // linked: size (2, 2, 1) at centre x -0.5, spanning x -1.5 to 0.5
                                // and z -0.5 to 0.5.
                                if (mConnectionComp.IsLeftConnected())
                                {
                                    center.x -= 0.5f;
                                    height -= 1;
                                }
                                else if (mConnectionComp.IsRightConnected())
                                {
                                    center.x += 0.5f;
                                    height -= 1;
                                }
                                else if (mConnectionComp.IsBottomConnected())
                                {
                                    center.z -= 0.5f;
                                    width -= 1;
                                }
                                else if (mConnectionComp.IsTopConnected())
                                {
                                    center.z += 0.5f;
                                    width -= 1;
                                }
                                break;
                            }
                        // With both left and right linked, the box is one unit wider than the
                        // config. A third link on bottom or top moves it half a unit that way;
                        // otherwise it loses a unit of height. Top plus bottom follows the same
                        // rule on the other axis.
                        case 2:
                        case 3:
                            {
                                if (mConnectionComp.IsLeftConnected() && mConnectionComp.IsRightConnected())
                                {
                                    width += 1;
                                    if (mConnectionComp.IsBottomConnected())
                                    {
                                        center.z -= 0.5f;
                                    }
                                    else if (mConnectionComp.IsTopConnected())
                                    {
                                        center.z += 0.5f;
                                    }
                                    else
                                    {
                                        height -= 1;
                                    }
                                }
                                else if (mConnectionComp.IsTopConnected() && mConnectionComp.IsBottomConnected())
                                {
                                    height += 1;
                                    if (mConnectionComp.IsLeftConnected())
                                    {
                                        center.x -= 0.5f;
                                    }
                                    else if (mConnectionComp.IsRightConnected())
                                    {
                                        center.x += 0.5f;
                                    }
                                    else
                                    {
                                        width -= 1;
                                    }
                                }
                                else
                                {
                                    // Only two adjacent linked sides reach here, since any three
                                    // sides include an opposite pair; the full-size box moves half
                                    // a unit toward each linked side, e.g. left and bottom give
                                    // centre (-0.5, 1, -0.5).
                                    if (mConnectionComp.IsLeftConnected())
                                    {
                                        center.x -= 0.5f;
                                    }
                                    else
                                    {
                                        center.x += 0.5f;
                                    }
                                    if (mConnectionComp.IsBottomConnected())
                                    {
                                        center.z -= 0.5f;
                                    }
                                    else
                                    {
                                        center.z += 0.5f;
                                    }
                                }
                                break;
                            }
                        // All four sides linked: the config size is used unchanged.
                        case 4:
                            {
                                break;
                            }
                    }
                }
                else
                {
                    // Without a connection component the box is 0.8 units smaller on each axis,
                    // e.g. 3 by 3 becomes 2.2 by 2.2.
                    width -= 0.8f;
                    height -= 0.8f;
                }
            }
            // Centre y 1 with size y 2 makes the box span from the collider object's origin up to
            // 2 units above it in local space.
            center.y = 1f;
            mCollider.center = center;
            mCollider.size = new Vector3(width, 2f, height);
            mRefreshAstar = false;
        }

        private void DestroyCollision()
        {
            if (null != mCollider)
            {
                // Object.Destroy takes effect after the current frame, so the collider's bounds
                // are still readable for the graph update that follows.
                UnityEngine.Object.Destroy(mCollider.gameObject);
                mPathfindMgr.UpdateGraphs(mCollider.bounds);
                mCollider = null;
            }
        }
    }
}
