using System;
using Valdezo.Scene.InGame;

/// <summary>
/// A blow of a replay becoming ready, running or ending; state is a GhostBlowState.
/// </summary>
[Serializable]
public class BlowGhostData
{
    public float soundSec;
    public int buttonType;
    public int state;

    public BlowGhostData()
    {
    }

    public BlowGhostData(float soundSec, ButtonType buttonType, GhostBlowState state)
    {
        this.soundSec = soundSec;
        this.buttonType = (int)buttonType;
        this.state = (int)state;
    }
}
