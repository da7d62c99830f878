/*
 * Looks up character-related master data held in DataManager.MasterData. Each method scans one
 * master list for the first row whose ID field equals the argument, then returns that row or one
 * of its fields. No state is kept between calls, so the methods can be called in any order and a
 * fresh instance works as well as a shared one. A missing ID never throws: reference and string
 * results come back null, and integer results come back 0, so callers cannot tell "not found" from
 * a row that really holds 0. GetCharacterLikeMusic chains two lookups: character to avatar row,
 * then that row's liked music ID to a music profile.
 */
using Valdezo.Data;
using UniLinq;

namespace Valdezo.CharacterInfo
{
    /// <summary>
    /// キャラクター情報処理のクラス
    /// </summary>
    public class CharacterInfoDictionary
    {
        // ディクショナリから文字列を取得
        // AvatorIDで、Avatorマスタを参照する。
        public MasterAvatar GetMstAvatarOnCharacterID(int character_id)
        {
            // The query is deferred and runs only when FirstOrDefault below enumerates it. It
            // stops at the first match, so if several avatar rows share a character ID, only the
            // earliest in list order is used.
            var MstAvatar = from MstAvater in DataManager.MasterData.MasterAvatar
                            where MstAvater.Character_id == character_id
                            select MstAvater;
            // Returns null when no avatar row has this character ID.
            return MstAvatar.FirstOrDefault<MasterAvatar>();
        }
        // CharacterIDで、キャラクターマスタを参照する。
        public MasterCharacter GetMstCharacter(int character_id)
        {
            var Mst = from MstCharacter in DataManager.MasterData.MasterCharacter
                      where MstCharacter.Character_id == character_id
                      select MstCharacter;
            // Returns null when the character ID is unknown; callers that read fields from the
            // result must expect that.
            return Mst.FirstOrDefault<MasterCharacter>();
        }
        // キャラクターのIDで、アバターのIDを参照する
        public int GetAvatarIDOnCharacterID(int character_id)
        {
            var MstAvatar = from MstAvater in DataManager.MasterData.MasterAvatar
                            where MstAvater.Character_id == character_id
                            select MstAvater.Avatar_id;

            // FirstOrDefault on int yields 0 when no row matches, so 0 doubles as "not found" for
            // callers such as the invitation popup.
            return MstAvatar.FirstOrDefault<int>();
        }

        // アバターのIDで、キャラクターのIDを参照する
        public int GetCharacterIDOnAvatarID(int avatar_id)
        {
            var MstCharacter = from MstAvater in DataManager.MasterData.MasterAvatar
                               where MstAvater.Avatar_id == avatar_id
                               select MstAvater.Character_id;
            // Does the reverse of GetAvatarIDOnCharacterID and also returns 0 when the avatar ID
            // is unknown.
            return MstCharacter.FirstOrDefault<int>();

        }
        // CVIDから、CV名を取得する
        public string GetCharacterCVName(int character_cv_id)
        {
            var MstCV = from MstCharacterCv in DataManager.MasterData.MasterCharacterCv
                        where MstCharacterCv.Character_cv_id == character_cv_id
                        select MstCharacterCv.Character_cv;

            // Returns null when the CV ID is unknown; the invitation popup prefixes the result
            // with "CV:", which then leaves just "CV:".
            return MstCV.FirstOrDefault<string>();

        }

