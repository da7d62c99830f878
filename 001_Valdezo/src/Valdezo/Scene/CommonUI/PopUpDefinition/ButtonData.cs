/*
 * Holds what a caller specifies for each popup button, and the scene references PopUp fills in
 * from it. ButtonData carries the style, the text, an optional delegate and whether a press should
 * leave the popup open. ButtonObjects applies those to a button's label, background sprite,
 * position, size and click list.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace Valdezo.Scene.CommonUI.PopUpDefinition
{
    /// <summary>
    /// ポップアップボタンに指定する内容保存用.
    /// </summary>
    public struct ButtonData
    {
        /// <summary>
        /// 種類.
        /// </summary>
        public Type type_;

        /// <summary>
        /// ボタンのテキスト情報.
        /// </summary>
        public string buttonText_;

        /// <summary>
        /// オリジナルのEventDelegate.
        /// </summary>
        public EventDelegate del_;

        /// <summary>
        /// ボタン押下でポップアップを閉じる機能をOFFにするフラグ.
        /// </summary>
        public bool deactiveFlag_;
            /// <summary>
        /// ピンクか黒いタイプのボタン.
        /// </summary>
        public enum Type
        {
            /// <summary>
            /// Pink is 0, so default(ButtonData) is Pink with null text and no delegate.
            /// </summary>
            Pink,
            Black
        }

        /// <summary>
        /// コンストラクタ設定用関数.
        /// </summary>
        public ButtonData(Type type, string buttonText)
        {
            type_ = type;
            buttonText_ = buttonText;
            // Struct constructors assign every field; a null del_ means PopUp adds no caller
            // handler for this button.
            del_ = null;
            deactiveFlag_ = false;
        }

        /// <summary>
        /// コンストラクタ設定用関数.
        /// </summary>
        public ButtonData(Type type, string buttonText, EventDelegate del)
        {
            type_ = type;
            buttonText_ = buttonText;
            del_ = del;
            // With deactiveFlag_ false, PopUp appends its own Deactivate, so pressing the button
            // also closes the popup.
            deactiveFlag_ = false;
        }

        /// <summary>
        /// コンストラクタ設定用関数.
        /// </summary>
        public ButtonData(Type type, string buttonText, EventDelegate del, bool deactiveFlag)
        {
            type_ = type;
            buttonText_ = buttonText;
            del_ = del;
            // Passing true stops PopUp from appending Deactivate, so the press leaves the popup
            // open.
            deactiveFlag_ = deactiveFlag;
        }
    }
    
    /// <summary>
    /// インスタンス化したポップアップのボタンを管理するクラス.
    /// </summary>
    [Serializable]
    public struct ButtonObjects
    {
        /// <summary>
        /// 配置しているボタン.
        /// </summary>
        public UIButton button_;

        /// <summary>
        /// 配置しているボタンのWidget.
        /// </summary>
        public UIWidget widget_;

        /// <summary>
        /// 配置しているボタンの背景画像.
        /// </summary>
        public UISprite background_;

        /// <summary>
        /// 配置しているボタンのテキスト.
        /// </summary>
        public UILabel label_;

        /// <summary>
        /// ボタンの背景画像、テキスト内容、ボタンが押下されたときの挙動のセットをサポートする.
        /// </summary>
        /// <param name="labelText">ボタンに配置するテキスト内容.</param>
        /// <param name="buttonType">ボタンの背景画像.</param>
        /// <param name="clip">背景画像サイズ.</param>
        /// <param name="dels">ボタン押下時のオリジナルイベントメソッド</param>
        public void Set(string labelText, ButtonData.Type buttonType, Vector4 clip, List<EventDelegate> dels)
        {
            label_.text = labelText;
            background_.spriteName = GetSptiteName(buttonType);
            // clip packs position in x and y and size in z and w; sizes are truncated to int, so a
            // width of 421.875 becomes 421.
            widget_.cachedTransform.localPosition = new Vector2(clip.x,clip.y);
            widget_.width = (int)clip.z;
            widget_.height = (int)clip.w;

            // Cleared first because the same buttons are reused across Activate calls, otherwise
            // handlers from earlier popups would also fire.
            button_.onClick.Clear();
            foreach (var del in dels)
            {
                // Added in list order, so PopUp's caller delegate runs before its Deactivate.
                EventDelegate.Add(button_.onClick, del);
            }
        }

        /// <summary>
        /// 各ボタン種類毎に対応する背景画像を返す.
        /// </summary>
        /// <param name="type">背景画像を返すボタン種類.</param>
        /// <returns>背景画像を返すボタン種類に対応する背景画像.</returns>
        private string GetSptiteName(ButtonData.Type type)
        {
            switch (type)
            {
                case ButtonData.Type.Pink:
                    return "PopUpButtonBG_YES";
                case ButtonData.Type.Black:
                    return "PopUpButtonBG_NO";
            }
            // Fallback for values outside the enum, such as a cast integer, using the same sprite
            // as Black.
            return "PopUpButtonBG_NO";
        }
    }
}
