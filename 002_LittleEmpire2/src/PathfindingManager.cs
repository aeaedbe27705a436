/*
 * Builds the single pathfinding grid for a terrain and controls when it is first scanned. Initiate
 * sizes a grid graph over the terrain rects; with two rects, it blocks the part of their bounding
 * box that neither rect covers by placing a collider there. Buildings raise and lower a wait count
 * through WaitBuilding. Once the count is zero, Update waits mWaitTime more seconds, scans once
 * and sets mFinish. After that, WaitBuilding is ignored and UpdateGraphs passes bound updates to
 * the active pathfinder; before the scan it drops them.
 */
using LittleEmpire2;
using LittleEmpire2.GameLogic.Camera;
using LittleEmpire2.UnityEx;
using Pathfinding;
using System;
using UnityEngine;

public class PathfindingManager : MonoBehaviour
{
    /// <summary>
    /// Terrain rects on the ground plane, where rect y maps to world z; set by Initiate and used by
    /// GetRandomTarget.
    /// </summary>
    private Rect[] mTerrainRects;
    /// <summary>
    /// 寻路是否完成
    /// </summary>
    private bool mFinish = false;
    /// <summary>
    /// 等待建筑时的计数
    /// </summary>
    private int mWaitBuildingCount = 0;

    private float mWaitTime = 0.01f;

    /// <summary>
    /// 初始化寻路
    /// </summary>
    /// <param name="terrainId"></param>
    public void Initiate(int terrainId)
    {
        var data = AstarPath.active.astarData;

        //// 获得所有地块
        mTerrainRects = App.Instance.LogicSceneMgr.GetTerrainRects(terrainId);

        //// 计算总区域
        bool hasTwoRects = mTerrainRects.Length == 2;
        Rect totalRect;
        Rect differRect;
        // With any count other than two, only the first rect defines the grid and nothing is
        // blocked.
        if (!hasTwoRects)
        {
            totalRect = mTerrainRects[0];
            differRect = new Rect();
        }
        else
        {
            float firstLeft = mTerrainRects[0].xMin;
            float firstRight = mTerrainRects[0].xMax;
            float firstTop = mTerrainRects[0].yMin;
            float firstBottom = mTerrainRects[0].yMax;
            float secondLeft = mTerrainRects[1].xMin;
            float secondRight = mTerrainRects[1].xMax;
            float secondTop = mTerrainRects[1].yMin;
            float secondBottom = mTerrainRects[1].yMax;

            // 总区域的四个边
            float totalLeft = Math.Min(firstLeft, secondLeft);
            float totalRight = Math.Max(firstRight, secondRight);
            float totalTop = Math.Min(firstTop, secondTop);
            float totalBottom = Math.Max(firstBottom, secondBottom);
            totalRect = Rect.MinMaxRect(totalLeft, totalTop, totalRight, totalBottom);

            // 计算差异区域
            // 四个顶点
            Vector2[] totalPoints = new Vector2[]
            {
                new Vector2(totalLeft, totalTop),
                new Vector2(totalLeft, totalBottom),
                new Vector2(totalRight, totalTop),
                new Vector2(totalRight, totalBottom)
            };

            Vector2 differPoint = Vector2.zero;
            // Finds a corner of the bounding box that lies in neither rect, the notch of an L
            // shape. Example: with A = (0,0)-(10,5) and B = (0,5)-(5,10) as min-max corners,
            // (10,10) lies in neither.
            foreach (Vector2 point in totalPoints)
            {
                if (!mTerrainRects[0].ContainsIncludeEdge(point) && !mTerrainRects[1].ContainsIncludeEdge(point))
                {
                    differPoint = point;
                    break;
                }
            }

            // The corner diagonally opposite the notch corner; (0,0) in the example.
            float differX = differPoint.x == totalLeft ? totalRight : totalLeft;
            float differY = differPoint.y == totalTop ? totalBottom : totalTop;
            Vector2 oppositePoint = new Vector2(differX, differY);

            // 取差异点坐标x y的对方坐标的中间一个的坐标

            // 中间一点的X

            float differPointX = ChooseDiffer(differPoint.x, oppositePoint.x,
                firstLeft, firstRight, secondLeft, secondRight);

            float differPointY = ChooseDiffer(differPoint.y, oppositePoint.y,
                        firstTop, firstBottom, secondTop, secondBottom);

            // The notch spans from the uncovered corner to the inner edges chosen by ChooseDiffer;
            // the example gives x 5 and y 5, so differRect is (5,5)-(10,10).
            float differLeft = Math.Min(differPoint.x, differPointX);
            float differRight = Math.Max(differPoint.x, differPointX);
            float differTop = Math.Min(differPoint.y, differPointY);
            float differBottom = Math.Max(differPoint.y, differPointY);

            differRect = Rect.MinMaxRect(differLeft, differTop, differRight, differBottom);

        }

        GridGraph node = data.AddGraph(typeof(GridGraph)) as GridGraph;

        //设置网格大小
        node.width = (int)(totalRect.width) * 2 + 1;
        // Nodes are 0.5 units apart, giving two per unit plus one; e.g. a 10-unit span yields 21
        // nodes, and a fractional size is truncated before doubling.
        node.depth = (int)(totalRect.height) * 2 + 1;

        //每个网格的大小
        node.nodeSize = 0.5f;
        node.collision.heightCheck = false;
        // Only the collision layer that building and ground colliders use blocks nodes, and height
        // checks are off.
        node.collision.mask = 1 << NormalCamAI.CollisionLayer;

        //设置坐标
        Vector2 toCenter = totalRect.center;
        // Rect y becomes world z, and the grid lies at height 0.
        node.center = new Vector3(toCenter.x, 0, toCenter.y);

        //更新大小
        node.UpdateSizeFromWidthDepth();

        // 通过创建地块Collider来去掉差异区域的网格
        if (hasTwoRects)
        {
            GameObject colliderObj = new GameObject("GroundForbidden");
            colliderObj.layer = NormalCamAI.CollisionLayer;
            float sizeX = differRect.width;
            float sizeZ = differRect.height;
            Vector2 toDiffCenter = differRect.center;
            colliderObj.transform.localPosition = new Vector3(toDiffCenter.x, 0, toDiffCenter.y);
            BoxCollider collider = colliderObj.AddComponent<BoxCollider>();
            // A 10-unit-high box on the collision layer centred at y 0, so the scan marks the
            // notch nodes as blocked.
            collider.size = new Vector3(sizeX, 10f, sizeZ);
        }
    }

