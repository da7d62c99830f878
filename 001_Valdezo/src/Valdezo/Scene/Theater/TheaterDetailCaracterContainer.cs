/*
 * Character detail panel for the theater. SetUp takes a story unit member and resolves its
 * character, grade and club from master data. It then fills the voice button, a localized
 * grade-and-club label, the name label and a UniversalCharacter model. If the character, grade or
 * club row is missing, it logs an error and hides the panel instead. The Visible property keeps
 * the flag and the GameObject's active state together, so hiding also deactivates the panel's own
 * object.
 */
using Valdezo.Scene;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.SoundPlay;
using Valdezo.Utility;
using Valdezo.Character;
using UnityEngine;

namespace Valdezo.Scene.Theater {
  public class TheaterDetailCaracterContainer : MonoBehaviour {
    // ボイスアイコン
    [SerializeField]
    private SoundButton voiceIcon;
    // 学年・クラブラベル
    [SerializeField]
    private UILabel gradeAndClubLabel;
    // 名前ラベル
    [SerializeField]
    private UILabel nameLabel;
    // ユニバーサルキャラクター
    [SerializeField]
    private UniversalCharacter universalCharacter;

    // 表示設定
    private bool visible;

    #region 定数
        // 学年・クラブ指定フォーマットのローカライズキー
        private static readonly string LOCALIZE_KEY_GRADE_AND_CLUB_FORMAT = "Theater_Grade_And_Clab_Format";
    #endregion

        // インスペクタへの設定チェック
        private bool Valid() {
      // Checks stop at the first unset reference, so only one error is logged per call.
      if (voiceIcon == null) {
        Log.Error("voiceIcon is not set.");
        return false;
      }
      if (gradeAndClubLabel == null) {
        Log.Error("gradeAndClubLabel is not set.");
        return false;
      }
      if (nameLabel == null) {
        Log.Error("nameLabel is not set.");
        return false;
      }
      if (universalCharacter == null) {
        Log.Error("universalCharacter is not set.");
        return false;
      }
      return true;
    }

        // インスペクタ値設定時イベント
        void OnValidate() {
      // Runs only in the editor outside play mode and only while the component is active. Missing
      // references are therefore reported when inspector values change, not at runtime.
      if (!Application.isPlaying) {
        if (NGUITools.GetActive(this)) { // SetActiveでfalseになったら無効
          Valid();
        }
      }
    }

        // 表示設定
        bool Visible {
      get {
        return visible;
      }
      set {
        visible = value;
        gameObject.SetActive(visible);
      }
    }

    // 初期化処理
    public void SetUp(MasterStoryUnitMember masterStoryUnitMember) {
      // Each lookup below takes the first matching row. The panel is shown only after all three
      // required rows are found, and every failure path hides it so the previous content is not
      // left on screen.
      if (masterStoryUnitMember == null) {
        Log.Error("masterStoryUnitMember is null.");
        Visible = false;
        return;
      }
      MasterCharacter masterCharacter = DataManager.MasterData.MasterCharacter.Find(obj => {
        return (obj.Character_id == masterStoryUnitMember.Character_id);
      });
      if (masterCharacter == null) {
        Log.Error("masterCharacter is null.");
        Visible = false;
        return;
      }
      MasterCharacterGrade masterCharacterGrade = DataManager.MasterData.MasterCharacterGrade.Find(obj => {
        return (obj.Character_grade_id == masterCharacter.Character_grade_id);
      });
      if (masterCharacterGrade == null) {
        Log.Error("masterCharacterGrade is null.");
        Visible = false;
        return;
      }
      MasterCharacterClub masterCharacterClub = DataManager.MasterData.MasterCharacterClub.Find(obj => {
        return (obj.Character_club_id == masterCharacter.Character_club_id);
      });
      if (masterCharacterClub == null) {
        Log.Error("masterCharacterClub is null.");
        Visible = false;
        return;
      }
      // The voice lines row is optional. It is matched by character id and lines group 13, and is
      // passed to the voice button even when no row matches.
      MasterLinesCharacter masterLinesCharacter = DataManager.MasterData.MasterLinesCharacter.Find(obj => {
        return ((obj.Character_id == masterCharacter.Character_id) && (obj.Lines_group_id == 13));
      });

      SetUpVoiceButton(masterLinesCharacter);
      SetGradeAndClubLabelText(masterCharacterGrade.Character_grade, masterCharacterClub.Character_club);
      SetNameLabelText(masterCharacter.Character_name);
      SetCharacter(masterCharacter.Character_id);

      // The panel is made visible right after LoadCharacter is called, without waiting for
      // LoadCompleteCallBack, which does nothing.
      Visible = true;
    }

    // 学年とクラブラベル文言設定
    void SetGradeAndClubLabelText(string gradeText, string clubText) {
      // The localized format gets the grade as {0} and the club as {1}.
      string text = string.Format(Localization.Get(LOCALIZE_KEY_GRADE_AND_CLUB_FORMAT), gradeText, clubText);
      gradeAndClubLabel.text = text;
    }

    // 名前ラベル文言設定
    void SetNameLabelText(string nameStr) {
      nameLabel.text = nameStr;
    }

    // キャラ設定
    void SetCharacter(int characterId) {
      universalCharacter.LoadCharacter(characterId, 0, this.LoadCompleteCallBack);
    }

    // 読込完了コールバック
    void LoadCompleteCallBack() {

    }

    // ボイスアイコン設定
    void SetUpVoiceButton(MasterLinesCharacter masterLinesCharacter) {
      voiceIcon.SetUp(masterLinesCharacter);
    }
  }
}
