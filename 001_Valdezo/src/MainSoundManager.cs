using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SoundDictionary;
using Valdezo.Data;

/// <summary>
/// サウンド管理.
/// Owns one player each for BGM, SE, voice, the preview BGM played during a download, the tap
/// sounds and the in-game music, and routes the game's sound requests to them.
/// </summary>
public class MainSoundManager : MonoBehaviour
{
    #region Class
    /// <summary>カードのセリフ音声.</summary>
    public class SpeechSound
    {
        public string CueName = string.Empty;
        public int CardGroupID;
        public int LinesGroupID;
        public int LinesGroupIdxID;
        public DateTime OpenDate;
    }
    #endregion

    #region Field
    private static MainSoundManager instance_;

    private BGMSound bgm_;
    private BGMSound duringDLBgm_;
    private SESound se_;
    private SESound tapSe_;
    private VoiceSound voice_;

    private string bgmCueName_;
    private int bgmCueId_;
    private string bgmCueSheetName_;
    private bool isBgmOnId_;

    private CriAtomSource inGameSource_;
    private string inGameMusicName_;
    private string inGameCueSheet_;
    private float inGameFadeInTarget_;
    #endregion

    #region Instance
    public static MainSoundManager Instance_
    {
        get
        {
            CreateInstance();
            return instance_;
        }
    }

    public static void CreateInstance()
    {
        if (instance_ != null)
        {
            return;
        }
        instance_ = FindObjectOfType(typeof(MainSoundManager)) as MainSoundManager;
        if (instance_ == null)
        {
            instance_ = new GameObject(typeof(MainSoundManager).ToString()).AddComponent<MainSoundManager>();
        }
    }

    private void Awake()
    {
        if (instance_ != null && instance_ != this)
        {
            Destroy(gameObject);
            return;
        }
        instance_ = this;
        DontDestroyOnLoad(gameObject);
        bgm_ = createPlayer<BGMSound>("BGM");
        duringDLBgm_ = createPlayer<BGMSound>("DuringDLBGM");
        se_ = createPlayer<SESound>("SE");
        tapSe_ = createPlayer<SESound>("TapSE");
        voice_ = createPlayer<VoiceSound>("Voice");
    }

    private T createPlayer<T>(string name) where T : Component
    {
        GameObject player = new GameObject(name);
        player.transform.parent = transform;
        return player.AddComponent<T>();
    }

    private void Update()
    {
        if (inGameSource_ != null && inGameFadeInTarget_ > 0f)
        {
            inGameSource_.volume = Mathf.Min(inGameSource_.volume + inGameFadeInTarget_ * Time.deltaTime, inGameFadeInTarget_);
            if (inGameSource_.volume >= inGameFadeInTarget_)
            {
                inGameFadeInTarget_ = 0f;
            }
        }
    }
    #endregion

    #region Volume
    /// <summary>オプション設定によるBGMとSEの基本音量.</summary>
    public void GetSoundDefaultVolume(out float bgmVolume, out float seVolume)
    {
        bgmVolume = DataManager.UserPreference.OptionBgmVolume / 100f * 0.56f;
        seVolume = DataManager.UserPreference.OptionSeVolume / 100f * 0.71f;
    }

    public void SetBGMVolumeOption(float volume)
    {
        bgm_.SetVolume(volume);
    }
    #endregion

    #region BGM
    public long PlayBGM(string cueName, float fadeInSpeed = 0f)
    {
        bgm_.SetFadeInTime(fadeInSpeed);
        return playBgm(cueName, 0);
    }

    public long PlayBGM(string cueName, int startTime)
    {
        return playBgm(cueName, startTime);
    }

    private long playBgm(string cueName, int startTime)
    {
        long result = bgm_.Play(cueName, startTime);
        if (result != 0)
        {
            bgmCueName_ = cueName;
            isBgmOnId_ = false;
        }
        return result;
    }

    /// <summary>IDでBGM再生. Without a cue sheet, the sheet of the last BGM played by ID.</summary>
    public long PlayBGMByID(int cueId, float fadeInSpeed, string cueSheetName = null)
    {
        cueSheetName = cueSheetName ?? bgmCueSheetName_;
        bgm_.SetFadeInTime(fadeInSpeed);
        long result = bgm_.Play(cueId, cueSheetName);
        if (result != 0)
        {
            bgmCueId_ = cueId;
            bgmCueSheetName_ = cueSheetName;
            bgmCueName_ = null;
            isBgmOnId_ = true;
        }
        return result;
    }

