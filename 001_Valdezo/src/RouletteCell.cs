/*
 * Runs one roulette cell. MoveStart resets the cell and scrolls it upward every frame at a growing
 * speed. When it passes the top edge it wraps to -960 and loads a random song lot, until the last
 * lap or a 3.5 second timer brings it back to its start Y. At stop the center cell shows the song
 * and event chosen in Init from the event response, while other cells keep their last random song.
 * Finish fires its callbacks once per MoveStart, guarded by isFinished_, because the timer, the
 * skip button and the natural end can all reach it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Valdezo.Data;
using Valdezo.Utility;

/// <summary>
/// ルーレットの１つ辺りのプレファブ制御のための
/// </summary>
public class RouletteCell : MonoBehaviour
{
	/// <summary>
	/// 移動終了時の
	/// </summary>
	public delegate void EndMove( );
	/// <summary>
	/// Set by RouletteManager on its center cell; Finish calls it before finishCallBack_.
	/// </summary>
	public EndMove endMove_ = null;

	[SerializeField]
	public const int moveMax_ = 960;

    /// <summary>
    /// 属性アイコンの画像のスプライト
    /// </summary>
    const string attributeBlue_ = "AttributeIcon_Blue";   
    const string attributeYellow_ = "AttributeIcon_Yellow";
    const string attributeOrange_ = "AttributeIcon_Orange";
    const string attributePink_ = "AttributeIcon_Pink";
    const string attributeGreen_ = "AttributeIcon_Green";

    /// <summary>
    /// 難易度アイコンの画像のスプライト
    /// </summary>
    const string difficulityEasy_ = "sprite/Avatar_MensHeart_DifficultyIconE";
    const string difficulityNormal_ = "sprite/Avatar_MensHeart_DifficultyIconN";
    const string difficulityHard_ = "sprite/Avatar_MensHeart_DifficultyIconH";
    const string difficulityExpert = "sprite/Avatar_MensHeart_DifficultyIconEX";


    /// <summary>
    /// Units added to local Y per frame; starts at 0 and grows by 0.06 per frame in SpeedUp until
    /// it reaches about speedMax_.
    /// </summary>
    public float speed_ = 0.0f;
    public readonly static float speedMax_ = 60.0f;
    /// <summary>
    /// Counts wraps; LoopingMove ends on the wrap made while this equals loopCountMax_, so the
    /// default 5 allows six wraps in all, the last one handing over to FinishMove.
    /// </summary>
    public int loopCount_ = 0;
    public int loopCountMax_ = 5;

    /// <summary>
    /// Local position recorded in Init when the spin starts; every stop path returns the cell to
    /// beginY_.
    /// </summary>
    public float beginX_;
    public float beginY_;

    /// <summary>
    /// Cleared only in Init and set in Finish; RouletteManager reads it to see whether every cell
    /// has stopped.
    /// </summary>
    public bool isFinished_;

    /// <summary>
    /// Set by RouletteManager for the cell at its center index; only such a cell swaps to the
    /// selected song in SetCenterMusicContents.
    /// </summary>
    public bool isCenterGirl_;

    /// <summary>
    /// Kept across MoveStart calls when no new callback is passed.
    /// </summary>
    System.Action finishCallBack_;

    /// <summary>
    /// どの楽曲が選択されているかを示すintです
    /// 最終的に表示されるcellにはこのidの楽曲が
    /// 適応されます
    /// </summary>
    public int selectMusicId_ = 0;
    /// <summary>
    /// Paired with selectMusicId_ to find the MasterEventMusic row shown on the center cell at
    /// stop.
    /// </summary>
    public int selectEventId_ = 0;

    public int nowMusicResId_ = 0;
    public int beforeMusicResId_ = 0;

    public RouletteManager rouletteManager_;

    public UISprite danceIcon_;

    public Valdezo.Common.UITextureCacher jacketTexture_;

    /// <summary>
    /// 属性アイコンスプライトです
    /// </summary>
    public UISprite attributeIcon_;

    /// <summary>
    /// 難易度アイコンスプライトです
    /// </summary>
    public UISprite difficulityIcon_;

    /// <summary>
    /// 星
    /// </summary>
    public UISprite[] stars_;

    /// <summary>
    /// 曲名
    /// </summary>
    public UILabel musicNameLabel_;

    /// <summary>
    /// 歌唱者名です
    /// </summary>
    public UILabel vocalNameLabel_;

    /// <summary>
    /// コスト
    /// </summary>
    public UILabel costLabel_;

    /// <summary>
    /// Lot index picked at this cell's previous wrap, -1 before any; ChangeCellContents redraws to
    /// avoid repeating it.
    /// </summary>
    int temp = -1;

    #region 初期化
    /// <summary>
    /// Must run before the coroutines start, since it clears isFinished_ and speed_ and records the
    /// start position. For EventType 1 the song comes from the normal event response and the event
    /// id from AlterEventId. For 2 both come from the ghost event response. For any other type the
    /// song id stays 1 and the event id keeps its previous value.
    /// </summary>
    void Init()
	{
		isFinished_ = false;
		beginX_ = this.gameObject.transform.localPosition.x;
		beginY_ = this.gameObject.transform.localPosition.y;
		speed_ = 0;
		loopCount_ = 0;
        selectMusicId_ = 1;
        
        if(Valdezo.Data.DataManager.PlayerData.EventInfo.EventType == 1) //通常
        {
            selectMusicId_ = DataManager.ResponseEventGeteventmusic.ValdezoEventMusic.MusicId;
            selectEventId_ = DataManager.PlayerData.EventInfo.AlterEventId;
        }
        else if (DataManager.PlayerData.EventInfo.EventType == 2) //ゴースト
        {
            selectMusicId_ = DataManager.ResponseEventGhostGeteventmusic.ValdezoEventMusic.MusicId;
            selectEventId_ = DataManager.ResponseEventGhostGeteventmusic.ValdezoEventMusic.EventId;
        }
        nowMusicResId_ = beforeMusicResId_ = -1;
	}
    #endregion 

    #region  SE制御系
    /// <summary>
    /// まあ、スタートSEなどです
    /// </summary>
    /// <returns></returns>
	IEnumerator StartSE( )
	{
		yield break;
	}
    #endregion

	#region ルーレットコントロール系動き
	public void MoveStart(System.Action callBack = null)
	{
		// コールバックがあった場合はセットします
		if (callBack != null)
		{
			finishCallBack_ = callBack;
		}

		// Init
		Init( );

		// Both coroutines run side by side; Stoproulette calls StrongStopMove after 3.5 seconds
		// whether or not the spin has ended.
		StartCoroutine( LoopingMove( ) );
        StartCoroutine(Stoproulette());
	}

    IEnumerator Stoproulette()
    {
        // StrongStopMove stops a loop still running at this point, and Finish acts only once for
        // the same cell.
        yield return new WaitForSeconds(3.50f);
        StrongStopMove();
    }

	/// <summary>
	/// Each frame adds the current speed before raising it, so the first frame moves 0 and the
	/// second 0.06. When Y reaches moveMax_ the cell jumps to -moveMax_ and gets a new random song.
	/// On the wrap made while loopCount_ equals loopCountMax_, it calls FinishMove and ends
	/// instead.
	/// </summary>
	public IEnumerator LoopingMove( )
	{
		while (loopCount_ <= loopCountMax_)
		{
			this.gameObject.transform.localPosition = new Vector3( this.gameObject.transform.localPosition.x , this.gameObject.transform.localPosition.y + speed_ , this.gameObject.transform.localPosition.z );

			SpeedUp( );

			// SEを鳴らす
			if (MainSoundManager.Instance_.PlaySeCount( ) < 5)
				MainSoundManager.Instance_.PlaySE( SeConst.rouletteStart );
			
			// 画面の１番下まで行ったらループの最初に移動させる
			if (this.transform.localPosition.y >= moveMax_)
			{
				// 最後の回で
				if (loopCount_ == loopCountMax_)
				{
					// 画面の１番下まで行ったらループの最初に移動させる
					this.gameObject.transform.localPosition = new Vector3( this.gameObject.transform.localPosition.x , -moveMax_ , this.gameObject.transform.localPosition.z );

					// 終了時移動処理
					FinishMove( );

					// 強制的に処理終了
					yield break;
				}

				// 画面の１番下まで行ったらループの最初に移動させる
				this.gameObject.transform.localPosition = new Vector3( this.gameObject.transform.localPosition.x , -moveMax_ , this.gameObject.transform.localPosition.z );

				// Only intermediate wraps load a random song; the final wrap leaves the content to
				// SetCenterMusicContents.
				ChangeCellContents();

				// ループ数を加算
				loopCount_++;
			}

			// 更新
			yield return null;
		}
	}

	/// <summary>
	/// 終了時のUI移動開始処理
	/// </summary>
	void FinishMove( )
	{
		// The center cell swaps to the selected song before sliding from -moveMax_ up to beginY_
		// over 0.6 s; the Invoke delay below matches that tween length.
		SetCenterMusicContents( );

		this.gameObject.transform.DOLocalMoveY( beginY_ , 0.6f );

		// 移動完了に合わせて0.6秒後に終了
		Invoke( "Finish" , 0.6f );
	}

	/// <summary>
	/// Keeps scrolling by the current speed_ until Y reaches beginY_, snaps to it exactly, then
	/// finishes; with speed_ at 0 the position never changes.
	/// </summary>
	IEnumerator StopMove( )
	{
		while (true)
		{
			this.gameObject.transform.localPosition = new Vector3( this.gameObject.transform.localPosition.x , this.gameObject.transform.localPosition.y + speed_ , this.gameObject.transform.localPosition.z );

			// 指定位置まで言ったら終了処理に移動
			if (this.transform.localPosition.y >= beginY_)
			{
                SetCenterMusicContents();

				// 位置修正
				this.gameObject.transform.localPosition = new Vector3( this.gameObject.transform.localPosition.x , beginY_ , this.gameObject.transform.localPosition.z );
				break;
			}

			yield return null;
		}


		Finish( );
	}

	/// <summary>
	/// Called by the 3.5 s timer and the skip button. When the skip button calls it,
	/// StopAllCoroutines also ends Stoproulette, so the timer does not fire later.
	/// </summary>
	public void StrongStopMove( )
	{
        // loopCount_ is set to the maximum and the running coroutines are stopped, so LoopingMove
        // does not run on.
        loopCount_ = loopCountMax_;
        StopAllCoroutines();

        // The center cell shows the selected song, then the cell is placed at beginY_ without
        // easing.
        SetCenterMusicContents();
			
		// 位置修正
		this.gameObject.transform.localPosition = new Vector3( this.gameObject.transform.localPosition.x , beginY_ , this.gameObject.transform.localPosition.z );

		// The skip button, the 3.5 s timer and the natural finish can each reach Finish, but it
		// calls endMove_ and finishCallBack_ only once per cell.
		Finish( );
	}

	/// <summary>
	/// 処理終了
	/// </summary>
	void Finish( )
	{
        // The flag is cleared only by Init, so a new MoveStart is needed before the callbacks can
        // fire again.
        if (isFinished_)
        {
            return;
        }

        isFinished_ = true;

        if (endMove_ != null)
        {
            endMove_();
        }

		if (finishCallBack_ != null)
		{
			finishCallBack_( );
		}

		return;
	}

	/// <summary>
	/// スピードを上がられる
	/// </summary>
	void SpeedUp( )
	{
		// At 60 frames per second the 3.5 s timer ends after about 210 frames, when speed_ is near
		// 12.6, well short of speedMax_.
		if (speed_ < speedMax_)
		{
			speed_ += 0.06f;
		}
	}
	#endregion

    #region マスターデータのセットなど
    /// <summary>
    /// Fills every widget of the cell from one MasterEventMusic row plus the current event data.
    /// The difficulty comes from the event response for EventType 1 or 2 and is 0 otherwise, which
    /// falls to the easy icon.
    /// </summary>
    public void SetContents(MasterEventMusic music)
    {
        // 設定しておく
        costLabel_.text = Valdezo.Data.DataManager.PlayerData.EventInfo.NeedLp.ToString();

        int d = 0;
        if(DataManager.PlayerData.EventInfo.EventType == 1)
        {
            d = DataManager.ResponseEventGeteventmusic.ValdezoEventMusic.Difficulty;
        }
        else if (DataManager.PlayerData.EventInfo.EventType == 2)
        { 
            d = DataManager.ResponseEventGhostGeteventmusic.ValdezoEventMusic.Difficulty;
        }

        SetDifficulityIcon(d);
        SetAttributeIcon(music.Category);

        //現在ダンス中の場合
        if(music.Dance_motion == 1)
        {
            danceIcon_.gameObject.SetActive(true);
        }
        //ダンス中ではない場合
        else
        {
            danceIcon_.gameObject.SetActive(false);
        }

        // The first profile with the same music id wins; with no match the name labels keep their
        // previous text.
        foreach (MasterMusicProfile musicProfile in DataManager.MasterData.MasterMusicProfile)
        {
            if (musicProfile.Music_id == music.Music_id)
            {
                musicNameLabel_.text = musicProfile.Name;
                vocalNameLabel_.text = "歌：" + musicProfile.Vocal;
                break;
            }
        }

        // Matches on music, event and the response difficulty; with no match the stars keep their
        // previous state.
        foreach (MasterEventStage stage in DataManager.MasterData.MasterEventStage)
        {
            int difficulty = 0;
			
            switch(DataManager.PlayerData.EventInfo.EventType)
            {
                case 1: difficulty = DataManager.ResponseEventGeteventmusic.ValdezoEventMusic.Difficulty; break;
                case 2: difficulty = DataManager.ResponseEventGhostGeteventmusic.ValdezoEventMusic.Difficulty; break;
            }

            if (stage.Music_id == music.Music_id 
                && stage.Difficulty == difficulty
				&& stage.Event_id == music.Event_id )
            {
                SetStars(stage.Difficulty_level);
                break;
            }
        }

        // The texture key is the resource id padded to three digits, e.g. 7 gives "007" and 1234
        // stays "1234".
        jacketTexture_.LoadTexture(string.Format("{0:000}", music.Music_recouce_id));
    }

    /// <summary>
    /// 属性アイコンをセットする
    /// </summary>
    /// <param name="attribute"></param>
	void SetAttributeIcon(int attribute)
	{
        // An attribute with no case here leaves the icon sprite unchanged.
        switch(ValdezoAttributeConverter.ConvertValdezoAttributeFromInt(attribute))
        {
            case ValdezoAttribute.Blue:

                attributeIcon_.spriteName = attributeBlue_;

                break;

            case ValdezoAttribute.Green:

                attributeIcon_.spriteName = attributeGreen_;

                break;

            case ValdezoAttribute.Orange:

                attributeIcon_.spriteName = attributeOrange_;

                break;

            case ValdezoAttribute.Pink:
            
                attributeIcon_.spriteName = attributePink_;

                break;

            case ValdezoAttribute.Yellow:

                attributeIcon_.spriteName = attributeYellow_;

                break;
        }

		return;
	}

    /// <summary>
    /// 難易度アイコンをセットする
    /// </summary>
    /// <param name="difficultLevel"></param>
	void SetDifficulityIcon(int difficultLevel)
    {
        // Values 1 to 4 map to easy, normal, hard and expert; anything else, including 0, shows
        // easy.
        switch(difficultLevel)
        {
            case 1:

                difficulityIcon_.spriteName = difficulityEasy_;
                break;

            case 2:

                difficulityIcon_.spriteName = difficulityNormal_;
                break;

            case 3:

                difficulityIcon_.spriteName = difficulityHard_;
                break;

            case 4:

                difficulityIcon_.spriteName = difficulityExpert;
                break;

            default:

                difficulityIcon_.spriteName = difficulityEasy_;
                break; 
        }
    }

    /// <summary>
    /// ★をセットする
    /// </summary>
    /// <param name="level"></param>
    void SetStars(int level)
    {
        // 一度全部消す
        for (int i = 0; i < stars_.Length; i++)
        {
            stars_[i].gameObject.SetActive(false);
        }

        // Level is kept between 0 and 10; e.g. level 3 hides all stars, then shows stars_[0] to
        // stars_[2].
        level = Mathf.Clamp(level, 0, 10);

        int count = 0;
        for (int i = 0; i < level; i++)
        {
            
            stars_[count].gameObject.SetActive(true);
            count++;
        }
    }

    /// <summary>
    /// Does nothing on non-center cells. On the center cell it applies the first MasterEventMusic
    /// row matching the ids recorded in Init, and leaves the content unchanged when none matches.
    /// </summary>
    void SetCenterMusicContents()
    {
        if(isCenterGirl_)
        {
            foreach (MasterEventMusic music in DataManager.MasterData.MasterEventMusic)
            {
                if (music.Music_id == selectMusicId_ && music.Event_id == selectEventId_)
                {
                    SetContents(music);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// 曲選択時のcellの内容データを変更します。
    /// Internal of the contents data of  the cell at the time of the song selection change.
    /// </summary>
    void ChangeCellContents()
    {
        // 難易度
        int difficultyIndex_ = DataManager.PlayerData.EventInfo.Difficulty;
        //lotsの何番目と交換するか
        List<MasterEventMusicLots> musicLotses = new List<MasterEventMusicLots>();

        // Candidates are the lots for the player's AlterEventId and difficulty, the same filter
        // RouletteManager.GetRandomMusic uses.
        foreach (MasterEventMusicLots ChangedLots in DataManager.MasterData.MasterEventMusicLots)
        {
            //設定されているイベントと曲の難易度に合致する選曲データを格納する
            if (ChangedLots.Event_id == DataManager.PlayerData.EventInfo.AlterEventId &&
                ChangedLots.Difficulty == difficultyIndex_)
            {
                musicLotses.Add(ChangedLots);
            }
        }

        // Integer Random.Range excludes the maximum, giving 0 to Count-1. The loop redraws while
        // the result repeats this cell's previous pick, unless there is only one candidate. E.g.
        // with 4 lots and temp 2, a roll of 2 is redrawn until it is 0, 1 or 3.
        int lotID = Random.Range(0,musicLotses.Count);

        while(true)
        {
            if (lotID == temp && musicLotses.Count > 1)
            {
                lotID = Random.Range(0, musicLotses.Count);
            }
            else
            {
                break;
            }
        }
        temp = lotID;
        
        //lotIDのmusicIDとevent番号でユーザーが選択してきたイベント番号の物から選曲のデータを持ってくる
        foreach (MasterEventMusic music in DataManager.MasterData.MasterEventMusic)
        {
            //lotの格納からイベントIDが一緒で該当したMusicID番号で
            //希望イベント番号と一致するデータを持ってきて格納する

            if (music.Music_id == musicLotses[lotID].Music_id && music.Event_id == musicLotses[lotID].Event_id )
            {
                // There is no break, so every matching row is applied in turn and the last match
                // decides the shown content.
                SetContents(music);
            }
        }
    }
    #endregion
}
