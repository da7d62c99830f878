/*
 * Plays CRI Atom cues on one GameObject and cleans them up when they finish. Play looks up the
 * cue's sheet through SoundResourceDictionary and loads the sheet if needed. It then adds one
 * CriAtomSource component per playback, lists it in SourceList and counts the sheet in
 * CuePlayCounter. Each frame, Update first runs CustumFunctionOfEachFrame for fades and then
 * collects sources that ended or stopped and aren't paused. For each one it fires the one-shot
 * callback for that cue name, destroys the component, and unloads the cue sheet once its count
 * reaches zero. Subclasses set SoundType and override the volume and fade hooks.
 */
using UnityEngine;
using System.Collections.Generic;
using Valdezo.Data;
using SoundDictionary;

public class SoundBase : MonoBehaviour
{
    public enum ContentsTypeEnum
    {
        NON,
        SOUND_SE,
        SOUND_BGM,
        SOUND_VOICE,
        SOUND_INGAME,
    }

    /// <summary>
    /// Chooses which user volume option CustumFunctionOfEachFrame targets; NON and SOUND_INGAME
    /// fall to the default branch, leaving the target volume at 0.
    /// </summary>
    public ContentsTypeEnum SoundType;

    /// <summary>
    /// One playback. FadeInTime and FadeOutTime are volume steps applied every frame, not
    /// durations, and a nonzero value means that fade is running. isNeededForRemove_ marks the
    /// entry for removal at the end of Update.
    /// </summary>
    public class SoundResource
    {
        public float FadeInTime;
        public float FadeOutTime;
        public int cue_id;
        public CriAtomSource Resource;
        public bool isNeededForRemove_ = false;
    }

    protected List<SoundResource> SourceList = new List<SoundResource>();

    protected float FadeInTime = 0;

    // 再生中CueSheetの再生回数
    // CriAtomSourceがDestroyされタイミングで発火する
    protected Dictionary<string, int> CuePlayCounter = new Dictionary<string, int>();

    //サウンドが終わった際のコールバック群
    private Dictionary<string, System.Action> DelegateSet = new Dictionary<string, System.Action>();

    /// <summary>
    /// Static, so one switch covers every instance and gates the debug logs in Update, Play and
    /// SetDefaultVolume.
    /// </summary>
    public static bool SOUND_BASE_DEBUG_PRINT = true;

    // Update is called once per frame
    public virtual void Update()
    {
        // Fades run before the end-of-playback scan, so volume changes and Stop calls made by a
        // fade this frame come before the status is read.
        CustumFunctionOfEachFrame();

        for (int i = 0; i < SourceList.Count; i++)
        {
            var status = SourceList[i].Resource.status;

            if (status == CriAtomSource.Status.PlayEnd || status == CriAtomSource.Status.Stop)
            {
                // A paused source that reports Stop stays listed so it can be resumed;
                // ForceStopAll unpauses first so that such sources do get collected.
                if (SourceList[i].Resource.IsPaused())
                {
                    continue;
                }

                // The callback fires before the count bookkeeping and only once per cue name,
                // because CallDelegate removes it after invoking.
                CallDelegate(SourceList[i].Resource.cueName);
                string cue_sheet = SourceList[i].Resource.cueSheet;
                //すでに同一のキューシートを読んでいるか
                if (CuePlayCounter.ContainsKey(cue_sheet) == false)
                {
                    Destroy(SourceList[i].Resource);
                    SourceList[i].isNeededForRemove_ = true;
                    CriAtom.RemoveCueSheet(SoundResourceDictionary.Instance_.SoundResourcePath + cue_sheet);
                    continue;
                }

                // Example: two cues from one sheet give a count of 2; the first to end leaves 1
                // and the sheet stays loaded, and the second leaves 0 and the sheet is removed.
                int counter = CuePlayCounter[cue_sheet];
                Destroy(SourceList[i].Resource);
                SourceList[i].isNeededForRemove_ = true;

                counter--;

                CuePlayCounter[cue_sheet] = counter;

                if (counter >= 1) {
                    continue;
                }

                if (SOUND_BASE_DEBUG_PRINT)
                {
                    Valdezo.Debug.Log.Debug("--- cue remove --- : " + cue_sheet + " / " + SoundType);
                }

                CuePlayCounter.Remove(cue_sheet);
                CriAtom.RemoveCueSheet(cue_sheet);
            }
        }

        // Entries are flagged inside the loop and removed afterwards, so removal can't shift the
        // indices the for loop is walking.
        SourceList.RemoveAll(x => true == x.isNeededForRemove_);
    }