    public void StopBGM(float fadeOutSpeed = 0f)
    {
        if (fadeOutSpeed > 0f)
        {
            bgm_.SetFadeOutTime(fadeOutSpeed);
        }
        else
        {
            bgm_.ForceStopAll();
        }
        bgmCueName_ = null;
        isBgmOnId_ = false;
    }

    public void FoceStopAllBGM()
    {
        bgm_.ForceStopAll();
        bgmCueName_ = null;
        isBgmOnId_ = false;
    }

    public void PauseBGM(bool isPause = true)
    {
        bgm_.Pause(isPause);
    }

    public int PlayBGMCount()
    {
        return bgm_.PlayCount();
    }

    /// <summary>再生中のBGMのキュー名 (none: empty).</summary>
    public string GetPlayingBGM()
    {
        return bgm_.GetPlaingCueName() ?? string.Empty;
    }

    /// <summary>名前で再生したBGMのキュー名.</summary>
    public string GetTheBGMCueName()
    {
        return bgmCueName_;
    }

    /// <summary>IDで再生したBGMのキューID.</summary>
    public int GetTheBGMCueID()
    {
        return bgmCueId_;
    }

    public bool IsBGMonID()
    {
        return isBgmOnId_;
    }

    public long GetBGMPlayingTime()
    {
        return bgm_.GetPlayingTime();
    }

    /// <summary>ダウンロード中に流す試聴BGM.</summary>
    public long PlayDuringDLBGMByID(int cueId, float fadeInSpeed, string cueSheetName)
    {
        duringDLBgm_.SetFadeInTime(fadeInSpeed);
        return duringDLBgm_.Play(cueId, cueSheetName);
    }

    public void StopAllDuringDLBGM()
    {
        duringDLBgm_.SetFadeOutTime(0.05f);
    }

    public void ForceStopAllDuringDLBGMObject()
    {
        duringDLBgm_.ForceStopAll();
    }
    #endregion

    #region SE
    public void PlaySE(string cueName, Action endAction = null)
    {
        se_.Play(cueName);
        if (endAction != null)
        {
            se_.SetDelegate(cueName, endAction);
        }
    }

    /// <summary>キューIDでSE再生 (the common SE cue sheet).</summary>
    public void PlaySE(int cueId)
    {
        se_.Play(cueId);
    }

    public void PlaySELoop(string cueName)
    {
        se_.Play(cueName, true);
    }

    public void PlaySEOk()
    {
        PlaySE(SeConst.Ok);
    }

    public EventDelegate PlaySEOkDelegate()
    {
        return new EventDelegate(PlaySEOk);
    }

    public EventDelegate SePopupCloseDelegate()
    {
        return new EventDelegate(() => PlaySE(SeConst.PopupClose));
    }

    public void StopSE(string cueName)
    {
        se_.Stop(cueName);
    }

    public void StopAllSE()
    {
        se_.ForceStopAll();
    }

    public int PlaySeCount()
    {
        return se_.PlayCount();
    }

    /// <summary>アプリ内蔵のSE (ダウンロード前に使える).</summary>
    public void PlayStaticSE(string cueName)
    {
        se_.PlayStaticSE(cueName);
    }

    public void StopStaticSE(string cueName)
    {
        se_.StopStaticSE(cueName);
    }
    #endregion

    #region Voice
    /// <summary>ボイス再生. Returns the cue length in milliseconds (0: not played).</summary>
    public long PlayVoice(string cueName, Action endAction = null)
    {
        long length = voice_.Play(cueName);
        if (length != 0 && endAction != null)
        {
            voice_.SetDelegate(cueName, endAction);
        }
        return length;
    }

    public void StopVoice(bool withFadeOut = false)
    {
        if (withFadeOut)
        {
            voice_.SetFadeOutTime(0.05f);
        }
        else
        {
            voice_.ForceStopAll();
        }
    }

    public void StopAllVoice()
    {
        voice_.PauseVoiceAllStop();
        voice_.ForceStopAll();
    }

    public void PauseVoice(string cueName)
    {
        voice_.Pause(cueName);
    }

    public long GetPlayTime_Voice(string cueName)
    {
        return voice_.GetPlayTime(cueName);
    }

    public void ClearVoiceDelegate()
    {
        voice_.ClearDelegate();
    }

    public int PlayVoiceCount()
    {
        return voice_.PlayCount();
    }

