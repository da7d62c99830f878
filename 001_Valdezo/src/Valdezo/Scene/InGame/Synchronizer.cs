using UnityEngine;

namespace Valdezo.Scene.InGame
{
	/*	音と動きのタイミングを合わせる機能を提供するクラス
	 */
	public class Synchronizer
	{
		private int soundMillSec_;
		private bool syncComplete_;
		private bool isSyncMotion_;
		
		public Synchronizer()
		{
			Initialize();
		}
		
		//初期化
		public void Initialize()
		{
			soundMillSec_ = 0;
			// Starts as complete, so CalculateLatency returns -1 until Sync is called.
			syncComplete_ = true;
			isSyncMotion_ = false;
		}
		
		public void Sync(int soundMillSec, bool isSyncMotion)
		{
			syncComplete_ = false;
			soundMillSec_ = soundMillSec;
			// Once a Sync call sets motion sync, later calls with false keep it true until
			// Initialize.
			if(isSyncMotion_ == false)
			{
				isSyncMotion_ = isSyncMotion;
			}
		}
		
		//同期が終わったか判定
		public bool IsSyncComplete()
		{
			return syncComplete_;
		}
		
		//現在のlatencyをmillsecで返す
		public int CalculateLatency(int currentCRISamplesTime)
		{
			// Returns -1 while no sync is pending.
			if (true == syncComplete_) 
			{
				return (-1);
			}
		
			// For example, a current time of 1500 and a stored sound time of 1200 give 300.
			return currentCRISamplesTime-soundMillSec_;
		}
		
		//モーション同期かどうかを判定
		public bool IsSyncMotion()
		{
			return isSyncMotion_;
		}
	}
}
