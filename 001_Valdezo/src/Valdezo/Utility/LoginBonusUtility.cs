/*
 * Helpers for the login bonus screens: choosing the prefab path for a bonus, running an avatar
 * scenario with callbacks at fixed points, and filling the character name plate labels from master
 * data.
 */
using System;
using Valdezo;
using Valdezo.Const;
using Valdezo.CharacterInfo;
using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.EventScript;
using Valdezo.EventScript.Command;
using Valdezo.Scene.LoginBonus;
using Valdezo.Scene;

namespace Valdezo.Utility
{
	/// <summary>
	/// プロジェクトに依存せず共通ユーティリティ的立ち位置
	/// </summary>
	public static class LoginBonusUtility
	{
		//--------------------------------------------------------------------
		// ログインボーナスPrefabのPath

		/// <summary>
		/// ログインボーナスPrefabのPathを返します
		/// </summary>
		/// <param name="info">対象のログインボーナスInfo</param>
		/// <returns>対象のPrefab</returns>
		public static string GetPrefabPath( LoginBonusInfo info )
		{
			// Null means no prefab; it is returned for a null info and for any type or campaign
			// that has no entry in the path dictionaries.
			string prefabPath = null;

			if ( info == null )
			{
				return prefabPath;
			}

			LoginBonusType loginBonusType =
				LoginBonusTypeConverter.ConvertLoginBonusTypeFromInt( info.LoginBonusType );

			switch ( loginBonusType )
			{
				// 期間限定ログインボーナス関連
				case LoginBonusType.GenericCampaign:
				{
					// For campaign bonuses, CaseId selects the campaign, and the campaign type,
					// not the bonus type, keys the path dictionary.
					GenericCampaignType genericCampaignType = GenericCampaignTypeConverter.ConvertGenericCampaignTypeFromInt( info.CaseId );
					if ( LoginBonusConst.CampaignPrefabPathDic_.ContainsKey( genericCampaignType ) )
					{
						prefabPath = LoginBonusConst.CampaignPrefabPathDic_[genericCampaignType];
					}
					break;
				}

				// 通常ログインボーナス関連
				case LoginBonusType.Normal:
				case LoginBonusType.Continue1:
				case LoginBonusType.Continue2:
				case LoginBonusType.Continue3:
				// Every other converted type, including values not listed, falls through to the
				// normal dictionary lookup.
				default:
				{
					if ( LoginBonusConst.NormalPrefabPathDic_.ContainsKey( loginBonusType ) )
					{
						prefabPath = LoginBonusConst.NormalPrefabPathDic_[loginBonusType];
					}
					break;
				}
			}

			return prefabPath;
		}

		/// <summary>
		/// アバター表示をするログインボーナスのシナリオを開始する。
		/// </summary>
		/// <param name="scriptId">シナリオID</param>
		/// <param name="offsetHorizontal">アバター位置の微調整</param>
		/// <param name="type">カメラワーク</param>
		/// <param name="setUpMarquee">表示が出るタイミングで処理したい内容</param>
		/// <param name="motionStart">モーションのスタートのタイミングで処理したい内容</param>
		/// <param name="motionEnd">モーションの終了で処理したい内容</param>
		public static void StartAvatarScript( int? scriptId, int offsetHorizontal, ScriptCharacter.CameraType type, Action setUpMarquee, Action motionStart, Action motionEnd )
		{
			// With a script, setUpMarquee runs at once, motionStart is handed to AvatarDisplayOn
			// as its start notification, and motionEnd runs when the script finishes.
			if ( scriptId.HasValue )
			{
				Utility.ExecuteAction( setUpMarquee );
				ScriptCharacter.Instance.SetAvatarTextureHorizontalOffset( offsetHorizontal );
				ScriptCharacter.Instance.CmrType = type;
				AvatarDisplayOn.SetStartNotification( motionStart );
				EventManager2.Instance.StartScript( EventManager2.EventType.LoginBonus, -1, scriptId.Value,
					() =>
					{
						Utility.ExecuteAction( motionEnd );
					},
					GameManager.Displays.None );
			}
			else
			{
				// Without a script, both motion callbacks run immediately in the same order, so
				// callers see the same sequence either way; setUpMarquee is not run.
				Utility.ExecuteAction( motionStart );
				Utility.ExecuteAction( motionEnd );
			}
		}

		/// <summary>
		/// キャラクター名前プレートの設定
		/// </summary>
		/// <param name="catchCopy"></param>
		/// <param name="avatarName"></param>
		/// <param name="ruby"></param>
		public static void SetAvatarNamePlate( int characterId, UILabel catchCopy, UILabel avatarName, UILabel ruby )
		{
			// Dashes are shown when the character id has no master entry.
			string catchCopyString = "---";	// キャッチコピー
			string avatarNameString = "---";// 名前
			string rubyString = "---";		// 名前のルビ

			MasterCharacter masterCharacter = FindData.GetMasterCharacter( characterId );
			if ( masterCharacter != null )
			{
				CharacterInfoDictionary dic = new CharacterInfoDictionary();
				// The grade text and the short catch copy are joined by a single space.
				catchCopyString = dic.GetCharacterGrade( masterCharacter.Character_grade_id ) + " " + masterCharacter.Catch_copy_short;
				avatarNameString = masterCharacter.Character_name;
				// When the character is found, the ruby label is emptied rather than filled.
				rubyString = string.Empty;
			}

			// All three labels are written unconditionally, so none of them may be null.
			catchCopy.text = catchCopyString;
			avatarName.text = avatarNameString;
			ruby.text = rubyString;
		}
	}
}