    /// <summary>カードのセリフ一覧 (音声あり).</summary>
    public List<SpeechSound> GetSpeechSoundList(int cardGroupId, int linesGroupId)
    {
        List<SpeechSound> result = new List<SpeechSound>();
        foreach (MasterLinesCard lines in DataManager.MasterData.MasterLinesCard)
        {
            if (lines.Card_group_id != cardGroupId || lines.Lines_group_id != linesGroupId || lines.Has_voice <= 0)
            {
                continue;
            }
            SpeechSound speech = new SpeechSound();
            speech.CueName = string.Format("vg_{0}_{1}_{2}", lines.Card_group_id, lines.Lines_group_id, lines.Lines_group_idx_id);
            speech.CardGroupID = lines.Card_group_id;
            speech.LinesGroupID = lines.Lines_group_id;
            speech.LinesGroupIdxID = lines.Lines_group_idx_id;
            speech.OpenDate = lines.Open_date;
            result.Add(speech);
        }
        return result;
    }

    /// <summary>公開済みのカードのセリフを1つ再生し、そのキュー名を返す.</summary>
    public string PlayVoiceByCardId(string cardGroupId, string linesGroupId)
    {
        DateTime now = DataManager.Instance.GetGameTime();
        List<SpeechSound> speechList = GetSpeechSoundList(int.Parse(cardGroupId), int.Parse(linesGroupId)).FindAll(x => x.OpenDate <= now);
        if (speechList.Count == 0)
        {
            return string.Empty;
        }
        string cueName = speechList[UnityEngine.Random.Range(0, speechList.Count)].CueName;
        PlayVoice(cueName);
        return cueName;
    }

    public string PlayVoiceByCardIdAndIdx(string cardGroupId, string linesGroupId, string linesGroupIdxId)
    {
        string cueName = string.Format("vg_{0}_{1}_{2}", cardGroupId, linesGroupId, linesGroupIdxId);
        PlayVoice(cueName);
        return cueName;
    }

    /// <summary>公開済みのキャラクターのセリフを1つ再生し、そのキュー名を返す.</summary>
    public string PlayVoiceByCaractarId(string characterId, string linesGroupId)
    {
        int character = int.Parse(characterId);
        int group = int.Parse(linesGroupId);
        DateTime now = DataManager.Instance.GetGameTime();
        List<MasterLinesCharacter> linesList = DataManager.MasterData.MasterLinesCharacter.FindAll(
            x => x.Character_id == character && x.Lines_group_id == group && x.Has_voice > 0 && x.Open_date <= now);
        if (linesList.Count == 0)
        {
            return string.Empty;
        }
        MasterLinesCharacter lines = linesList[UnityEngine.Random.Range(0, linesList.Count)];
        string cueName = string.Format("vc_{0}_{1}_{2}", lines.Character_id, lines.Lines_group_id, lines.Lines_group_idx_id);
        PlayVoice(cueName);
        return cueName;
    }
    #endregion

    #region InGame
    /// <summary>楽曲の再生準備 (cue sheetの読み込み).</summary>
    public void InGamePreposition(string musicName)
    {
        EndOfInGameSound();
        inGameMusicName_ = musicName;
        inGameCueSheet_ = SoundResourceDictionary.Instance_.SoundResourcePath + SoundResourceDictionary.Instance_.GetCueSheetOnCueName(musicName);
        if (CriAtom.GetCueSheet(inGameCueSheet_) == null)
        {
            CriAtom.AddCueSheet(inGameCueSheet_, inGameCueSheet_ + ".acb", "");
        }
        inGameSource_ = createPlayer<CriAtomSource>("InGame");
        inGameSource_.cueSheet = inGameCueSheet_;
        inGameSource_.cueName = musicName;
        float seVolume;
        GetSoundDefaultVolume(out inGameFadeInTarget_, out seVolume);
        inGameSource_.volume = inGameFadeInTarget_;
        inGameFadeInTarget_ = 0f;
    }

    /// <summary>楽曲の長さ (ms).</summary>
    public long GetInGamePlayTime(string musicName)
    {
        var acb = CriAtom.GetAcb(inGameCueSheet_);
        CriAtomEx.CueInfo cueInfo;
        if (acb != null && acb.GetCueInfo(musicName, out cueInfo))
        {
            return cueInfo.length;
        }
        return 0L;
    }

    /// <summary>出力遅延の計測. The sound output reports no latency of its own, so 0 ms.</summary>
    public void StartLatencyFunctionOnInGame(Action<uint> endAction)
    {
        endAction(0u);
    }

    public void InGamePlay(int startTime)
    {
        if (inGameSource_ == null)
        {
            return;
        }
        inGameSource_.startTime = startTime;
        inGameSource_.Play(inGameMusicName_);
    }

