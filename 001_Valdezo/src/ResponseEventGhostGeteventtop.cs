/*
 * Builds the response model for the ghost event's initial top data from a dictionary whose keys
 * are byte arrays. The constructor decodes each key and builds a ValdezoEvent from the event
 * dictionary. Each of six known array-valued keys becomes a typed list, with one model constructed
 * per element in order, and each result goes to SetProperty under its key. Integer values, such as
 * the stored counts, rank, status flags and multiplier, are not special-cased and reach
 * SetProperty as they arrive. Properties expose the fields with plain getters and setters.
 */
using System;
using System.Collections.Generic;

using Valdezo.Utility;

/// <summary>
/// イベントゴースト初期情報取得 ResponseEvent_Ghost_GetEventTop
/// </summary>
[Serializable]
public class ResponseEventGhostGeteventtop : BaseModel<ResponseEventGhostGeteventtop>
{





    #region レスポンス
    /// <summary>
    /// アルトイベント情報
    /// </summary>
    [UnityEngine.SerializeField]
    ValdezoEvent valdezoEvent;

    /// <summary>
    /// アルトイベントキャラクター情報
    /// </summary>
    [UnityEngine.SerializeField]
    List<ValdezoEventCharacter> valdezoEventCharacterList;

    /// <summary>
    /// アルトイベントキャラクター情報蓄積済み数
    /// </summary>
    [UnityEngine.SerializeField]
    int valdezoEventCharacterCount;

    /// <summary>
    /// アルトイベントコスチューム情報
    /// </summary>
    [UnityEngine.SerializeField]
    List<ValdezoEventCostume> valdezoEventCostumeList;

    /// <summary>
    /// アルトイベントコスチューム情報蓄積済み数
    /// </summary>
    [UnityEngine.SerializeField]
    int valdezoEventCostumeCount;

    /// <summary>
    /// アルトイベント協力者ランキング
    /// </summary>
    [UnityEngine.SerializeField]
    int valdezoEventMyRank;

    /// <summary>
    /// アルトイベントストーリー情報
    /// </summary>
    [UnityEngine.SerializeField]
    List<ValdezoEventStory> valdezoEventStoryList;

    /// <summary>
    /// アルトイベント報酬ALL情報
    /// </summary>
    [UnityEngine.SerializeField]
    List<ValdezoEventRewardAll> valdezoEventRewardAllList;


    /// <summary>
    /// アルトイベント報酬ソート情報
    /// </summary>
    [UnityEngine.SerializeField]
    List<ValdezoEventRewardSort> valdezoEventRewardSortList;

    /// <summary>
    /// アルトイベント支払情報
    /// </summary>
    [UnityEngine.SerializeField]
    List<ValdezoEventNeedLpList> valdezoEventNeedLpList;

    /// <summary>
    /// アルトイベントゲーム実施状態
    /// "0：非チェック状態：1：チェック済"
    /// </summary>
    [UnityEngine.SerializeField]
    int valdezoEventGameStatus;

    /// <summary>
    /// アルトイベントスコア有効値
    /// </summary>
    [UnityEngine.SerializeField]
    int valdezoEventDoublePlayMultiple;

    /// <summary>
    /// アルトイベントリワード表示状態
    /// "0：非チェック状態：1：チェック済"
    /// </summary>
    [UnityEngine.SerializeField]
    int valdezoEventRewardDisplayStatus;

    #endregion レスポンス

