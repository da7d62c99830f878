/*
 * Drives the 2D characters shown during script messages. It places the current character in one of
 * five screen slots, using position and scale tables indexed by member count and camera distance,
 * and fades out any previous occupant of that slot first. It also changes faces and plays effects
 * anchored to the head. Setup must supply the PictureStory before any other call. SetCharacter
 * chooses which character later calls act on, and a per-character record keeps the last costume
 * and emotion so that arguments of -1 reuse them.
 */
using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;


using Valdezo.Character;
using Valdezo.Data;
using Valdezo.NGUIExtendTools;



namespace Valdezo.EventScript
{
    ///
    /// 2Dのメッセージ中のキャラクターの制御用.
    ///
    /// 動作指定、表情指定等の動作指定.
    ///

    public class ScriptCharacter2d : Singleton<ScriptCharacter2d>
    {
        /// <summary>
        /// cameraTypeをどれだけ物近くしたいか
        /// </summary>
        public enum CameraDistance
        {
            Long  = 0,
            Middle = 1,
            Short = 2,
            Near = 3,
        };
        // キャラクター情報管理クラス.
        private class CharacterInfo
        {
            public int characterId = 0;
            public int costumeId = 0;
            public int emotionId = 0;
            
            public CharacterInfo()
            {
            }
        };
        
        /// <summary>
        /// 同じ位置でキャラクター位置の作り直し（旧キャラをフェードアウトさせた後に新しいキャラをフェードインさせるために待つ時間）
        /// </summary>
        const float SamePosCrossFadeInterval = 0.25f;
        
        /// <summary>
        /// 女の子キャラが登場し終えるまでの時間
        /// </summary>
        const float AppearNextGirlInterval = 0.50f;

        //PictureStory
        Valdezo.Character.PictureStory pictureStory_ = null;
        // キャラクター情報検索コンテナ.
        Dictionary<int, CharacterInfo> characterContainer_ = new Dictionary<int, CharacterInfo>(); 
        //各ディスプレイポジション
        int[] positionIndex_ = new int[5];
        /// <summary>
        /// The character id that the display, emotion and effect methods act on. It is also stored
        /// into positionIndex_ slots, where 0 marks an empty slot.
        /// </summary>
        int currentIndex_ = 0;
        /// <summary>
        /// False while a SetDisplayOn coroutine runs and true once its entrance wait ends;
        /// IsEndDisplayOn reports it.
        /// </summary>
        bool displayOn_ = false;
        /// <summary>
        /// Shared timer for both waits in SetDisplayOn, reset to 0 before each one.
        /// </summary>
        float displayTime_ = 0;
        /// <summary>
        /// Last index passed to PlayEffect; StopEffect does nothing while it is 0.
        /// </summary>
        int effectIndex_ = 0;
        //映る人数
        private int memberCount_ = 1;
        //カメラ距離パターン
        private CameraDistance cameraType_ = CameraDistance.Long;
        
        //拡大倍率
        private float scale_ = 0.0f;
        
        /// <summary>
        /// Used as the row index of the position and scale tables, so only values 0 to 4 are valid
        /// there.
        /// </summary>
        public int MemberCount
        {
            get
            {
                return( memberCount_ );
            }
            
            set
            {
                memberCount_ = value;
            }
        }
        
        public CameraDistance CameraDist
        {
            get
            {
                return( cameraType_ );
            }
            
            set
            {
                cameraType_ = value;
            }
        }
        
        /// 初期化.
        public override void OnInitialize()
        {
            characterContainer_.Clear();
        }
        
        public void Setup(Valdezo.Character.PictureStory ps)
        {
            // Must run before any other method here. The slot table and character records are
            // emptied, so a new scene starts with no occupants.
            pictureStory_ = ps;
            pictureStory_.Initialize();
                        
            for (int i = 0; i < positionIndex_.Length; i++)
            {
                positionIndex_[i] = 0;
            }
            characterContainer_.Clear();
        }

        public void Cleanup()
        {
            pictureStory_.SetVisibleAll(false);
            pictureStory_.Initialize();
        }

