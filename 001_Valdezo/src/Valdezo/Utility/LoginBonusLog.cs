/*
 * Formats login bonus failures and attaches them to SmartBeat as extra data. Callers wrap context
 * in ExLog values, for example by calling ToLoginbonusExLog on a LoginBonusInfo, and pass them to
 * FatalError, which joins them after the error text.
 */
using System.Text;

namespace Valdezo.Utility
{
	/// <summary>
	/// ログインボーナス内のログ出力
	/// </summary>
	public static class LoginBonusLog
	{
		//------------------------------------------------------------------------------
		// 拡張ログ

		/// <summary>
		/// 拡張ログ用構造体
		/// </summary>
		public struct ExLog
		{
			public ExLog( string logText )
			{
				this.logText_ = logText;
			}

			public string logText_;
		}

		/// <summary>
		/// SmartBeatにログを吐く
		/// </summary>
		public static void FatalError( string errorText, params ExLog[] exLogArray )
		{
			StringBuilder builder = new StringBuilder( "[[LoginBonus Error]] " + errorText );

			// Each non-null text is appended as two spaces, the text in angle brackets, then two
			// spaces; a default ExLog has null text and is skipped.
			if ( exLogArray != null && exLogArray.Length > 0 )
			{
				foreach ( var exLog in exLogArray )
				{
					if ( exLog.logText_ == null )
					{
						continue;
					}
					builder.Append( "  <" + exLog.logText_ + ">  " );
				}
			}

			string error = builder.ToString();

			// The whole message is stored under the key LoginBonus.
			SmartBeat.SmartBeat.addExtraData( "LoginBonus", error );
		}

		/// <summary>
		/// ログインボーナスInfoを拡張ログに整形します
		/// </summary>
		public static ExLog ToLoginbonusExLog( this LoginBonusInfo info )
		{
			if ( info == null )
			{
				// A null info still produces an entry, so the log shows that the info was missing.
				return new ExLog( "[LoginBonusInfoLog] null" );
			}
			return new ExLog( "[LoginBonusInfoLog] CaseId:" + info.CaseId + ". CaseParam:" + info.CaseParam + ". LoginBonusType:" + info.LoginBonusType + ". " );
		}
	}
}
