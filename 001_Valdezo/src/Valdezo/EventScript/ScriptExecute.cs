/*
 * Prepares and plays one script group of commands for the theater display. The base Setup calls
 * SetupLocal, which stores the SetupLocal2 iterator. SetupLocal2 scans the commands, collects the
 * motion ids they need, inserts title and API-call commands, and swaps in rewrite avatar ids. It
 * then copies the commands into normalCommands_ and waits for motions and avatars to be ready.
 * After that, each Exec call runs ExecLocal: normal commands run in order until one is unfinished,
 * then delayed commands tick by frame time. The static flags ForceEnd, rewriteFlag_ and
 * setupStopVoiceIgnore_ carry requests into the next setup or playback pass.
 */
using System;
using System.Collections;
using System.Collections.Generic;
namespace Valdezo.EventScript
{
	//スクリプトの実行
	internal class ScriptExecute : ScriptExecuteBase
	{
		//ゴーストのご褒美イベント( cmd_SetAvatar_NPC も含めて書き換える必要がある事に注意！ )
		private const string GhostEventPlayerAvatarId = "998";
		private const string GhostEventRivalAvatarId  = "999";
		//メッセージの種類
		public enum MessageType
		{
			Marquee,
			MessagePlate,
		}
		public static MessageType MessType{ get; set; }
		//セットアップ中のフェードキャンセルをしない
		public static bool setupStopVoiceIgnore_ = false;

		/// <summary>
		/// When true, SetupLocal2 inserts cmd_BeginTitle after the first cmd_BackStage and
		/// cmd_ApiCall after each cmd_BeforeTheEnd; debug auto play forces it off.
		/// </summary>
		public static bool TitleEnable{ get; set; }

		public static int  StoryIndex{ get; set; }
		public static int AvatarIndex { get; set; }

		public static bool NextStory{ get; set; }
		/// <summary>
		/// While set, ExecCommand reports every command as finished, and ExecLocal jumps ahead to a
		/// terminator command; it is cleared at setup, on reaching the terminator, and on
		/// cmd_BeforeTheEnd.
		/// </summary>
		public static bool ForceEnd{ get; set; }
		/// <summary>
		/// Entry 0 replaces the player id and entry 1 the rival id in cmd_SetAvatar; the next
		/// SetupLocal2 consumes both and clears the flag.
		/// </summary>
		static bool rewriteFlag_ = false;
		static int [] rewriteAvatarId_ = new int[2];

		/// <summary>
		/// index must be 0 or 1, or the array write throws; setting one entry arms the flag while
		/// the other keeps its last value, which starts at 0.
		/// </summary>
		public static void SetRewriteAvatarId( int index, int avatarId )
		{
			ScriptExecute.rewriteFlag_ = true;
			ScriptExecute.rewriteAvatarId_[ index ] = avatarId;
		}

		/// <summary>
		/// Filled by DownloadGachaCostume and cleared only after a download with flag true, so
		/// calls with flag false leave their entries for the next call.
		/// </summary>
		private List<int[]> costumeList = new List<int[]>();
		private List<int[]> motionList = new List<int[]>();

		/// <summary>
		/// Runs from the base Cancel after the setup coroutine is stopped; voice is stopped only if
		/// any avatar exists, while lip sync and cheek are reset regardless.
		/// </summary>
		public override void CancelLocal()
		{
			Singleton<ScriptCharacter>.Instance.SetNotificationMotionEnd( null );

			if ( Valdezo.AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.IsAnyAvatarExist() )
			{
				MainSoundManager.Instance_.StopVoice( true );
				MainSoundManager.Instance_.ClearVoiceDelegate();
			}
			if( Singleton<ScriptCharacter>.Instance.IsLipSync() )
				Singleton<ScriptCharacter>.Instance.SetLipSync(false,1);
			Singleton<ScriptCharacter>.Instance.SetDefaultCheek();
		}

		public override void SetupLocal( ScriptGroup group )
		{
			// Only creates the iterator; the base Setup starts it with StartCoroutine and waits
			// for it to finish.
			coroutine = SetupLocal2( group );
		}

