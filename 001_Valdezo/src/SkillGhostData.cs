using System;
using Valdezo.Scene.InGame;

/// <summary>
/// A card skill of a replay starting or ending; state is a GhostSkillState.
/// </summary>
[Serializable]
public class SkillGhostData
{
    public float soundSec;
    public int buttonType;
    public int state;

    public SkillGhostData()
    {
    }

    public SkillGhostData(float soundSec, ButtonType buttonType, GhostSkillState state)
    {
        this.soundSec = soundSec;
        this.buttonType = (int)buttonType;
        this.state = (int)state;
    }
}
