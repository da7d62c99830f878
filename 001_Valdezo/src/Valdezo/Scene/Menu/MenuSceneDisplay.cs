/*
 * Debug music select display that prepares shared in-game data and starts play. On activation it
 * fetches the avatar list and the stage guest list one after the other, waiting on each callback.
 * It then turns each note data file into a list entry for the drag panel. The player picks either
 * a file entry or, in the catalogue scroll view, a master music entry, plus a difficulty. The
 * start buttons fill DataManager.InGamePrepareData, mark the transition and fade to in-game play.
 * Deactivation then builds the deck and loads the end-of-game voice data before the in-game
 * display takes over.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Valdezo;
using Valdezo.ScrollView;
using Valdezo.Utility;
using Valdezo.Scene.InGame;
using Valdezo.Scene.InGame.Sound;
using Valdezo.Data;
using Valdezo.ModelAssetBundleLoader.InGame.GameEndInfomation;
using Valdezo.Scene.GameScene.NoteData.NoteBatchInfomationListFactory;
using Valdezo.Game.NoteData;

namespace Valdezo.Scene.Menu
{
    public class MenuSceneDisplay : DisplayBase
    {
        #region Field

        /// <summary>
        /// Static, so the chosen view (file list or catalogue) stays the same across activations.
        /// It decides both which view is shown and how the prepare data is filled.
        /// </summary>
        private static bool isActiveMasterMusicScrollView_ = false;

        /// <summary>
        /// Static index of a catalogue entry. When it is above zero, that entry's button is tinted
        /// red on activation.
        /// </summary>
        public static int currentIndex_;

        private DifType difType_;

        /// <summary>
        /// Indexed by the difficulty value minus one.
        /// </summary>
        private readonly string[] DifTypeTextArray_ = new string[] { "Easy", "Normal", "Hard", "Expert" };

        private MenuScene menuSceneManager_;

        /// <summary>
        /// Starts as the empty init value, which the start buttons read as nothing selected.
        /// </summary>
        private PlayNoteData selectedData_ = PlayNoteData.init;

        [SerializeField]
        private UILabel difTypeLabel_;

        [SerializeField]
        private UILabel selectedNoteDataLabel_;

        [SerializeField]
        private DebugNoteDataDragPanel panel_;

        [SerializeField]
        private GameObject masterMusicScrollViewObj_;

        [SerializeField]
        private DebugMasterMusicScrollView masterMusicScrollView_;

        #endregion

        #region Property

        private int PersistantLength_
        {
            // Length of the persistent data path, used to cut each file path down to the name
            // shown in the list.
            get { return FileUtility.GetPersistentDataPath().Length; }
        }

        protected override Valdezo.Scene.GameManager.Displays Displays_
        {
            get { return GameManager.Displays.MusicSelect; }
        }

        #endregion

        private DeckInfo CreateRecommendDeckInfoByMusicId(int musicId)
        {
            // Returns null when no master music exists for the id, and the deck is then null too.
            var music = FindData.GetMasterMusic(musicId);
            if (music == null)
                return null;

            var factory = new DeckInfoFactory();
            return factory.CreateRecommendDeck(music.Category.ConvertValdezoAttributeFromInt(), true, true);
        }

        private bool isTransitionInGame_ = false;

        protected override void OnAwake()
        {
            menuSceneManager_ = NGUITools.FindInParents<MenuScene>(gameObject);
            difType_ = DifType.Easy;
            // Starting at Easy maps to the first label.
            difTypeLabel_.text = DifTypeTextArray_[(int)difType_ - 1];
        }

        private bool isNetworkSuccess_ = false;
        public override IEnumerator OnActivateStart()
        {
            isNetworkSuccess_ = false;
            // Each request's success callback sets the flag, and the loop below yields frames
            // until it does. The second request starts only after the first has finished.
            Singleton<ApiManager>.Instance.GetAvatarList(
                () =>
                {
                    // Uses the first avatar in the list as the player's avatar.
                    DataManager.InGamePrepareData.PlayerAvatarId_ = DataManager.PlayerData.AvatarList[0].AvatarInfo.PlayerAvatarId;
                    isNetworkSuccess_ = true;
                });
            while (!isNetworkSuccess_) { yield return null; }

            isNetworkSuccess_ = false;
            Singleton<ApiManager>.Instance.StageGuestlist(
                () =>
                {
                    DataManager.InGamePrepareData.StageGuestInfo_ = DataManager.ResponseStageGuestlist.StageGuestList[0];
                    // Takes the first guest and writes fixed support card, player code and friend
                    // values over its own.
                    DataManager.InGamePrepareData.StageGuestInfo_.SupportCardInfo.CardId = 100000101;
                    DataManager.InGamePrepareData.StageGuestInfo_.PlayerCode = "100000001";
                    DataManager.InGamePrepareData.StageGuestInfo_.IsFriend = 0;
                    isNetworkSuccess_ = true;
                });
            while (!isNetworkSuccess_) { yield return null; }

            List<PlayNoteData> dataList_ = new List<PlayNoteData>();

            foreach(var filePath in menuSceneManager_.NoteDataFileManager_.filePathList_)
            {
                NoteBatchInfomationListFactory.Instance_.CreateNoteBatchInfomationList(filePath);
                // Drops the persistent path and the next four characters. Example: with a
                // 20-character path, the name starts at index 20 + 4 = 24.
                var file = filePath.Substring(PersistantLength_ + 4, filePath.Length - PersistantLength_ - 4);
                // Every entry gets the same music name, so entries differ only by file name.
                dataList_.Add(new PlayNoteData("楽しきトキメキ", file, false));
            }

            // The drag panel keeps this list as its own, and tap changes below edit it through
            // panel_.DataList_.
            panel_.Activate(500, dataList_, ExecCellNormalTap);
            SetScrollViewActive();

            if (currentIndex_ > 0)
            {
                ChangeMasterMusicCellColor(currentIndex_, Color.red);
            }

            yield break;
        }

        public override IEnumerator OnActivateComplete()
        {
            yield break;
        }

        public override IEnumerator OnDeactivateStart()
        {
            // Runs only when a start button has set the flag. Other exits from this display skip
            // deck and voice setup.
            if (isTransitionInGame_)
            {
                //ゲーム中に使用するデッキ情報
                DataManager.InGamePrepareData.DeckInfo_ = CreateRecommendDeckInfoByMusicId(DataManager.InGamePrepareData.MusicId_);

                bool isCSVLoadEnd = false;
                PlayerAvatarInfo tempAvatarInfo = FindData.GetPlayerAvatarInfo(DataManager.InGamePrepareData.PlayerAvatarId_);

                Singleton<AssetDownloadManager>.Instance.GetCSVFile(
                        (byte[] x) =>
                        {//成功した時
                            string tempCSVText = x.ConvertByteToStringEncode();
                            List<string[]> tempCSVList = CsvUtility.CsvToList(tempCSVText);
                            List<InGameEndInfomation> tempInGameEndInfomationTypeList = InGameEndInfomation.GetAllGameEndInfomationTypeList(
                                tempCSVList);
                            PlayVoiceDirector.Instatnce.ReleaseData();
                            var tempCardIdList = DataManager.InGamePrepareData.DeckInfo_.PlayerCardIdList;
                            PlayVoiceDirector.Instatnce.Initialize(
                                tempAvatarInfo,
                                DataManager.InGamePrepareData.Difficulty_.ConvertDifficultyFromInt(),
                                tempInGameEndInfomationTypeList,
                                tempCardIdList
                                );
                            isCSVLoadEnd = true;
                        },
                        () =>
                        {//失敗した時
                            // Sets the same flag on failure so the wait below still ends, but the
                            // voice director is left as it was.
                            isCSVLoadEnd = true;
                        },
                        CSVFormat.InGameEndInfomation,
                        tempAvatarInfo.MasterAvatar.Avatar_id.ToString("000"),
                        0
                    );

                //ロードが終わるまで待機
                while (!isCSVLoadEnd) { yield return null; }

                // Reset so the next deactivation without a start press skips this setup.
                isTransitionInGame_ = false;
            }

            yield break;
        }

        public override IEnumerator OnDeactivateComplete()
        {
            // Clears the drag panel's data and hides it after the transition.
            panel_.Deactivate();
            yield break;
        }

        private void ExecCellNormalTap(DebugNoteDataCell cell)
        {
            // PlayNoteData is a struct, so each entry is copied, changed with Set and written
            // back. Changing the copy alone would not change the list.
            for (int i = 0; i < panel_.DataList_.Count; i++)
            {
                var item = panel_.DataList_[i];

                // Equality ignores isSelected_, so the tapped entry still matches after its flag
                // changes.
                if (item.Equals(cell.PlayNoteData_))
                {
                    var tempItem = panel_.DataList_[i];
                    tempItem.Set(true);
                    panel_.DataList_[i] = tempItem;
                }
                else
                {
                    var tempItem = panel_.DataList_[i];
                    tempItem.Set(false);
                    panel_.DataList_[i] = tempItem;
                }
            }

            // Redraws visible cells so their new flags appear.
            panel_.UpdatePanel();

            selectedData_ = cell.PlayNoteData_;
            selectedNoteDataLabel_.text = selectedData_.noteDataName_;
        }

        public void OnRightDifButton()
        {                       
            // Wraps around: one step past Expert reaches Max, which becomes Easy.
            difType_ = (DifType)difType_ + 1;

            if (difType_ == DifType.Max)
            {
                difType_ = DifType.Easy;
            }

            difTypeLabel_.text = DifTypeTextArray_[(int)difType_ - 1];
        }

        public void OnLeftDifButton()
        {
            difType_ = (DifType)difType_ - 1;

            // Wraps the other way: one step below Easy reaches 0, which becomes Expert.
            if (difType_ == (DifType)0)
            {
                difType_ = DifType.Expert;
            }

            difTypeLabel_.text = DifTypeTextArray_[(int)difType_ - 1];
        }

        public void PressedStartButton()
        {
            // The flag is set only after the checks below pass, just before the transition.
            // Prepare data runs first so that MusicId_ is already filled in when the catalogue
            // branch checks it.
            SetInGamePreparData();

            // File list mode needs a selected entry; catalogue mode needs a positive MusicId_.
            if (!isActiveMasterMusicScrollView_)
            {
                if (selectedData_.Equals(PlayNoteData.init))
                    return;

                DataManager.InGamePrepareData.GameType_ = GameType.NormalPlay;
                DataManager.InGamePrepareData.InGameType_ = InGameType.Play;
            }
            else
            {
                if (DataManager.InGamePrepareData.MusicId_ <= 0)
                    return;

                DataManager.InGamePrepareData.GameType_ = GameType.NormalPlay;
                DataManager.InGamePrepareData.InGameType_ = InGameType.Debug;
            }
            
            // Set only after the checks pass, so deactivation prepares game data only for a
            // transition that really starts.
            isTransitionInGame_ = true;
            GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.InGamePlay, Color.black);
        }

        public void PressedCancelButton()
        {
            GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.MyPageTop, Color.black);
        }

        public void OnAutoPlayStartButton()
        {
            SetInGamePreparData();
                     
            // Same checks as the start button, but sets auto play. The prepare data is already
            // written even when a check returns early.
            if (!isActiveMasterMusicScrollView_)
            {
                if (selectedData_.Equals(PlayNoteData.init))
                    return;

                DataManager.InGamePrepareData.InGameType_ = InGameType.Play;
                DataManager.InGamePrepareData.GameType_ = GameType.AutoPlay;
            }
            else
            {
                if (DataManager.InGamePrepareData.MusicId_ <= 0)
                    return;

                DataManager.InGamePrepareData.InGameType_ = InGameType.Debug;
                DataManager.InGamePrepareData.GameType_ = GameType.AutoPlay;
            }

            isTransitionInGame_ = true;
            GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.InGamePlay, Color.black);
        }

        public void OnIngameSettingBtn()
        {
            GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.InGameSetting, Color.black);
        }

        public void ChangeMasterMusicCellColor(int index, Color color)
        {
            // Colours the catalogue entry's UIButton at that index. The index must be inside
            // musicObjList_.
            var tempButton = masterMusicScrollView_.musicObjList_[index].GetComponent<UIButton>();
            tempButton.defaultColor = color;
        }

        public void OnClickChangeScrollView()
        {
            // Flips the static mode and swaps which view is shown.
            isActiveMasterMusicScrollView_ = !isActiveMasterMusicScrollView_;
            SetScrollViewActive();
        }

        private void SetScrollViewActive()
        {
            if (isActiveMasterMusicScrollView_)
            {
                panel_.gameObject.SetActive(false);
                masterMusicScrollViewObj_.SetActive(true);
            }
            else
            {
                panel_.gameObject.SetActive(true);
                masterMusicScrollViewObj_.SetActive(false);
            }
        }

        private void SetInGamePreparData()
        {
            // File mode fixes music id and difficulty at 1 and points the score path at the
            // selected file under the persistent path's "/snd/" folder.
            if (!isActiveMasterMusicScrollView_)
            {
                DataManager.InGamePrepareData.LeftPlayerCostumeId_ = DataManager.PlayerData.AvatarList[0].AvatarInfo.EquipHeadPlayerCostumeId;
                DataManager.InGamePrepareData.RightPlayerCostumeId_ = DataManager.PlayerData.AvatarList[0].AvatarInfo.EquipBodyPlayerCostumeId;
                DataManager.InGamePrepareData.IsAutoBlow_ = false;
                DataManager.InGamePrepareData.MusicId_ = 1;
                DataManager.InGamePrepareData.Difficulty_ = 1;
                DataManager.InGamePrepareData.PlayType_ = Utility.PlayType.Normal;
                Valdezo.Game.NoteData.NoteDataFileManager.SelectedString = FileUtility.GetPersistentDataPath() + "/snd/" + selectedData_.noteDataName_;
            }
            else
            {
                DataManager.InGamePrepareData.LeftPlayerCostumeId_ = DataManager.PlayerData.AvatarList[0].AvatarInfo.EquipHeadPlayerCostumeId;
                DataManager.InGamePrepareData.RightPlayerCostumeId_ = DataManager.PlayerData.AvatarList[0].AvatarInfo.EquipBodyPlayerCostumeId;
                DataManager.InGamePrepareData.IsAutoBlow_ = false;                
                // Catalogue mode keeps the MusicId_ already stored, and takes difficulty and score
                // path from the chosen difficulty.
                DataManager.InGamePrepareData.Difficulty_ = (int)difType_;
                DataManager.InGamePrepareData.PlayType_ = Utility.PlayType.Normal;
                Valdezo.Game.NoteData.NoteDataFileManager.SelectedString = MusicScoreUtility.GetMusicScoreFilePath(DataManager.InGamePrepareData.MusicId_, (int)difType_);
            }
        }
    }
}