		public System.Collections.IEnumerator DownloadGachCostume( bool isNotCheackUpdate, ScriptGroup group, bool flag = false )
		{
			yield return StartCoroutine( DownloadGachaCostume( isNotCheackUpdate, group, flag ) );
		}

		public System.Collections.IEnumerator SetupLocal2( ScriptGroup group )
		{
			if( Singleton<DebugParam>.Instance.AutoPlay )
			{
				TitleEnable = false;
			}

			ScriptExecute.ForceEnd = false;
			ScriptExecute.NextStory = false;

			index_ = 0;

			SetSkipButton( true );

			List<int> motions = new List<int>();

			// Flag array indexed by motion id, so every id read from a command must lie in 0..1299
			// or the write throws; motion 1 is always flagged.
			int[] motionList = new int[1300];
			motionList[1] = 1;

			this.scriptName_ = group.Name;

			bool isAvatar      = false;
			bool isModelSetup  = false;
			bool isInsertTitle = false;

			int i = 0;
			int j = 0;

			// Count is re-read on each pass, so commands inserted at i+1 are also scanned on later
			// passes.
			while( i < group.ScriptCommand.Count ) {

				if( group.ScriptCommand[ i ].Command.Contains( "cmd_SetAvatar" ) )
				{
					isAvatar = true;
				}

				if( group.ScriptCommand[ i ].Command.Contains( "cmd_SetupModelData" ) )
				{
					isModelSetup = true;
				}

				if( group.ScriptCommand[ i ].Command.Contains( "cmd_AvatarDisplayOn" ) )
				{
					ScriptCommand command = group.ScriptCommand[ i ];
					int id = LantaNor.EventScript.ScriptCommandBase.getIntParameter( command.Parameter[1] );
					motionList[id] = 1;
				}
				// Contains would also match cmd_AvatarMotionEnd, hence the exclusion; a matching
				// command must carry at least five parameters.
				if( group.ScriptCommand[ i ].Command.Contains( "cmd_AvatarMotion" ) &&
				    !group.ScriptCommand[ i ].Command.Contains( "cmd_AvatarMotionEnd" )
				    )
				{
					ScriptCommand command = group.ScriptCommand[ i ];

					for( j=0; j<5; j++ ) {
						int id = LantaNor.EventScript.ScriptCommandBase.getIntParameter( command.Parameter[ j ] );
						motionList[id] = 1;
					}
				}
				if( group.ScriptCommand[ i ].Command.Contains( "cmd_SetWaitMotion" ) )
				{
					ScriptCommand command = group.ScriptCommand[ i ];
					int id = LantaNor.EventScript.ScriptCommandBase.getIntParameter( command.Parameter[0] );
					motionList[id] = 1;
				}

				if( TitleEnable )
				{
					// isInsertTitle limits the title to one insertion, while an ApiCall follows
					// every cmd_BeforeTheEnd whose name does not also contain cmd_ApiCall.
					if( isInsertTitle == false &&
					    group.ScriptCommand[ i ].Command.Contains( "cmd_BackStage" ) )
					{
						List<string> param = new List<string>();

						ScriptCommand command = new Command.BeginTitle("cmd_BeginTitle,1,0", param);
						group.ScriptCommand.Insert(i+1, command);

						isInsertTitle = true;
					}
					if( group.ScriptCommand[ i ].Command.Contains( "cmd_BeforeTheEnd" ) &&
					    !group.ScriptCommand[ i ].Command.Contains( "cmd_ApiCall" )
					    )
					{
						List<string> param = new List<string>();

						ScriptCommand command = new Command.ApiCall("cmd_ApiCall,1,0", param);
						group.ScriptCommand.Insert(i+1, command);
					}
				}

				//書き換えるハイスコアキャラボイスの処理
				if( rewriteFlag_ &&
				    group.ScriptCommand[ i ].Command.Contains( "cmd_SetAvatar" ) )
				{
					//Player
					if( group.ScriptCommand[ i ].Parameter[ 0 ] == GhostEventPlayerAvatarId )
					{
						//置き換え
						group.ScriptCommand[ i ].Parameter[ 0 ] = rewriteAvatarId_[ 0 ].ToString();
					}
					//Rival
					if( group.ScriptCommand[ i ].Parameter[ 0 ] == GhostEventRivalAvatarId )
					{
						//置き換え
						group.ScriptCommand[ i ].Parameter[ 0 ] = rewriteAvatarId_[ 1 ].ToString();
					}
				}

				i++;
			}

			// Cleared after the scan, so rewrite ids set by SetRewriteAvatarId affect one setup
			// only.
			rewriteFlag_ = false;

			int s = 0;

			// Includes the inserted commands; the base Setup has already emptied normalCommands_.
			for( s=0; s<group.ScriptCommand.Count; s++ ) {
				normalCommands_.Add(group.ScriptCommand[s]);
			}

			// Extra motion requests from AvatarMotion are merged into the same flags; null means
			// there are none.
			List<int> addMotion = Command.AvatarMotion.GetMotionRequest();
			if( addMotion != null )
			{
				for( int motionIndex=0; motionIndex<addMotion.Count; motionIndex++ )
				{
					int loadIndex = addMotion[ motionIndex ];
					motionList[ loadIndex ] = 1;
				}
			}

			// Starts at 1, so id 0 is never requested; ids come out ascending, e.g. flags at 1 and
			// 37 give motions [1, 37].
			for( int mioj=1; mioj<motionList.Length; mioj++ )
			{
				int flag = motionList[mioj];

				if( flag != 0 )
				{
					motions.Add( mioj );
				}
			}

			yield return StartCoroutine( Singleton<ScriptCharacter>.Instance.InitMotion( motions ) );
			
			// InitMotion finishing does not by itself end the wait; readiness is polled once per
			// frame afterwards.
			while( !Singleton<ScriptCharacter>.Instance.IsReadyInitMotion )
			{
				yield return null;
			}

			// Only scripts that set an avatar without their own model data go through this branch;
			// they also make ScriptEnd wait for the motion to end.
			if( isAvatar && !isModelSetup ) 
			{
				Command.ScriptEnd.IsWaitMotionEnd = true;
				Command.ScriptEnd.IsEndWaitMotionEnd = false;
				
				// The avatar index is the second '_' token, or the third for ScriptEventMenu
				// names, e.g. "X_12_3" gives 12 and "ScriptEventMenu_5_12" gives 12; a missing or
				// non-numeric token makes Parse throw.
				string[] temp = group.Name.Split( '_' );
				int index = System.Int32.Parse( temp[1] );
				if( group.Name.Contains( "ScriptEventMenu" ) )
				{
					index = System.Int32.Parse( temp[2] );
				}

				// A non-zero index sets up that one avatar; zero sets up every avatar registered
				// in the manager.
				if( index != 0 )
				{
					Valdezo.AvatarRenderTexture.AvatarParent avatar = AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.GetObject( index );

					//上の処理で登録していなければ透明アバター
					if( avatar == null )
					{
						// No registered avatar: release with -1, set up the index, load the model
						// with zero arguments, and wait for IsSetup both after the model loads and
						// after SetupMotion.
						AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.ReleaseAvatarObject( -1 );

						Singleton<ScriptCharacter>.Instance.SetupAvatar( index );
						yield return StartCoroutine( Singleton<ScriptCharacter>.Instance.SetupModelForScript(0, 0, 0) );
						while( !Singleton<ScriptCharacter>.Instance.IsSetup() )
						{
							yield return null;
						}

						Singleton<ScriptCharacter>.Instance.SetupMotion();
						
						while( !Singleton<ScriptCharacter>.Instance.IsSetup() )
						{
							yield return null;
						}
					}
					else
					{
						// A registered avatar must report isReady before SetupAvatar can use it.
						while( avatar.isReady == false ) {
							yield return null;
						}

						Singleton<ScriptCharacter>.Instance.SetupAvatar( index );
						while( !Singleton<ScriptCharacter>.Instance.IsSetup() )
						{
							yield return null;
						}

						Singleton<ScriptCharacter>.Instance.InitializeEyeRotation();

						Singleton<ScriptCharacter>.Instance.SetupMotion();
					}
					
				}
				else
				{
					// Keys are gathered first, so the enumeration is over before any SetupAvatar
					// call runs.
					List<int> avatarsId = new List<int>();
					Dictionary<int, AvatarRenderTexture.AvatarParent>.Enumerator avatars = AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.GetEnumerator();
					
					avatarsId.Clear();
					
					while( avatars.MoveNext() )
					{
						KeyValuePair<int, AvatarRenderTexture.AvatarParent>  avatarPair = avatars.Current;
						avatarsId.Add( avatarPair.Key );
					}
					
					foreach( int id in avatarsId )
					{
						Singleton<ScriptCharacter>.Instance.SetupAvatar( id );
						Singleton<ScriptCharacter>.Instance.SetupMotion();
					}
				}
			}

			// IsSRFacial is static, so non-gacha scripts set it false explicitly rather than
			// inheriting a value from an earlier gacha script.
			if( group.Name.Contains( "ScriptGacha" ) )
			{
				Command.ScriptEnd.IsWaitMotionEnd = true;
				Command.ScriptEnd.IsEndWaitMotionEnd = false;

				AvatarRenderTexture.AvatarParent.IsSRFacial = true;
			}
			else
			{
				AvatarRenderTexture.AvatarParent.IsSRFacial = false;
			}

			UnityEngine.GameObject display = UnityEngine.GameObject.Find( "TheaterMainDisplay" );

			if( display != null )
			{
				UnityEngine.GameObject message = display.GetComponent<TheaterMainDisplay>().GetMessagePlate();
				// Links the plate's next, skip and end events to the Message command handlers and
				// clears the shown speaker name.
				message.GetComponent<Valdezo.Scene.Avatar.Episode.MessagePlate>().SetUp (
					new Valdezo.Scene.Avatar.Episode.MessagePlate.OnNextDelegate(Command.Message.NextMessage),
					new Valdezo.Scene.Avatar.Episode.MessagePlate.OnSkipDelegate(Command.Message.SkipMessage),
					new Valdezo.Scene.Avatar.Episode.MessagePlate.OnMessageEndDelegate(Command.Message.StopMessage));
				Command.MessageName.messageName_ = string.Empty;

				// Tutorials hide the skip, log and auto buttons.
				if( group.Name.Contains( "ScriptTutorial" ) )
				{
					SetSkipButton( false );
					message.GetComponent<Valdezo.Scene.Avatar.Episode.MessagePlate>().SetLogButtonVisible(false);
					message.GetComponent<Valdezo.Scene.Avatar.Episode.MessagePlate>().SetAutoButtonVisible(false);
				}

				// Auto play also sets text speed 7 and fade time 0.1 for all later playback.
				if( Singleton<DebugParam>.Instance.AutoPlay || Singleton<DebugParam>.Instance.IsTutorialAutoPlay )
				{
					message.GetComponent<Valdezo.Scene.Avatar.Episode.MessagePlate>().SetDebugAutoPlay();

					Data.DataManager.UserPreference.OptionTextSpeed = 7;
					Singleton<DebugParam>.Instance.FadeTime = 0.1f;
				}
			}

			// The flag is consumed here whether or not the stop ran.
			if( !setupStopVoiceIgnore_ )
			{
				MainSoundManager.Instance_.StopVoice( true );
				MainSoundManager.Instance_.ClearVoiceDelegate();
				Singleton<ScriptCharacter>.Instance.SetLipSync(false,1);
			}
			setupStopVoiceIgnore_ = false;

			// Wait motion and the PlayVoice flag are reset last, after all setup waits are over.
			Singleton<ScriptCharacter>.Instance.ResetWaitMotion();

			Command.PlayVoice.IsExist = false;
		}
		
