/*
 * Component carrying a nested PrepareMVTestData whose defaults are the Normal play type, music id
 * 1 and difficulty 1.
 */
using UnityEngine;

using Valdezo.Scene;
using Valdezo.Utility;


namespace Valdezo.Debug
{
	public class TestMVTransition : MonoBehaviour
	{
		public PrepareMVTestData prepareData_ = new PrepareMVTestData();
		
		public void TransitionPrepareMV()
		{
		}
		
		public class PrepareMVTestData
		{
			public PlayType playType_ = PlayType.Normal;
			public int musicId_ = 1;
			public int difficulty_ = 1;
		}
	}
}