        public void SetCharacter(int id)
        {
            // Both branches store the id. The value 900 only matters in SetDisplayOff, where it
            // clears every slot.
            if (id == 900)
            {
                currentIndex_ = id;
            }
            else
            {
                currentIndex_ = id;
            }
        }

        /// <summary>
        /// Looks up the record for characterId, or creates one, then overwrites costume and emotion
        /// only where the argument is not -1. For example, getCharacterInfo(5, -1, 3) keeps
        /// character 5's stored costume and sets its emotion to 3; a first lookup with both
        /// arguments at -1 leaves both at 0.
        /// </summary>
        private CharacterInfo getCharacterInfo( int characterId, int costumeId = -1, int emotionId = -1 )
        {
            CharacterInfo info = null;
            if( characterContainer_.ContainsKey( characterId ) )
            {
                info = characterContainer_[characterId];
            }
            else
            {
                info = new CharacterInfo();
                characterContainer_[characterId] = info;
            }
            
            info.characterId = characterId;
            if( costumeId != -1 ) info.costumeId = costumeId;
            if( emotionId != -1 ) info.emotionId = emotionId;
            
            return( info );
        }
        
        /// キャラ別ピクセルサイズ
        private float GetPixelSize(int charaIndex)
        {
            if (charaIndex == 29)
            {
                return(84.0f);
            }
            if (charaIndex == 30)
            {
                return(140.0f);
            }
            var masterChara = Valdezo.Data.DataManager.MasterData.MasterCharacter.Find( obj => obj.Character_id == charaIndex );
            if (masterChara == null)
            {
                return(0.0f);
            }

            const float OnePixelSize = 30;//CharaMesh1ピクセル=3cm;
            const float CharaManualHeight = 248; //スクリプトキャラmanual高さ;
            
            // Ids 29 and 30 use fixed sizes, and an id missing from master data yields 0. For any
            // other id, a height of "158cm" becomes 158, then 173 - 158 = 15, and (248 / 30) * 15
            // = 124. A height above 173 gives a negative size, and text that is not a whole number
            // once "cm" is removed makes int.Parse throw.
            string height_str = masterChara.Character_height.Replace("cm", string.Empty);
            int charaMinHeight = 173 - int.Parse(height_str);
            return( ( CharaManualHeight / OnePixelSize ) * charaMinHeight );
        }

