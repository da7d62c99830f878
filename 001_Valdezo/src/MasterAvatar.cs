using System;

[Serializable]
public class MasterAvatar {
}
