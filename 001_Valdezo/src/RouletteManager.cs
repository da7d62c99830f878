/*
 * Runs the whole song roulette. RouletteStart wires the center cell's end callback to the decide
 * animation, fills every cell with a random song lot, then starts all cells with CheckAllFnish as
 * their finish callback. Each cell reports its own stop, and the last one to stop plays the stop
 * sound once. OnSkipButton forces all cells to stop at once.
 */
using UnityEngine;
using System.Collections.Generic;
using Valdezo.Data;
using Valdezo.Debug;

/// <summary>
/// ルーレット全体を受け持つクラス
/// 選曲データはこのクラス初期化時にcellの数だけ所持しておきます。
/// そして、全てのcellを同時スタートさせた時点から一つのcellに対して
/// 新たに選曲データを１つ付与して始まらせます。
/// 選曲データがリスト内の全てが発表された段階で、lists=0に戻します
/// そして停止して最初に戻し、選曲決定画像に遷移する。
/// </summary>
public class RouletteManager : MonoBehaviour
{
    /// <summary>
    /// ルーレット上のセルの最大個数
    /// </summary>
    public static readonly int rouletteCellMax_ = 8;

    /// <summary>
    /// 真ん中のcellのIndex番号です。
    /// </summary>
    static readonly int centerCellIndex_ = 2;

    /// <summary>
    /// 真ん中のcellです。
    /// </summary>
    public RouletteCell CenterCell_;
    public RouletteCell[] cells_;


    /// <summary>
    /// Receives isNext = 1 when the center cell finishes, starting the decide animation.
    /// </summary>
    public Animator anim_;

    /// <summary>
    /// Position in the random lot list while cells are filled; RouletteStart sets it to 0 before
    /// SetUpCellRandom reads it.
    /// </summary>
    public int nowListIndex_ = 0;

    /// <summary>
    /// ロール終了処理を呼び出したかいないかです。
    /// end of the roll.
    /// </summary>
    public bool isFinishCallBackCalled_ = false;

    /// <summary>
    ///ハードで２曲同じ曲が出ることがあるので回避
    /// </summary>
    int temp = -1;

    /// <summary>
    /// Roulette start.
    /// </summary>
    public void RouletteStart()
    {
        nowListIndex_ = 0;
        // Only the CenterCell_ reference gets this callback; the cell flagged as center by index
        // in SetUpCellRandom is set separately.
        CenterCell_.endMove_ = new RouletteCell.EndMove(DecideAnimationStart);
        FirstCellSet();
    }

    /// <summary>
    /// 曲決定時のアニメーションに移行するためのコールバック
    /// </summary>
    void DecideAnimationStart()
    {
        anim_.SetInteger("isNext", 1);
    }

    /// <summary>
    /// Cell's the set of contents.
    /// </summary>
    void FirstCellSet()
    {
        SetUpCellRandom();
        RouletteMoveStart();
    }

    /// <summary>
    /// Skip button.
    /// </summary>
    public void OnSkipButton()
    {
        // StrongStopMove finishes each cell; cells already finished only get their position and
        // center content set again.
        for(int i = 0; i < cells_.Length; i++)
        {
            cells_[i].StrongStopMove();
        }
    }

    #region robe荷物
    /// <summary>
    /// ルーレットのドラムの数だけランダムで取ってくる
    /// </summary>
    /// <returns></returns>
    List<MasterEventMusicLots> GetRandomMusic()
    {
        // Returns exactly one lot per cell, drawn with replacement from the lots for the player's
        // event and difficulty.
        List<MasterEventMusicLots> result = new List<MasterEventMusicLots>();

        List<MasterEventMusicLots> musicLotses = new List<MasterEventMusicLots>();

        foreach(MasterEventMusicLots ChangedLots in DataManager.MasterData.MasterEventMusicLots)
        {
            //設定されているイベントと曲の難易度に合致する選曲データを格納する
            if (ChangedLots.Event_id == DataManager.PlayerData.EventInfo.AlterEventId &&
               ChangedLots.Difficulty == DataManager.PlayerData.EventInfo.Difficulty)
            {
                musicLotses.Add(ChangedLots);
            }
        }

        // temp carries the last pick across cells and across calls, so neighbouring cells never
        // get the same index when there are two or more candidates; non-neighbours still can. E.g.
        // picks 3, 3 cannot occur but 3, 1, 3 can.
        for (int i = 0; i < cells_.Length; i++)
        {
            //とってくる楽曲リストのrandomな値を決定
            int rnd = Random.Range(0, musicLotses.Count);

            //前回のランダムと被っているか判定
            while (true)
            {
                if (rnd == temp && musicLotses.Count > 1)
                {
                    rnd = Random.Range(0, musicLotses.Count);
                }
                else
                {
                    break;
                }
            }

            temp = rnd;

            result.Add(musicLotses[rnd]);
        }

        return result;
    }
    #endregion

