/*
 * Runs exactly one of two caller-supplied callbacks, depending on whether the player's login bonus
 * list holds any entries.
 */
using System;
using Valdezo.Data;
using Valdezo.Utility;

/// <summary>ゲーム内のデータのチェッカー</summary>
public static class DataChecker
{

    /// <summary>
    /// ログインボーナスのお知らせを出して良いかを調べる
    /// </summary>
    /// <param name="notExists"> ログインボーナスが1つもないときに実行するフラグ</param>
    /// <param name="exists">ログインボーナスがあるときに実行するフラグ</param>
    public static void CheckLoginBonus(Action notExists, Action exists)
    {

        // A count of zero selects notExists, and any positive count selects exists.
        if (DataManager.PlayerData.LoginBonusList.Count > 0)
        {
            Utility.ExecuteAction(exists, false);
        }
        else
        {
            Utility.ExecuteAction(notExists, false);
        }
    }
}
