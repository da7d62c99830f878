using Valdezo.Debug;
using UnityEngine;

namespace Valdezo.Scene.Theater.TheaterList {
  /// <summary>
  /// Shows the featured character of the theater top: name, catch copy, grade and club, and
  /// rival school when she has one.
  /// </summary>
  public class CharacterInfoContainer : MonoBehaviour {
    // 名前ラベル
    [SerializeField]
    private UILabel nameLabel;
    // キャッチコピーラベル
    [SerializeField]
    private UILabel catchCopyLabel;
    // 学年・クラブラベル
    [SerializeField]
    private UILabel gradeAndClubLabel;
    // 他校ラベル
    [SerializeField]
    private UILabel schoolLabel;

    // 学年・クラブ指定フォーマットのローカライズキー
    private static readonly string LOCALIZE_KEY_GRADE_AND_CLUB_FORMAT = "Theater_Grade_And_Clab_Format";

    // キャラ情報設定
    public void SetUp(TheaterTopData data) {
      if (data == null || !data.Valid()) {
        Log.Error("TheaterTopData is not valid.");
        return;
      }
      nameLabel.text = data.masterCharacter.Character_name;
      catchCopyLabel.text = data.masterCharacter.Catch_copy;
      gradeAndClubLabel.text = string.Format(Localization.Get(LOCALIZE_KEY_GRADE_AND_CLUB_FORMAT),
        data.masterCharacterGrade.Character_grade, data.masterCharacterClub.Character_club);
      schoolLabel.text = data.masterRivalSchool != null ? data.masterRivalSchool.Name : string.Empty;
    }
  }
}
