/*
 * Creates HP bar instances under this object and feeds an HP change into a given bar as fractions
 * of maxHp.
 */
using UnityEngine;

public class HPProgressBarContainerWrapper : MonoBehaviour
{
    
   
    public GameObject ProgressBatItem;


    public HPProgressBarContainerWrapper()
    {

    }


    public GameObject NewHpBarItem()
    {
        // Bars start inactive; HPProgressHelper.ChangeHpValueTo activates the bar when it is first
        // shown.
        GameObject obj =  Instantiate(ProgressBatItem) as GameObject;
        obj.SetActive(false);
        obj.transform.parent = this.transform;
        return obj;
    }

   
    public void ShowHp(Transform camera, int hp,  int delta, int maxHp,bool isNegative, GameObject obj)
    {
        // For example, hp 80, delta 20, maxHp 100 and isNegative give 60, so the bar receives 0.6
        // and 0.8. The float casts keep the division from truncating to 0.
        int newHpValue = 0;
        if (isNegative)
        {
            newHpValue = hp - delta;
        }
        else
        {
            newHpValue = hp + delta;
        }
        obj.GetComponent<HPProgressHelper>().SetCameraTrans(camera);
        // ChangeHpValueTo takes its bar width from the second argument, here hp / maxHp, and uses
        // the first only in its full-health check.
        obj.GetComponent<HPProgressHelper>().ChangeHpValueTo((float)newHpValue / (float)maxHp, (float)hp / (float)maxHp);
    }
}
