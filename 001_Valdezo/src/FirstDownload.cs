/*
 * Drives the first download screen: Initialize resets the gauge, label and shown character;
 * FileCount redraws the progress; SetBgm and PlayOriginalBgm swap the music in and back out;
 * ChangeCharacter steps through the characters. SetBgm must run before PlayOriginalBgm, since it
 * saves the cue name that PlayOriginalBgm later restores. All inspector references may be null,
 * and each method skips the parts whose reference is missing.
 */
using UnityEngine;
using Valdezo.Utility;

/// <summary>
/// 初回ダウンロード画面の進捗部分.
/// Shows the progress while files download, plays the title music bundled with the app (the
/// downloaded sounds may not be there yet) and switches the shown character.
/// </summary>
public class FirstDownload : MonoBehaviour
{
    [SerializeField] private UISlider gage_ = null;
    [SerializeField] private UILabel fileCountLabel_ = null;
    [SerializeField] private GameObject[] characters_ = null;

    private int characterIndex_;
    private string originalBgmCueName_;

    public void Initialize()
    {
        // Starting at 0 means the first character is the one shown after each Initialize.
        characterIndex_ = 0;
        if (gage_ != null)
        {
            gage_.value = 0f;
        }
        if (fileCountLabel_ != null)
        {
            fileCountLabel_.text = string.Empty;
        }
        showCharacter();
    }

    public void FileCount(int successCount, int totalCount, DownloadType downloadType)
    {
        // With totalCount 0 the gauge keeps its last value, as the float division would give NaN
        // or Infinity; for 3 of 12 files it reads 0.25.
        if (gage_ != null && totalCount > 0)
        {
            gage_.value = (float)successCount / totalCount;
        }
        if (fileCountLabel_ != null)
        {
            // The label still shows the counts when the total is 0, for example "0/0".
            fileCountLabel_.text = string.Format("{0}/{1}", successCount, totalCount);
        }
    }

    /// <summary>ダウンロード中のBGMに切り替える.</summary>
    public void SetBgm()
    {
        // The current cue is saved before StopBGM so PlayOriginalBgm can resume it afterwards.
        originalBgmCueName_ = MainSoundManager.Instance_.GetTheBGMCueName();
        MainSoundManager.Instance_.StopBGM();
        MainSoundManager.Instance_.StopStaticSE(SeConst.TitleBgm);
        MainSoundManager.Instance_.PlayStaticSE(SeConst.TitleBgm);
    }

    /// <summary>ダウンロード前のBGMに戻す.</summary>
    public void PlayOriginalBgm()
    {
        MainSoundManager.Instance_.StopStaticSE(SeConst.TitleBgm);
        if (!string.IsNullOrEmpty(originalBgmCueName_))
        {
            MainSoundManager.Instance_.PlayBGM(originalBgmCueName_);
            // Clearing the name makes a second call only stop the title music, not replay the old
            // cue; if no cue was saved, only the title music stops.
            originalBgmCueName_ = null;
        }
    }

    /// <summary>表示キャラクターを次に切り替える.</summary>
    public void ChangeCharacter()
    {
        if (characters_ == null || characters_.Length == 0)
        {
            return;
        }
        // The modulo wraps around: with 3 characters the index goes 0, 1, 2 and then back to 0.
        characterIndex_ = (characterIndex_ + 1) % characters_.Length;
        showCharacter();
    }

    private void showCharacter()
    {
        if (characters_ == null)
        {
            return;
        }
        for (int i = 0; i < characters_.Length; i++)
        {
            if (characters_[i] != null)
            {
                // Only the character at characterIndex_ is active; null entries are skipped and
                // leave the others as they are.
                characters_[i].SetActive(i == characterIndex_);
            }
        }
    }
}