        // 学年
        public string GetCharacterGrade(int character_grade_id)
        {
            var Mst = from MstCharacterGrade in DataManager.MasterData.MasterCharacterGrade
                      where MstCharacterGrade.Character_grade_id == character_grade_id
                      select MstCharacterGrade.Character_grade;

            // This and the following text lookups return null for an unknown ID, and a label
            // assigned from them gets null text.
            return Mst.FirstOrDefault<string>();
        }
        // 所属
        public string GetCharacterClass(int character_class_id)
        {
            var Mst = from MstCharacterClass in DataManager.MasterData.MasterCharacterClass
                      where MstCharacterClass.Character_class_id == character_class_id
                      select MstCharacterClass.Character_class;

            return Mst.FirstOrDefault<string>();
        }
        // 星座
        public string GetCharacterConstellation(int character_constellation_id)
        {
            var Mst = from MstCharacterConstellation in DataManager.MasterData.MasterCharacterConstellation
                      where MstCharacterConstellation.Character_constellation_id == character_constellation_id
                      select MstCharacterConstellation.Character_constellation;

            return Mst.FirstOrDefault<string>();
        }
        // 血液型
        public string GetCharacterBloodType(int character_blood_id)
        {
            var Mst = from MstCharacterBlood in DataManager.MasterData.MasterCharacterBlood
                      where MstCharacterBlood.Character_blood_id == character_blood_id
                      select MstCharacterBlood.Character_blood;

            return Mst.FirstOrDefault<string>();
        }
        // 部活名
        public string GetCharacterClub(int character_club_id)
        {
            var Mst = from MstCharacterClub in DataManager.MasterData.MasterCharacterClub
                      where MstCharacterClub.Character_club_id == character_club_id
                      select MstCharacterClub.Character_club;

            return Mst.FirstOrDefault<string>();
        }

        /// <summary>
        /// Reports both results through out parameters. Either both come from a found music
        /// profile, or music_id is 0 and music_name is null; the latter happens both when the
        /// character has no avatar row and when the liked music ID matches no profile.
        /// </summary>
        public void GetCharacterLikeMusic(int character_id,out int music_id, out string music_name)
        {
            MasterAvatar Mst = GetMstAvatarOnCharacterID(character_id);
            if (Mst == null)
            {
                music_id = 0;
                music_name = null;
                return;
            }


            // Linear scan in list order where the first profile whose Music_id equals the avatar's
            // Like_music_id wins, so on a hit music_id simply echoes Like_music_id.
            for (int Count = 0; Count < DataManager.MasterData.MasterMusicProfile.Count; ++Count)
            {
                if (DataManager.MasterData.MasterMusicProfile[Count].Music_id == Mst.Like_music_id)
                {
                    music_id = DataManager.MasterData.MasterMusicProfile[Count].Music_id;
                    music_name = DataManager.MasterData.MasterMusicProfile[Count].Name;
                    return;
                }
            }

            music_id = 0;
            music_name = null;
        }

        // 曲IDから、リソースIDを検出する
        public int GetMusicResouceIDByMusicID(int music_id)
        {
            // Linear scan of MasterMusic that returns the resource ID of the first matching row,
            // or 0 when the music ID is absent, including music_id 0 from a failed
            // GetCharacterLikeMusic.
            for (int Count = 0; Count < DataManager.MasterData.MasterMusic.Count; ++Count)
            {
                if (DataManager.MasterData.MasterMusic[Count].Music_id == music_id)
                {
                    return DataManager.MasterData.MasterMusic[Count].Music_recouce_id;
                }
            }

            return 0;
        }

        // ライバル校の情報取得
        public MasterRivalSchool GetCharacterRivalSchoolInfo(int character_School_id)
        {
            var Temp = from MstCharacterRivalSchool in DataManager.MasterData.MasterRivalSchool
                       where MstCharacterRivalSchool.School_id == character_School_id
                       select MstCharacterRivalSchool;

            // Returns null when no rival school row has this school ID.
            return Temp.FirstOrDefault<MasterRivalSchool>();
        }

        // 手に入れたカードIDからrarityを検索する
        public int GetRarityByCardID(int card_id)
        {
            // Same first-match scan over MasterCard; 0 is returned for an unknown card ID, so a
            // rarity of 0 cannot be told apart from a missing card.
            for (int Count = 0; Count < DataManager.MasterData.MasterCard.Count; ++Count)
            {
                if (card_id == DataManager.MasterData.MasterCard[Count].Card_id)
                {
                    return DataManager.MasterData.MasterCard[Count].Rarity;
                }
            }

            return 0;
        }
    }
}
