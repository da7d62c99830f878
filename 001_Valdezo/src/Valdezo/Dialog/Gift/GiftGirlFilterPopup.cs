/*
 * A filter popup whose checkmark sprites hold its selection state, in three groups: attribute (an
 * "all" mark and five colors), rarity (an "all" mark and four grades) and kind (an "all" mark plus
 * lesson-only and not-lesson-only). In each group the "all" mark excludes the specific marks.
 * Pressing "all" clears the specifics, pressing a specific clears "all", and unchecking the last
 * specific turns "all" back on through the Check*Empty helpers. The two CheckMarkSet overloads
 * seed the marks before use. One takes a single-choice FilterState_Girl and also copies it into
 * attribute_, rarity_ and isLessonOnly_. The other takes a GiftParameter whose lists may hold
 * several choices per group. The button handlers change only the sprites' active state and never
 * write those fields.
 */
using UnityEngine;
using Valdezo.Scene.Gift;

namespace Valdezo.Dialog.Gift
{
    public class GiftGirlFilterPopup : BaseDialog
    {
        //フィルタOKボタン
        public UIButton okButton_;
        //フィルタ条件
        public GiftParameter giftGirlParameter_;

        //属性
        public UISprite allAttributeCheck_;
        /// <summary>
        /// The five color marks can be on together through their buttons; each is exclusive only
        /// with allAttributeCheck_.
        /// </summary>
        public UISprite pinkAttributeCheck_;
        public UISprite orangeAttributeCheck_;
        public UISprite yellowAttributeCheck_;
        public UISprite greenAttributeCheck_;
        public UISprite blueAttributeCheck_;
        //レアリティ
        public UISprite allRarityCheck_;
        /// <summary>
        /// Rarity marks follow the same rule: any mix of the four grades, or allRarityCheck_ alone.
        /// </summary>
        public UISprite normalCheck_;
        public UISprite rareCheck_;
        public UISprite srareCheck_;
        public UISprite ssrareCheck_;
        //種類
        public UISprite allKindCheck_;
        /// <summary>
        /// Through their buttons both of these can be on at once; only allKindCheck_ excludes them.
        /// </summary>
        public UISprite lessonOnlyCheck_;
        public UISprite notLessonOnlyCheck_;
        //条件
        public GiftTopDisplay.FilterCondition_Attribute attribute_;
        public GiftTopDisplay.FilterCondition_Rarity rarity_;
        public GiftTopDisplay.FilterCondition_IsLessonOnly isLessonOnly_;

        /// <summary>
        /// The caller's callback is wrapped so a null complete is tolerated by the ?.Invoke; the
        /// remaining arguments are passed through fixed.
        /// </summary>
        public void OpenDialog(System.Action complete)
        {
            base.OpenDialog(() => { complete?.Invoke(); }, null, false);
        }

        public void OnCloseButton()
        {
            // The close sound is played before CloseDialog so it starts while the popup is still
            // up.
            MainSoundManager.Instance_.PlaySE(SeConst.PopupClose, null);
            CloseDialog(null, null, false);
        }

        /// <summary>
        /// Choosing "all" forces a single-mark state for the group regardless of what was checked;
        /// it is not a toggle, so pressing it again keeps it on.
        /// </summary>
        public void OnAllAttributeButton()
        {
            // Each handler plays the selection sound first, whether or not the state ends up
            // changing.
            MainSoundManager.Instance_.PlaySE(SeConst.Selection, null);
            allAttributeCheck_.gameObject.SetActive(true);
            pinkAttributeCheck_.gameObject.SetActive(false);
            orangeAttributeCheck_.gameObject.SetActive(false);
            yellowAttributeCheck_.gameObject.SetActive(false);
            greenAttributeCheck_.gameObject.SetActive(false);
            blueAttributeCheck_.gameObject.SetActive(false);
        }