    //****サウンド再生****//
    public virtual long Play(string cue_name, bool loop_flg = false)
    {
        // Returns the cue's length from its CueInfo, or 0 when the cue name has no sheet in the
        // dictionary, the .acb file is missing, or the acb can't be fetched.
        string path = SoundResourceDictionary.Instance_.SoundResourcePath;
        string cue_sheet = SoundResourceDictionary.Instance_.GetCueSheetOnCueName(cue_name);

        if (string.IsNullOrEmpty(cue_sheet))
        {
            return 0L;
        }

        SoundResource Sound = new SoundResource();
        Sound.Resource = gameObject.AddComponent<CriAtomSource>();

        if (Sound.Resource == null)
        {
            return 0L;
        }

        // The full path is the key for the loaded sheet, the CuePlayCounter entry and the source's
        // cueSheet, so Update can find all three from the source.
        string setCueSheetPath = path + cue_sheet;
        //AddCueSheetされていない場合にはAddしている
        if (CriAtom.GetCueSheet(setCueSheetPath) == null)
        {
            var cueSheetFullPath = setCueSheetPath + ".acb";
            var isExistsAcb = Valdezo.Utility.FileUtility.IsFileExists(cueSheetFullPath);
            if (isExistsAcb)
            {
                // Registered with no awb file, only the .acb.
                CriAtom.AddCueSheet(setCueSheetPath, cueSheetFullPath, "", null);
            }
            else
            {
                Dbg.Error(cueSheetFullPath + " is not Exist... But AddingCueSheet");
                return 0L;
            }
        }

        //CueSheetIDのカウント
        RegistCueCounter(setCueSheetPath);

        //デフォルトボリュームをセットする
        SetDefaultVolume(Sound.Resource);

        // The sheet is set before Play so the source resolves the cue inside that sheet.
        Sound.Resource.cueSheet = setCueSheetPath;

        // A new component is created on every call, so a call without loop_flg keeps the
        // component's default loop setting.
        if (loop_flg == true)
        {
            Sound.Resource.loop = true;
        }

        Sound.Resource.Play(cue_name);
        // Pause, Stop and the end-of-playback callback all match sources by this cueName.
        Sound.Resource.cueName = cue_name;

        SourceList.Add(Sound);

        if (SOUND_BASE_DEBUG_PRINT)
        {
            Valdezo.Debug.Log.Debug("--- Sound Play --- : " + cue_name + " / type : " + SoundType);
        }

        CriAtomEx.CueInfo cue_info_tmp = new CriAtomEx.CueInfo();
        var acb_tmp = CriAtom.GetAcb(setCueSheetPath);
        if (acb_tmp == null)
        {
            Dbg.Error("acb is NULL: "+ setCueSheetPath);
            return 0L;
        }
        acb_tmp.GetCueInfo(cue_name, out cue_info_tmp);
        return cue_info_tmp.length;
    }

    /// <summary>
    /// The base sets full volume; fade-in in CustumFunctionOfEachFrame clamps the volume to the
    /// option-derived target once it reaches it.
    /// </summary>
    protected virtual void SetDefaultVolume(CriAtomSource resource)
    {
        resource.volume = 1.0f;

        if (SOUND_BASE_DEBUG_PRINT)
        {
            Valdezo.Debug.Log.Debug( "<color=red>Set Base Defoult Volume in SoundBase </color>");
        }
    }

    /// <summary>
    /// Toggles every source with this cue name, so a second call resumes what the first paused.
    /// </summary>
    public void Pause(string cue_name)
    {
        foreach (SoundResource S in SourceList)
        {
            if (S.Resource.cueName == cue_name)
            {
                // ポーズにしていなければポーズにする
                if (S.Resource.IsPaused() == false)
                {
                    S.Resource.Pause(true);
                }
                else
                {
                    // ポーズになっていればポーズを解除する
                    S.Resource.Pause(false);
                }
            }
        }
    }

    public void Pause(bool is_pause)
    {
        foreach (SoundResource S in SourceList)
        {
            S.Resource.Pause(is_pause);
        }
    }

    /// <summary>
    /// The break stops only the first entry in SourceList; an empty list does nothing.
    /// </summary>
    public void Stop()
    {
        foreach (SoundResource S in SourceList)
        {
            S.Resource.Stop();
            break;
        }
    }

    //フェードアウトも含めて完全に止める効果音などに使用
    public void Stop(string cue_name)
    {
        foreach (SoundResource S in SourceList)
        {
            if (S.Resource.cueName == cue_name)
            {
                S.Resource.Stop();
                return;
            }
        }
    }

    /// <summary>
    /// Pauseじゃないものすべてを止める
    /// </summary>
    public void NotPauseCancelForceStopAll()
    {
        foreach (SoundResource S in SourceList)
        {
            S.Resource.Stop();
        }
    }

    public virtual void ForceStopAll()
    {
        foreach (SoundResource S in SourceList)
        {
            S.Resource.Pause(false);
            S.Resource.Stop();
        }
    }

    /// <summary>
    /// Counts entries that have ended but haven't yet been collected by Update.
    /// </summary>
    public virtual int PlayCount()
    {
        return SourceList.Count;
    }

