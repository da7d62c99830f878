/*
 * Holds one challenge stage's master row and fills it the same way as the other event models. Each
 * entry of an unpacked map has its byte-array key turned into a string and goes, with its value,
 * to the base model's SetProperty. The properties only pass values to and from their fields, with
 * no range checks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Utility;

/// <summary>
/// One challenge stage of a ghost event.
/// </summary>
[Serializable]
public class ValdezoEventChallengeMaster : BaseModel<ValdezoEventChallengeMaster>
{
    #region Variable
    [SerializeField]
    private int challengeId;
    [SerializeField]
    private int difficulty;
    [SerializeField]
    private string stageTitle;
    [SerializeField]
    private string backGroundFileName;
    [SerializeField]
    private int bonusRate;
    [SerializeField]
    private int bonusRateLoss;
    [SerializeField]
    private int countDownTime;
    #endregion Variable

    public ValdezoEventChallengeMaster(Dictionary<object, object> param = null)
    {
        // With a null map the row keeps its defaults: 0 for the numbers, null for StageTitle and
        // BackGroundFileName.
        if (param == null) return;
        foreach (var pair in param)
        {
            // The as cast yields null for a key that is not a byte array, and that null is what
            // the converter receives.
            var key = ConvertUtility.ConvertByteToStringEncode(pair.Key as byte[]);
            SetProperty(key, pair.Value);
        }
    }

    public int ChallengeId
    {
        set { challengeId = value; }
        get { return challengeId; }
    }
    public int Difficulty
    {
        set { difficulty = value; }
        get { return difficulty; }
    }
    public string StageTitle
    {
        set { stageTitle = value; }
        get { return stageTitle; }
    }
    public string BackGroundFileName
    {
        set { backGroundFileName = value; }
        get { return backGroundFileName; }
    }
    public int BonusRate
    {
        set { bonusRate = value; }
        get { return bonusRate; }
    }
    public int BonusRateLoss
    {
        set { bonusRateLoss = value; }
        get { return bonusRateLoss; }
    }
    public int CountDownTime
    {
        set { countDownTime = value; }
        get { return countDownTime; }
    }
}