		/// <summary>
		/// Collects costume index triples from cmd_SetupModelData and the first three parameters of
		/// any command containing cmd_AvatarMotion, including cmd_AvatarMotionEnd. The last
		/// cmd_SetAvatar gives the avatar used for every entry. With flag true, it resolves the
		/// triples to master ids and downloads their bundles.
		/// </summary>
		public System.Collections.IEnumerator DownloadGachaCostume( bool isNotCheackUpdate, ScriptGroup group, bool flag = false )
		{
			// A fresh array is allocated for each matching command, so every costumeList and
			// motionList entry holds the values of its own command.
			int[] gachaId = new int[3];
			int[] motionId = new int[3];
			int gachaAvatarIndex = 0;

			int i = 0;
			while( i < group.ScriptCommand.Count )
			{
				if( group.ScriptCommand[ i ].Command.Contains( "cmd_SetupModelData" ) )
				{
					ScriptCommand command = group.ScriptCommand[ i ];
					gachaId = new int[3];
					gachaId[0] = LantaNor.EventScript.ScriptCommandBase.getIntParameter( command.Parameter[0] );
					gachaId[1] = LantaNor.EventScript.ScriptCommandBase.getIntParameter( command.Parameter[1] );
					gachaId[2] = LantaNor.EventScript.ScriptCommandBase.getIntParameter( command.Parameter[2] );
					this.costumeList.Add( gachaId );
				}
				if( group.ScriptCommand[ i ].Command.Contains( "cmd_SetAvatar" )  )
				{
					ScriptCommand command = group.ScriptCommand[ i ];
					gachaAvatarIndex = LantaNor.EventScript.ScriptCommandBase.getIntParameter( command.Parameter[0] );
				}
				if( group.ScriptCommand[ i ].Command.Contains( "cmd_AvatarMotion" ) )
				{
					ScriptCommand command = group.ScriptCommand[ i ];
					motionId = new int[3];
					for( int j=0; j<3; j++) {
						int id = LantaNor.EventScript.ScriptCommandBase.getIntParameter( command.Parameter[j] );
						motionId[j] = id;
					}
					this.motionList.Add( motionId );
				}

				i++;
			}

			// Entry i of costumeList is paired with entry i of motionList by position, so
			// motionList needs at least as many entries as costumeList.
			if( flag )
			{
				List<Utility.LoadModelIdTuple> tupleList = new List<Utility.LoadModelIdTuple>();
				List<List<AvatarRenderTexture.ModelAssetBundleTypeStruct>> typeStructValuesList = new List<List<AvatarRenderTexture.ModelAssetBundleTypeStruct>>();
				
				for( i = 0; i < this.costumeList.Count; ++i )
				{
					Utility.LoadModelIdTuple tuple = new Utility.LoadModelIdTuple();
					gachaId = this.costumeList[i];
					// The CSV lookups map avatar and costume index to master id strings; a
					// non-numeric result makes Parse throw.
					int id0 = System.Int32.Parse( Singleton<Data.CsvFile>.Instance.GetHead( gachaAvatarIndex, gachaId[0] ) );
					int id1 = System.Int32.Parse( Singleton<Data.CsvFile>.Instance.GetBody( gachaAvatarIndex, gachaId[1] ) );
					int id2 = System.Int32.Parse( Singleton<Data.CsvFile>.Instance.GetShoe( gachaAvatarIndex, gachaId[2] ) );

					{
						tuple.headCostumeMasterId_ = id0;
						tuple.bodyCostumeMasterId_ = id1;
						tuple.shoeCostumeMasterId_ = id2;
						tuple.masterAvatarId_ = gachaAvatarIndex;

						tupleList.Add(tuple);
					}

					{
						// Each costume adds two lists in this order: SR facial entries for head,
						// body and shoe ids, then story motion entries, so typeStructValuesList
						// holds two lists per tuple.
						List<AvatarRenderTexture.ModelAssetBundleTypeStruct> typeStructValues = new List<Valdezo.AvatarRenderTexture.ModelAssetBundleTypeStruct>();

						for(int index = 0; index < 3; ++index ) {
							 AvatarRenderTexture.ModelAssetBundleTypeStruct value = new Valdezo.AvatarRenderTexture.ModelAssetBundleTypeStruct();

							value.type_ = AvatarRenderTexture.ModelAssetBundleType.AvatarSRMotionFacial;

							if(index == 0)
							{
								value.id_ = id0;
							}
							else if(index == 1)
							{
								value.id_ = id1;
							}
							else if(index == 2)
							{
								value.id_ = id2;
							}

							typeStructValues.Add( value );
						}

						typeStructValuesList.Add( typeStructValues );
					}
					{
						List<AvatarRenderTexture.ModelAssetBundleTypeStruct> typeStructValues = new List<Valdezo.AvatarRenderTexture.ModelAssetBundleTypeStruct>();

						for(int index = 0; index < 3; ++index ) {
							Valdezo.AvatarRenderTexture.ModelAssetBundleTypeStruct value = new Valdezo.AvatarRenderTexture.ModelAssetBundleTypeStruct();

							value.type_ = AvatarRenderTexture.ModelAssetBundleType.StroyMotion;
							value.id_ = this.motionList[ i ][ index ];

							typeStructValues.Add( value );
						}

						typeStructValuesList.Add( typeStructValues );
					}
				}

				// Both lists are cleared only after the download coroutine completes.
				yield return StartCoroutine( AvatarRenderTexture.AvatarRenderTextureManager.Instance.avatarParentManager_.DownLoadAssetBundleResource( Utility.DownloadShow.Full, tupleList, isNotCheackUpdate, typeStructValuesList ) );
				
				this.costumeList.Clear();
				this.motionList.Clear();
			}
		}

