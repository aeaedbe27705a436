using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace LittleEmpire2.Base.InfiniteList
{
    /// <summary>
    /// Fills a scroll view with one row per data entry while keeping only poolSize rows alive:
    /// a row that scrolls out of view at one end is moved to the other end and given the next
    /// entry. Rows stand cellHeight apart, top to bottom, under table. A row with an
    /// InfiniteSectionBehavior gets its entry through SetData; any other row gets it through the
    /// message InitiateByData, with the entry as argument.
    /// </summary>
    public class InfiniteListPopulator : MonoBehaviour
    {
        public UIScrollView scrollView;
        public GameObject table;
        public GameObject itemPrefab;

        public float cellHeight = 100f;
        public int poolSize = 10;

        private ArrayList dataList = new ArrayList();

        /// <summary>
        /// Live rows by pool slot, with the entry each shows.
        /// </summary>
        private List<GameObject> rows = new List<GameObject>();
        private List<int> rowDataIndices = new List<int>();

        /// <summary>
        /// Builds the rows for a new data list, the first shown row being the entry at
        /// inStartIndex (moved back so that a full pool still fits). Every caller passes null for
        /// inSectionsIndices: all rows are itemPrefab rows.
        /// </summary>
        public void InitTableView(ArrayList inDataList, List<int> inSectionsIndices = null, int inStartIndex = 0)
        {
            ClearRows();
            dataList = inDataList != null ? inDataList : new ArrayList();

            int count = Mathf.Min(poolSize, dataList.Count);
            int start = Mathf.Max(0, Mathf.Min(inStartIndex, dataList.Count - count));
            for (int i = 0; i < count; i++)
            {
                rows.Add(null);
                rowDataIndices.Add(start + i);
                ShowData(i, start + i);
            }
        }

        /// <summary>
        /// Gives every live row its entry again, e.g. after the entries changed in place.
        /// </summary>
        public void RefreshTableView()
        {
            for (int i = 0; i < rows.Count; i++)
            {
                if (rowDataIndices[i] < dataList.Count)
                {
                    ShowData(i, rowDataIndices[i]);
                }
            }
        }

        /// <summary>
        /// Started by a row that went out of view. One frame later the row, if it is the first
        /// or the last shown, moves to the other end when there are entries beyond that end.
        /// </summary>
        public IEnumerator ItemIsInvisible(int itemNumber)
        {
            yield return null;

            if (itemNumber < 0 || itemNumber >= rows.Count)
            {
                yield break;
            }

            int first = int.MaxValue;
            int last = -1;
            foreach (int dataIndex in rowDataIndices)
            {
                first = Mathf.Min(first, dataIndex);
                last = Mathf.Max(last, dataIndex);
            }

            int current = rowDataIndices[itemNumber];
            if (current == first && last + 1 < dataList.Count)
            {
                ShowData(itemNumber, last + 1);
            }
            else if (current == last && first > 0)
            {
                ShowData(itemNumber, first - 1);
            }
        }

        /// <summary>
        /// Puts entry dataIndex in the row of pool slot itemNumber, building the row first.
        /// </summary>
        private void ShowData(int itemNumber, int dataIndex)
        {
            GameObject row = rows[itemNumber];
            if (row == null)
            {
                row = Instantiate(itemPrefab) as GameObject;
                row.transform.parent = table.transform;
                row.transform.localScale = Vector3.one;
                row.SetActive(true);
                rows[itemNumber] = row;
            }

            rowDataIndices[itemNumber] = dataIndex;
            row.transform.localPosition = new Vector3(0, -dataIndex * cellHeight, 0);

            InfiniteSectionBehavior section = row.GetComponent<InfiniteSectionBehavior>();
            if (section != null)
            {
                section.itemNumber = itemNumber;
                section.itemDataIndex = dataIndex;
                section.listPopulator = this;
                section.panel = scrollView.GetComponent<UIPanel>();
                section.isVisible = true;
                section.SetData(row, dataIndex);
            }
            else
            {
                // Rows take their entry as InitiateByData, the artifact lists' rows
                // (Artifact2x1Item, ArtifactEnhance3x1Item) as PushData.
                row.SendMessage("InitiateByData", dataList[dataIndex], SendMessageOptions.DontRequireReceiver);
                row.SendMessage("PushData", dataList[dataIndex], SendMessageOptions.DontRequireReceiver);
            }
        }

        /// <summary>
        /// Rows already destroyed by their owner are skipped.
        /// </summary>
        private void ClearRows()
        {
            foreach (GameObject row in rows)
            {
                if (row != null)
                {
                    Destroy(row);
                }
            }
            rows.Clear();
            rowDataIndices.Clear();
        }
    }
}
