/*
 * Picks the avatar performances to play when a scene opens by running condition modules in a fixed
 * priority order and collecting each non-null AvatarBehaviourPlayData they return. ExecuterBase
 * keeps the module list a subclass supplies, and Initalize initialises every module in that list.
 * Each subclass's Execute then calls ConditionModuleBase singletons in its own order. ExecuterHome
 * branches first on whether this is the day's first home access, then on which scene was played
 * before, and ends in a shuffled draw; ExecuterRoom takes the first module that yields data. The
 * returned list can be empty when no module produces anything.
 */
using Valdezo.Avatar.AvatarBehaviourCondition;
using Valdezo.Avatar.AvatarBehaviourConditionModule;
using System.Collections.Generic;
using UnityEngine;

namespace Valdezo.Avatar.AvatarBehaviourExecuter
{
    /// <summary>
    /// アバター振る舞い実行基底
    /// </summary>
    public abstract class ExecuterBase
    {
        /// <summary>条件モジュールのリスト.</summary>
        List<ConditionModuleImpl> ConditionModuleBaseList
        {
            // The subclass property builds a new list on every read, so the first result is stored
            // in the backing field and reused; later reads return that same list object.
            get
            {
                // The abstract property is read only while the cache is null; if a subclass
                // returns null, it is read again on the next access.
                if( conditionModuleBaseListTmp == null )
                {
                    conditionModuleBaseListTmp = conditionModuleBaseList;
                }
                return conditionModuleBaseListTmp;
            }
        }

        /// <summary>アバター振る舞い条件モジュールClass実装.</summary>
        List<ConditionModuleImpl> conditionModuleBaseListTmp;

        /// <summary>各条件モジュールのリスト.</summary>
        protected abstract List<ConditionModuleImpl> conditionModuleBaseList { get; }

        /// <summary>アバター振る舞い条件モジュール初期化.</summary>
        public void Initalize()
        {
            // Walks the cached list, so exactly the modules the subclass listed are initialised,
            // in list order; an empty list does nothing.
            foreach( ConditionModuleImpl impl in ConditionModuleBaseList )
            {
                impl.Initalize();
            }
        }

        /// <summary>実行.</summary>
        public abstract List<AvatarBehaviourPlayData> Execute();
    }

    /// <summary>
    /// アバター振る舞いホームシーン専用個別クラス.
    /// </summary>
    public class ExecuterHome : ExecuterBase
    {
        /// <summary>各条件モジュールのリスト.</summary>
        protected override List<ConditionModuleImpl> conditionModuleBaseList
        {
            get
            {
                // This order only decides the order in which Initalize visits the modules; Execute
                // below calls the modules in its own priority order.
                List<ConditionModuleImpl> list = new List<ConditionModuleImpl>();
                list.Add( ConditionModuleComeBack.Instance );
                list.Add( ConditionModuleDayAfterRegistration.Instance );
                list.Add( ConditionModuleLoginAccumCount.Instance );
                list.Add( ConditionModuleLoginOfMonthEnd.Instance );
                list.Add( ConditionModuleLoginOfMonthBegin.Instance );
                list.Add( ConditionModuleNotPlay.Instance );
                list.Add( ConditionModuleTournament.Instance );
                list.Add( ConditionModuleLevelUpUser.Instance );
                list.Add( ConditionModuleAvatarFirstPlay.Instance );
                list.Add( ConditionModuleAvatarFirstDressed.Instance );
                list.Add( ConditionModuleCostumeFirstDressed.Instance );
                list.Add( ConditionModuleMusicPlayHighScore.Instance );
                list.Add( ConditionModuleGetAvatarElapsedDate.Instance );
                list.Add( ConditionModuleVisited.Instance );
                list.Add( ConditionModuleVisitedInfinite.Instance );
                list.Add( ConditionModuleTalkAvailableAndFavoriteDayAfter.Instance );
                list.Add( ConditionModuleTalkAvailable.Instance );
                list.Add( ConditionModuleTalkAvailableAndFavorite.Instance );
                list.Add( ConditionModuleTimeZone.Instance );
                list.Add( ConditionModuleDefaultRandom.Instance );
                return list;
            }
        }

