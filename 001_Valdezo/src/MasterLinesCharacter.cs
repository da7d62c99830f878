using System;

[Serializable]
public class MasterLinesCharacter {
}
