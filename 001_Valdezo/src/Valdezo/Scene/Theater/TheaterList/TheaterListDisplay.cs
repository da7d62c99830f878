using System.Collections;
using Valdezo.Dialog;
using Valdezo.Dialog.Theater;
using Valdezo.Debug;
using Valdezo.Scene.Theater.ScrollView;
using UnityEngine;

namespace Valdezo.Scene.Theater.TheaterList {
  /// <summary>
  /// The story list: the stories by tournament; a readable story's row opens its title dialog,
  /// whose read button plays it, and a character tapped there opens her profile.
  /// </summary>
  public sealed class TheaterListDisplay : DisplayBase {
    // ストーリー一覧
    [SerializeField]
    private ScrollViewTheater scrollView;

    protected override GameManager.Displays Displays_ { get { return GameManager.Displays.TheaterList; } }

    // インスペクタへの設定チェック
    bool Valid() {
      if (scrollView == null) {
        Log.Error("scrollView is not set.");
        return false;
      }
      return true;
    }

    // インスペクタ値設定時イベント
    void OnValidate() {
      if (!Application.isPlaying && NGUITools.GetActive(this)) {
        Valid();
      }
    }

    public override IEnumerator OnActivateStart() { yield break; }

    public override IEnumerator OnActivateComplete() {
      // 一覧表示
      scrollView.PanelActivate(OnClickCell);
      yield break;
    }

    public override IEnumerator OnDeactivateStart() { yield break; }

    public override IEnumerator OnDeactivateComplete() { yield break; }

    // ストーリー行タップ時：タイトルダイアログを開く
    void OnClickCell(MasterStory masterStory, MasterStoryReward masterStoryReward) {
      var dialog = DialogBase.OpenDialog<TheaterTitleDialog>(this, TheaterTitleDialog.PREFAB_PATH);
      if (dialog == null) {
        return;
      }
      dialog.SetUp(masterStory, masterStoryReward, OnClickCharacter);
    }

    // キャラクタータップ時：プロフィールダイアログを開く
    void OnClickCharacter(int characterId) {
      var dialog = DialogBase.OpenDialog<CharacterProfileDialog>(this, CharacterProfileDialog.PREFAB_PATH);
      if (dialog == null) {
        return;
      }
      dialog.SetUp(characterId);
    }
  }
}