        /// <summary>実行.</summary>
        public override List<AvatarBehaviourPlayData> Execute()
        {
            // One list is created here and returned from every path; the helper methods append to
            // it instead of building lists of their own.
            List<AvatarBehaviourPlayData> playDataList = new List<AvatarBehaviourPlayData>();

            // 1日初回起動かどうか判断する
            if( ConditionBase<ConditionHomeFirstAccessOfDay>.Instance.Judge() )
            {
                //--------------------------------------------------
                // 1日初回アクセス時の処理
                //--------------------------------------------------
                AvatarBehaviourPlayData playData;

                // 久しぶりのログイン
                playData = ConditionModuleBase<ConditionModuleComeBack>.Instance.Execute();
                // A come-back result wins outright: it is returned alone and no other first-access
                // module runs.
                if( playData != null )
                {
                    playDataList.Add( playData );
                    return playDataList;
                }

                // アバター配置後7日経過しているか
                AvatarBehaviourPlayData dayAfterData = ConditionModuleBase<ConditionModuleDayAfterRegistration>.Instance.Execute();
                // The registration and accumulated-login results are gathered independently, so at
                // this point the list may hold either one, both or neither.
                if( dayAfterData != null )
                {
                    playDataList.Add( dayAfterData );
                }

                // ログイン累積回数用の抽選
                AvatarBehaviourPlayData loginAccumData = ConditionModuleBase<ConditionModuleLoginAccumCount>.Instance.Execute();
                if( loginAccumData != null )
                {
                    playDataList.Add( loginAccumData );
                }
                // 両方とも対象なら終了
                if( dayAfterData != null && loginAccumData != null )
                {
                    // With both present, the list holds two entries and the month-end and
                    // month-begin checks are skipped; with only one present, those checks still
                    // run and may add more.
                    return playDataList;
                }

                // 月終わり
                playData = ConditionModuleBase<ConditionModuleLoginOfMonthEnd>.Instance.Execute();
                // Month-end and month-begin each append on their own, so a first access can return
                // up to three entries, e.g. the accumulated-login entry plus month-end plus
                // month-begin.
                if( playData != null )
                {
                    playDataList.Add( playData );
                }

                // 月初め
                playData = ConditionModuleBase<ConditionModuleLoginOfMonthBegin>.Instance.Execute();
                if( playData != null )
                {
                    playDataList.Add( playData );
                }

                // 何も無ければ2回目以降と同じ処理
                if( playDataList.Count <= 0 )
                {
                    // Only when every first-access module returned null does the day's first visit
                    // fall through to the ordinary selection that later accesses use.
                    SecondAndSubsequentAccess( playDataList );
                }

                return playDataList;
            }
            else
            {
                //--------------------------------------------------
                // 2回目以降からの処理
                //--------------------------------------------------
                SecondAndSubsequentAccess( playDataList );
            }


            // On later accesses the list reaches this point already filled by
            // SecondAndSubsequentAccess.
            return playDataList;
        }

        /// <summary>2回目以降からの処理.</summary>
        void SecondAndSubsequentAccess( List<AvatarBehaviourPlayData> playDataList )
        {
            // 前に遊んだシーンが音ゲーなら
            if( ConditionBase<ConditionPreviousScenesMusicPlay>.Instance.Judge() )
            {
                // The previous-scene checks are exclusive and music play is tested first, so a
                // previous music scene never goes through the room branch.
                PreviousPlayMusic( playDataList );
                return;
            }

            // 前に遊んだのがゲーム画面であるか
            if( ConditionBase<ConditionPreviousScenesRoom>.Instance.Judge() )
            {
                PreviousSceneTypeRoom( playDataList );
                return;
            }
            else
            {
                // Any previous scene that is neither music play nor the room goes straight to the
                // general selection.
                PreviousSceneTypeOther( playDataList );
                return;
            }
        }

