/*
 * Debug theater display registered as GameManager.Displays.TheaterDebug. On activation start it
 * resets the shared marquee to a single empty line and hands the serialized PictureStory component
 * to the ScriptCharacter2d singleton. It then waits for the CSV debug download coroutine, so
 * activation start does not finish until that download completes. The other lifecycle hooks do
 * nothing.
 */
using System.Collections.Generic;
using System.Collections;
using Valdezo.Data;
using Valdezo.Utility;
using PictureStory = Valdezo.Character.PictureStory;
using UnityEngine;
using Valdezo.Scene;
using Valdezo.Scene.CommonUI;
using Valdezo.EventScript;

public class TheaterDebugDisplay : DisplayBase {
    #region Class Override Property
    protected override GameManager.Displays Displays_ {
        get { return GameManager.Displays.TheaterDebug; }
    }
    #endregion
    #region Component Property
    [SerializeField] private GameObject pictureStory_;

    #endregion
    #region Class Method
    protected override void OnAwake() {
    }

    public override IEnumerator OnDeactivateStart() {
        yield break;
    }

    public override IEnumerator OnDeactivateComplete() {
        yield break;
    }

    public override IEnumerator OnActivateStart() {
        CommonUIManager.Instance_.Marquee_.setMarqueeText(new[] { string.Empty },
            new Vector4(0f, 0f, 1024f, 106f),
            new Vector3(0.75f, 0.4f, 1f),
            100f,
            768f,
            Marquee.textType.Marquee,
            Marquee.textAline.Left,
            Marquee.actionType.FadeIn,
            6,
            10,
            34
        );
        
        PictureStory ps = pictureStory_.GetComponent<PictureStory>();
        // pictureStory_ must be assigned in the inspector, and this setup happens before the
        // download begins.
        Singleton<ScriptCharacter2d>.Instance.Setup(ps);

        yield return StartCoroutine(Singleton<CsvFile>.Instance.DebugDownLoad());
        
        yield break;
    }

    public override IEnumerator OnActivateComplete() {
        yield break;
    }
    #endregion
}
