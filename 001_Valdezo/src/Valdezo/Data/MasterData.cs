/*
 * Holds each master table as its own list inside one object that Unity can serialize, so a single
 * load fills every table at once. Each private list field carries [SerializeField], which lets
 * Unity's serializer read and write it even though it is private, and each public property wraps
 * exactly one of those fields. Every getter replaces a null field with a new empty list before
 * returning it, so callers always get a list, even for a table that was never assigned. Setters
 * store whatever they are given, null included. No member reads one list to fill, check or clear
 * another, so the tables share no state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Valdezo.Data;

namespace Valdezo.Data
{
    /// <summary>
    /// マスターデータ
    /// </summary>
    [Serializable]
    public class MasterData
    {
        /// <summary>
        /// The [SerializeField] attribute is what makes Unity's serializer write and read this
        /// private field. Stored data is matched by the field name, trailing underscore included,
        /// so renaming the field leaves data saved under the old name unread for this table.
        /// </summary>
        [SerializeField]
        private List<MasterConfig> masterConfig_;
        /// <summary>
        /// Config設定
        /// </summary>
        public List<MasterConfig> MasterConfig
        {
            // The first read after construction allocates the list and caches it in the field.
            // Every later read returns that same instance until the setter replaces it, so two
            // reads in a row are reference-equal.
            get
            {
                // The field can be null when the object was created with new, when loaded data had
                // no entry for this table, or after null was assigned. Replacing it here lets
                // callers use Count, indexing or foreach straight away.
                if (masterConfig_ == null)
                {
                    // The list is created inside the getter, so even a caller that only reads
                    // changes this object. An instance that was read but never assigned ends up
                    // holding empty lists, not nulls, for the tables it touched.
                    masterConfig_ = new List<MasterConfig>();
                }
                // This returns the stored list itself, not a copy. Add, Remove or Clear on the
                // result changes this object's contents, and those changes are what a later
                // serialization writes out.
                return this.masterConfig_;
            }
            // The given reference is stored as is, without copying, validating or checking for
            // null. The caller and this object then share one list, so rows the caller adds
            // afterwards appear here too.
            set{ this.masterConfig_ = value; }
        }

        /// <summary>
        /// Each table field stands alone, so an empty or replaced table here leaves every other
        /// table exactly as it was.
        /// </summary>
        [SerializeField]
        private List<MasterPlayerLevel> masterPlayerLevel_;
        /// <summary>
        /// プレイヤーレベル
        /// </summary>
        public List<MasterPlayerLevel> MasterPlayerLevel
        {
            get
            {
                // Worked case: after MasterPlayerLevel = null, the next read takes this branch,
                // stores a new list and returns it with Count 0. The list held before the null
                // assignment is not brought back.
                if (masterPlayerLevel_ == null)
                {
                    masterPlayerLevel_ = new List<MasterPlayerLevel>();
                }
                return this.masterPlayerLevel_;
            }
            set{ this.masterPlayerLevel_ = value; }
        }

        /// <summary>
        /// Nothing in this class ties the rows of this list to those of the blood, class, club,
        /// constellation, CV or grade lists that follow. Whether identifiers agree between them
        /// depends entirely on the data loaded into them.
        /// </summary>
        [SerializeField]
        private List<MasterCharacter> masterCharacter_;
        /// <summary>
        /// キャラクター
        /// </summary>
        public List<MasterCharacter> MasterCharacter
        {
            get
            {
                // Only null is tested, not emptiness. A list that was loaded but holds zero rows
                // is kept as the same instance rather than swapped for a new one.
                if (masterCharacter_ == null)
                {
                    masterCharacter_ = new List<MasterCharacter>();
                }
                return this.masterCharacter_;
            }
            set{ this.masterCharacter_ = value; }
        }

        /// <summary>
        /// A List accepts repeated entries, and nothing here rejects two rows that carry the same
        /// key. Loading a table with duplicates keeps both, and a first-match search only ever
        /// finds the earlier one.
        /// </summary>
        [SerializeField]
        private List<MasterCharacterBlood> masterCharacterBlood_;
        /// <summary>
        /// 血液型
        /// </summary>
        public List<MasterCharacterBlood> MasterCharacterBlood
        {
            get
            {
                if (masterCharacterBlood_ == null)
                {
                    masterCharacterBlood_ = new List<MasterCharacterBlood>();
                }
                return this.masterCharacterBlood_;
            }
            // Replacing the list through this setter while other code is enumerating the old one
            // does not disturb that enumeration, because the enumerator keeps walking the old
            // instance. Only later reads see the new list.
            set{ this.masterCharacterBlood_ = value; }
        }

        /// <summary>
        /// Rows stay in the order they were loaded or added, because the getter neither sorts nor
        /// removes duplicates. Code that relies on, say, ascending ids depends on the data already
        /// being in that order.
        /// </summary>
        [SerializeField]
        private List<MasterCharacterClass> masterCharacterClass_;
        /// <summary>
        /// クラス
        /// </summary>
        public List<MasterCharacterClass> MasterCharacterClass
        {
            get
            {
                if (masterCharacterClass_ == null)
                {
                    masterCharacterClass_ = new List<MasterCharacterClass>();
                }
                // Because the live list is returned, adding or removing rows inside a foreach over
                // that same list makes List<T> throw InvalidOperationException on the next step of
                // the loop.
                return this.masterCharacterClass_;
            }
            set{ this.masterCharacterClass_ = value; }
        }

        /// <summary>
        /// A List gives no keyed access, so finding one row by its id means a linear scan with Find
        /// or a LINQ query. With 500 rows, a search that finds nothing checks all 500 entries.
        /// </summary>
        [SerializeField]
        private List<MasterCharacterClub> masterCharacterClub_;
        /// <summary>
        /// クラブ
        /// </summary>
        public List<MasterCharacterClub> MasterCharacterClub
        {
            get
            {
                if (masterCharacterClub_ == null)
                {
                    masterCharacterClub_ = new List<MasterCharacterClub>();
                }
                return this.masterCharacterClub_;
            }
            set{ this.masterCharacterClub_ = value; }
        }

        /// <summary>
        /// Unity fills this list from serialized data only if its element type is one Unity can
        /// serialize, such as a class marked [Serializable]. Otherwise the list is not filled, and
        /// this getter reports the table as empty.
        /// </summary>
        [SerializeField]
        private List<MasterCharacterConstellation> masterCharacterConstellation_;
        /// <summary>
        /// 星座
        /// </summary>
        public List<MasterCharacterConstellation> MasterCharacterConstellation
        {
            get
            {
                if (masterCharacterConstellation_ == null)
                {
                    masterCharacterConstellation_ = new List<MasterCharacterConstellation>();
                }
                return this.masterCharacterConstellation_;
            }
            set{ this.masterCharacterConstellation_ = value; }
        }

        /// <summary>
        /// The class has no constructor and no field initializers. A freshly created instance
        /// therefore holds null in this field and in every sibling field until a getter or setter
        /// touches it.
        /// </summary>
        [SerializeField]
        private List<MasterCharacterCv> masterCharacterCv_;
        /// <summary>
        /// CV
        /// </summary>
        public List<MasterCharacterCv> MasterCharacterCv
        {
            get
            {
                if (masterCharacterCv_ == null)
                {
                    masterCharacterCv_ = new List<MasterCharacterCv>();
                }
                // An empty result cannot tell a table that was loaded with no rows from one that
                // was never loaded. The getter turns both into Count 0, so this object alone does
                // not reveal which happened.
                return this.masterCharacterCv_;
            }
            set{ this.masterCharacterCv_ = value; }
        }

        [SerializeField]
        private List<MasterCharacterGrade> masterCharacterGrade_;
        /// <summary>
        /// 所属学年
        /// </summary>
        public List<MasterCharacterGrade> MasterCharacterGrade
        {
            get
            {
                if (masterCharacterGrade_ == null)
                {
                    masterCharacterGrade_ = new List<MasterCharacterGrade>();
                }
                return this.masterCharacterGrade_;
            }
            set{ this.masterCharacterGrade_ = value; }
        }

        /// <summary>
        /// The card list is reached by reference like the others. A lookup dictionary built from it
        /// at one moment does not see rows added to or removed from the list afterwards.
        /// </summary>
        [SerializeField]
        private List<MasterCard> masterCard_;
        /// <summary>
        /// カード
        /// </summary>
        public List<MasterCard> MasterCard
        {
            get
            {
                if (masterCard_ == null)
                {
                    masterCard_ = new List<MasterCard>();
                }
                return this.masterCard_;
            }
            // Assigning a new card list detaches the old one. Callers still holding the previous
            // reference keep reading its rows, which no longer belong to this object.
            set{ this.masterCard_ = value; }
        }

        [SerializeField]
        private List<MasterCardLevel> masterCardLevel_;
        /// <summary>
        /// カードレベル
        /// </summary>
        public List<MasterCardLevel> MasterCardLevel
        {
            get
            {
                if (masterCardLevel_ == null)
                {
                    masterCardLevel_ = new List<MasterCardLevel>();
                }
                return this.masterCardLevel_;
            }
            set{ this.masterCardLevel_ = value; }
        }

        [SerializeField]
        private List<MasterCardRarity> masterCardRarity_;
        /// <summary>
        /// カードレアリティ
        /// </summary>
        public List<MasterCardRarity> MasterCardRarity
        {
            get
            {
                if (masterCardRarity_ == null)
                {
                    masterCardRarity_ = new List<MasterCardRarity>();
                }
                return this.masterCardRarity_;
            }
            // Worked case: after var a = new List<MasterCardRarity>(); MasterCardRarity = a; a
            // call to MasterCardRarity.Add(x) leaves a.Count == 1, because the property and a are
            // the same list.
            set{ this.masterCardRarity_ = value; }
        }

        [SerializeField]
        private List<MasterCardSkill> masterCardSkill_;
        /// <summary>
        /// カードスキル
        /// </summary>
        public List<MasterCardSkill> MasterCardSkill
        {
            get
            {
                if (masterCardSkill_ == null)
                {
                    masterCardSkill_ = new List<MasterCardSkill>();
                }
                return this.masterCardSkill_;
            }
            set{ this.masterCardSkill_ = value; }
        }

        /// <summary>
        /// A private [SerializeField] field in a [Serializable] class is also what Unity's
        /// Inspector shows when this object sits in a serialized field of a MonoBehaviour or
        /// ScriptableObject. Edits made there land directly in this list.
        /// </summary>
        [SerializeField]
        private List<MasterNormalSkill> masterNormalSkill_;
        /// <summary>
        /// スキル
        /// </summary>
        public List<MasterNormalSkill> MasterNormalSkill
        {
            get
            {
                if (masterNormalSkill_ == null)
                {
                    masterNormalSkill_ = new List<MasterNormalSkill>();
                }
                return this.masterNormalSkill_;
            }
            // Assigning the list that is already stored has no effect: the field keeps the same
            // reference and nothing else runs.
            set{ this.masterNormalSkill_ = value; }
        }

        [SerializeField]
        private List<MasterLeaderSkill> masterLeaderSkill_;
        /// <summary>
        /// リーダースキル
        /// </summary>
        public List<MasterLeaderSkill> MasterLeaderSkill
        {
            get
            {
                if (masterLeaderSkill_ == null)
                {
                    masterLeaderSkill_ = new List<MasterLeaderSkill>();
                }
                return this.masterLeaderSkill_;
            }
            set{ this.masterLeaderSkill_ = value; }
        }

        /// <summary>
        /// Clearing and nulling differ. Clear empties the list for every holder of that reference.
        /// Assigning null leaves existing holders with their rows and gives this object a fresh
        /// list on the next read.
        /// </summary>
        [SerializeField]
        private List<MasterVoiceCard> masterVoiceCard_;
        /// <summary>
        /// カードセリフ
        /// </summary>
        public List<MasterVoiceCard> MasterVoiceCard
        {
            get
            {
                if (masterVoiceCard_ == null)
                {
                    masterVoiceCard_ = new List<MasterVoiceCard>();
                }
                return this.masterVoiceCard_;
            }
            set{ this.masterVoiceCard_ = value; }
        }

        /// <summary>
        /// The getter guarantees a list, not rows. Reading MasterVoiceAvatar[0] on an empty table
        /// throws ArgumentOutOfRangeException, so indexing still needs a bound check.
        /// </summary>
        [SerializeField]
        private List<MasterVoiceAvatar> masterVoiceAvatar_;
        /// <summary>
        /// アバターセリフ
        /// </summary>
        public List<MasterVoiceAvatar> MasterVoiceAvatar
        {
            get
            {
                if (masterVoiceAvatar_ == null)
                {
                    masterVoiceAvatar_ = new List<MasterVoiceAvatar>();
                }
                return this.masterVoiceAvatar_;
            }
            set{ this.masterVoiceAvatar_ = value; }
        }

        /// <summary>
        /// A list created here starts with capacity 0. In List&lt;T&gt; the first Add grows it to 4
        /// and later growth doubles, so adding 5 rows one at a time reallocates on the 1st and 5th
        /// additions and ends with capacity 8.
        /// </summary>
        [SerializeField]
        private List<MasterAvatarChoices> masterAvatarChoices_;
        /// <summary>
        /// アバター選択肢
        /// </summary>
        public List<MasterAvatarChoices> MasterAvatarChoices
        {
            get
            {
                if (masterAvatarChoices_ == null)
                {
                    masterAvatarChoices_ = new List<MasterAvatarChoices>();
                }
                return this.masterAvatarChoices_;
            }
            set{ this.masterAvatarChoices_ = value; }
        }

        /// <summary>
        /// Sort, Reverse or RemoveAll on the returned list rearranges the stored table in place.
        /// Every other reader then sees the new order or the removals, and serialization writes
        /// them out.
        /// </summary>
        [SerializeField]
        private List<MasterAvatar> masterAvatar_;
        /// <summary>
        /// アバター
        /// </summary>
        public List<MasterAvatar> MasterAvatar
        {
            get
            {
                if (masterAvatar_ == null)
                {
                    masterAvatar_ = new List<MasterAvatar>();
                }
                return this.masterAvatar_;
            }
            // Handing the same list to two MasterData instances through their setters makes them
            // share it. A row added through either instance's property then shows up in both.
            set{ this.masterAvatar_ = value; }
        }

        [SerializeField]
        private List<MasterAvatarLevel> masterAvatarLevel_;
        /// <summary>
        /// アバターレベル
        /// </summary>
        public List<MasterAvatarLevel> MasterAvatarLevel
        {
            get
            {
                if (masterAvatarLevel_ == null)
                {
                    masterAvatarLevel_ = new List<MasterAvatarLevel>();
                }
                return this.masterAvatarLevel_;
            }
            set{ this.masterAvatarLevel_ = value; }
        }

        /// <summary>
        /// Add and AddRange append rows without checking them against existing entries, so merging
        /// two data sets into this list can leave the same row twice.
        /// </summary>
        [SerializeField]
        private List<MasterAvatarLevelup> masterAvatarLevelup_;
        /// <summary>
        /// アバターレベルアップ
        /// </summary>
        public List<MasterAvatarLevelup> MasterAvatarLevelup
        {
            get
            {
                if (masterAvatarLevelup_ == null)
                {
                    masterAvatarLevelup_ = new List<MasterAvatarLevelup>();
                }
                return this.masterAvatarLevelup_;
            }
            set{ this.masterAvatarLevelup_ = value; }
        }

        [SerializeField]
        private List<MasterAvatarLevelupMaterial> masterAvatarLevelupMaterial_;
        /// <summary>
        /// アバターレベルアップ素材
        /// </summary>
        public List<MasterAvatarLevelupMaterial> MasterAvatarLevelupMaterial
        {
            get
            {
                if (masterAvatarLevelupMaterial_ == null)
                {
                    masterAvatarLevelupMaterial_ = new List<MasterAvatarLevelupMaterial>();
                }
                return this.masterAvatarLevelupMaterial_;
            }
            set{ this.masterAvatarLevelupMaterial_ = value; }
        }

        /// <summary>
        /// Remove(item) finds the row with the element type's Equals, which compares references
        /// unless that type overrides it. Removing a separately built copy of a row may therefore
        /// leave the stored row in place.
        /// </summary>
        [SerializeField]
        private List<MasterAvatarSecret> masterAvatarSecret_;
        /// <summary>
        /// 秘密情報
        /// </summary>
        public List<MasterAvatarSecret> MasterAvatarSecret
        {
            get
            {
                if (masterAvatarSecret_ == null)
                {
                    masterAvatarSecret_ = new List<MasterAvatarSecret>();
                }
                return this.masterAvatarSecret_;
            }
            set{ this.masterAvatarSecret_ = value; }
        }

        /// <summary>
        /// A LINQ query such as Where over this property is evaluated lazily against the live list.
        /// Rows added before the query is enumerated are included, and changing the list while the
        /// query is being enumerated throws.
        /// </summary>
        [SerializeField]
        private List<MasterCostume> masterCostume_;
        /// <summary>
        /// コチュームマスタ
        /// </summary>
        public List<MasterCostume> MasterCostume
        {
            get
            {
                if (masterCostume_ == null)
                {
                    masterCostume_ = new List<MasterCostume>();
                }
                return this.masterCostume_;
            }
            set{ this.masterCostume_ = value; }
        }

        [SerializeField]
        private List<MasterCostumeSpecifyAvatar> masterCostumeSpecifyAvatar_;
        /// <summary>
        /// 特定アバターコスチューム
        /// </summary>
        public List<MasterCostumeSpecifyAvatar> MasterCostumeSpecifyAvatar
        {
            get
            {
                if (masterCostumeSpecifyAvatar_ == null)
                {
                    masterCostumeSpecifyAvatar_ = new List<MasterCostumeSpecifyAvatar>();
                }
                return this.masterCostumeSpecifyAvatar_;
            }
            set{ this.masterCostumeSpecifyAvatar_ = value; }
        }

        [SerializeField]
        private List<MasterCostumeLevel> masterCostumeLevel_;
        /// <summary>
        /// コスチュームレベル
        /// </summary>
        public List<MasterCostumeLevel> MasterCostumeLevel
        {
            get
            {
                if (masterCostumeLevel_ == null)
                {
                    masterCostumeLevel_ = new List<MasterCostumeLevel>();
                }
                return this.masterCostumeLevel_;
            }
            set{ this.masterCostumeLevel_ = value; }
        }

        [SerializeField]
        private List<MasterCostumeRarity> masterCostumeRarity_;
        /// <summary>
        /// コスチュームレアリティ
        /// </summary>
        public List<MasterCostumeRarity> MasterCostumeRarity
        {
            get
            {
                if (masterCostumeRarity_ == null)
                {
                    masterCostumeRarity_ = new List<MasterCostumeRarity>();
                }
                return this.masterCostumeRarity_;
            }
            set{ this.masterCostumeRarity_ = value; }
        }

        /// <summary>
        /// コスチュームレア
        /// </summary>
        [SerializeField]
        private List<MasterCostumeLimitMoney> masterCostumeLimitMoney_;
        /// <summary>
        /// コスチュームレア
        /// </summary>
        public List<MasterCostumeLimitMoney> MasterCostumeLimitMoney
        {
            // The getter does nothing beyond one null test, so calling it inside a loop costs
            // about as much as reading the field. Caching the result only matters when a caller
            // wants to keep the list across a later reassignment.
            get
            {
                if (masterCostumeLimitMoney_ == null)
                {
                    masterCostumeLimitMoney_ = new List<MasterCostumeLimitMoney>();
                }
                return this.masterCostumeLimitMoney_;
            }
            set{ this.masterCostumeLimitMoney_ = value; }
        }

        /// <summary>
        /// Unity serializes fields, not properties, so this private field, not the public property
        /// beside it, holds the data saved and loaded for this table.
        /// </summary>
        [SerializeField]
        private List<MasterCostumeLimitLevelup> masterCostumeLimitLevelup_;
        /// <summary>
        /// コスチュームレア覚醒
        /// </summary>
        public List<MasterCostumeLimitLevelup> MasterCostumeLimitLevelup
        {
            get
            {
                if (masterCostumeLimitLevelup_ == null)
                {
                    masterCostumeLimitLevelup_ = new List<MasterCostumeLimitLevelup>();
                }
                return this.masterCostumeLimitLevelup_;
            }
            set{ this.masterCostumeLimitLevelup_ = value; }
        }

        [SerializeField]
        private List<MasterCostumeLimitMaterial> masterCostumeLimitMaterial_;
        /// <summary>
        /// コスチュームレア覚醒素材
        /// </summary>
        public List<MasterCostumeLimitMaterial> MasterCostumeLimitMaterial
        {
            get
            {
                if (masterCostumeLimitMaterial_ == null)
                {
                    masterCostumeLimitMaterial_ = new List<MasterCostumeLimitMaterial>();
                }
                return this.masterCostumeLimitMaterial_;
            }
            set{ this.masterCostumeLimitMaterial_ = value; }
        }

        /// <summary>
        /// An indexed loop that reads Count once and then removes rows runs past the end. Looping
        /// against the live Count, or backwards from Count - 1 down to 0, keeps the indexes valid
        /// as rows go away.
        /// </summary>
        [SerializeField]
        private List<MasterCostumeSkill> masterCostumeSkill_;
        /// <summary>
        /// 衣装スキル
        /// </summary>
        public List<MasterCostumeSkill> MasterCostumeSkill
        {
            get
            {
                if (masterCostumeSkill_ == null)
                {
                    masterCostumeSkill_ = new List<MasterCostumeSkill>();
                }
                return this.masterCostumeSkill_;
            }
            set{ this.masterCostumeSkill_ = value; }
        }

        [SerializeField]
        private List<MasterBlowSkill> masterBlowSkill_;
        /// <summary>
        /// 奥義情報
        /// </summary>
        public List<MasterBlowSkill> MasterBlowSkill
        {
            get
            {
                if (masterBlowSkill_ == null)
                {
                    masterBlowSkill_ = new List<MasterBlowSkill>();
                }
                return this.masterBlowSkill_;
            }
            set{ this.masterBlowSkill_ = value; }
        }

        /// <summary>
        /// Setting this list to null only drops this object's reference. The old list stays alive
        /// as long as any caller still holds it, and can be collected only after the last holder
        /// lets go.
        /// </summary>
        [SerializeField]
        private List<MasterMusic> masterMusic_;
        /// <summary>
        /// 楽曲情報
        /// </summary>
        public List<MasterMusic> MasterMusic
        {
            get
            {
                if (masterMusic_ == null)
                {
                    masterMusic_ = new List<MasterMusic>();
                }
                return this.masterMusic_;
            }
            set{ this.masterMusic_ = value; }
        }

        [SerializeField]
        private List<MasterMusicProfile> masterMusicProfile_;
        /// <summary>
        /// 楽曲プロフィール
        /// </summary>
        public List<MasterMusicProfile> MasterMusicProfile
        {
            get
            {
                if (masterMusicProfile_ == null)
                {
                    masterMusicProfile_ = new List<MasterMusicProfile>();
                }
                return this.masterMusicProfile_;
            }
            set{ this.masterMusicProfile_ = value; }
        }

        /// <summary>
        /// List&lt;T&gt;.Equals compares references, so two MasterData objects loaded from the same
        /// data hold lists that compare unequal. Comparing tables means comparing Count and then
        /// the rows one by one.
        /// </summary>
        [SerializeField]
        private List<MasterMusicRelease> masterMusicRelease_;
        /// <summary>
        /// リリースステータス
        /// </summary>
        public List<MasterMusicRelease> MasterMusicRelease
        {
            get
            {
                if (masterMusicRelease_ == null)
                {
                    masterMusicRelease_ = new List<MasterMusicRelease>();
                }
                return this.masterMusicRelease_;
            }
            set{ this.masterMusicRelease_ = value; }
        }

        /// <summary>
        /// The event table further down has its own list of a different element type, and nothing
        /// here copies rows between the two, so filling one leaves the other empty.
        /// </summary>
        [SerializeField]
        private List<MasterMusicForteAvatar> masterMusicForteAvatar_;
        /// <summary>
        /// 楽曲上手いアバター情報
        /// </summary>
        public List<MasterMusicForteAvatar> MasterMusicForteAvatar
        {
            get
            {
                if (masterMusicForteAvatar_ == null)
                {
                    masterMusicForteAvatar_ = new List<MasterMusicForteAvatar>();
                }
                return this.masterMusicForteAvatar_;
            }
            set{ this.masterMusicForteAvatar_ = value; }
        }

        /// <summary>
        /// GetRange and ToList return new lists, unlike the property itself. Adding or removing
        /// entries in such a copy never changes this table's row set.
        /// </summary>
        [SerializeField]
        private List<MasterRivalSchool> masterRivalSchool_;
        /// <summary>
        /// 歌合戦関連情報
        /// </summary>
        public List<MasterRivalSchool> MasterRivalSchool
        {
            get
            {
                if (masterRivalSchool_ == null)
                {
                    masterRivalSchool_ = new List<MasterRivalSchool>();
                }
                return this.masterRivalSchool_;
            }
            set{ this.masterRivalSchool_ = value; }
        }

        [SerializeField]
        private List<MasterRivalSchoolUnit> masterRivalSchoolUnit_;
        /// <summary>
        /// 対決校ユニット情報
        /// </summary>
        public List<MasterRivalSchoolUnit> MasterRivalSchoolUnit
        {
            get
            {
                if (masterRivalSchoolUnit_ == null)
                {
                    masterRivalSchoolUnit_ = new List<MasterRivalSchoolUnit>();
                }
                return this.masterRivalSchoolUnit_;
            }
            set{ this.masterRivalSchoolUnit_ = value; }
        }

        /// <summary>
        /// Only the list is replaced when null; entries inside it are not checked. A null element
        /// added by a caller is returned as is and reaches whatever code reads the row.
        /// </summary>
        [SerializeField]
        private List<MasterAvatarFriendlyRank> masterAvatarFriendlyRank_;
        /// <summary>
        /// なかよしランク情報
        /// </summary>
        public List<MasterAvatarFriendlyRank> MasterAvatarFriendlyRank
        {
            get
            {
                if (masterAvatarFriendlyRank_ == null)
                {
                    masterAvatarFriendlyRank_ = new List<MasterAvatarFriendlyRank>();
                }
                return this.masterAvatarFriendlyRank_;
            }
            set{ this.masterAvatarFriendlyRank_ = value; }
        }

        /// <summary>
        /// When the element type is a class, FirstOrDefault over this list returns null for a
        /// missing id. A non-null list from the getter therefore does not spare a caller a null row
        /// result.
        /// </summary>
        [SerializeField]
        private List<MasterStory> masterStory_;
        /// <summary>
        /// ストーリー情報
        /// </summary>
        public List<MasterStory> MasterStory
        {
            get
            {
                if (masterStory_ == null)
                {
                    masterStory_ = new List<MasterStory>();
                }
                return this.masterStory_;
            }
            set{ this.masterStory_ = value; }
        }

        [SerializeField]
        private List<MasterTournament> masterTournament_;
        /// <summary>
        /// トーナメント情報
        /// </summary>
        public List<MasterTournament> MasterTournament
        {
            get
            {
                if (masterTournament_ == null)
                {
                    masterTournament_ = new List<MasterTournament>();
                }
                return this.masterTournament_;
            }
            set{ this.masterTournament_ = value; }
        }

        [SerializeField]
        private List<MasterStoryInCharacter> masterStoryInCharacter_;
        /// <summary>
        /// キャラクター絡み
        /// </summary>
        public List<MasterStoryInCharacter> MasterStoryInCharacter
        {
            get
            {
                if (masterStoryInCharacter_ == null)
                {
                    masterStoryInCharacter_ = new List<MasterStoryInCharacter>();
                }
                return this.masterStoryInCharacter_;
            }
            set{ this.masterStoryInCharacter_ = value; }
        }

        [SerializeField]
        private List<MasterStoryReward> masterStoryReward_;
        /// <summary>
        /// ストーリー報酬
        /// </summary>
        public List<MasterStoryReward> MasterStoryReward
        {
            get
            {
                if (masterStoryReward_ == null)
                {
                    masterStoryReward_ = new List<MasterStoryReward>();
                }
                return this.masterStoryReward_;
            }
            set{ this.masterStoryReward_ = value; }
        }

        /// <summary>
        /// The episode list and the reward and prologue lists beside it are separate fields with
        /// separate null checks. Assigning only this one leaves the others as they were, null
        /// included.
        /// </summary>
        [SerializeField]
        private List<MasterEpisode> masterEpisode_;
        /// <summary>
        /// エピソード情報
        /// </summary>
        public List<MasterEpisode> MasterEpisode
        {
            get
            {
                if (masterEpisode_ == null)
                {
                    masterEpisode_ = new List<MasterEpisode>();
                }
                return this.masterEpisode_;
            }
            set{ this.masterEpisode_ = value; }
        }

        [SerializeField]
        private List<MasterEpisodeReward> masterEpisodeReward_;
        /// <summary>
        /// エピソード報酬
        /// </summary>
        public List<MasterEpisodeReward> MasterEpisodeReward
        {
            get
            {
                if (masterEpisodeReward_ == null)
                {
                    masterEpisodeReward_ = new List<MasterEpisodeReward>();
                }
                return this.masterEpisodeReward_;
            }
            set{ this.masterEpisodeReward_ = value; }
        }

        [SerializeField]
        private List<MasterEpisodePrologue> masterEpisodePrologue_;
        /// <summary>
        /// エピソードプロローグ
        /// </summary>
        public List<MasterEpisodePrologue> MasterEpisodePrologue
        {
            get
            {
                if (masterEpisodePrologue_ == null)
                {
                    masterEpisodePrologue_ = new List<MasterEpisodePrologue>();
                }
                return this.masterEpisodePrologue_;
            }
            set{ this.masterEpisodePrologue_ = value; }
        }

        [SerializeField]
        private List<MasterStoryUnit> masterStoryUnit_;
        /// <summary>
        /// ユニットストーリー状況
        /// </summary>
        public List<MasterStoryUnit> MasterStoryUnit
        {
            get
            {
                if (masterStoryUnit_ == null)
                {
                    masterStoryUnit_ = new List<MasterStoryUnit>();
                }
                return this.masterStoryUnit_;
            }
            set{ this.masterStoryUnit_ = value; }
        }

        [SerializeField]
        private List<MasterStoryUnitMember> masterStoryUnitMember_;
        /// <summary>
        /// ユニットストーリーメンバー情報
        /// </summary>
        public List<MasterStoryUnitMember> MasterStoryUnitMember
        {
            get
            {
                if (masterStoryUnitMember_ == null)
                {
                    masterStoryUnitMember_ = new List<MasterStoryUnitMember>();
                }
                return this.masterStoryUnitMember_;
            }
            set{ this.masterStoryUnitMember_ = value; }
        }

        [SerializeField]
        private List<MasterStoryFriendConnection> masterStoryFriendConnection_;
        /// <summary>
        /// 親愛度情報
        /// </summary>
        public List<MasterStoryFriendConnection> MasterStoryFriendConnection
        {
            get
            {
                if (masterStoryFriendConnection_ == null)
                {
                    masterStoryFriendConnection_ = new List<MasterStoryFriendConnection>();
                }
                return this.masterStoryFriendConnection_;
            }
            set{ this.masterStoryFriendConnection_ = value; }
        }

        /// <summary>
        /// Insert in the middle shifts every later row up one index, so indexes saved earlier go
        /// stale. With 100 rows, Insert at position 0 moves all 100.
        /// </summary>
        [SerializeField]
        private List<MasterMission> masterMission_;
        /// <summary>
        /// ミッション情報
        /// </summary>
        public List<MasterMission> MasterMission
        {
            get
            {
                if (masterMission_ == null)
                {
                    masterMission_ = new List<MasterMission>();
                }
                return this.masterMission_;
            }
            set{ this.masterMission_ = value; }
        }

        [SerializeField]
        private List<MasterMissionParameter> masterMissionParameter_;
        /// <summary>
        /// ミッション・パラメータ紐付け情報
        /// </summary>
        public List<MasterMissionParameter> MasterMissionParameter
        {
            get
            {
                if (masterMissionParameter_ == null)
                {
                    masterMissionParameter_ = new List<MasterMissionParameter>();
                }
                return this.masterMissionParameter_;
            }
            set{ this.masterMissionParameter_ = value; }
        }

        /// <summary>
        /// foreach, ForEach and LINQ over an empty table simply run zero times, so a table with no
        /// rows yields no iterations rather than an error.
        /// </summary>
        [SerializeField]
        private List<MasterGacha> masterGacha_;
        /// <summary>
        /// ガチャ情報
        /// </summary>
        public List<MasterGacha> MasterGacha
        {
            get
            {
                if (masterGacha_ == null)
                {
                    masterGacha_ = new List<MasterGacha>();
                }
                return this.masterGacha_;
            }
            set{ this.masterGacha_ = value; }
        }

        [SerializeField]
        private List<MasterGacha11Present> masterGacha11Present_;
        /// <summary>
        /// ガチャ11プレゼント情報
        /// </summary>
        public List<MasterGacha11Present> MasterGacha11Present
        {
            get
            {
                if (masterGacha11Present_ == null)
                {
                    masterGacha11Present_ = new List<MasterGacha11Present>();
                }
                return this.masterGacha11Present_;
            }
            set{ this.masterGacha11Present_ = value; }
        }

        /// <summary>
        /// Each login bonus kind that follows and its management list are separate properties.
        /// Nothing in this class pairs a row in one with a row in the matching management list.
        /// </summary>
        [SerializeField]
        private List<MasterLoginbonusBeginner> masterLoginbonusBeginner_;
        /// <summary>
        /// ビギナーログインボーナス
        /// </summary>
        public List<MasterLoginbonusBeginner> MasterLoginbonusBeginner
        {
            get
            {
                if (masterLoginbonusBeginner_ == null)
                {
                    masterLoginbonusBeginner_ = new List<MasterLoginbonusBeginner>();
                }
                return this.masterLoginbonusBeginner_;
            }
            set{ this.masterLoginbonusBeginner_ = value; }
        }

        [SerializeField]
        private List<MasterLoginbonusAttend> masterLoginbonusAttend_;
        /// <summary>
        /// 通常ログインボーナス
        /// </summary>
        public List<MasterLoginbonusAttend> MasterLoginbonusAttend
        {
            get
            {
                if (masterLoginbonusAttend_ == null)
                {
                    masterLoginbonusAttend_ = new List<MasterLoginbonusAttend>();
                }
                return this.masterLoginbonusAttend_;
            }
            set{ this.masterLoginbonusAttend_ = value; }
        }

        [SerializeField]
        private List<MasterLoginbonusAttendManage> masterLoginbonusAttendManage_;
        /// <summary>
        /// 通常ログインボーナス管理
        /// </summary>
        public List<MasterLoginbonusAttendManage> MasterLoginbonusAttendManage
        {
            get
            {
                if (masterLoginbonusAttendManage_ == null)
                {
                    masterLoginbonusAttendManage_ = new List<MasterLoginbonusAttendManage>();
                }
                return this.masterLoginbonusAttendManage_;
            }
            set{ this.masterLoginbonusAttendManage_ = value; }
        }

        [SerializeField]
        private List<MasterLoginbonusAttendChara> masterLoginbonusAttendChara_;
        /// <summary>
        /// キャラ単体登場ログインボーナス
        /// </summary>
        public List<MasterLoginbonusAttendChara> MasterLoginbonusAttendChara
        {
            get
            {
                if (masterLoginbonusAttendChara_ == null)
                {
                    masterLoginbonusAttendChara_ = new List<MasterLoginbonusAttendChara>();
                }
                return this.masterLoginbonusAttendChara_;
            }
            set{ this.masterLoginbonusAttendChara_ = value; }
        }

        /// <summary>
        /// Count is read in constant time. Checking MasterLoginbonusAnniv.Count &gt; 0 before
        /// indexing costs almost nothing and avoids the out-of-range exception an empty table would
        /// throw.
        /// </summary>
        [SerializeField]
        private List<MasterLoginbonusAnniv> masterLoginbonusAnniv_;
        /// <summary>
        /// 記念日ログインボーナス
        /// </summary>
        public List<MasterLoginbonusAnniv> MasterLoginbonusAnniv
        {
            get
            {
                if (masterLoginbonusAnniv_ == null)
                {
                    masterLoginbonusAnniv_ = new List<MasterLoginbonusAnniv>();
                }
                return this.masterLoginbonusAnniv_;
            }
            set{ this.masterLoginbonusAnniv_ = value; }
        }

        [SerializeField]
        private List<MasterLoginbonusAnnivManage> masterLoginbonusAnnivManage_;
        /// <summary>
        /// 記念日ログインボーナス管理
        /// </summary>
        public List<MasterLoginbonusAnnivManage> MasterLoginbonusAnnivManage
        {
            get
            {
                if (masterLoginbonusAnnivManage_ == null)
                {
                    masterLoginbonusAnnivManage_ = new List<MasterLoginbonusAnnivManage>();
                }
                return this.masterLoginbonusAnnivManage_;
            }
            set{ this.masterLoginbonusAnnivManage_ = value; }
        }

        [SerializeField]
        private List<MasterLoginbonusDl> masterLoginbonusDl_;
        /// <summary>
        /// ダウンロード記念ログインボーナス
        /// </summary>
        public List<MasterLoginbonusDl> MasterLoginbonusDl
        {
            get
            {
                if (masterLoginbonusDl_ == null)
                {
                    masterLoginbonusDl_ = new List<MasterLoginbonusDl>();
                }
                return this.masterLoginbonusDl_;
            }
            set{ this.masterLoginbonusDl_ = value; }
        }

        [SerializeField]
        private List<MasterLoginbonusDlManage> masterLoginbonusDlManage_;
        /// <summary>
        /// ダウンロード記念ログインボーナス管理
        /// </summary>
        public List<MasterLoginbonusDlManage> MasterLoginbonusDlManage
        {
            get
            {
                if (masterLoginbonusDlManage_ == null)
                {
                    masterLoginbonusDlManage_ = new List<MasterLoginbonusDlManage>();
                }
                return this.masterLoginbonusDlManage_;
            }
            set{ this.masterLoginbonusDlManage_ = value; }
        }

        [SerializeField]
        private List<MasterLoginbonusCp> masterLoginbonusCp_;
        /// <summary>
        /// キャンペーンログインボーナス
        /// </summary>
        public List<MasterLoginbonusCp> MasterLoginbonusCp
        {
            get
            {
                if (masterLoginbonusCp_ == null)
                {
                    masterLoginbonusCp_ = new List<MasterLoginbonusCp>();
                }
                return this.masterLoginbonusCp_;
            }
            set{ this.masterLoginbonusCp_ = value; }
        }

        [SerializeField]
        private List<MasterLoginbonusCpManage> masterLoginbonusCpManage_;
        /// <summary>
        /// キャンペーンログインボーナス管理
        /// </summary>
        public List<MasterLoginbonusCpManage> MasterLoginbonusCpManage
        {
            get
            {
                if (masterLoginbonusCpManage_ == null)
                {
                    masterLoginbonusCpManage_ = new List<MasterLoginbonusCpManage>();
                }
                return this.masterLoginbonusCpManage_;
            }
            set{ this.masterLoginbonusCpManage_ = value; }
        }

        /// <summary>
        /// Nothing in this class selects rows by any attribute. Every table, this one included, is
        /// handed out whole, and the code that reads it chooses the row it needs.
        /// </summary>
        [SerializeField]
        private List<MasterLinesCard> masterLinesCard_;
        /// <summary>
        /// 台詞
        /// </summary>
        public List<MasterLinesCard> MasterLinesCard
        {
            get
            {
                if (masterLinesCard_ == null)
                {
                    masterLinesCard_ = new List<MasterLinesCard>();
                }
                return this.masterLinesCard_;
            }
            set{ this.masterLinesCard_ = value; }
        }

        [SerializeField]
        private List<MasterLinesAvatar> masterLinesAvatar_;
        /// <summary>
        /// 台詞アバター
        /// </summary>
        public List<MasterLinesAvatar> MasterLinesAvatar
        {
            get
            {
                if (masterLinesAvatar_ == null)
                {
                    masterLinesAvatar_ = new List<MasterLinesAvatar>();
                }
                return this.masterLinesAvatar_;
            }
            set{ this.masterLinesAvatar_ = value; }
        }

        [SerializeField]
        private List<MasterLinesAvatarGroup> masterLinesAvatarGroup_;
        /// <summary>
        /// 台詞アバターグループ
        /// </summary>
        public List<MasterLinesAvatarGroup> MasterLinesAvatarGroup
        {
            get
            {
                if (masterLinesAvatarGroup_ == null)
                {
                    masterLinesAvatarGroup_ = new List<MasterLinesAvatarGroup>();
                }
                return this.masterLinesAvatarGroup_;
            }
            set{ this.masterLinesAvatarGroup_ = value; }
        }

        [SerializeField]
        private List<MasterLinesCharacter> masterLinesCharacter_;
        /// <summary>
        /// 台詞キャラクター
        /// </summary>
        public List<MasterLinesCharacter> MasterLinesCharacter
        {
            get
            {
                if (masterLinesCharacter_ == null)
                {
                    masterLinesCharacter_ = new List<MasterLinesCharacter>();
                }
                return this.masterLinesCharacter_;
            }
            set{ this.masterLinesCharacter_ = value; }
        }

        [SerializeField]
        private List<MasterFriendMessageTemplate> masterFriendMessageTemplate_;
        /// <summary>
        /// フレンドメッセージ定型文
        /// </summary>
        public List<MasterFriendMessageTemplate> MasterFriendMessageTemplate
        {
            get
            {
                if (masterFriendMessageTemplate_ == null)
                {
                    masterFriendMessageTemplate_ = new List<MasterFriendMessageTemplate>();
                }
                return this.masterFriendMessageTemplate_;
            }
            set{ this.masterFriendMessageTemplate_ = value; }
        }

        /// <summary>
        /// The getter performs no lookup, parsing or validation of the stage rows. Badly formed
        /// data only surfaces later, where the rows are read.
        /// </summary>
        [SerializeField]
        private List<MasterStage> masterStage_;
        /// <summary>
        /// ステージ情報
        /// </summary>
        public List<MasterStage> MasterStage
        {
            get
            {
                if (masterStage_ == null)
                {
                    masterStage_ = new List<MasterStage>();
                }
                return this.masterStage_;
            }
            set{ this.masterStage_ = value; }
        }

        [SerializeField]
        private List<MasterStageClearLots> masterStageClearLots_;
        /// <summary>
        /// ステージクリア報酬くじマスタ
        /// </summary>
        public List<MasterStageClearLots> MasterStageClearLots
        {
            get
            {
                if (masterStageClearLots_ == null)
                {
                    masterStageClearLots_ = new List<MasterStageClearLots>();
                }
                return this.masterStageClearLots_;
            }
            set{ this.masterStageClearLots_ = value; }
        }

        [SerializeField]
        private List<MasterStageGetChance> masterStageGetChance_;
        /// <summary>
        /// ステージ入手割合マスタ
        /// </summary>
        public List<MasterStageGetChance> MasterStageGetChance
        {
            get
            {
                if (masterStageGetChance_ == null)
                {
                    masterStageGetChance_ = new List<MasterStageGetChance>();
                }
                return this.masterStageGetChance_;
            }
            set{ this.masterStageGetChance_ = value; }
        }

        [SerializeField]
        private List<MasterStageFirstReward> masterStageFirstReward_;
        /// <summary>
        /// ステージ初回報酬マスタ
        /// </summary>
        public List<MasterStageFirstReward> MasterStageFirstReward
        {
            get
            {
                if (masterStageFirstReward_ == null)
                {
                    masterStageFirstReward_ = new List<MasterStageFirstReward>();
                }
                return this.masterStageFirstReward_;
            }
            set{ this.masterStageFirstReward_ = value; }
        }

        [SerializeField]
        private List<MasterStageFriendlyReward> masterStageFriendlyReward_;
        /// <summary>
        /// ステージ仲良し報酬マスタ
        /// </summary>
        public List<MasterStageFriendlyReward> MasterStageFriendlyReward
        {
            get
            {
                if (masterStageFriendlyReward_ == null)
                {
                    masterStageFriendlyReward_ = new List<MasterStageFriendlyReward>();
                }
                return this.masterStageFriendlyReward_;
            }
            set{ this.masterStageFriendlyReward_ = value; }
        }

        /// <summary>
        /// ConvertAll builds a new list of a mapped type from these rows and leaves this table
        /// untouched, so its result can be reshaped freely.
        /// </summary>
        [SerializeField]
        private List<MasterGiftMessageTemplate> masterGiftMessageTemplate_;
        /// <summary>
        /// ギフトメッセージテンプレート
        /// </summary>
        public List<MasterGiftMessageTemplate> MasterGiftMessageTemplate
        {
            get
            {
                if (masterGiftMessageTemplate_ == null)
                {
                    masterGiftMessageTemplate_ = new List<MasterGiftMessageTemplate>();
                }
                return this.masterGiftMessageTemplate_;
            }
            set{ this.masterGiftMessageTemplate_ = value; }
        }

        [SerializeField]
        private List<MasterNoticeNewItem> masterNoticeNewItem_;
        /// <summary>
        /// 新アイテム管理
        /// </summary>
        public List<MasterNoticeNewItem> MasterNoticeNewItem
        {
            get
            {
                if (masterNoticeNewItem_ == null)
                {
                    masterNoticeNewItem_ = new List<MasterNoticeNewItem>();
                }
                return this.masterNoticeNewItem_;
            }
            set{ this.masterNoticeNewItem_ = value; }
        }

        [SerializeField]
        private List<MasterLanguage> masterLanguage_;
        /// <summary>
        /// 多言語
        /// </summary>
        public List<MasterLanguage> MasterLanguage
        {
            get
            {
                if (masterLanguage_ == null)
                {
                    masterLanguage_ = new List<MasterLanguage>();
                }
                return this.masterLanguage_;
            }
            set{ this.masterLanguage_ = value; }
        }

        [SerializeField]
        private List<MasterAvatarLibrary> masterAvatarLibrary_;
        /// <summary>
        /// アバター図鑑
        /// </summary>
        public List<MasterAvatarLibrary> MasterAvatarLibrary
        {
            get
            {
                if (masterAvatarLibrary_ == null)
                {
                    masterAvatarLibrary_ = new List<MasterAvatarLibrary>();
                }
                return this.masterAvatarLibrary_;
            }
            set{ this.masterAvatarLibrary_ = value; }
        }

        [SerializeField]
        private List<MasterAvatarLibraryMenu> masterAvatarLibraryMenu_;
        /// <summary>
        /// アバター図鑑メニュー
        /// </summary>
        public List<MasterAvatarLibraryMenu> MasterAvatarLibraryMenu
        {
            get
            {
                if (masterAvatarLibraryMenu_ == null)
                {
                    masterAvatarLibraryMenu_ = new List<MasterAvatarLibraryMenu>();
                }
                return this.masterAvatarLibraryMenu_;
            }
            set{ this.masterAvatarLibraryMenu_ = value; }
        }

        /// <summary>
        /// BinarySearch on this list is correct only if the rows are already sorted by the same
        /// comparer. The getter never sorts, so the order of the loaded data decides whether such a
        /// search works.
        /// </summary>
        [SerializeField]
        private List<MasterEvent> masterEvent_;
        /// <summary>
        /// イベント
        /// </summary>
        public List<MasterEvent> MasterEvent
        {
            get
            {
                if (masterEvent_ == null)
                {
                    masterEvent_ = new List<MasterEvent>();
                }
                return this.masterEvent_;
            }
            set{ this.masterEvent_ = value; }
        }

        [SerializeField]
        private List<MasterEventCharacterLots> masterEventCharacterLots_;
        /// <summary>
        /// キャラクター演出くじ
        /// </summary>
        public List<MasterEventCharacterLots> MasterEventCharacterLots
        {
            get
            {
                if (masterEventCharacterLots_ == null)
                {
                    masterEventCharacterLots_ = new List<MasterEventCharacterLots>();
                }
                return this.masterEventCharacterLots_;
            }
            set{ this.masterEventCharacterLots_ = value; }
        }

        [SerializeField]
        private List<MasterEventCombo> masterEventCombo_;
        /// <summary>
        /// 合いの手
        /// </summary>
        public List<MasterEventCombo> MasterEventCombo
        {
            get
            {
                if (masterEventCombo_ == null)
                {
                    masterEventCombo_ = new List<MasterEventCombo>();
                }
                return this.masterEventCombo_;
            }
            set{ this.masterEventCombo_ = value; }
        }

        [SerializeField]
        private List<MasterEventMusic> masterEventMusic_;
        /// <summary>
        /// イベント楽曲
        /// </summary>
        public List<MasterEventMusic> MasterEventMusic
        {
            get
            {
                if (masterEventMusic_ == null)
                {
                    masterEventMusic_ = new List<MasterEventMusic>();
                }
                return this.masterEventMusic_;
            }
            set{ this.masterEventMusic_ = value; }
        }

        [SerializeField]
        private List<MasterEventMusicForteAvatar> masterEventMusicForteAvatar_;
        /// <summary>
        /// 楽曲上手いアバター情報
        /// </summary>
        public List<MasterEventMusicForteAvatar> MasterEventMusicForteAvatar
        {
            get
            {
                if (masterEventMusicForteAvatar_ == null)
                {
                    masterEventMusicForteAvatar_ = new List<MasterEventMusicForteAvatar>();
                }
                return this.masterEventMusicForteAvatar_;
            }
            set{ this.masterEventMusicForteAvatar_ = value; }
        }

        /// <summary>
        /// Rows are reference objects whenever the element type is a class. Changing a field on one
        /// changes the stored table even though the list itself is untouched, and copying the list
        /// with ToList keeps sharing those same row objects.
        /// </summary>
        [SerializeField]
        private List<MasterEventMusicLots> masterEventMusicLots_;
        /// <summary>
        /// 楽曲演出くじ
        /// </summary>
        public List<MasterEventMusicLots> MasterEventMusicLots
        {
            get
            {
                if (masterEventMusicLots_ == null)
                {
                    masterEventMusicLots_ = new List<MasterEventMusicLots>();
                }
                return this.masterEventMusicLots_;
            }
            set{ this.masterEventMusicLots_ = value; }
        }

        [SerializeField]
        private List<MasterEventPlayGuide> masterEventPlayGuide_;
        /// <summary>
        /// 楽曲説明
        /// </summary>
        public List<MasterEventPlayGuide> MasterEventPlayGuide
        {
            get
            {
                if (masterEventPlayGuide_ == null)
                {
                    masterEventPlayGuide_ = new List<MasterEventPlayGuide>();
                }
                return this.masterEventPlayGuide_;
            }
            set{ this.masterEventPlayGuide_ = value; }
        }

        [SerializeField]
        private List<MasterEventReward> masterEventReward_;
        /// <summary>
        /// 上位報酬
        /// </summary>
        public List<MasterEventReward> MasterEventReward
        {
            get
            {
                if (masterEventReward_ == null)
                {
                    masterEventReward_ = new List<MasterEventReward>();
                }
                return this.masterEventReward_;
            }
            set{ this.masterEventReward_ = value; }
        }

        [SerializeField]
        private List<MasterEventScore> masterEventScore_;
        /// <summary>
        /// スコア報酬
        /// </summary>
        public List<MasterEventScore> MasterEventScore
        {
            get
            {
                if (masterEventScore_ == null)
                {
                    masterEventScore_ = new List<MasterEventScore>();
                }
                return this.masterEventScore_;
            }
            set{ this.masterEventScore_ = value; }
        }

        /// <summary>
        /// Reading this property after a new list was assigned returns the new list. Nothing raises
        /// an event or sets a flag to tell other code that the table changed.
        /// </summary>
        [SerializeField]
        private List<MasterEventStage> masterEventStage_;
        /// <summary>
        /// イベントステージ情報
        /// </summary>
        public List<MasterEventStage> MasterEventStage
        {
            get
            {
                if (masterEventStage_ == null)
                {
                    masterEventStage_ = new List<MasterEventStage>();
                }
                return this.masterEventStage_;
            }
            set{ this.masterEventStage_ = value; }
        }

        [SerializeField]
        private List<MasterEventStageClearLots> masterEventStageClearLots_;
        /// <summary>
        /// ステージクリア報酬くじ
        /// </summary>
        public List<MasterEventStageClearLots> MasterEventStageClearLots
        {
            get
            {
                if (masterEventStageClearLots_ == null)
                {
                    masterEventStageClearLots_ = new List<MasterEventStageClearLots>();
                }
                return this.masterEventStageClearLots_;
            }
            set{ this.masterEventStageClearLots_ = value; }
        }

        [SerializeField]
        private List<MasterEventStageTargetLots> masterEventStageTargetLots_;
        /// <summary>
        /// ステージ必要魂くじ
        /// </summary>
        public List<MasterEventStageTargetLots> MasterEventStageTargetLots
        {
            get
            {
                if (masterEventStageTargetLots_ == null)
                {
                    masterEventStageTargetLots_ = new List<MasterEventStageTargetLots>();
                }
                return this.masterEventStageTargetLots_;
            }
            set{ this.masterEventStageTargetLots_ = value; }
        }

        [SerializeField]
        private List<MasterEventStory> masterEventStory_;
        /// <summary>
        /// イベントストーリー情報
        /// </summary>
        public List<MasterEventStory> MasterEventStory
        {
            get
            {
                if (masterEventStory_ == null)
                {
                    masterEventStory_ = new List<MasterEventStory>();
                }
                return this.masterEventStory_;
            }
            set{ this.masterEventStory_ = value; }
        }

        [SerializeField]
        private List<MasterEventSub> masterEventSub_;
        /// <summary>
        /// イベントサブ
        /// </summary>
        public List<MasterEventSub> MasterEventSub
        {
            get
            {
                if (masterEventSub_ == null)
                {
                    masterEventSub_ = new List<MasterEventSub>();
                }
                return this.masterEventSub_;
            }
            set{ this.masterEventSub_ = value; }
        }

        [SerializeField]
        private List<MasterEventTopCostume> masterEventTopCostume_;
        /// <summary>
        /// イベントトップ衣装
        /// </summary>
        public List<MasterEventTopCostume> MasterEventTopCostume
        {
            get
            {
                if (masterEventTopCostume_ == null)
                {
                    masterEventTopCostume_ = new List<MasterEventTopCostume>();
                }
                return this.masterEventTopCostume_;
            }
            set{ this.masterEventTopCostume_ = value; }
        }

        /// <summary>
        /// List&lt;T&gt; does not shrink by itself, so capacity can stay above Count after
        /// removals. TrimExcess releases the spare slots: a list with 8 slots and 3 rows drops to
        /// capacity 3.
        /// </summary>
        [SerializeField]
        private List<MasterEventSoulMusic> masterEventSoulMusic_;
        /// <summary>
        /// 魂楽曲
        /// </summary>
        public List<MasterEventSoulMusic> MasterEventSoulMusic
        {
            get
            {
                if (masterEventSoulMusic_ == null)
                {
                    masterEventSoulMusic_ = new List<MasterEventSoulMusic>();
                }
                return this.masterEventSoulMusic_;
            }
            set{ this.masterEventSoulMusic_ = value; }
        }

        [SerializeField]
        private List<MasterEventSoulNeed> masterEventSoulNeed_;
        /// <summary>
        /// 魂必要数
        /// </summary>
        public List<MasterEventSoulNeed> MasterEventSoulNeed
        {
            get
            {
                if (masterEventSoulNeed_ == null)
                {
                    masterEventSoulNeed_ = new List<MasterEventSoulNeed>();
                }
                return this.masterEventSoulNeed_;
            }
            set{ this.masterEventSoulNeed_ = value; }
        }

        [SerializeField]
        private List<MasterEventSoulBonus> masterEventSoulBonus_;
        /// <summary>
        /// 魂ボーナス
        /// </summary>
        public List<MasterEventSoulBonus> MasterEventSoulBonus
        {
            get
            {
                if (masterEventSoulBonus_ == null)
                {
                    masterEventSoulBonus_ = new List<MasterEventSoulBonus>();
                }
                return this.masterEventSoulBonus_;
            }
            set{ this.masterEventSoulBonus_ = value; }
        }

        /// <summary>
        /// Sum or Max over this list walks every row on each call. Max over an empty sequence of a
        /// non-nullable number throws InvalidOperationException, so an empty table needs a Count
        /// check first.
        /// </summary>
        [SerializeField]
        private List<MasterEventSoulAmountScore> masterEventSoulAmountScore_;
        /// <summary>
        /// 魂稼ぎ量 スコア
        /// </summary>
        public List<MasterEventSoulAmountScore> MasterEventSoulAmountScore
        {
            get
            {
                if (masterEventSoulAmountScore_ == null)
                {
                    masterEventSoulAmountScore_ = new List<MasterEventSoulAmountScore>();
                }
                return this.masterEventSoulAmountScore_;
            }
            set{ this.masterEventSoulAmountScore_ = value; }
        }

        [SerializeField]
        private List<MasterEventSoulAmountCombo> masterEventSoulAmountCombo_;
        /// <summary>
        /// 魂稼ぎ量 コンボ
        /// </summary>
        public List<MasterEventSoulAmountCombo> MasterEventSoulAmountCombo
        {
            get
            {
                if (masterEventSoulAmountCombo_ == null)
                {
                    masterEventSoulAmountCombo_ = new List<MasterEventSoulAmountCombo>();
                }
                return this.masterEventSoulAmountCombo_;
            }
            set{ this.masterEventSoulAmountCombo_ = value; }
        }

        [SerializeField]
        private List<MasterEventSoulAmountMirror> masterEventSoulAmountMirror_;
        /// <summary>
        /// 魂稼ぎ量 ミラー
        /// </summary>
        public List<MasterEventSoulAmountMirror> MasterEventSoulAmountMirror
        {
            get
            {
                if (masterEventSoulAmountMirror_ == null)
                {
                    masterEventSoulAmountMirror_ = new List<MasterEventSoulAmountMirror>();
                }
                return this.masterEventSoulAmountMirror_;
            }
            set{ this.masterEventSoulAmountMirror_ = value; }
        }

        /// <summary>
        /// Find returns the first row that matches its predicate and stops there. With 1000 rows
        /// and the match at zero-based position 10, it makes 11 checks.
        /// </summary>
        [SerializeField]
        private List<MasterItem> masterItem_;
        /// <summary>
        /// アイテム情報
        /// </summary>
        public List<MasterItem> MasterItem
        {
            get
            {
                if (masterItem_ == null)
                {
                    masterItem_ = new List<MasterItem>();
                }
                return this.masterItem_;
            }
            set{ this.masterItem_ = value; }
        }

        [SerializeField]
        private List<MasterCardEvolveItem> masterCardEvolveItem_;
        /// <summary>
        /// カード進化アイテム
        /// </summary>
        public List<MasterCardEvolveItem> MasterCardEvolveItem
        {
            get
            {
                if (masterCardEvolveItem_ == null)
                {
                    masterCardEvolveItem_ = new List<MasterCardEvolveItem>();
                }
                return this.masterCardEvolveItem_;
            }
            set{ this.masterCardEvolveItem_ = value; }
        }

        /// <summary>
        /// Clear keeps the list's allocated capacity, so emptying a large table that way leaves its
        /// slots reserved. Assigning a new list instead lets the old backing array be collected
        /// once nothing else holds it.
        /// </summary>
        [SerializeField]
        private List<MasterCardEvolveItemTerms> masterCardEvolveItemTerms_;
        /// <summary>
        /// カード進化アイテム交換条件
        /// </summary>
        public List<MasterCardEvolveItemTerms> MasterCardEvolveItemTerms
        {
            get
            {
                if (masterCardEvolveItemTerms_ == null)
                {
                    masterCardEvolveItemTerms_ = new List<MasterCardEvolveItemTerms>();
                }
                return this.masterCardEvolveItemTerms_;
            }
            set{ this.masterCardEvolveItemTerms_ = value; }
        }

        /// <summary>
        /// A table added after this one in the same field-plus-property shape would have no entry
        /// in data saved beforehand. Its field would load as null, and its getter would report the
        /// table as empty.
        /// </summary>
        [SerializeField]
        private List<MasterCampaignTop> masterCampaignTop_;
        /// <summary>
        /// トップキャンペーン画像
        /// </summary>
        public List<MasterCampaignTop> MasterCampaignTop
        {
            get
            {
                if (masterCampaignTop_ == null)
                {
                    masterCampaignTop_ = new List<MasterCampaignTop>();
                }
                return this.masterCampaignTop_;
            }
            // The class ends here with no methods of its own. Loading, saving, row lookup and any
            // cross-table checks all happen in the code that creates and reads MasterData.
            set{ this.masterCampaignTop_ = value; }
        }
    }
}
