/*
 * Rotates the character shown in the theater list's info container. SetUp shows a first character,
 * and Update then triggers a change each time more than changeTime seconds have accumulated, as
 * long as IsChangeEnable is set. The ids come from a fixed table, walked in order from a random
 * starting point and wrapping around. Each id is resolved once into a TheaterTopData built from
 * master character, grade, club and, for a nonzero school id, rival school data. That result is
 * cached in a dictionary for later rotations.
 */
using System.Collections.Generic;
using System.Linq;
using Valdezo.Scene;
using Valdezo.Data;
using Valdezo.Debug;
using UnityEngine;

namespace Valdezo.Scene.Theater.TheaterList {
  public sealed class CharacterChangeManager : MonoBehaviour {
    /// <summary>
    /// changeTime defaults to 5 seconds, and a lastGetIndex of -1 means the walk has not started.
    /// IsChangeEnable is not serialized and starts false, so automatic changes stay off until other
    /// code sets it.
    /// </summary>
    [SerializeField]
    private CharacterInfoContainer characterInfoContainer;
    // チェンジ時間
    [SerializeField]
    private float changeTime = 5f;
    // 取り出しindex
    int lastGetIndex = -1;
    // tmp時間
    float changeTmpTime;
    // 切り替え可能フラグ
    [System.NonSerialized]
    public bool IsChangeEnable;
    // キャラIdデータ辞書
    Dictionary<int, TheaterTopData> theaterTopDataDic = new Dictionary<int, TheaterTopData>();
    // 切り替えキャラクター
    static readonly int[] characterChangeIds = {
      30,
      29,
      31,
      47,
      14,
      44,
      39,
      57
    };
    // インスペクタへの設定チェック
    bool Valid() {
      // Only the container reference is required.
      if (characterInfoContainer == null) {
        Log.Error("characterInfoContainer is not set.");
        return false;
      }
      return true;
    }

    // インスペクタ値設定時イベント
    void OnValidate() {
      if (!Application.isPlaying) {
        if (NGUITools.GetActive(this)) { // SetActiveでfalseになったら無効
          Valid();
        }
      }
    }

    // 設定
    public void SetUp() {
      // 取り出しindex初期化
      lastGetIndex = -1;
      // 初回キャラクター変更
      ChangeCharacter(GetNextCharacterId());
    }

    // 更新処理
    void Update() {
      // 時間が指定時間経過したら
      changeTmpTime += Time.deltaTime;
      // The timer keeps running and resetting even while changes are disabled. Enabling them
      // therefore takes effect at the next interval, and any time over the limit is discarded, not
      // carried over.
      if (changeTmpTime > changeTime) {
        changeTmpTime = 0;
        // キャラチェンジ
        ChangeNextCharacter();
      }
    }

    // 次のキャラ情報に変更
    void ChangeNextCharacter() {
      // SetUp calls ChangeCharacter directly and skips this check, so the first character is shown
      // regardless of the flag.
      if (!IsChangeEnable) {
        return;
      }
      ChangeCharacter(GetNextCharacterId());
    }

    // 指定のキャラ情報に変更
    void ChangeCharacter(int characterId) {
      var data = GetPlayerChracterInfo(characterId);
      // Ids with no master character are skipped, and the current display stays.
      if (data == null) {
        return;
      }
      // キャラ情報設定
      characterInfoContainer.SetUp(data);
    }

    // キャラクターの次IDを取得
    int GetNextCharacterId() {
      if (lastGetIndex == -1) {
        // On the first call a random slot from 0 to 7 is picked and then immediately advanced. For
        // example, a pick of 7 becomes 8, wraps to 0, and id 30 is shown first.
        lastGetIndex = UnityEngine.Random.Range(0, characterChangeIds.Length);
      }
      // ラップして取り出し
      lastGetIndex++;
      if (lastGetIndex >= characterChangeIds.Length) {
        lastGetIndex = 0;
      }
      // Later calls move one step at a time around the table.
      return characterChangeIds[lastGetIndex];
    }

    // プレイヤーキャラクター情報取得
    TheaterTopData GetPlayerChracterInfo(int chracterId) {
      // 辞書に存在していたらそれを返す
      if (theaterTopDataDic.ContainsKey(chracterId)) {
        // Cached results are returned as stored, so master data changes after the first lookup are
        // not picked up.
        return theaterTopDataDic[chracterId];
      }
      var masterCharacterList = DataManager.MasterData.MasterCharacter.Where((masterCharacter) => {
        // IDが一致する
        if (chracterId == masterCharacter.Character_id) {
          return true;
        }
        return false;
      });
      MasterCharacter readMasterData = null;
      // If several rows match, the last one is kept. The same applies to grade, club and rival
      // school below.
      foreach (var data in masterCharacterList) {
        readMasterData = data;
      }
      // A missing character is not cached, so it is searched again on every later rotation.
      if (readMasterData == null) {
        Log.Error("chracter data is null. characterId = " + chracterId);
        return null;
      }
      TheaterTopData theaterTopData = new TheaterTopData();
      theaterTopData.masterCharacter = readMasterData;
      var masterCharacterGradeList = DataManager.MasterData.MasterCharacterGrade.Where((masterCharacterGrade) => {
        // IDが一致する
        if (readMasterData.Character_grade_id == masterCharacterGrade.Character_grade_id) {
          return true;
        }
        return false;
      });
      foreach (var data in masterCharacterGradeList) {
        theaterTopData.masterCharacterGrade = data;
      }
      var masterCharacterClubList = DataManager.MasterData.MasterCharacterClub.Where((masterCharacterClub) => {
        // IDが一致する
        if (readMasterData.Character_club_id == masterCharacterClub.Character_club_id) {
          return true;
        }
        return false;
      });
      foreach (var data in masterCharacterClubList) {
        theaterTopData.masterCharacterClub = data;
      }
      // A School_id of 0 skips the rival school lookup, and masterRivalSchool stays null.
      if (readMasterData.School_id != 0) {
        var masterRivalSchoolList = DataManager.MasterData.MasterRivalSchool.Where((masterRivalSchool) => {
          // IDが一致する
          if (readMasterData.School_id == masterRivalSchool.School_id) {
            return true;
          }
          return false;
        });
        foreach (var data in masterRivalSchoolList) {
          theaterTopData.masterRivalSchool = data;
        }
      }
      // Grade or club may still be null here; the entry is cached anyway, and TheaterTopData.Valid
      // is not called.
      theaterTopDataDic.Add(chracterId, theaterTopData);
      return theaterTopData;
    }
  }
}