    /// <summary>
    /// 通知寻路，我准备好了
    /// </summary>
    /// <param name="waiting"></param>
    public void WaitBuilding(bool waiting)
    {
        // After the scan the count is frozen, so late calls change nothing.
        if (mFinish) return;
        if (waiting)
        {
            mWaitBuildingCount++;
        }
        else
        {
            mWaitBuildingCount--;
        }
    }

    /// <summary>
    /// 刷新网格导航节点图
    /// </summary>
    /// <param name="bound"></param>
    public void UpdateGraphs(Bounds bound)
    {
        if (mFinish && AstarPath.active != null)
        {
            AstarPath.active.UpdateGraphs(bound);
        }
    }

    private void Update()
    {
        if (mFinish) return;
        // The scan waits while the count is not zero, i.e. while some building that called
        // WaitBuilding(true) has not yet called WaitBuilding(false).
        if (mWaitBuildingCount == 0)
        {
            // mWaitTime is counted down by frame time, so the scan comes at least one frame after
            // the count first reaches zero; the timer is not reset if the count changes in
            // between.
            if (mWaitTime <= 0)
            {
                AstarPath.active.Scan();
                mFinish = true;
            }
            else
            {
                mWaitTime -= Time.deltaTime;
            }

        }
    }

    /// <summary>
    /// Returns the first rect edge lying strictly between X1 and X2, checked in argument order, or
    /// 0 when none does.
    /// </summary>
    private float ChooseDiffer(float X1, float X2, float FirstX1, float FristX2, float SecondX1, float SecondX2)
    {
        float min = Math.Min(X1, X2);
        float max = Math.Max(X1, X2);
        float[] points = { FirstX1, FristX2, SecondX1, SecondX2 };
        foreach (float point in points)
        {
            if (min < point && point < max)
            {
                return point;
            }
        }
        return 0;
    }

    public Vector3 GetRandomTarget()
    {
        // Picks one terrain rect uniformly (the int upper bound is exclusive) and a point inside
        // it at height 0; Initiate must have run.
        int randID = UnityEngine.Random.Range(0, mTerrainRects.Length);
        Rect ele = mTerrainRects[randID];
        return new Vector3(UnityEngine.Random.Range(ele.xMin, ele.xMax), 0, UnityEngine.Random.Range(ele.yMin, ele.yMax));
    }
}
