/*
 * Binds a fixed set of hero rows from a list of hero ids. Ids fill rows in order with the
 * SelectHeroInList click message, rows beyond the list are hidden, and ids beyond the row count
 * are not shown.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeroListItemContainer : MonoBehaviour
{
    public GameObject[] Items;

    void InitiateByData(object data)
    {
        List<long> datas = (List<long>)data;

        for (int i = 0; i < Items.Length; i++)
        {
            if (i < datas.Count)
            {
                Items[i].SetActive(true);
                Items[i].GetComponent<HeroListItem>().InitHeroItem(datas[i]);
                Items[i].GetComponent<HeroListItem>().InitFunctionName("SelectHeroInList");
            }
            else
            {
                Items[i].SetActive(false);
            }
        }

        this.gameObject.SetActive(false);
        this.gameObject.SetActive(true);
    }
}
