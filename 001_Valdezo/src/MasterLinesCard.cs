using System;

[Serializable]
public class MasterLinesCard {
}