		/// <summary>
		/// Does nothing until the base Setup sets IsReady_; a cancel ends playback and clears
		/// readiness without running commands.
		/// </summary>
		public override void ExecLocal( )
		{
			//準備出来たら実行
			if (!IsReady_)
			{
				return;
			}

			//キャンセルなら処理終了
			if (cancel)
			{
				end_ = true;
				playing_ = false;
				IsReady_ = false;
				return;
			}

			//通常コマンド実行
			while( normalCommands_.Count > index_ ) {
				//終了通知が来ていない時のみ
				if( !endNormalCommand_ ) {
					ScriptCommand command = normalCommands_[index_];
					// Resetting the delay state lets a delayed command be queued on this pass
					// instead of running at once.
					command.DelayTimeFlag = false;
					command.ElapsedTime = 0.0f;

					// ScriptEnd waits here until every delayed command has finished, and is
					// retried on later calls.
					if( delayCommands_.Count > 0 &&
					    command.Command.Contains( "ScriptEnd" ) )
					{
						break;
					}

					if( command.Command.Contains( "cmd_BeforeTheEnd" ) )
					{
						SetSkipButton( false );
						ScriptExecute.ForceEnd = false;
					}
						
					bool execEnd = ExecCommand(command, command.Parameter);
					//そのコマンドの実行が終わったなら次のコマンドへ
					if (execEnd) {
						// The skip starts at the current index and stops on the terminator without
						// moving past it; e.g. with index_ 4 and the terminator at 9, index_
						// becomes 9, so commands 5 to 8 never run and 9 runs next.
						if( ForceEnd ) {
							Command.ApiCall.FlagSkip = true;

							while( true ) {
								string terminater = string.Empty;

								// Message plate scripts stop at cmd_BeforeTheEnd, others at
								// cmd_ScriptEnd.
								if( Command.Message.MessType == Command.Message.MessageType.MessagePlate )
								{
									// メッセージスキップ
									terminater = "cmd_BeforeTheEnd";
								}
								else
								{
									// strで強制終了。
									terminater = "cmd_ScriptEnd";
								}

								if(normalCommands_.Count < index_)
								{
									Debug.Log.Debug(string.Empty);
								}

								ScriptCommand skipCommand = normalCommands_[index_];
								if( skipCommand.Command.Contains( terminater ) ) {
									SetSkipButton( false );
									ScriptExecute.ForceEnd = false;
									break;
								}
								
								index_ ++;
							}
							if( normalCommands_.Count <= index_ ) {
								break;
							}
						}
						else {
							index_ ++;
						}
						//コマンドがもうない場合は通常コマンド終了
						if (normalCommands_.Count <= index_) {
							endNormalCommand_ = true;
							break;
						}
					}
					//実行が終わらなかったら次回処理を待つ
					else {
						break;
					}
				}
			}

			//メッセージスキップ
			if( Command.Message.IsMessageSkipped ) {
				Command.Message.IsMessageSkipped = false;

				for( int n=0; n<delayCommands_.Count; n++ ) {
					ScriptCommand command = delayCommands_[n];

					if( command.LineIndex == Command.Message.MessageLineIndex ) {
						delayCommands_.RemoveAt( n );
						n--;
					}
				}
			}

			//遅延コマンドの実行
			for (int i = 0; i < delayCommands_.Count; i++) {
				ScriptCommand delayCommand = delayCommands_[i];
				// Runs only once elapsed time exceeds DelayTime; e.g. DelayTime 0.5 at about 0.033
				// s per frame first runs on the 16th call.
				delayCommand.ElapsedTime += UnityEngine.Time.deltaTime;
				if (delayCommand.DelayTime < delayCommand.ElapsedTime) {
					delayCommand.DelayTimeFlag = true;
					// DelayTimeFlag is set first so ExecCommand runs the command instead of
					// queuing it again.
					bool execEnd = ExecCommand(delayCommand, delayCommand.Parameter);
					//そのコマンドの実行が終わったら遅延コマンドの削除
					if (execEnd) {
						// After RemoveAt, i is decremented so the next delayed command is not
						// skipped for this frame.
						delayCommands_.RemoveAt(i);
						i--;
					}
				}
			}
			//通常コマンドが終わり、遅延コマンドも全て消化したらスクリプト終了
			if (endNormalCommand_ && delayCommands_.Count == 0) {
				endDelayCommand_ = true;
			}

			if (endNormalCommand_ && endDelayCommand_) {
				end_ = true;
				playing_ = false;
				IsReady_ = false;

				// Gacha scripts hide the character when they end.
				if( scriptName_.Contains( "ScriptGacha" ) )
				{
					Singleton<ScriptCharacter>.Instance.SetInvisible();
				}
			}
		}

