using UnityEngine;

using Valdezo.Scene.Common.UI.ScrollView;

// ログインボーナスデバッグ　セル

namespace Valdezo.Debug.LoginBonusDebugDialog
{
    /// <summary>
    /// One dummy login bonus: its type and whether it is chosen to be replayed; a tap on the check
    /// box flips the choice in the data itself.
    /// </summary>
    public class LoginBonusDebugCell : ScrollRowBase
    {
        [SerializeField]
        UILabel typeLabel_;

        [SerializeField]
        UIToggle checkToggle_;

        LoginBonusDummyData data_;

        protected override void Start()
        {
            base.Start();
            EventDelegate.Set( checkToggle_.onChange, OnChangeCheck );
        }

        public void SetData( LoginBonusDummyData data )
        {
            data_ = data;
            typeLabel_.text = data.Type_.ToString();
            checkToggle_.value = data.IsCheck_;
        }

        void OnChangeCheck()
        {
            if ( data_ != null )
            {
                data_.IsCheck_ = checkToggle_.value;
            }
        }
    }
}
