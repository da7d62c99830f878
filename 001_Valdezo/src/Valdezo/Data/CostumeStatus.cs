using System;
using UnityEngine;

namespace Valdezo.Data
{
    /// <summary>
    /// コスチューム所持情報クラス
    /// </summary>
    [Serializable]
    public class CostumeStatus
    {
        #region 列挙型

        /// <summary>
        /// コスチュームの属性
        /// </summary>
        public enum Attribute
        {
            /// <summary>
            /// なし
            /// </summary>
            None = 0,

            /// <summary>
            /// ピンク属性
            /// </summary>
            Pink,

            /// <summary>
            /// 青属性
            /// </summary>
            Blue,

            /// <summary>
            /// 黄属性
            /// </summary>
            Yellow,

            /// <summary>
            /// オレンジ属性
            /// </summary>
            Orange,

            /// <summary>
            /// 緑属性
            /// </summary>
            Green,
        }

        /// <summary>
        /// コスチュームの稀少度
        /// </summary>
        public enum Rarity
        {
            /// <summary>
            /// なし
            /// </summary>
            None = 0,

            /// <summary>
            /// レア
            /// </summary>
            R,

            /// <summary>
            /// スーパーレア
            /// </summary>
            SR,
        }

        /// <summary>
        /// コスチュームの部位
        /// </summary>
        public enum CostumeType
        {
            /// <summary>
            /// なし
            /// </summary>
            None = 0,

            /// <summary>
            /// 衣装
            /// </summary>
            Head,

            /// <summary>
            /// 上着
            /// </summary>
            Body,

            /// <summary>
            /// 靴
            /// </summary>
            Legs,
        }

        /// <summary>
        /// 能力
        /// </summary>
        public enum AbilityType
        {
            /// <summary>
            /// None must stay 0, because a CostumeStatus with no ability set holds 0. Adding a
            /// member anywhere but the end renumbers the members after it, and any stored integer
            /// value then reads as a different ability.
            /// </summary>
            None = 0,
            Healing,
            ScoreUp,
            JudgementUp,
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// コスチュームマスターID
        /// </summary>
        /// <value>コスチュームマスターID</value>
        public int Id_ { get; set; }

        /// <summary>
        /// コスチュームユーザーID
        /// </summary>
        /// <value>コスチュームユーザーID</value>
        public string UId_ { get; set; }

        /// <summary>
        /// コスチュームの部位
        /// </summary>
        /// <value>コスチュームの部位</value>
        public CostumeType CostumeType_ { get; set; }

        /// <summary>
        /// コスチュームの属性
        /// </summary>
        /// <value>コスチュームの属性</value>
        public Attribute Attribute_ { get; set; }

        /// <summary>
        /// コスチュームのレベル
        /// </summary>
        /// <value>コスチュームのレベル</value>
        public int Level_ { get; set; }

        /// <summary>
        /// コスチュームの最大レベル
        /// </summary>
        /// <value>コスチュームの最大レベル</value>
        public int MaxLevel_ { get; set; }

        /// <summary>
        /// コスチュームの経験値
        /// </summary>
        /// <value>コスチュームの経験値</value>
        public int Exp_ { get; set; }

        /// <summary>
        /// コスチュームの最大経験値
        /// </summary>
        /// <value>コスチュームの最大経験値</value>
        public int MaxExp_ { get; set; }

        /// <summary>
        /// コスチュームのレアリティ
        /// </summary>
        /// <value>コスチュームのレアリティ</value>
        public Rarity Rarity_ { get; set; }

        /// <summary>
        /// コスチュームの能力
        /// </summary>
        public AbilityType AbilityType_ { get; set; }

        /// <summary>
        /// コスチュームの能力値
        /// </summary>
        public int AbilityLevel_ { get; set; }

        /// <summary>
        /// コスチュームの能力値の最大値
        /// </summary>
        public int MaxAbilityLevel_ { get; set; }

        /// <summary>
        /// コスチュームの進化回数
        /// </summary>
        public int EvolutionCount_ { get; set; }

        /// <summary>
        /// コスチュームの実力値
        /// </summary>
        /// <value>コスチュームの実力値</value>
        public int Performance_ { get; set; }

        /// <summary>
        /// コスチュームのスタミナ
        /// </summary>
        public int Stamina_ { get; set; }

        /// <summary>
        /// コスチュームの取得日時
        /// </summary>
        public DateTime ObtainDatetime_ { get; set; }

        /// <summary>
        /// コスチュームが新規に取得されたか
        /// </summary>
        public bool IsNew_ { get; set; }

        /// <summary>
        /// ロックされているか
        /// </summary>
        /// <value><c>true</c> if is protected; otherwise, <c>false</c>.</value>
        public bool IsProtected_ { get; set; }

        /// <summary>
        /// デッキ編成に使用可能か
        /// </summary>
        /// <value><c>true</c> if is usable; otherwise, <c>false</c>.</value>
        public bool IsUnit_ { get; set; }

        /// <summary>
        /// 使用中か(デッキ編成時)
        /// </summary>
        public bool IsUse_ { get; set; }

        /// <summary>
        /// 捧げ物対象か
        /// </summary>
        public bool IsTarget_ { get; set; }

        /// <summary>
        /// 選択順番
        /// </summary>
        public int? SelectionOrder_ { get; set; }

        #endregion

        #region 公開メソッド

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CostumeStatus()
        {
            // nullableの初期化
            this.SelectionOrder_ = null;        
            // IsTarget_ would already be false by default. A null SelectionOrder_ stays distinct
            // from an order of 0.
            this.IsTarget_ = false;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="status">コスチューム所持情報インスタンス</param>
        public CostumeStatus(CostumeStatus status)
        {
            // A null source gives an instance with every member at its type default. That is 0 for
            // numbers, None for enums, null for UId_ and SelectionOrder_, DateTime.MinValue for
            // the date, and false for the flags. This matches the parameterless constructor's
            // result.
            if (status == null)
            {
                return;
            }

            // Every property is copied by hand. A property added to the class must also be added
            // here, or copies will hold its default value without any error.
            this.Id_ = status.Id_;
            // Every member is a value type, a nullable value or an immutable string. Assigning a
            // new value to a property of the copy therefore never changes the source.
            this.UId_ = status.UId_;
            this.CostumeType_ = status.CostumeType_;
            this.Attribute_ = status.Attribute_;
            this.Level_ = status.Level_;
            this.MaxLevel_ = status.MaxLevel_;
            this.Exp_ = status.Exp_;
            this.MaxExp_ = status.MaxExp_;
            this.Rarity_ = status.Rarity_;
            this.AbilityType_ = status.AbilityType_;
            this.AbilityLevel_ = status.AbilityLevel_;
            this.MaxAbilityLevel_ = status.MaxAbilityLevel_;
            this.EvolutionCount_ = status.EvolutionCount_;
            this.Performance_ = status.Performance_;
            this.Stamina_ = status.Stamina_;
            this.ObtainDatetime_ = status.ObtainDatetime_;
            this.IsNew_ = status.IsNew_;
            this.IsProtected_ = status.IsProtected_;
            this.IsUnit_ = status.IsUnit_;
            this.IsUse_ = status.IsUse_;
            this.IsTarget_ = status.IsTarget_;
            // A null order is copied as null, so the copy keeps the source's "no order" state
            // instead of becoming 0.
            this.SelectionOrder_ = status.SelectionOrder_;
        }

        #endregion
    }
}