        /// 表示開始.
        public void SetDisplayOnSC(int positionIndex, int costumeId, int emotionId)
        {
            // Starts the entrance on the singleton instance and returns at once; IsEndDisplayOn
            // reports when it has finished.
            StartCoroutine(Singleton<ScriptCharacter2d>.Instance.SetDisplayOn(positionIndex, costumeId, emotionId));
        }
        /// 表示開始.
        public IEnumerator SetDisplayOn(int positionIndex, int costumeId, int emotionId)
        {
            CharacterInfo info = getCharacterInfo( currentIndex_, costumeId, emotionId );
            
            displayOn_ = false;
            displayTime_ = 0;
            
            int posY = -478;//2Dキャラ足元位置のデフォルト
            
            int cameraIndex = 0;
            switch( CameraDist )
            {
                case CameraDistance.Long:
                    cameraIndex = 0;
                    posY = -478;//2Dキャラ足元位置のデフォルト
                    break;
                case CameraDistance.Middle:
                    cameraIndex = 1;
                    posY = -418;
                    break;
                case CameraDistance.Short:
                    cameraIndex = 2;
                    posY = -408;
                    // For one member this -1000 is replaced below, because the single-member Short
                    // and Near case recomputes posY.
                    if (memberCount_ == 1)
                    {
                        posY = -1000;//足元に重ねる
                    }
                    break;
                case CameraDistance.Near:
                    cameraIndex = 3;
                    posY = -398;
                    if (memberCount_ == 1)
                    {
                        posY = -1000;//足元に重ねる
                    }
                    break;
            }

            int[,] posX0 = { { 0, 0, 0, 0 },
                {570, 0, 0, 0},//1人
                {370, 370, 380, 380},//2人
                {570, 570, 580, 580},//3人
                {570, 570, 580, 580},//4人
            };

            // Rows are member counts 0 to 4 and columns are camera indices, so two members at
            // Middle give 370. A member count outside 0 to 4 throws IndexOutOfRangeException.
            int posX = posX0[memberCount_, cameraIndex];
			
            // Slot 1 pins x to 0 and moves the character to the foreground depth, slot 3 mirrors x
            // to the negative side, and slots 0, 2 and 4 keep the table value.
            switch (positionIndex )
            {
                case 0://center
                    break;
                case 1://left
                    pictureStory_.SetDepthForground(info.characterId, info.costumeId);
                    posX = 0;
                    break;
                case 2://right
                    break;
                case 3://right_left
                    posX = -posX;
                    break;
            }

            /// 1人の時はバストアップでの中心はキャラ自体の顔の位置になるように
            if(memberCount_ == 1)
            {
                //half,face(-1)効果
                if (cameraIndex == 2 || cameraIndex == 3)
                {
                    int topOffset = Singleton<CsvFile>.Instance.GetCharacterTopOffset(info.characterId);
                    topOffset = (int)(topOffset * 1.0f);
                    int offset = -40;
                    if (cameraIndex == 2)
                    {
                        offset = -40;
                    }
                    if (cameraIndex == 3)
                    {
                        offset = 10;
                    }
                    // The vertical position is half the difference between the character's
                    // original height and the manual screen height, shifted by the character's CSV
                    // top offset plus -40 for Short or 10 for Near.
                    posY = -(UniversalCharacter.ORIGINAL_HEIGHT_CHARACTER / 2 - ManualHeightUtility.ValdezoDefaultManualHeight / 2) + topOffset + offset;
                }
            }

            Vector3 position = new Vector3(posX, posY, 0.0f);            

            // 大きさ.
            float[, ] scale0 = { {1.0f, 1.3f, 1.7f, 2.0f},{1.0f, 1.3f, 1.7f, 2.0f },{1.0f, 1.25f, 1.35f,1.57f}, {1.0f, 1.25f, 1.35f, 1.57f}, {1.0f, 1.25f, 1.35f, 1.57f}, };
            // Uses the same row and column scheme as the position table, so three members at Short
            // give 1.35. The factor is kept in scale_ so that PlayEffect can scale head offsets
            // and effects to match.
            Vector3 scale = new Vector3(scale0[memberCount_, cameraIndex], scale0[memberCount_, cameraIndex], 1.0f);
            scale_ = scale0[memberCount_, cameraIndex];

            // 表示開始.
            if (positionIndex_[positionIndex] != 0)
            {
                int charaId = positionIndex_[positionIndex];
                info = getCharacterInfo( charaId );
                pictureStory_.FadeOut(info.characterId, info.costumeId);

                while (displayTime_ < SamePosCrossFadeInterval)
                {
                    displayTime_ += Time.deltaTime;
                    yield return(null);
                }
            }

            // Fetched again because info was reused for the slot's previous occupant above.
            info = getCharacterInfo( currentIndex_, costumeId, emotionId );

            float pixel = GetPixelSize(info.characterId);
            pictureStory_.Scale(info.characterId, info.costumeId, scale, (int)pixel);

            // The slot is claimed before the fade-in, so a SetDisplayOff issued during the wait
            // below already finds this character.
            positionIndex_[positionIndex] = currentIndex_;
            pictureStory_.Move(info.characterId, info.costumeId, position);
            pictureStory_.FadeIn(info.characterId, info.costumeId);
            pictureStory_.ChangeFace(info.characterId, info.costumeId, info.emotionId);

            displayTime_ = 0;
            // displayOn_ stays false for a further 0.5 seconds, so pollers do not proceed until
            // the entrance has finished.
            while (displayTime_ < AppearNextGirlInterval)
            {
                displayTime_ += Time.deltaTime;
                yield return(null);
            }

            displayOn_ = true;
        }

        /// 表示完了したか.
        public bool IsEndDisplayOn()
        {
            return(displayOn_);
        }