    #region  ここから、nice to meet you!　やる気によっては編集ください。everybody!

    /// <summary>
    /// ここから、やる気によっては編集ください
    /// </summary>
    void SetUpCellRandom()
    {
        // lots has one entry per cell, so with nowListIndex_ starting at 0, cell i gets lots[i]
        // and the index ends at cells_.Length. The else branch wraps to lots[0] only if the index
        // began further along.
        List<MasterEventMusicLots> lots = GetRandomMusic();
        
        for (int i = 0; i < lots.Count; i++)
        {
            // Only index 2 is flagged as center, which makes that cell show the selected song when
            // it stops.
            cells_[i].GetComponent<RouletteCell>().isCenterGirl_ = ((i == centerCellIndex_) ? true : false);
            
            //以下のifが無いと配列外参照
            if (nowListIndex_ < lots.Count)
            {
                // 前の画像の数を持たせる
                cells_[i].beforeMusicResId_ = -1;

                foreach(MasterEventMusic music in DataManager.MasterData.MasterEventMusic)
                {
                    if(music.Music_id == lots[nowListIndex_].Music_id && music.Event_id == lots[nowListIndex_].Event_id)
                    {
                        cells_[i].SetContents(music);
                    }
                }

                nowListIndex_++;
                
            }
            else
            {
                nowListIndex_ = 0;
                // 前の画像の数を持たせる
                cells_[i].beforeMusicResId_ = -1;

                foreach (MasterEventMusic music in DataManager.MasterData.MasterEventMusic)
                {
                    if (music.Music_id == lots[nowListIndex_].Music_id && music.Event_id == lots[nowListIndex_].Event_id)
                    {
                        cells_[i].SetContents(music);
                    }
                }

                nowListIndex_++;
            }
        }
    }

    /// <summary>
    /// 楽曲ルーレット画像の移動を開始する
    /// </summary>
    void RouletteMoveStart()
    {
        // Every cell calls CheckAllFnish when it finishes, so the check runs once per cell and
        // only the last call finds all of them done.
        for (int i = 0; i < cells_.Length; i++)
        {
            // ルーレットを動かします
            cells_[i].MoveStart(CheckAllFnish);
        }

		// SEを鳴らします
		MainSoundManager.Instance_.PlaySE( SeConst.rouletteStart );
    }

    /// <summary>
    /// 終了かをチェック
    /// </summary>
    void CheckAllFnish()
    {
        Log.DebugHR("CheckAllFnish");

        bool allFinish = true;

        // One unfinished cell is enough to hold off the stop sound. isFinishCallBackCalled_ then
        // limits it to one play, and nothing in this class clears that flag.
        for(int i = 0; i < cells_.Length;i++)
        {
            //ルーレット内のセルの終了フラグがオンになっているかどうかチェック
            if(cells_[i].isFinished_ == false)
            {
                allFinish = false;//終了フラグと判定されてなければフラグはfalse
            }
        }

        if (allFinish == true && isFinishCallBackCalled_ == false)
        {
            // SEを鳴らします
            MainSoundManager.Instance_.PlaySE( SeConst.rouletteStop );

            Log.DebugHR("全セル止まった");
            isFinishCallBackCalled_ = true;
        }
    }
    #endregion
}