        /// <summary>遊んだのが音ゲーだった場合.</summary>
        void PreviousPlayMusic( List<AvatarBehaviourPlayData> playDataList )
        {
            {
                // アバター配置説明をしていないか
                AvatarBehaviourPlayData tmp = ConditionModuleBase<ConditionModuleAvatarFirstPlay>.Instance.Execute();
                // First-play and level-up are alternatives: level-up is tried only when first-play
                // returns null, so this block adds at most one entry.
                if( tmp != null )
                {
                    playDataList.Add( tmp );
                }
                else
                {
                    // レベルアップ後最初の訪問か
                    tmp = ConditionModuleBase<ConditionModuleLevelUpUser>.Instance.Execute();
                    if( tmp != null )
                    {
                        playDataList.Add( tmp );
                    }
                }
            }

            {
                // コスチューム未観賞状態のアバターがいる
                AvatarBehaviourPlayData tmp = ConditionModuleBase<ConditionModuleAvatarFirstDressed>.Instance.Execute( playDataList );
                // The dressed modules receive the list built so far, so they run after the first
                // block has added its entry; again, at most one of the two is added.
                if( tmp != null )
                {
                    playDataList.Add( tmp );
                }
                else
                {
                    // コスチューム初観賞
                    tmp = ConditionModuleBase<ConditionModuleCostumeFirstDressed>.Instance.Execute( playDataList );
                    if( tmp != null )
                    {
                        playDataList.Add( tmp );
                    }
                }
            }
            // ここまでで演出が無い場合
            if( playDataList.Count > 0 )
            {
                // If either block added something, the praise and general selection are skipped;
                // the list then holds one or two entries.
                return;
            }

            // 確定で、音ゲーをプレイした誉め言葉
            AvatarBehaviourPlayData result = ConditionModuleBase<ConditionModuleMusicPlayHighScore>.Instance.ExecuteJudge( true );
            // Here ExecuteJudge is passed true, while the random draw later passes false; a null
            // result still falls back to the general selection.
            if( result != null )
            {
                playDataList.Add( result );
                return;
            }

            // けしかけをする
            PreviousSceneTypeOther( playDataList );
        }

        /// <summary>前回のシーンがゲーム画面だった場合.</summary>
        void PreviousSceneTypeRoom( List<AvatarBehaviourPlayData> playDataList )
        {
            {
                // そもそも遊んだ記録が無い時
                AvatarBehaviourPlayData tmp = ConditionModuleBase<ConditionModuleNotPlay>.Instance.Execute();
                // A not-played result becomes the only entry and ends the method before the other
                // checks run.
                if( tmp != null )
                {
                    playDataList.Add( tmp );
                    return;
                }
            }

            {
                // アバター配置説明をしていないか
                AvatarBehaviourPlayData tmp = ConditionModuleBase<ConditionModuleAvatarFirstPlay>.Instance.Execute();
                // Same first-play/level-up and dressed pairs as in PreviousPlayMusic, each adding
                // at most one entry.
                if( tmp != null )
                {
                    playDataList.Add( tmp );
                }
                else
                {
                    // レベルアップ後最初の訪問か
                    tmp = ConditionModuleBase<ConditionModuleLevelUpUser>.Instance.Execute();
                    if( tmp != null )
                    {
                        playDataList.Add( tmp );
                    }
                }
            }

            {
                // コスチューム未観賞状態のアバターがいる
                AvatarBehaviourPlayData tmp = ConditionModuleBase<ConditionModuleAvatarFirstDressed>.Instance.Execute( playDataList );
                if( tmp != null )
                {
                    playDataList.Add( tmp );
                }
                else
                {
                    // コスチューム初観賞
                    tmp = ConditionModuleBase<ConditionModuleCostumeFirstDressed>.Instance.Execute( playDataList );
                    if( tmp != null )
                    {
                        playDataList.Add( tmp );
                    }
                }
            }
            // ここまでで演出が無い場合
            if( playDataList.Count > 0 )
            {
                // Unlike the music branch, there is no praise step here. An empty list goes
                // straight to PreviousSceneTypeOther, which runs the not-played, first-play and
                // level-up modules again before its own steps.
                return;
            }

            // けしかけをする
            PreviousSceneTypeOther( playDataList );
        }