    public void InGameSeekPlay(int milliSec, bool isFadeIn)
    {
        if (inGameSource_ == null)
        {
            return;
        }
        float seVolume;
        float bgmVolume;
        GetSoundDefaultVolume(out bgmVolume, out seVolume);
        inGameSource_.Stop();
        inGameSource_.startTime = milliSec;
        inGameSource_.volume = isFadeIn ? 0f : bgmVolume;
        inGameFadeInTarget_ = isFadeIn ? bgmVolume : 0f;
        inGameSource_.Play(inGameMusicName_);
    }

    public void InGamePause(bool isPause)
    {
        if (inGameSource_ != null)
        {
            inGameSource_.Pause(isPause);
        }
    }

    public void InGameStop()
    {
        if (inGameSource_ != null)
        {
            inGameSource_.Stop();
        }
    }

    public CriAtomSource.Status GetInGameSoundPlayingStatus(string musicName)
    {
        if (inGameSource_ == null || inGameMusicName_ != musicName)
        {
            return CriAtomSource.Status.Stop;
        }
        return inGameSource_.status;
    }

    /// <summary>楽曲の再生位置 (ms).</summary>
    public long GetInGameSoundPlayingTime()
    {
        return inGameSource_ != null ? inGameSource_.time : 0L;
    }

    /// <summary>再生済みサンプルから求めた再生位置 (ms); stays at the end after play ends.</summary>
    public long GetInGameNumPlayedSamplesTime()
    {
        return GetInGameSoundPlayingTime();
    }

    public float GetInGameVolume()
    {
        return inGameSource_ != null ? inGameSource_.volume : 0f;
    }

    public void SetInGameVolume(float volume)
    {
        inGameFadeInTarget_ = 0f;
        if (inGameSource_ != null)
        {
            inGameSource_.volume = volume;
        }
    }

    public void ClearPlayingStatus()
    {
        inGameFadeInTarget_ = 0f;
    }

    /// <summary>楽曲の後片付け.</summary>
    public void EndOfInGameSound()
    {
        if (inGameSource_ != null)
        {
            inGameSource_.Stop();
            Destroy(inGameSource_.gameObject);
            inGameSource_ = null;
        }
        if (!string.IsNullOrEmpty(inGameCueSheet_))
        {
            CriAtom.RemoveCueSheet(inGameCueSheet_);
            inGameCueSheet_ = null;
        }
    }

    public void InGamePlaySE(string cueName)
    {
        se_.Play(cueName);
    }

    /// <summary>ゲーム中ボイスのcue sheetを読み込み、その番号を返す (-1: unknown cue).</summary>
    public int SetInGameVoice(string cueName)
    {
        ScriptableSoundDictionary dictionary = SoundResourceDictionary.Instance_.ssDictionary_;
        int index;
        if (dictionary == null || !dictionary.CueNameCueSheetIndexDic.TryGetValue(cueName, out index))
        {
            return -1;
        }
        string cueSheet = SoundResourceDictionary.Instance_.SoundResourcePath + dictionary.CueSheetDic[index];
        if (CriAtom.GetCueSheet(cueSheet) == null)
        {
            CriAtom.AddCueSheet(cueSheet, cueSheet + ".acb", "");
        }
        return index;
    }

    public long PlayVoiceInGame(string cueName, int cueSheetIndex, Action endAction = null)
    {
        if (cueSheetIndex < 0)
        {
            return 0L;
        }
        return PlayVoice(cueName, endAction);
    }

    public void TapPreposition()
    {
        tapSe_.ForceStopAll();
    }

    public void InGamePlayTap(string cueName)
    {
        tapSe_.Play(cueName);
    }

    public void TapEndProcessing()
    {
        tapSe_.ForceStopAll();
    }
    #endregion

    #region All
    public void NotPauseCancelForceStopAll()
    {
        bgm_.NotPauseCancelForceStopAll();
        se_.NotPauseCancelForceStopAll();
        voice_.NotPauseCancelForceStopAll();
    }

    /// <summary>全サウンドを止めてcue sheetを外す (データ削除前).</summary>
    public IEnumerator ClearSoundAll()
    {
        EndOfInGameSound();
        bgm_.ForceStopAll();
        duringDLBgm_.ForceStopAll();
        se_.ForceStopAll();
        tapSe_.ForceStopAll();
        voice_.ForceStopAll();
        bgmCueName_ = null;
        isBgmOnId_ = false;
        // The players release their cue sheets on the next frame, once the stop has taken effect.
        yield return null;
        SoundResourceDictionary.Instance_.ClearSoundDictionary();
    }
    #endregion
}
