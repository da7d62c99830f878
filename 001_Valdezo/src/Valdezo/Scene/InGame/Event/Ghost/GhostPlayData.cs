using System;
using UnityEngine;

namespace Valdezo.Scene.InGame.Event.Ghost
{
	/// <summary>
	/// ゴーストの演奏データ構造体
	/// </summary>
	[Serializable]
	public class GhostPlayData
	{
		/// <summary>演奏ノーツ再生秒数</summary>
		public float second_;
		
		/// <summary>
		/// コンボ加算・スキル加算スコアなどの加算値
		/// <see cref="GhostScore"/>で加算される
		/// </summary>
		public int  addScore_;

		/// <summary>現在のコンボ数</summary>
		public int currentCombo_;
		
		/// <summary>処理分岐用イベントタイプ</summary>
		public EventType eventType_;

		/// <summary>再生イベントタイプ</summary>
		public enum EventType
		{
			/// <summary>イベントなし</summary>
			None,
			/// <summary>音符成功</summary>
			ExecNote,
			/// <summary>指定コンボ数到達</summary>
			ReachCombo,
			/// <summary>スキル稼動</summary>
			RunSkill,
			/// <summary>ブロー成立</summary>
			RunBlow
		}
	}
}