    /// <summary>
    /// Entries are processed independently, so their order in the dictionary does not matter; a
    /// known key absent from the payload is simply never passed to SetProperty by this constructor.
    /// </summary>
    public ResponseEventGhostGeteventtop(Dictionary<object, object> param = null)
    {
        // Returning early on null skips every assignment made here, so lists stay null and
        // integers stay 0.
        if (param == null) return;

        foreach (var data in param)
        {
            // Comparison is ordinal and case-sensitive, so the branches below fire only for these
            // exact spellings.
            string key = ConvertUtility.ConvertByteToStringEncode(data.Key as byte[]);
            if (key == "ValdezoEvent")
            {
                ValdezoEvent aValdezoEvent = new ValdezoEvent(data.Value as Dictionary<object, object>);
                SetProperty(key, aValdezoEvent);

            }
            else if (key == "ValdezoEventCharacter")
            {
                List<ValdezoEventCharacter> aValdezoEventCharacterList = new List<ValdezoEventCharacter> { };
                // Every array branch below follows this pattern: the value must be an object
                // array, and an empty array yields an empty list, for example zero characters
                // gives a list with Count 0.
                object[] list = data.Value as object[];
                foreach (object entry in list)
                {
                    // An element that is not a dictionary reaches the ValdezoEventCharacter
                    // constructor as null.
                    aValdezoEventCharacterList.Add(new ValdezoEventCharacter(entry as Dictionary<object, object>));
                }
                // The key equals the property name ValdezoEventCharacter; the field behind it is
                // valdezoEventCharacterList.
                SetProperty(key, aValdezoEventCharacterList);

            }
            else if (key == "ValdezoEventCostume")
            {
                List<ValdezoEventCostume> aValdezoEventCostumeList = new List<ValdezoEventCostume> { };
                object[] list = data.Value as object[];
                foreach (object entry in list)
                {
                    // Costume elements keep their wire order in the resulting list.
                    aValdezoEventCostumeList.Add(new ValdezoEventCostume(entry as Dictionary<object, object>));
                }
                SetProperty(key, aValdezoEventCostumeList);

            }
            else if (key == "ValdezoEventStory")
            {
                List<ValdezoEventStory> aValdezoEventStoryList = new List<ValdezoEventStory> { };
                object[] list = data.Value as object[];
                foreach (object entry in list)
                {
                    // Story entries are parsed the same way as in the story fetch response, into
                    // ValdezoEventStory models.
                    aValdezoEventStoryList.Add(new ValdezoEventStory(entry as Dictionary<object, object>));
                }
                SetProperty(key, aValdezoEventStoryList);

            }
            else if (key == "ValdezoEventRewardAll")
            {
                List<ValdezoEventRewardAll> aValdezoEventRewardAllList = new List<ValdezoEventRewardAll> { };
                object[] list = data.Value as object[];
                foreach (object entry in list)
                {
                    // RewardAll and RewardSort are parsed into separate lists with separate model
                    // types; nothing here sorts one or links it to the other.
                    aValdezoEventRewardAllList.Add(new ValdezoEventRewardAll(entry as Dictionary<object, object>));
                }
                SetProperty(key, aValdezoEventRewardAllList);

            }
            else if (key == "ValdezoEventRewardSort")
            {
                List<ValdezoEventRewardSort> aValdezoEventRewardSortList = new List<ValdezoEventRewardSort> { };
                object[] list = data.Value as object[];
                foreach (object entry in list)
                {
                    aValdezoEventRewardSortList.Add(new ValdezoEventRewardSort(entry as Dictionary<object, object>));
                }
                SetProperty(key, aValdezoEventRewardSortList);

            }
            else if (key == "ValdezoEventNeedLpList")
            {
                // The wire key already ends in "List", and each element is itself an
                // ValdezoEventNeedLpList model.
                List<ValdezoEventNeedLpList> aValdezoEventNeedLpList = new List<ValdezoEventNeedLpList> { };
                // For this key the property and field names match the key apart from the first
                // letter's case, unlike the other list keys here.
                object[] list = data.Value as object[];
                foreach (object entry in list)
                {
                    aValdezoEventNeedLpList.Add(new ValdezoEventNeedLpList(entry as Dictionary<object, object>));
                }
                SetProperty(key, aValdezoEventNeedLpList);

            }
            else
            {
                // Scalar keys such as ValdezoEventCharacterCount and ValdezoEventGameStatus land
                // here and are passed through without conversion to int.
                SetProperty(key, data.Value);
            }
        }
    }

    #region Reaponseプロパティ
    public ValdezoEvent ValdezoEvent
    {
        get { return this.valdezoEvent; }
        set { valdezoEvent = value; }
    }

    public List<ValdezoEventCharacter> ValdezoEventCharacter
    {
        get { return this.valdezoEventCharacterList; }
        set { valdezoEventCharacterList = value; }
    }

    /// <summary>
    /// This count is its own value from the payload and is not derived from the character list, so
    /// it can differ from ValdezoEventCharacter.Count.
    /// </summary>
    public int ValdezoEventCharacterCount
    {
        get { return this.valdezoEventCharacterCount; }
        set { valdezoEventCharacterCount = value; }
    }

    public List<ValdezoEventCostume> ValdezoEventCostume
    {
        get { return this.valdezoEventCostumeList; }
        set { valdezoEventCostumeList = value; }
    }

    /// <summary>
    /// Likewise independent of the costume list's Count.
    /// </summary>
    public int ValdezoEventCostumeCount
    {
        get { return this.valdezoEventCostumeCount; }
        set { valdezoEventCostumeCount = value; }
    }

    /// <summary>
    /// Stored as received; no ranking is computed in this model.
    /// </summary>
    public int ValdezoEventMyRank
    {
        get { return this.valdezoEventMyRank; }
        set { valdezoEventMyRank = value; }
    }

    public List<ValdezoEventStory> ValdezoEventStory
    {
        get { return this.valdezoEventStoryList; }
        set { valdezoEventStoryList = value; }
    }

    public List<ValdezoEventRewardAll> ValdezoEventRewardAll
    {
        get { return this.valdezoEventRewardAllList; }
        set { valdezoEventRewardAllList = value; }
    }

    public List<ValdezoEventRewardSort> ValdezoEventRewardSort
    {
        get { return this.valdezoEventRewardSortList; }
        set { valdezoEventRewardSortList = value; }
    }

    public List<ValdezoEventNeedLpList> ValdezoEventNeedLpList
    {
        get { return this.valdezoEventNeedLpList; }
        set { valdezoEventNeedLpList = value; }
    }

    public int ValdezoEventGameStatus
    {
        get { return this.valdezoEventGameStatus; }
        set { valdezoEventGameStatus = value; }
    }

    /// <summary>
    /// Only holds the integer; nothing here applies it to any score.
    /// </summary>
    public int ValdezoEventDoublePlayMultiple
    {
        get { return this.valdezoEventDoublePlayMultiple; }
        set { valdezoEventDoublePlayMultiple = value; }
    }

    /// <summary>
    /// Uses the same 0/1 convention as the field's summary, with 0 also being the value when the
    /// key is absent.
    /// </summary>
    public int ValdezoEventRewardDisplayStatus
    {
        get { return this.valdezoEventRewardDisplayStatus; }
        set { valdezoEventRewardDisplayStatus = value; }
    }
    #endregion Reaponseプロパティ

}
