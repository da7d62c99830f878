/*
 * Configures and shows a reusable popup. Activate sizes the panel's clip region from the chosen
 * Size, places the title, lays out up to buttons_.Length buttons evenly along the bottom, attaches
 * each button's handlers, and turns on the modal layer and popup object. Buttons close the popup
 * through a name-bound Deactivate delegate unless their data sets deactiveFlag_. The Normal and
 * Full overloads fix the size, an empty title, no warning and no background, and supply one Pink
 * "OK!" button when no list is given. IsShow reports the modal layer, which Activate and
 * Deactivate switch with the popup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Valdezo.Scene.CommonUI.PopUpDefinition
{
    /// <summary>
    /// ポップアップの表示を管理するクラス.
    /// </summary>
    public class PopUp : MonoBehaviour {

        /// <summary>
        /// ポップアップの生成するサイズ.
        /// </summary>
        public enum Size
        {
            /// <summary>
            /// 小サイズのポップアップ.
            /// </summary>
            Normal,

            /// <summary>
            /// 大サイズのポップアップ.
            /// </summary>
            Full
        }

        /// <summary>
        /// 親Panel.
        /// </summary>
        private UIPanel panel_;

        /// <summary>
        /// サイズ管理.
        /// </summary>
        private Dictionary<Size, Vector2> sizeDic_ = new Dictionary<Size, Vector2>
        {
            {Size.Normal,new Vector2(1280,640)},
            {Size.Full,new Vector2(1800,1000)}
        };

        /// <summary>
        /// ポップアップタイトル画像.
        /// </summary>
        [SerializeField] private UITexture titleTexture_;

        /// <summary>
        /// ポップアップタイトルラベル.
        /// </summary>
        [SerializeField] private UILabel titleLabel_;

        /// <summary>
        /// ポップアップテキストラベル.
        /// </summary>
        [SerializeField] private UILabel messageLabel_;

        /// <summary>
        /// ポップアップボタン.
        /// </summary>
        [SerializeField] private ButtonObjects[] buttons_;

        /// <summary>
        /// ボタン押下抑止用レイヤー.
        /// </summary>
        [SerializeField] private GameObject modalLayer_;

        /// <summary>
        /// ポップアップの警告アイコン.
        /// </summary>
        [SerializeField] private UISprite warningIcon_;

        /// <summary>
        /// Background object shown only when Activate gets background true, and hidden by Awake and
        /// Deactivate.
        /// </summary>
        [SerializeField] private GameObject backgroundBlack_;

        /// <summary>
        /// ポップアップ内に表示するものの表示開始位置.
        /// </summary>
        private readonly float Bottom = 75;
        /// <summary>
        /// Top is the title's inset from the top edge, and Left its inset from the left edge and
        /// the width trimmed from each side.
        /// </summary>
        private readonly float Top = 50;
        private readonly float Left = 70;
        /// <summary>
        /// Button size at Normal width; the width scales with the popup width and the height stays
        /// 110.
        /// </summary>
        private readonly Vector2 NormalButtonSize = new Vector2(300, 110);

        /// <summary>
        /// 親Panelのキャッシュ取得.
        /// </summary>
        private UIPanel CachedPanel_
        {
            get
            {
                if (!panel_)
                {
                    panel_ = GetComponent<UIPanel>();
                }
                return panel_;
            }
        }

        /// <summary>
        /// 親GameObjectのキャッシュ取得.
        /// </summary>
        private GameObject CachedGameObject_ { get { return CachedPanel_.cachedGameObject; } }

        /// <summary>
        /// 初期処理.
        /// </summary>
        private void Awake()
        {
            // Popup and background start hidden until Activate is called.
            CachedGameObject_.SetActive(false);
            backgroundBlack_.SetActive(false);
        }

        /// <summary>
        /// ポップアップを表示.
        /// </summary>
        /// <param name="size">表示するポップアップの種類.</param>
        /// <param name="header">ポップアップのタイトル.</param>
        /// <param name="text">ポップアップの内容.</param>
        /// <param name="dataList">ポップアップのコンストラクタ参照.</param>
        /// <param name="warningIcon">ポップアップの警告アイコンの表示.</param>
        /// <param name="background">ポップアップ背景.</param>
        public void Activate(Size size, string header, string text, List<ButtonData> dataList, bool warningIcon = false,bool background = false)
        {
            if (dataList.Count < 1 && dataList.Count > buttons_.Length)
            {
                return;
            }

            //Warningの表示非表示
            warningIcon_.enabled = warningIcon;
            //テキスト表示
            messageLabel_.text = text;

            //ボタンの配置間隔
            float buttonInterval = sizeDic_[size].x / (dataList.Count + 1);

            //生成するポップアップのタイプを決める.
            CachedPanel_.baseClipRegion = new Vector4(0, 0, sizeDic_[size].x, sizeDic_[size].y);

            //タイトルのテキストの設定.
            titleLabel_.text = header;
            // For Normal, 1280 × 640, the title goes to (-640 + 70, 320 - 50) = (-570, 270).
            titleLabel_.cachedTransform.localPosition = new Vector2(sizeDic_[size].x * -0.5f + Left, sizeDic_[size].y * 0.5f - Top);
            // For Normal the title width is 1280 - 140 = 1140.
            titleLabel_.width = (int)(sizeDic_[size].x - (Left * 2));

            //ボタンの初期化
            if (dataList.Count == 0)
            {
                // An empty list hides every button slot.
                for (int iii = 0; iii < buttons_.Length; iii++)
                {
                    buttons_[iii].widget_.cachedGameObject.SetActive(false);
                }
            }
            else
            {
                //ボタンのクリック状態、ラベルの文字列設定
                for (int iii = 0; iii < buttons_.Length; iii++)
                {
                    //非表示に設定
                    if (iii >= dataList.Count)
                    {
                        // Slots beyond dataList are hidden, and entries beyond buttons_.Length are
                        // never reached by this loop.
                        buttons_[iii].widget_.cachedGameObject.SetActive(false);
                    }
                    //表示に設定
                    else
                    {
                        //ボタンを押した挙動を設定
                        //派生クラスのコールバック
                        List<EventDelegate> dels = new List<EventDelegate>();
                        // The caller's delegate goes first, then, unless deactiveFlag_ is set, a
                        // delegate naming "Deactivate"; NGUI resolves it by method name, so
                        // renaming Deactivate would stop buttons from closing the popup.
                        if (dataList[iii].del_ != null)
                        {
                            dels.Add(dataList[iii].del_);
                        }

                        //削除フラグがないときは
                        if (!dataList[iii].deactiveFlag_)
                        {
                            //削除するように
                            dels.Add(new EventDelegate(this, "Deactivate"));
                        }

                        Vector4 clip = new Vector4();
                        // Buttons are spaced at width / (count + 1); Normal with two buttons gives
                        // 1280 / 3 ≈ 426.7, so x = -640 + 426.7 ≈ -213.3 and -640 + 853.3 ≈ 213.3.
                        clip.x = (sizeDic_[size].x * -0.5f) + (buttonInterval * (iii + 1));
                        // The button row sits 75 above the bottom edge; for Normal, y = 75 - 320 =
                        // -245.
                        clip.y = Bottom - (sizeDic_[size].y * 0.5f);
                        // Reads baseClipRegion, so it must be set earlier in this method; Normal
                        // gives 300 and Full 300 × 1800 / 1280 = 421.875.
                        clip.z = this.NormalButtonSize.x * (CachedPanel_.baseClipRegion.z / sizeDic_[PopUp.Size.Normal].x);
                        clip.w = this.NormalButtonSize.y;
                        //ボタンのスプライト、クリップ描画設定
                        buttons_[iii].Set(dataList[iii].buttonText_, dataList[iii].type_, clip, dels);
                        buttons_[iii].widget_.cachedGameObject.SetActive(true);
                    }
                }
            }

            // The modal layer is turned on together with the popup, and IsShow reads it.
            modalLayer_.SetActive(true);
            CachedGameObject_.SetActive(true);

            if (background)
            {
                // Background only switches on here; a later Activate with false leaves an already
                // shown background on until Deactivate.
                backgroundBlack_.SetActive(true);
            }
        }

        /// <summary>
        /// ポップアップのサイズを初期値で表示.
        /// </summary>
        /// <param name="text">ポップアップの内容.</param>
        public void ActivateNormal(string text)
        {
            //ボタンの種類
            var dataList = new List<ButtonData>();
            // A single Pink "OK!" button with no delegate, so pressing it only closes the popup.
            dataList.Add(new ButtonData(ButtonData.Type.Pink, "OK!"));

            //表示
            Activate(Size.Normal, string.Empty, text, dataList, false, false);
        }

        /// <summary>
        /// ポップアップのサイズを初期値で表示.
        /// </summary>
        /// <param name="text">ポップアップの内容.</param>
        public void ActivateNormal(string text, List<ButtonData> dataList)
        {
            // The caller's list is used as given, including its delegates and flags.
            Activate(Size.Normal, string.Empty, text, dataList, false, false);
        }

        /// <summary>
        /// ポップアップを大サイズで表示.
        /// </summary>
        /// <param name="text">ポップアップの内容.</param>
        public void ActivateFull(string text)
        {
            List<ButtonData> dataList = new List<ButtonData>();
            // Same single "OK!" button as ActivateNormal, in the Full size.
            dataList.Add(new ButtonData(ButtonData.Type.Pink, "OK!"));

            //表示
            Activate(Size.Full, string.Empty, text, dataList, false, false);
        }

        /// <summary>
        /// ポップアップを大サイズで表示.
        /// </summary>
        /// <param name="text">ポップアップの内容.</param>
        public void ActivateFull(string text, List<ButtonData> dataList)
        {
            Activate(Size.Full, string.Empty, text, dataList, false, false);
        }

        /// <summary>
        /// 非アクティブにする.
        /// </summary>
        public void Deactivate()
        {
            // Hides the background, modal layer and popup together, undoing every visible change
            // Activate made.
            backgroundBlack_.SetActive(false);

            modalLayer_.SetActive(false);
            CachedGameObject_.SetActive(false);
        }

        /// <summary>
        /// ポップアップ表示判定.
        /// </summary>
        /// <returns>true:表示中,false:非表示中.</returns>
        public bool IsShow()
        {
            // Uses activeInHierarchy, so this is also false while any ancestor of the modal layer
            // is inactive.
            return modalLayer_.activeInHierarchy;
        }
    }
}
