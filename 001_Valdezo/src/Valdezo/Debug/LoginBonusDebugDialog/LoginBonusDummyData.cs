/*
 * Holds one login-bonus test case: its type, a checked flag that the debug dialog edits, and a
 * LoginBonusInfo built in the constructor from the type, case id and case parameter.
 */
using UnityEngine;

using Valdezo.Utility;


// ログインボーナスデバッグ　ダミーデータ

namespace Valdezo.Debug.LoginBonusDebugDialog
{
    public class LoginBonusDummyData
    {
        private LoginBonusType type_;
        private bool isCheck_;
        private LoginBonusInfo dammyInfo_;

        public LoginBonusDummyData( LoginBonusType type, bool isCheck, int caseId, int caseParam)
        {
            type_ = type;
            isCheck_ = isCheck;
            // The info is created with a null argument and filled with only these three fields.
            dammyInfo_ = new LoginBonusInfo(null)
            {
                LoginBonusType = (int)type,
                CaseId = caseId,
                CaseParam = caseParam
            };
        }

        public LoginBonusType Type_
        {
            get { return type_; }
        }

        public bool IsCheck_
        {
            get { return isCheck_; }
            set { isCheck_ = value; }
        }

        public LoginBonusInfo DammyInfo_
        {
            get
            {
                // The type is copied back on every read, so the info always reports type_ even if
                // its LoginBonusType was changed elsewhere.
                if (dammyInfo_ != null)
                {
                    dammyInfo_.LoginBonusType = (int)type_;
                }
                return dammyInfo_;
            }
        }
    }
}
