using System;

[Serializable]
public class MasterLinesAvatar {
}