        /// <summary>
        /// Toggle pattern shared by every specific button: the sprite's activeSelf is the stored
        /// selection, so the branch reads it and flips it.
        /// </summary>
        public void OnPinkButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Selection, null);
            if(pinkAttributeCheck_.gameObject.activeSelf)
            {
                pinkAttributeCheck_.gameObject.SetActive(false);
                // Unchecking may leave the group with no mark; the helper re-checks "all" in that
                // case, e.g. pink alone on, press pink, then "all" comes back on.
                CheckAttributeEmpty();
            }
            else
            {
                // Turning a specific color on must clear "all", since the two are exclusive; the
                // other colors stay as they were, so pink then orange leaves both on.
                allAttributeCheck_.gameObject.SetActive(false);
                pinkAttributeCheck_.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Same toggle as pink, for the orange mark.
        /// </summary>
        public void OnOrangeButton()
        {
             MainSoundManager.Instance_.PlaySE(SeConst.Selection, null);
             if(orangeAttributeCheck_.gameObject.activeSelf)
            {
                orangeAttributeCheck_.gameObject.SetActive(false);
                CheckAttributeEmpty();
            }
            else
            {
                allAttributeCheck_.gameObject.SetActive(false);
                orangeAttributeCheck_.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Same toggle for yellow.
        /// </summary>
        public void OnYellowButton()
        {
             MainSoundManager.Instance_.PlaySE(SeConst.Selection, null);
             if(yellowAttributeCheck_.gameObject.activeSelf)
            {
                yellowAttributeCheck_.gameObject.SetActive(false);
                CheckAttributeEmpty();
            }
            else
            {
                // Here the specific mark is set before "all" is cleared; the two are separate
                // objects, so the order does not change the result.
                yellowAttributeCheck_.gameObject.SetActive(true);
                allAttributeCheck_.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Same toggle for green.
        /// </summary>
        public void OnGreenButton()
        {
             MainSoundManager.Instance_.PlaySE(SeConst.Selection, null);
             if(greenAttributeCheck_.gameObject.activeSelf)
            {
                greenAttributeCheck_.gameObject.SetActive(false);
                CheckAttributeEmpty();
            }
            else
            {
                greenAttributeCheck_.gameObject.SetActive(true);
                allAttributeCheck_.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Same toggle for blue.
        /// </summary>
        public void OnBlueButton()
        {
             MainSoundManager.Instance_.PlaySE(SeConst.Selection, null);
             if(blueAttributeCheck_.gameObject.activeSelf)
            {
                blueAttributeCheck_.gameObject.SetActive(false);
                CheckAttributeEmpty();
            }
            else
            {
                blueAttributeCheck_.gameObject.SetActive(true);
                allAttributeCheck_.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Rarity counterpart of OnAllAttributeButton: the four grade marks are cleared and only
        /// allRarityCheck_ stays on.
        /// </summary>
        public void OnAllRarityButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Selection, null);
            allRarityCheck_.gameObject.SetActive(true);
            normalCheck_.gameObject.SetActive(false);
            rareCheck_.gameObject.SetActive(false);
            srareCheck_.gameObject.SetActive(false);
            ssrareCheck_.gameObject.SetActive(false);
        }

        /// <summary>
        /// Toggle for the normal grade; the rarity group uses CheckRarityEmpty as its fallback to
        /// "all".
        /// </summary>
        public void OnNButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Selection, null);
            if(normalCheck_.gameObject.activeSelf)
            {
                normalCheck_.gameObject.SetActive(false);
                CheckRarityEmpty();
            }
            else
            {
                normalCheck_.gameObject.SetActive(true);
                allRarityCheck_.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Same toggle for the rare grade.
        /// </summary>
        public void OnRButton()
        {
             MainSoundManager.Instance_.PlaySE(SeConst.Selection, null);
             if(rareCheck_.gameObject.activeSelf)
            {
                rareCheck_.gameObject.SetActive(false);
                CheckRarityEmpty();
            }
            else
            {
                rareCheck_.gameObject.SetActive(true);
                allRarityCheck_.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Same toggle for the SR grade.
        /// </summary>
        public void OnSRButton()
        {
             MainSoundManager.Instance_.PlaySE(SeConst.Selection, null);
             if(srareCheck_.gameObject.activeSelf)
            {
                srareCheck_.gameObject.SetActive(false);
                CheckRarityEmpty();
            }
            else
            {
                srareCheck_.gameObject.SetActive(true);
                allRarityCheck_.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Same toggle for the SSR grade.
        /// </summary>
        public void OnSSRButton()
        {
             MainSoundManager.Instance_.PlaySE(SeConst.Selection, null);
             if(ssrareCheck_.gameObject.activeSelf)
            {
                ssrareCheck_.gameObject.SetActive(false);
                CheckRarityEmpty();
            }
            else
            {
                ssrareCheck_.gameObject.SetActive(true);
                allRarityCheck_.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Kind counterpart of the "all" handlers: both specific kind marks are turned off.
        /// </summary>
        public void OnAllKindButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Selection, null);
            allKindCheck_.gameObject.SetActive(true);
            lessonOnlyCheck_.gameObject.SetActive(false);
            notLessonOnlyCheck_.gameObject.SetActive(false);
        }

        /// <summary>
        /// Toggle for lesson-only; unchecking it while not-lesson-only is also off brings back
        /// allKindCheck_.
        /// </summary>
        public void OnLessonOnlyButton()
        {
            MainSoundManager.Instance_.PlaySE(SeConst.Selection, null);
            if(lessonOnlyCheck_.gameObject.activeSelf)
            {
                lessonOnlyCheck_.gameObject.SetActive(false);
                CheckLessonEmpty();
            }
            else
            {
                allKindCheck_.gameObject.SetActive(false);
                lessonOnlyCheck_.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Toggle for not-lesson-only, symmetric with OnLessonOnlyButton.
        /// </summary>
        public void OnNotLessonOnlyButton()
        {
             MainSoundManager.Instance_.PlaySE(SeConst.Selection, null);
             if(notLessonOnlyCheck_.gameObject.activeSelf)
            {
                notLessonOnlyCheck_.gameObject.SetActive(false);
                CheckLessonEmpty();
            }
            else
            {
                allKindCheck_.gameObject.SetActive(false);
                notLessonOnlyCheck_.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Seeds the marks from a single-choice state, so each group ends with exactly one mark on
        /// for any listed enum value.
        /// </summary>
        public void CheckMarkSet(GiftTopDisplay.FilterState_Girl condition)
        {
            // The condition is also kept in fields here; the handlers below this method never
            // update them.
            attribute_ = condition.attribute;
            rarity_ = condition.rarity;
            isLessonOnly_ = condition.isLessonOnly;
            // 属性
            switch(condition.attribute)
            {
                // Each case sets every mark in the group explicitly, so any earlier mix of marks
                // is overwritten rather than merged.
                case GiftTopDisplay.FilterCondition_Attribute.All:
                    allAttributeCheck_.gameObject.SetActive(true);
                    pinkAttributeCheck_.gameObject.SetActive(false);
                    orangeAttributeCheck_.gameObject.SetActive(false);
                    yellowAttributeCheck_.gameObject.SetActive(false);
                    greenAttributeCheck_.gameObject.SetActive(false);
                    blueAttributeCheck_.gameObject.SetActive(false);
                    break;
                case GiftTopDisplay.FilterCondition_Attribute.Pink:
                    allAttributeCheck_.gameObject.SetActive(false);
                    pinkAttributeCheck_.gameObject.SetActive(true);
                    orangeAttributeCheck_.gameObject.SetActive(false);
                    yellowAttributeCheck_.gameObject.SetActive(false);
                    greenAttributeCheck_.gameObject.SetActive(false);
                    blueAttributeCheck_.gameObject.SetActive(false);
                    break;
                case GiftTopDisplay.FilterCondition_Attribute.Orange:
                    allAttributeCheck_.gameObject.SetActive(false);
                    pinkAttributeCheck_.gameObject.SetActive(false);
                    orangeAttributeCheck_.gameObject.SetActive(true);
                    yellowAttributeCheck_.gameObject.SetActive(false);
                    greenAttributeCheck_.gameObject.SetActive(false);
                    blueAttributeCheck_.gameObject.SetActive(false);
                    break;
                case GiftTopDisplay.FilterCondition_Attribute.Yellow:
                    allAttributeCheck_.gameObject.SetActive(false);
                    pinkAttributeCheck_.gameObject.SetActive(false);
                    orangeAttributeCheck_.gameObject.SetActive(false);
                    yellowAttributeCheck_.gameObject.SetActive(true);
                    greenAttributeCheck_.gameObject.SetActive(false);
                    blueAttributeCheck_.gameObject.SetActive(false);
                    break;
                case GiftTopDisplay.FilterCondition_Attribute.Green:
                    allAttributeCheck_.gameObject.SetActive(false);
                    pinkAttributeCheck_.gameObject.SetActive(false);
                    orangeAttributeCheck_.gameObject.SetActive(false);
                    yellowAttributeCheck_.gameObject.SetActive(false);
                    greenAttributeCheck_.gameObject.SetActive(true);
                    blueAttributeCheck_.gameObject.SetActive(false);
                    break;
                case GiftTopDisplay.FilterCondition_Attribute.Blue:
                    allAttributeCheck_.gameObject.SetActive(false);
                    pinkAttributeCheck_.gameObject.SetActive(false);
                    orangeAttributeCheck_.gameObject.SetActive(false);
                    yellowAttributeCheck_.gameObject.SetActive(false);
                    greenAttributeCheck_.gameObject.SetActive(false);
                    blueAttributeCheck_.gameObject.SetActive(true);
                    break;
                // A value not listed leaves this group's marks exactly as they were before the
                // call.
                default:
                    break;
            }
            // レアリティ
            switch(condition.rarity)
            {
                case GiftTopDisplay.FilterCondition_Rarity.All:
                    allRarityCheck_.gameObject.SetActive(true);
                    normalCheck_.gameObject.SetActive(false);
                    rareCheck_.gameObject.SetActive(false);
                    srareCheck_.gameObject.SetActive(false);
                    ssrareCheck_.gameObject.SetActive(false);
                    break;
                // The case order differs from the attribute switch, but each case sets all five
                // rarity marks, so order has no effect.
                case GiftTopDisplay.FilterCondition_Rarity.SSRare:
                    allRarityCheck_.gameObject.SetActive(false);
                    normalCheck_.gameObject.SetActive(false);
                    rareCheck_.gameObject.SetActive(false);
                    srareCheck_.gameObject.SetActive(false);
                    ssrareCheck_.gameObject.SetActive(true);
                    break;
                case GiftTopDisplay.FilterCondition_Rarity.SRare:
                    allRarityCheck_.gameObject.SetActive(false);
                    normalCheck_.gameObject.SetActive(false);
                    rareCheck_.gameObject.SetActive(false);
                    srareCheck_.gameObject.SetActive(true);
                    ssrareCheck_.gameObject.SetActive(false);
                    break;
                case GiftTopDisplay.FilterCondition_Rarity.Rare:
                    allRarityCheck_.gameObject.SetActive(false);
                    normalCheck_.gameObject.SetActive(false);
                    rareCheck_.gameObject.SetActive(true);
                    srareCheck_.gameObject.SetActive(false);
                    ssrareCheck_.gameObject.SetActive(false);
                    break;
                case GiftTopDisplay.FilterCondition_Rarity.Normal:
                    allRarityCheck_.gameObject.SetActive(false);
                    normalCheck_.gameObject.SetActive(true);
                    rareCheck_.gameObject.SetActive(false);
                    srareCheck_.gameObject.SetActive(false);
                    ssrareCheck_.gameObject.SetActive(false);
                    break;
                default:
                    break;
            }
            // 種類
            switch(condition.isLessonOnly)
            {
                // Only and NotOnly each turn on their own mark alone; All turns both specifics
                // off.
                case GiftTopDisplay.FilterCondition_IsLessonOnly.All:
                    allKindCheck_.gameObject.SetActive(true);
                    lessonOnlyCheck_.gameObject.SetActive(false);
                    notLessonOnlyCheck_.gameObject.SetActive(false);
                    break;
                case GiftTopDisplay.FilterCondition_IsLessonOnly.Only:
                    allKindCheck_.gameObject.SetActive(false);
                    lessonOnlyCheck_.gameObject.SetActive(true);
                    notLessonOnlyCheck_.gameObject.SetActive(false);
                    break;
                case GiftTopDisplay.FilterCondition_IsLessonOnly.NotOnly:
                    allKindCheck_.gameObject.SetActive(false);
                    lessonOnlyCheck_.gameObject.SetActive(false);
                    notLessonOnlyCheck_.gameObject.SetActive(true);
                    break;
                // As above, an unlisted value leaves the kind marks untouched.
                default:
                    break;
            }
        }

        //パラメーターからチェックマークをつけなおす
        public void CheckMarkSet(GiftParameter parameter)
        {
            //全てのチェックを外す
            allAttributeCheck_.gameObject.SetActive(false);
            // Every mark is cleared first so the lists below decide the state alone; if a list is
            // empty, that group ends with no mark on, because the Check*Empty helpers run only on
            // button presses.
            pinkAttributeCheck_.gameObject.SetActive(false);
            orangeAttributeCheck_.gameObject.SetActive(false);
            yellowAttributeCheck_.gameObject.SetActive(false);
            greenAttributeCheck_.gameObject.SetActive(false);
            blueAttributeCheck_.gameObject.SetActive(false);
            allRarityCheck_.gameObject.SetActive(false);
            normalCheck_.gameObject.SetActive(false);
            rareCheck_.gameObject.SetActive(false);
            srareCheck_.gameObject.SetActive(false);
            ssrareCheck_.gameObject.SetActive(false);
            allKindCheck_.gameObject.SetActive(false);
            lessonOnlyCheck_.gameObject.SetActive(false);
            notLessonOnlyCheck_.gameObject.SetActive(false);

            //属性
            parameter.AttributeList.ForEach(attribute =>
            {
                // The return inside a ForEach lambda ends only this element, so later list entries
                // still apply: [All, Pink] leaves "all" and pink both on, while [Pink, All] leaves
                // only "all".
                if(attribute == GiftTopDisplay.FilterCondition_Attribute.All)
                {
                    allAttributeCheck_.gameObject.SetActive(true);
                    pinkAttributeCheck_.gameObject.SetActive(false);
                    orangeAttributeCheck_.gameObject.SetActive(false);
                    yellowAttributeCheck_.gameObject.SetActive(false);
                    greenAttributeCheck_.gameObject.SetActive(false);
                    blueAttributeCheck_.gameObject.SetActive(false);
                    return;
                }

                // Specific values only turn marks on, so duplicates in the list are harmless and
                // several colors can end up checked.
                if(attribute == GiftTopDisplay.FilterCondition_Attribute.Blue)
                {
                    blueAttributeCheck_.gameObject.SetActive(true);
                }
                if(attribute == GiftTopDisplay.FilterCondition_Attribute.Green)
                {
                    greenAttributeCheck_.gameObject.SetActive(true);
                }
                if(attribute == GiftTopDisplay.FilterCondition_Attribute.Orange)
                {
                    orangeAttributeCheck_.gameObject.SetActive(true);
                }
                if(attribute == GiftTopDisplay.FilterCondition_Attribute.Pink)
                {
                    pinkAttributeCheck_.gameObject.SetActive(true);
                }
                if(attribute == GiftTopDisplay.FilterCondition_Attribute.Yellow)
                {
                    yellowAttributeCheck_.gameObject.SetActive(true);
                }

            });
            //レアリティ
            parameter.RarityList.ForEach(rarity =>
            {
                // Same All handling as attributes: [Normal, All] ends with only "all", but [All,
                // Normal] ends with both on.
                if(rarity == GiftTopDisplay.FilterCondition_Rarity.All)
                {
                    allRarityCheck_.gameObject.SetActive(true);
                    normalCheck_.gameObject.SetActive(false);
                    rareCheck_.gameObject.SetActive(false);
                    srareCheck_.gameObject.SetActive(false);
                    ssrareCheck_.gameObject.SetActive(false);
                    return;
                }

                // Each grade maps to its own mark; values matching no branch set nothing.
                if(rarity == GiftTopDisplay.FilterCondition_Rarity.Normal)
                {
                    normalCheck_.gameObject.SetActive(true);
                }
                if(rarity == GiftTopDisplay.FilterCondition_Rarity.Rare)
                {
                    rareCheck_.gameObject.SetActive(true);
                }
                if(rarity == GiftTopDisplay.FilterCondition_Rarity.SRare)
                {
                    srareCheck_.gameObject.SetActive(true);
                }
                if(rarity == GiftTopDisplay.FilterCondition_Rarity.SSRare)
                {
                    ssrareCheck_.gameObject.SetActive(true);
                }
            });
            
            //種類
            parameter.LessonList.ForEach(lesson =>
            {
                // All clears both kind marks, but only for entries processed up to that point in
                // the list.
                if(lesson == GiftTopDisplay.FilterCondition_IsLessonOnly.All)
                {
                    allKindCheck_.gameObject.SetActive(true);
                    lessonOnlyCheck_.gameObject.SetActive(false);
                    notLessonOnlyCheck_.gameObject.SetActive(false);
                    return;
                }

                // Both Only and NotOnly can be in the list, giving both kind marks on.
                if(lesson == GiftTopDisplay.FilterCondition_IsLessonOnly.NotOnly)
                {
                    notLessonOnlyCheck_.gameObject.SetActive(true);
                }
                if(lesson == GiftTopDisplay.FilterCondition_IsLessonOnly.Only)
                {
                    lessonOnlyCheck_.gameObject.SetActive(true);
                }
            });
        }

        /// <summary>
        /// Fallback used after a color is unchecked: if no mark in the group is on, "all" is turned
        /// on so the group never shows an empty selection.
        /// </summary>
        void CheckAttributeEmpty()
        {
            // "all" is part of the test, so when it is already on nothing changes, and the helper
            // can be called safely after any uncheck.
            if(!blueAttributeCheck_.gameObject.activeSelf &&
               !greenAttributeCheck_.gameObject.activeSelf &&
               !yellowAttributeCheck_.gameObject.activeSelf &&
               !orangeAttributeCheck_.gameObject.activeSelf &&
               !pinkAttributeCheck_.gameObject.activeSelf &&
               !allAttributeCheck_.gameObject.activeSelf)
            {
                allAttributeCheck_.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Rarity version of the fallback: with all four grades and "all" off, allRarityCheck_ is
        /// turned on.
        /// </summary>
        void CheckRarityEmpty()
        {
            if(!normalCheck_.gameObject.activeSelf &&
               !rareCheck_.gameObject.activeSelf &&
               !srareCheck_.gameObject.activeSelf &&
               !ssrareCheck_.gameObject.activeSelf &&
               !allRarityCheck_.gameObject.activeSelf)
            {
                allRarityCheck_.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Kind version of the fallback: when neither kind mark nor "all" is on, allKindCheck_ is
        /// turned on.
        /// </summary>
        void CheckLessonEmpty()
        {
              if(!lessonOnlyCheck_.gameObject.activeSelf &&
               !notLessonOnlyCheck_.gameObject.activeSelf &&
               !allKindCheck_.gameObject.activeSelf)
            {
                allKindCheck_.gameObject.SetActive(true);
            }
        }
    }
}
