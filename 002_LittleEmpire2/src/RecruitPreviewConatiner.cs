/*
 * Fills fixed preview slots from a List<PBViewReward>. Slot i shows reward i and extra slots are
 * hidden; for example, 5 slots and 3 rewards leave two hidden.
 */
using UnityEngine;
using System.Collections.Generic;
using com.zenmera.highlordserver.proto.view;

public class RecruitPreviewConatiner : MonoBehaviour
{
	public GameObject[] Items;
	
	private void InitiateByData( object data )
	{
		List< PBViewReward > preRewards = (List< PBViewReward >)data;

		for ( int i = 0; i < Items.Length; i++ )
		{
			if ( i < preRewards.Count )
			{
				Items[i].SetActive( true );
				
				Items[i].GetComponent< LotteryItem >().RefreshRewardItem( preRewards[ i ] );
			}
			else
			{
				Items[i].SetActive( false );
			}

		}


        // Turning the container off and on again sends its components OnDisable and then OnEnable
        // after the slots change.
        base.gameObject.SetActive(false);
        base.gameObject.SetActive(true);
	}
}
