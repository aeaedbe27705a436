/*
 * Links wall pieces that sit exactly one offset apart on the grid, and shows or hides a plane on
 * each side according to whether that side is linked. Each ConnectionComp owns four WallConnection
 * sides. A link is always stored on both pieces, and each plane refresh raises OnTested, which
 * BuildingAStar uses to resize its pathfinding box. Initiate must run before OnResLoaded
 * instantiates the planes and before any collision test. CollisionTest drops every link and
 * rebuilds them from all building objects carrying the same component.
 */
using System;
using System.Collections.Generic;
using LittleEmpire2.GameLogic.LogicObjs;
using UnityEngine;

namespace LittleEmpire2.GameLogic.LogicObjs.Building
{
    class WallConnection
    {
        /// <summary>
        /// The linked side of the neighbouring piece, or null; kept mutual by AddConnection and
        /// RemoveConnection.
        /// </summary>
        internal WallConnection otherConnection;
        private ConnectionComp mComp;
        private GameObject mPlane;
        /// <summary>
        /// Flips plane visibility: with false a plane shows only while linked, with true only while
        /// unlinked.
        /// </summary>
        private bool mInvert;

        public WallConnection(ConnectionComp c, bool invert)
        {
            mComp = c;
            mInvert = invert;
        }

        public void Initiate(GameObject plane, GameObject parent, Quaternion quanternion )
        {

            bool show = false;
            mPlane = plane;
            // The side starts unlinked, so the plane is visible only when mInvert is set.
            plane.renderer.enabled = show ^ mInvert;
            plane.transform.parent = parent.transform;
            plane.transform.localPosition = Vector3.zero;
            // The rotation is set in world space; an identity rotation leaves the plane as
            // instantiated.
            if (quanternion != Quaternion.identity)
            {
                plane.transform.rotation = quanternion;
            }
        }

        public void AddConnection(WallConnection c)
        {
            bool show = true;

            // The two sides call each other. This side drops its old link and points at c, then c
            // drops its own old link and points back. The nested call into this side stops here
            // because otherConnection already equals c.
            if (otherConnection != c)
            {
                RemoveConnection();

                otherConnection = c;
                c.AddConnection(this);
                if (null != mPlane)
                {
                    // Each side then refreshes its plane and raises its own component's OnTested.
                    mPlane.renderer.enabled = show ^ mInvert;
                    mComp.FireOnTested();
                }
            }
        }

        public void RemoveConnection()
        {
            bool show = false;

            if (otherConnection != null)
            {
                // The partner's back reference is cleared first so its RemoveConnection does not
                // call back into this side; the partner still refreshes its plane and raises its
                // event.
                otherConnection.otherConnection = null;
                otherConnection.RemoveConnection();
                otherConnection = null;
            }

            // This runs even when nothing was linked, so each call on a side with a plane raises
            // OnTested.
            if ( null != mPlane)
            {
                mPlane.renderer.enabled = show ^ mInvert;
                mComp.FireOnTested();
            }
        }
    }
}


namespace LittleEmpire2.GameLogic.LogicObjs.Building
{
    /// <summary>
    /// 墙体连接组件
    /// </summary>
    public class ConnectionComp : LogicObjComp
    {

        // 四面
        internal WallConnection mTop = null;
        internal WallConnection mBottom = null;
        internal WallConnection mLeft = null;
        internal WallConnection mRight = null;
        /// <summary>
        /// Set by CollisionTest; while mChanging is false, Update stops testing once this is true.
        /// </summary>
        internal bool mCollisionTested = false;
        /// <summary>
        /// While true, Update tests every frame, but CollisionTest returns early until the position
        /// changes.
        /// </summary>
        internal bool mChanging = false;

        /// <summary>
        /// Position of the last full test; a test at the same position does nothing.
        /// </summary>
        private Vector3 mLastPos;
        /// <summary>
        /// Exact grid distance at which another piece counts as a neighbour.
        /// </summary>
        private int mOffset;
        private string mResName;
        /// <summary>
        /// Swaps the side pairs CollisionTest links and reverses the plane visibility rule.
        /// </summary>
        private bool mInvert;

        public ConnectionComp()
            : base()
        {

        }

        public void Initiate(string pathName, int offset, bool invert)
        {
            mResName = pathName;
            mOffset = offset;
            mInvert = invert;
            mTop = new WallConnection(this, invert);
            mBottom = new WallConnection(this, invert);
            mLeft = new WallConnection(this, invert);
            mRight = new WallConnection(this, invert);
        }

        public bool IsTopConnected()
        {
            return mTop.otherConnection == null ? false : true;
        }

        public bool IsBottomConnected()
        {
            return mBottom.otherConnection == null ? false : true;
        }
        public bool IsLeftConnected()
        {
            return mLeft.otherConnection == null ? false : true;
        }

        public bool IsRightConnected()
        {
            return mRight.otherConnection == null ? false : true;
        }

        /// <summary>
        /// Returns 0 to 4; BuildingAStar chooses its box shape from this count.
        /// </summary>
        public int GetConnectedCount()
        {
            int count = 0;
            if (IsTopConnected())
            {
                count++;
            }
            if (IsBottomConnected())
            {
                count++;
            }
            if (IsLeftConnected())
            {
                count++;
            }
            if (IsRightConnected())
            {
                count++;
            }

            return count;
        }

