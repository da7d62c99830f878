using System.Collections;
using Valdezo.Scene;

/// <summary>
/// The theater scene's top, where a debug script (ScriptFile.StartDebug) and, by default, a story or an episode go
/// when they end; the display's settings (the centre girl shown, its music) come from DisplayStatusConst.
/// </summary>
public class TheaterTopDisplay : DisplayBase {
    #region Class Override Property
    protected override GameManager.Displays Displays_ {
        get { return GameManager.Displays.TheaterTop; }
    }
    #endregion
    #region Class Method
    public override IEnumerator OnActivateStart() {
        yield break;
    }

    public override IEnumerator OnActivateComplete() {
        yield break;
    }

    public override IEnumerator OnDeactivateStart() {
        yield break;
    }

    public override IEnumerator OnDeactivateComplete() {
        yield break;
    }
    #endregion
}
