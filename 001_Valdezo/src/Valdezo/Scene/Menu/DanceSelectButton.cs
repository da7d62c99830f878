using UnityEngine;
using System.Collections;
using Valdezo;
using System.Collections.Generic;
using Valdezo.ModelAssetBundleLoader.InGame;

namespace Valdezo.Scene.Menu
{
	public class DanceSelectButton : MonoBehaviour {

		// ダンス選択ボタンに表示するラベル
		[SerializeField] UILabel danceLabel_;

		/// <summary>
		/// This is a copy of the container's enumerator struct; assigning it again restarts the
		/// walk from its stored start.
		/// </summary>
		Dictionary<int, InGameInfomationContiner.InGameMusicInfomation>.Enumerator current_;

		private System.Collections.IEnumerator Start () {
			// ゲーム情報辞書情報を取得
			yield return StartCoroutine(InGameInfomationContiner.Instance.LoadInGameInfomation());

			// 現在のResourceIDのInfomationまで進める
			current_ = InGameInfomationContiner.Instance.infomationDictionaryEnumerator_;
			// Walks forward to the entry for the current resource ID. If none is found, it goes
			// back to the start instead of reading past the end.
			while (current_.Current.Key != Valdezo.Scene.DanceScene.StageObject.StageManager.music_resource_id_)
			{
				if (!current_.MoveNext())
				{
					current_ = InGameInfomationContiner.Instance.infomationDictionaryEnumerator_;
					current_.MoveNext();
					break;
				}
			}

			InGameInfomationContiner.InGameMusicInfomation info = current_.Current.Value;
			danceLabel_.text = info.assetName_;
		}

		// この関数をダンス選択ボタンに貼り付ける
		public void PressedButton () {
			// Steps to the next dance and wraps to the start after the last. A freshly restarted
			// enumerator sits before the first item, so it is advanced once onto that item.
			if (!current_.MoveNext())
			{
				current_ = InGameInfomationContiner.Instance.infomationDictionaryEnumerator_;
				current_.MoveNext();
			}

			// ResourceIDを現在のinfomationから取得し、
			int resourceId = current_.Current.Key;
			
			Valdezo.Scene.DanceScene.StageObject.StageManager.music_resource_id_ = resourceId;
			
			// ダンス選択ボタンのラベルにセット
			danceLabel_.text = current_.Current.Value.assetName_;
		}
	}

}