		//コマンドの実行。終わったならReturn
		public bool ExecCommand(ScriptCommand command, List<string> parameter)
		{
			bool isEnd = false;

			// A delayed command is queued and reported finished, so the normal sequence moves past
			// it at once.
			if( command.DelayTime != 0.0f && !command.DelayTimeFlag ) {
				delayCommands_.Add(command);
				return true;
			}

			// 文字列比較で処理を分ける
			switch(command.Command)
			{
			case "cmd_SkipStart":
				Debug.Log.DebugIM( "cmd_SkipStart" );
				// The skip markers themselves count as finished; cmd_SkipEnd turns skipping off
				// and still goes on to the checks below.
				isEnd = true;
				scriptSkip_ = true;
				break;
			case "cmd_SkipEnd":
				Debug.Log.DebugIM( "cmd_SkipEnd" );
				isEnd = true;
				scriptSkip_ = false;
				break;
			}

			// While skipping, every command counts as finished without running.
			if( scriptSkip_ )
			{
				return true;
			}

			// Renewal commands advance one Update per call; any other command reports finished
			// only through a skip marker or ForceEnd.
			if( command.isRenewal ) {
				command.Update();
				isEnd = command.IsEnd();
			}

			if(ForceEnd)
			{
				// If the curtain is faded out, it is faded back in to black before the command
				// counts as finished.
				if(Valdezo.Scene.CommonUI.CommonUIManager.Instance_.Curtain_.IsFadeOut)
				{
					Valdezo.Scene.CommonUI.CommonUIManager.Instance_.Curtain_.IsFadeIn = true;
					Scene.CommonUI.CommonUIManager.Instance_.Curtain_.FadeInAnimation(new UnityEngine.Color(0.0f,0.0f,0.0f));
				}
				isEnd = true;
			}

			return isEnd;
		}

		public void SetSkipButton( bool flag )
		{
			// Does nothing when the display object is not found.
			UnityEngine.GameObject display = UnityEngine.GameObject.Find( "TheaterMainDisplay" );

			if( display != null )
			{
				UnityEngine.GameObject skip = display.GetComponent<TheaterMainDisplay>().GetSkipButton();
				skip.SetActive( flag );
			}
		}
	}
}
