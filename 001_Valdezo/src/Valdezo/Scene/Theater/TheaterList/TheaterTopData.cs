/*
 * Holds the master records for one theater list character. Valid checks them in order and logs
 * only the first missing one.
 */
using Valdezo.Scene;
using Valdezo.Data;
using Valdezo.Debug;
using UnityEngine;

namespace Valdezo.Scene.Theater.TheaterList {
  public class TheaterTopData {
    // マスターキャラクター
    public MasterCharacter masterCharacter;
    // マスタークラブデータ
    public MasterCharacterClub masterCharacterClub;
    // マスター他校データ
    public MasterRivalSchool masterRivalSchool;
    // マスターキャラグレードデータ
    public MasterCharacterGrade masterCharacterGrade;
    // チェック
    public bool Valid() {
      if (masterCharacter == null) {
        Log.Error("masterCharacter is null.");
        return false;
      }
      if (masterCharacterClub == null) {
        Log.Error("masterCharacterClub is null.");
        return false;
      }
      // Rival school data is required only when the character's School_id is nonzero.
      if ((masterCharacter.School_id != 0) && (masterRivalSchool == null)) {
        Log.Error("School_id != 0, masterRivalSchool is null.");
        return false;
      }
      if (masterCharacterGrade == null) {
        Log.Error("masterCharacterGrade is null.");
        return false;
      }
      return true;
    }
  }
}
