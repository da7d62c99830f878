/*
 * Event point reward entry; its constructor hands the raw dictionary unchanged to SetParams
 * inherited from EventRewardBase.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ValdezoEventPointRewardList : EventRewardBase
{
	public ValdezoEventPointRewardList(Dictionary<object, object> param = null)
	{
		SetParams(param);
	}
}