        /// <summary>前回のシーンがゲーム画面以外の場合.</summary>
        void PreviousSceneTypeOther( List<AvatarBehaviourPlayData> playDataList )
        {
            {
                // そもそも遊んだ記録が無い時
                AvatarBehaviourPlayData tmp = ConditionModuleBase<ConditionModuleNotPlay>.Instance.Execute();
                // Every caller reaches this method with an empty list, so the Count checks below
                // only see entries added within this method.
                if( tmp != null )
                {
                    playDataList.Add( tmp );
                    return;
                }
            }

            {
                // アバター配置説明をしていないか
                AvatarBehaviourPlayData tmp = ConditionModuleBase<ConditionModuleAvatarFirstPlay>.Instance.Execute();
                // Here a first-play result returns at once, whereas the other two helpers still
                // run the dressed checks after it.
                if( tmp != null )
                {
                    playDataList.Add( tmp );
                    return;
                }
                else
                {
                    // レベルアップ後最初の訪問か
                    tmp = ConditionModuleBase<ConditionModuleLevelUpUser>.Instance.Execute();
                    if( tmp != null )
                    {
                        playDataList.Add( tmp );
                    }
                }
            }
            // ここまでで演出が無い場合
            if( playDataList.Count > 0 )
            {
                // A level-up entry ends the method here.
                return;
            }

            // アバター取得後の経過日数
            {
                // The elapsed-date entry does not stop the method: the talk, visit and draw steps
                // still run, so the list can end up with this entry plus one more.
                AvatarBehaviourPlayData tmp = ConditionModuleBase<ConditionModuleGetAvatarElapsedDate>.Instance.Execute();
                if( tmp != null )
                {
                    playDataList.Add( tmp );
                }
            }

            // 条件を満たす場合は訪問・トーク演出を抽選
            bool talkFlag = false;
            // The visit and talk modules are tried only when both judges pass with the arguments 3
            // and 21; at most one of the two is added, whichever first returns data.
            if( ConditionBase<ConditionLifePointLessThan>.Instance.Judge( 3 ) &&
                ConditionBase<ConditionUserLevelOrMore>.Instance.Judge( 21 ) )
            {
                // 訪問していない時の演出
                if( !talkFlag )
                {
                    // Visited is tried before TalkAvailable; a hit sets talkFlag, which skips the
                    // talk module and the topic step.
                    AvatarBehaviourPlayData tmp = ConditionModuleBase<ConditionModuleVisited>.Instance.Execute();
                    if( tmp != null )
                    {
                        talkFlag = true;
                        playDataList.Add( tmp );
                    }
                }

                // おしゃべり可能な演出
                if( !talkFlag )
                {
                    AvatarBehaviourPlayData tmp = ConditionModuleBase<ConditionModuleTalkAvailable>.Instance.Execute();
                    if( tmp != null )
                    {
                        talkFlag = true;
                        playDataList.Add( tmp );
                    }
                }
            }

            // トピック
            if( !talkFlag )
            {
                // The topic step runs whenever neither the visit nor the talk module produced
                // data, including when the gate above failed.
                AvatarBehaviourPlayData tmp = ConditionModuleBase<ConditionModuleTalkAvailableAndFavoriteDayAfter>.Instance.Execute();
                if( tmp != null )
                {
                    talkFlag = true;
                    playDataList.Add( tmp );
                }
            }

            // Any visit, talk or topic entry ends the selection before the random draw.
            if( talkFlag )
            {
                return;
            }

            // 演出をランダムな順に抽選
            //  ① 音ゲーをプレイしていて誉める
            //  ② 訪問していない時の演出
            //  ③ 決められたアバターによる話しかけ
            //  ④ 時間帯の挨拶
            //  ⑤ デフォルトの演出

            List<int> randamList = new List<int> { 0, 1, 2, 3, 4, 5, 6, 7 };
            // Eight slots map onto five modules: slot 0 is the music praise, 1 the repeated visit,
            // 2 the favourite talk, 3–4 the time-zone greeting and 5–7 the default. The count is
            // saved first because the list shrinks inside the loop.
            int count = randamList.Count;
            // Each pass draws one of the remaining slots, so the loop visits all eight in a random
            // order without repeats. The default module has a 3 in 8 chance of being tried first,
            // and the time-zone greeting a 2 in 8 chance.
            for( int i = 0; i < count; i++ )
            {
                // The integer overload of Random.Range excludes its maximum, so the index always
                // falls within the shrinking list.
                int result = randamList[Random.Range( 0, randamList.Count )];
                // Slot values are unique, so Remove drops exactly the drawn slot. Modules that own
                // several slots can therefore be called more than once in one run, up to three
                // times for the default.
                randamList.Remove( result );
                // The first slot whose module returns data ends the loop with break; a null result
                // moves on to the next drawn slot.
                if( result == 0 )
                {
                    AvatarBehaviourPlayData playData = ConditionModuleBase<ConditionModuleMusicPlayHighScore>.Instance.ExecuteJudge( false );
                    if( playData != null )
                    {
                        playDataList.Add( playData );
                        break;
                    }
                    continue;
                }
                else if( result == 1 )
                {
                    // Slot 1 checks only the life-point judge with 3, not the level judge, so the
                    // repeated visit can still be drawn when the earlier gate failed on level.
                    if( ConditionBase<ConditionLifePointLessThan>.Instance.Judge( 3 ) )
                    {
                        AvatarBehaviourPlayData playData = ConditionModuleBase<ConditionModuleVisitedInfinite>.Instance.Execute();
                        if( playData != null )
                        {
                            playDataList.Add( playData );
                            break;
                        }
                    }
                    continue;
                }
                else if( result == 2 )
                {
                    AvatarBehaviourPlayData playData = ConditionModuleBase<ConditionModuleTalkAvailableAndFavorite>.Instance.Execute();
                    if( playData != null )
                    {
                        playDataList.Add( playData );
                        break;
                    }
                    continue;
                }
                else if( result == 3 ||
                        result == 4 )
                {
                    AvatarBehaviourPlayData playData = ConditionModuleBase<ConditionModuleTimeZone>.Instance.Execute();
                    if( playData != null )
                    {
                        playDataList.Add( playData );
                        break;
                    }
                    continue;
                }
                else if( result == 5 ||
                    result == 6 ||
                    result == 7 )
                {
                    AvatarBehaviourPlayData playData = ConditionModuleBase<ConditionModuleDefaultRandom>.Instance.Execute();
                    if( playData != null )
                    {
                        playDataList.Add( playData );
                        break;
                    }
                    continue;
                }
            }

            // ここまでで演出が無い場合
            if( playDataList.Count > 0 )
            {
                // The list here holds whatever the elapsed-date step and the draw added; any entry
                // ends the method.
                return;
            }

            if( playDataList.Count <= 0 )
            {
                // A single further default attempt is the last fallback; if it also returns null,
                // the home executer returns an empty list.
                AvatarBehaviourPlayData playData = ConditionModuleBase<ConditionModuleDefaultRandom>.Instance.Execute();
                if( playData != null )
                {
                    playDataList.Add( playData );
                    return;
                }
            }

        }

    }