        /// 表示終了.
        public void SetDisplayOff()
        {
            // Id 900 fades out every occupied slot. Any other id clears only the first slot that
            // holds the current character.
            if (currentIndex_ == 900)
            {
                for (int i = 0; i < positionIndex_.Length; i++)
                {
                    if (positionIndex_[i] != 0)
                    {
                        CharacterInfo info = getCharacterInfo( positionIndex_[i] );
                        pictureStory_.FadeOut(info.characterId, info.costumeId);
                        positionIndex_[i] = 0;
                    }
                }
            }
            else
            {
                for (int i = 0; i < positionIndex_.Length; i++)
                {
                    if (currentIndex_ == positionIndex_[i])
                    {
                        CharacterInfo info = getCharacterInfo( currentIndex_ );
                        pictureStory_.FadeOut(info.characterId, info.costumeId);
                        positionIndex_[i] = 0;
                        break;
                    }
                }
            }
        }

        /// 表情変更.
        public void SetEmotion(int emotionId)
        {
            CharacterInfo info = getCharacterInfo( currentIndex_, -1, emotionId );
            pictureStory_.ChangeFace(info.characterId, info.costumeId, info.emotionId);
        }

        /// エフェクト再生.
        public void PlayEffect(int index)
        {
            if (index == 1)
            {
                return;
            }

            CharacterInfo info = getCharacterInfo( currentIndex_, -1, -1 );
            List<GameObject> effectList = pictureStory_.GetUniversalCharacter(info.characterId, info.costumeId).GetEffectList();

            Transform head = pictureStory_.GetUniversalCharacter(info.characterId, info.costumeId).GetHead().transform;
            GameObject parentObject = head.gameObject;
            int height = UniversalCharacter.ORIGINAL_HEIGHT_CHARACTER;
            int offsetY = CsvFile.Instance.GetCharacterOffsetY(currentIndex_);
            int offsetX = CsvFile.Instance.GetCharacterOffsetX(currentIndex_);
            float localHeight = height / 2f - offsetY;
            // Moves the head to the CSV offset, with x multiplied by the scale_ from the last
            // SetDisplayOn. The effect is then placed at the head's local origin.
            head.localPosition = new Vector3(offsetX * scale_, localHeight, 0.0f);
            
            localHeight = 0.0f; //2Dエフェクトの位置は常に顔のローカル0基準
            //エフェクトを顔ローカル0の位置から+localHeight分だけ移動させる
            ScriptEffect.Instance.Position = new Vector3(0.0f, localHeight, 0.0f);
            ScriptEffect.Instance.Type = ScriptEffect.EffectType.Effect2D;
            var anchorRatio = ManualHeightUtility.ValdezoDefaultManualWidth / (float)ManualHeightUtility.ValdezoDefaultManualHeight;
            var aspectRatio = Screen.width / (float)Screen.height;
            // Compensates for a screen aspect that differs from the manual layout. When both
            // ratios are equal the factor is 1 and the effect scale equals scale_; a wider screen
            // enlarges the effect proportionally.
            float adjustVertical = aspectRatio / anchorRatio;
            float effectScale = scale_ * adjustVertical;
            ScriptEffect.Instance.Scale2D = effectScale;
            ScriptEffect.Instance.PlayEffect(index, parentObject, ref effectList);
            effectIndex_ = index;
        }

        /// エフェクト停止.
        public void StopEffect(int index)
        {
            CharacterInfo info = getCharacterInfo( currentIndex_, -1, -1 );
            List<GameObject> effectList = pictureStory_.GetUniversalCharacter(info.characterId, info.costumeId).GetEffectList();

            // Stays 0 until PlayEffect runs with an index other than 1, and PlayEffect(0) sets it
            // back to 0. The effect that gets stopped is the one given by the argument, not the
            // stored index.
            if (effectIndex_ == 0)
            {
                return;
            }
            
            Transform head = pictureStory_.GetUniversalCharacter(info.characterId, info.costumeId).GetHead().transform;
            GameObject headObject = head.gameObject;
            ScriptEffect.Instance.StopEffect(index, headObject, ref effectList, null);
        }
    };
}
