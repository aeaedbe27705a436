/*
 * Lists the locally stored user accounts in an infinite list. OnEnable finds the child populator.
 * InitAccounts schedules RealRefresh after 0.02 s, which copies every account of the local-account
 * data system into an ArrayList, fills the list, then schedules a layout refresh.
 */
using UnityEngine;
using System.Collections;
using LittleEmpire2.Base.InfiniteList;
using LittleEmpire2;
using LittleEmpire2.GameLogic.DataSystem;

public class LoginedAccountListFrameWrapper : MonoBehaviour
{
    private InfiniteListPopulator ldLoginedAccount;      

    void OnEnable()
    {
        ldLoginedAccount =  gameObject.GetComponentInChildren<InfiniteListPopulator>();        
    }

    private void InitAccounts()
    {
        Invoke("RealRefresh", 0.02f);
    }

    private void RealRefresh()
    {
        DataSysLocalAccount ds = App.Instance.DataSysMgr.GetDataSys(DataSysID.LocalAccount) as DataSysLocalAccount;

        ArrayList al = new ArrayList();
        foreach (com.zenmera.highlordserver.proto.view.PBViewUserAccount acc in ds.localUserAccounts.Values)
        {
            al.Add(acc);
        }

        ldLoginedAccount.InitTableView(al, null, 0);

        Invoke("RefreshLayouts", 0.02f);
    }

    private void RefreshLayouts()
    {
        // Turning the object off and on re-runs the enable handlers of it and its children,
        // including OnEnable here, which looks up the populator again.
        gameObject.SetActive(false);
        gameObject.SetActive(true);
    }
}
