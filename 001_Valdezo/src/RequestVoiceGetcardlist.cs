/*
 * Request payload holding card group IDs, marked so Unity's serializer keeps the array.
 */
using System;
using UnityEngine;

[Serializable]
public class RequestVoiceGetcardlist : RequestBase
{
    [SerializeField]
    public int[] CardGroupIdList;
}