    //再生中のCueSheetのカウントをする
    protected void RegistCueCounter(string cue_sheet)
    {
        if (CuePlayCounter.ContainsKey(cue_sheet) == true)
        {
            int CuePlayCount = CuePlayCounter[cue_sheet];
            CuePlayCounter[cue_sheet] = CuePlayCount + 1;
        }
        else
        {
            CuePlayCounter.Add(cue_sheet, 1);
        }
    }

    /// <summary>
    /// Reads a cue's length without playing it. If CuePlayCounter has no entry for the sheet, the
    /// sheet is loaded only for this lookup and removed again. Returns 0 when the acb or the cue
    /// info is missing.
    /// </summary>
    public virtual long GetPlayTime(string cue_name)
    {
        string path = SoundResourceDictionary.Instance_.SoundResourcePath;
        string cue_sheet = SoundResourceDictionary.Instance_.GetCueSheetOnCueName(cue_name);

        bool is_cue_sheet_readed = false;

        long time = 0;

        if (CuePlayCounter.ContainsKey(path + cue_sheet) == false)
        {
            CriAtom.AddCueSheet(path + cue_sheet, path + cue_sheet + ".acb", "");
        }
        else
        {
            is_cue_sheet_readed = true;
        }

        var acb = CriAtom.GetAcb(path + cue_sheet);

        CriAtomEx.CueInfo cue_info;
        if (acb != null && acb.GetCueInfo(cue_name, out cue_info))
        {
            CriAtom.RemoveCueSheet(cue_sheet);
            time = cue_info.length;
        }

        if (is_cue_sheet_readed == false)
        {
            CriAtom.RemoveCueSheet(path + cue_sheet);
        }

        return time;
    }

    /// <summary>
    /// Only one callback per cue name; later registrations are ignored until the first fires or
    /// ClearDelegate runs.
    /// </summary>
    public void SetDelegate(string cue_name, System.Action callback)
    {
        if (cue_name == null || callback == null)
        {
            Valdezo.Debug.Log.Debug("Can not Delegate Set. Nothing cue name or delegate... : " + cue_name);
            return;
        }

        if (DelegateSet.ContainsKey(cue_name))
        {
            Valdezo.Debug.Log.Debug("Can not Delegate Set. Already regist delegate. cue_name : " + cue_name);
            return;
        }

        DelegateSet.Add(cue_name, callback);
    }

    protected virtual void CallDelegate(string cue_name)
    {
        if (DelegateSet.ContainsKey(cue_name) == false)
        {
            return;
        }

        DelegateSet[cue_name]();

        DelegateSet.Remove(cue_name);
    }

    //登録されているデリゲートを削除する。
    public virtual void ClearDelegate()
    {
        DelegateSet.Clear();
    }

    //フェードイン時間
    public void SetFadeInTime(float in_time)
    {
        FadeInTime = in_time;
    }

    //フェードアウト時間
    public virtual void SetFadeOutTime(float out_time)
    {
        if (SourceList.Count == 0)
        {
            return;
        }

        foreach (SoundResource S in SourceList)
        {
            if (S.FadeOutTime == 0)
            {
                S.FadeOutTime = out_time;
            }
        }
    }

    //一フレームごとに呼ばれる関数
    protected virtual void CustumFunctionOfEachFrame()
    {
        // Example: a BGM option of 80 gives 80 / 100 * 0.56 = 0.448 as the target volume.
        float SoundVol = 0;

        switch (SoundType)
        {           
            case ContentsTypeEnum.SOUND_BGM:
                SoundVol = DataManager.UserPreference.OptionBgmVolume / 100f * 0.56f;
                break;

            case ContentsTypeEnum.SOUND_SE:
                SoundVol = DataManager.UserPreference.OptionSeVolume / 100f * 0.71f;
                break;

            case ContentsTypeEnum.SOUND_VOICE:
                SoundVol = DataManager.UserPreference.OptionVoiceVolume / 100f;
                break;

            default:
                Valdezo.Debug.Log.Debug("Can Not Use Contents Type : " + SoundType);
                break;
        }

        foreach (SoundResource S in SourceList)
        {
            if (S.FadeInTime != 0)
            {
                // The step is scaled by Time.deltaTime / 0.0166, so a step of 0.01 adds 0.01 at
                // deltaTime 0.0166 and 0.02 at 0.0332.
                S.Resource.volume += S.FadeInTime * (Time.deltaTime / 0.0166f);

                if (S.Resource.volume >= SoundVol)
                {
                    S.Resource.volume = SoundVol;
                    S.FadeInTime = 0;
                }
            }
            else if (S.FadeOutTime != 0)
            {
                S.Resource.volume -= S.FadeOutTime * (Time.deltaTime / 0.0166f);

                // A fade-out reaching 0 clamps the volume and stops the source, which Update then
                // collects.
                if (S.Resource.volume <= 0)
                {
                    S.Resource.volume = 0;
                    S.Resource.Stop();
                    S.FadeOutTime = 0;
                }
            }
        }
    }
}