        private void Update()
        {
            if (!mChanging && mCollisionTested) return;
            CollisionTest();
        }

        protected override void OnEnableInternal()
        {
            if (!mCollisionTested)
            {
                CollisionTest();
            }
        }

        protected override void OnDestoryInternal()
        {
            // Drops all four links so neighbours refresh their planes and raise their own events;
            // the null check covers a component whose Initiate never ran.
            if (null != mTop)
            {
                mTop.RemoveConnection();
                mBottom.RemoveConnection();
                mLeft.RemoveConnection();
                mRight.RemoveConnection();
            }
            mChanging = false;
            mCollisionTested = false;
        }

        protected override void OnResLoaded(UnityEngine.GameObject res)
        {
            base.OnResLoaded(res);

            UnityEngine.Object go = Resources.Load(mResName);
            // Each side gets its own instance of the loaded prefab under the owner's display
            // object with a fixed rotation; mLeft keeps the prefab's rotation.
            mTop.Initiate(UnityEngine.Object.Instantiate(go) as GameObject, Owner.DisplayObject, Quaternion.Euler(-90, 90, 0));
            mBottom.Initiate(UnityEngine.Object.Instantiate(go) as GameObject, Owner.DisplayObject, Quaternion.Euler(-90, -90, 0));
            mLeft.Initiate(UnityEngine.Object.Instantiate(go) as GameObject, Owner.DisplayObject, Quaternion.identity);
            mRight.Initiate(UnityEngine.Object.Instantiate(go) as GameObject, Owner.DisplayObject, Quaternion.Euler(-90, 180, 0));
        }

        internal event EventHandler OnTested;

        internal void FireOnTested()
        {
            if (OnTested != null)
            {
                OnTested(this, null);
            }
        }

        private ConnectionComp GetWallComp(LogicObj logicObj)
        {
            // Neighbours are found by this component's own id, so only pieces carrying the same
            // kind of component link.
            return (ConnectionComp)logicObj.GetComp(CompID);
        }

        private void CollisionTest()
        {
            mCollisionTested = true;
            // mCollisionTested is set before this early exit, so a piece that has not moved still
            // counts as tested.
            if (Owner.DisplayObject.transform.position == mLastPos)
            {
                return;
            }
            mLastPos = Owner.DisplayObject.transform.position;
            // All links are dropped before the rescan; a neighbour still in place is linked again
            // below, and each change raises OnTested.
            mTop.RemoveConnection();
            mBottom.RemoveConnection();
            mLeft.RemoveConnection();
            mRight.RemoveConnection();
            List<LogicObj> LogicObjList = App.Instance.LogicSceneMgr.GetLogicObjsByType(LogicObjTypeID.BuildingType);
            foreach (LogicObj obj in LogicObjList)
            {
                // Skips this piece itself and any building without this component.
                if (obj.DisplayObject == Owner.DisplayObject || obj.GetComp(CompID) == null)
                {

                }
                else
                {
                    // Positions are compared with exact float equality. Example with offset 2: a
                    // piece at (6, 0, 4) and another at (4, 0, 4) link this mLeft to the other's
                    // mRight, or this mBottom to its mTop when inverted.
                    if (obj.DisplayObject.transform.position.x == Owner.DisplayObject.transform.position.x - mOffset)
                    {
                        if (obj.DisplayObject.transform.position.z == Owner.DisplayObject.transform.position.z)
                        {
                            if (mInvert)
                            {
                                mBottom.AddConnection(GetWallComp(obj).mTop);
                            }
                            else
                            {
                                mLeft.AddConnection(GetWallComp(obj).mRight);
                            }
                        }
                    }
                    if (obj.DisplayObject.transform.position.x == Owner.DisplayObject.transform.position.x + mOffset)
                    {
                        if (obj.DisplayObject.transform.position.z == Owner.DisplayObject.transform.position.z)
                        {
                            if (mInvert)
                            {
                                mTop.AddConnection(GetWallComp(obj).mBottom);
                            }
                            else
                            {
                                mRight.AddConnection(GetWallComp(obj).mLeft);
                            }
                        }
                    }
                    // For a neighbour at the same x, offset along z links bottom and top sides, or
                    // right and left when inverted.
                    if (obj.DisplayObject.transform.position.x == Owner.DisplayObject.transform.position.x)
                    {
                        if (obj.DisplayObject.transform.position.z == Owner.DisplayObject.transform.position.z - mOffset)
                        {
                            if (mInvert)
                            {
                                mRight.AddConnection(GetWallComp(obj).mLeft);
                            }
                            else
                            {
                                mBottom.AddConnection(GetWallComp(obj).mTop);
                            }
                        }
                    }
                    if (obj.DisplayObject.transform.position.x == Owner.DisplayObject.transform.position.x)
                    {
                        if (obj.DisplayObject.transform.position.z == Owner.DisplayObject.transform.position.z + mOffset)
                        {
                            if (mInvert)
                            {
                                mLeft.AddConnection(GetWallComp(obj).mRight);
                            }
                            else
                            {
                                mTop.AddConnection(GetWallComp(obj).mBottom);
                            }
                        }
                    }
                }
            }
        }
    }
}
