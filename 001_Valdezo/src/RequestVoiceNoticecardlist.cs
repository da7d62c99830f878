/*
 * Request payload holding card voice entries, starting as an empty array rather than null.
 */
using System;
using UnityEngine;

[Serializable]
public class RequestVoiceNoticecardlist : RequestBase
{
    [SerializeField]
    public RequestCardVoiceInfo[] CardVoiceList = new RequestCardVoiceInfo[0];
}
