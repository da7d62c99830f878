/*
 * Plays sound effects through CRI Atom. Each play call registers the cue sheet with CriAtom if
 * needed, adds a fresh CriAtomSource to this GameObject, scales its volume from the user's SE
 * option, starts the cue and records the source in the inherited SourceList. Cues come either by
 * numeric ID from a named sheet under the shared resource path, or by name from a
 * platform-dependent static sheet. StopStaticSE finds sources again through the cueName each play
 * stores.
 */
using UnityEngine;

/// <summary>
/// SE用
/// </summary>
public class SESound : SoundBase
{
    /// <summary>
    ///  Default Constructor
    /// </summary>
    private SESound()
    {
        SoundType = ContentsTypeEnum.SOUND_SE;
    }

    /// <summary>
    ///  デフォルトのボリュームを変更
    /// </summary>
    protected override void SetDefaultVolume(CriAtomSource resource)
    {
        float se_volume = Valdezo.Data.DataManager.UserPreference.OptionSeVolume / 100f;
        // For example, an option value of 50 gives 0.5, so the source volume becomes 0.355.
        resource.volume = se_volume * 0.71f;
    }

    public bool Play(int cue_id, string cue_sheet_name = "GF_SE")
    {
        string sound_resource_path = SoundDictionary.SoundResourceDictionary.Instance_.SoundResourcePath;
        // The sheet is added only when no sheet is registered under this name, so repeated plays
        // reuse it.
        if (CriAtom.GetCueSheet(sound_resource_path + cue_sheet_name) == null)
            CriAtom.AddCueSheet(sound_resource_path + cue_sheet_name, sound_resource_path + cue_sheet_name + ".acb", null);
        RegistCueCounter(cue_sheet_name);
        SoundResource soundResource = new SoundResource
        {
            Resource = gameObject.AddComponent<CriAtomSource>()
        };
        SetDefaultVolume(soundResource.Resource);
        soundResource.Resource.cueSheet = sound_resource_path + cue_sheet_name;
        soundResource.Resource.Play(cue_id);
        // The ID is stored as text after playing so StopStaticSE can match it; cue 12 is stored as
        // "12".
        soundResource.Resource.cueName = cue_id.ToString();
        SourceList.Add(soundResource);
        return true;
    }

    /// <summary>
    /// 静的リソースからSE
    /// </summary>
    /// <param name="cue_name"></param>
    public void PlayStaticSE(string cue_name)
    {
        string cue_sheet_path = string.Empty;

        // On Android the bundle path is used as returned, while other platforms prefix the
        // streaming assets path.
        if(Valdezo.Utility.DeviceUtility.IsAndroid() == true)
        {
            cue_sheet_path = Valdezo.Utility.FileUtility.AssetBundlePath("StaticSound");
        }
        else
        {
            cue_sheet_path = CriWare.streamingAssetsPath + "/" + Valdezo.Utility.FileUtility.AssetBundlePath("StaticSound");
        }
                                                                                                  
        if (CriAtom.GetCueSheet(cue_sheet_path) == null)
            CriAtom.AddCueSheet(cue_sheet_path, cue_sheet_path + ".acb", null);
        RegistCueCounter(cue_sheet_path);
        SoundResource soundResource = new SoundResource
        {
            Resource = gameObject.AddComponent<CriAtomSource>()
        };
        SetDefaultVolume(soundResource.Resource);
        soundResource.Resource.cueSheet = cue_sheet_path;
        soundResource.Resource.Play(cue_name);
        soundResource.Resource.cueName = cue_name;
        SourceList.Add(soundResource);
    }

    /// <summary>
    /// 静的リソースから流れているSEをストップ
    /// </summary>
    /// <param name="cue_name"></param>
    public void StopStaticSE(string cue_name)
    {
        foreach (var item in SourceList)
        {
            if (item.Resource.cueName == cue_name)
            {
                item.Resource.Stop();
                // Only the first matching source is stopped; any later source with the same cue
                // name keeps playing.
                return;
            }
        }
    }

}
