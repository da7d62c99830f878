using UnityEngine;
using Valdezo.Utility;

/// <summary>
/// 初回ダウンロード画面の進捗部分.
/// Shows the progress while files download, plays the download BGM and switches the shown
/// character.
/// </summary>
public class FirstDownload : MonoBehaviour
{
    [SerializeField] private UISlider gage_ = null;
    [SerializeField] private UILabel fileCountLabel_ = null;
    [SerializeField] private GameObject[] characters_ = null;
    [SerializeField] private string downloadBgmCueName_ = SeConst.TitleBgm;

    private int characterIndex_;
    private string originalBgmCueName_;

    public void Initialize()
    {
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
        if (gage_ != null && totalCount > 0)
        {
            gage_.value = (float)successCount / totalCount;
        }
        if (fileCountLabel_ != null)
        {
            fileCountLabel_.text = string.Format("{0}/{1}", successCount, totalCount);
        }
    }

    /// <summary>ダウンロード中のBGMに切り替える.</summary>
    public void SetBgm()
    {
        string current = MainSoundManager.Instance_.GetTheBGMCueName();
        if (current == downloadBgmCueName_)
        {
            return;
        }
        originalBgmCueName_ = current;
        MainSoundManager.Instance_.PlayBGM(downloadBgmCueName_);
    }

    /// <summary>ダウンロード前のBGMに戻す.</summary>
    public void PlayOriginalBgm()
    {
        if (!string.IsNullOrEmpty(originalBgmCueName_))
        {
            MainSoundManager.Instance_.PlayBGM(originalBgmCueName_);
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
                characters_[i].SetActive(i == characterIndex_);
            }
        }
    }
}
