/*
 * Lays out the tutorial draw's results when the screen activates: each entry of GachaParameter's
 * result list gets a tile instantiated from a Resources prefab under ResultBase, whose glow hides
 * while its detail popup is open. The draw-again buttons are hidden and the next button fades to
 * the home page. On deactivation every tile made is destroyed and the list cleared, so the next
 * activation starts empty.
 */
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Data;

namespace Valdezo.Scene.Gacha.GachaResultDisplay
{
    /// <summary>
    /// The cards of the tutorial's draw; the next button ends the tutorial's gacha part at home.
    /// </summary>
    public class TutorialGachaResultDisplay : GachaResultBase
    {
        private const int ROW_LENGTH = 6;
        private const float ROW_OFFSET = 309f;
        private const float ROW_MARGIN = 190f;
        private const float ROW_HEIGHT = -317f;

        [SerializeField]
        private GameObject ResultBase;

        [SerializeField]
        private UIButton nextButton_;

        private readonly List<GachaResultImageBase> cardList_ = new List<GachaResultImageBase>();

        protected override GameManager.Displays Displays_
        {
            get { return GameManager.Displays.TutorialGachaResult; }
        }

        protected override void OnActivateStart_Add()
        {
            PlayerDataOnSever = DataManager.PlayerData;
            var list = Singleton<GachaParameter>.Instance.GachaResultList;
            for (int i = 0; i < list.Count; i++)
            {
                var card = (Instantiate(Resources.Load("Prefab/GachaScene/ResultsCardImage")) as GameObject).GetComponent<GachaResultImageBase>();
                card.CachedTransform.parent = ResultBase.transform;
                card.CachedTransform.localScale = Vector3.one;
                // The first six tiles sit in one row at x = i * 309; later ones go 317 lower and
                // 190 further right, so i = 7 lands at (190 + 1 * 309, -317) = (499, -317).
                card.CachedTransform.localPosition = i < ROW_LENGTH
                    ? new Vector3(i * ROW_OFFSET, 0, 0)
                    : new Vector3(ROW_MARGIN + (i % ROW_LENGTH) * ROW_OFFSET, ROW_HEIGHT, 0);
                // The lambda captures this iteration's tile, so each one toggles its own glow: off
                // while its popup is open, on again when it closes.
                card.SetUp(list[i], isShow => card.SetEffectVisible(!isShow));
                cardList_.Add(card);
            }
            SetInActiveButton();
            EventDelegate.Set(nextButton_.onClick, () =>
            {
                MainSoundManager.Instance_.PlaySE("se_001_ok");
                GameManager.Instance_.FadeTransitionDisplay(GameManager.Displays.MyPageTop, Color.black);
            });
        }

        public override System.Collections.IEnumerator OnDeactivateComplete()
        {
            foreach (var card in cardList_)
            {
                Destroy(card.CachedGameObject);
            }
            cardList_.Clear();
            yield break;
        }
    }
}
