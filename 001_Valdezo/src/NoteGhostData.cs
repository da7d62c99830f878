using System;

/// <summary>
/// One note of a replay: when it was hit, the score it added and the combo after it.
/// </summary>
[Serializable]
public class NoteGhostData
{
    public float soundSec;
    public int addScore;
    public int currentCombo;
}