    /// <summary>
    /// アバター振る舞いゲーム画面シーン専用個別クラス.
    /// </summary>
    public class ExecuterRoom : ExecuterBase
    {
        /// <summary>各条件モジュールのリスト.</summary>
        protected override List<ConditionModuleImpl> conditionModuleBaseList
        {
            get
            {
                // As in the home executer, this order only affects Initalize; Execute fixes its
                // own priority.
                List<ConditionModuleImpl> list = new List<ConditionModuleImpl>();
                list.Add( ConditionModuleAvatarFirstAccessRoom.Instance );
                list.Add( ConditionModuleHomeSayNeverTalk.Instance );
                list.Add( ConditionModuleNotChangeCostume.Instance );
                list.Add( ConditionModuleDefaultRoom.Instance );
                return list;
            }
        }

        /// <summary>実行.</summary>
        public override List<AvatarBehaviourPlayData> Execute()
        {
            // Room selection returns at most one entry: the first module in the order below that
            // yields data.
            List<AvatarBehaviourPlayData> playDataList = new List<AvatarBehaviourPlayData>();

            // アバターがゲーム画面に初観賞
            {
                // The avatar's first room visit outranks every other room performance.
                AvatarBehaviourPlayData playData = ConditionModuleBase<ConditionModuleAvatarFirstAccessRoom>.Instance.Execute();
                if( playData != null )
                {
                    playDataList.Add( playData );
                    return playDataList;
                }
            }

            // けしかけを無視させる　解説はなし
            {
                AvatarBehaviourPlayData playData = ConditionModuleBase<ConditionModuleHomeSayNeverTalk>.Instance.Execute();
                if( playData != null )
                {
                    playDataList.Add( playData );
                    return playDataList;
                }
            }

            // コスチュームを変更していない場合
            {
                AvatarBehaviourPlayData playData = ConditionModuleBase<ConditionModuleNotChangeCostume>.Instance.Execute();
                if( playData != null )
                {
                    playDataList.Add( playData );
                    return playDataList;
                }
            }

            // デフォルトの演出
            {
                // The default room performance is the last resort; if it returns null, the list is
                // returned empty.
                AvatarBehaviourPlayData playData = ConditionModuleBase<ConditionModuleDefaultRoom>.Instance.Execute();
                if( playData != null )
                {
                    playDataList.Add( playData );
                }
            }

            return playDataList;
        }

    }
}
