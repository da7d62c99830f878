/*
 * Request payload holding a list of AvatarVoiceNoticeInfo entries on top of RequestBase.
 */
using System.Collections.Generic;

public class RequestVoiceNoticeavatarlist : RequestBase
{
    public List<AvatarVoiceNoticeInfo> AvatarVoiceNoticeList;
}
