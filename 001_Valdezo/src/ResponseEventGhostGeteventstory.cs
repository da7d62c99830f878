/*
 * Builds the response model for the ghost event story fetch. The constructor decodes each
 * byte-array key to a string, wraps the event dictionary in a ValdezoEvent, and turns the story
 * array into a list of ValdezoEventStory in array order. Everything else goes to SetProperty
 * unchanged.
 */
using System;
using System.Collections.Generic;

using Valdezo.Utility;

/// <summary>
/// イベントゴーストストーリーマスタ取得 ResponseEvent_Ghost_GetEventStory
/// </summary>
[Serializable]
public class ResponseEventGhostGeteventstory : BaseModel<ResponseEventGhostGeteventstory>
{





    #region レスポンス
    /// <summary>
    /// アルトイベント情報
    /// </summary>
    [UnityEngine.SerializeField]
    ValdezoEvent valdezoEvent;

    /// <summary>
    /// アルトイベントストーリー情報
    /// </summary>
    [UnityEngine.SerializeField]
    List<ValdezoEventStory> valdezoEventStoryList;

    #endregion レスポンス

    public ResponseEventGhostGeteventstory(Dictionary<object, object> param = null)
    {
        // A null argument leaves both fields null.
        if (param == null) return;

        foreach (var data in param)
        {
            string key = ConvertUtility.ConvertByteToStringEncode(data.Key as byte[]);
            if (key == "ValdezoEvent")
            {
                ValdezoEvent aValdezoEvent = new ValdezoEvent(data.Value as Dictionary<object, object>);
                SetProperty(key, aValdezoEvent);

            }
            else if (key == "ValdezoEventStory")
            {
                List<ValdezoEventStory> aValdezoEventStoryList = new List<ValdezoEventStory> { };
                // The value is expected to be an object array of dictionaries; an empty array
                // yields an empty list rather than null.
                object[] list = data.Value as object[];
                foreach (object entry in list)
                {
                    aValdezoEventStoryList.Add(new ValdezoEventStory(entry as Dictionary<object, object>));
                }
                // The key matches the property name ValdezoEventStory, not the List-suffixed
                // field.
                SetProperty(key, aValdezoEventStoryList);

            }
            else
            {
                // Unrecognised keys reach SetProperty with the raw decoded value.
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

    public List<ValdezoEventStory> ValdezoEventStory
    {
        get { return this.valdezoEventStoryList; }
        set { valdezoEventStoryList = value; }
    }
    #endregion Reaponseプロパティ

}
