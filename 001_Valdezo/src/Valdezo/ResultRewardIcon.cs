/*
 * Reward card icon that passes taps and long taps to registered callbacks, handing over itself so
 * handlers can read cardInfo_.
 */
using System;

namespace Valdezo
{
	namespace Scene
	{
		namespace GameResult
		{
			public class ResultRewardIcon : Common.UITouch
			{
				private Action<ResultRewardIcon> tapAction_ = null;
				private Action<ResultRewardIcon> longTapAction_ = null;
		
				public PlayerCardInfo cardInfo_ = null;

				/// <summary>
				/// If any argument is null, nothing is stored and earlier callbacks and card stay
				/// in place.
				/// </summary>
				public void SetTapAction(Action<ResultRewardIcon> tapAction, Action<ResultRewardIcon> longTapAction, PlayerCardInfo cardInfo)
				{
					if( tapAction == null ) return;
					if( longTapAction  == null ) return;
					if( cardInfo == null ) return;
					
					tapAction_ = tapAction;
					longTapAction_ = longTapAction;
					cardInfo_ = cardInfo;
				}
				
				public void OnClick()
				{
					if( null != tapAction_ ) {
						tapAction_( this );
					}
				}
		
				public void OnLongClick()
				{
					if( null != longTapAction_ ) {
						longTapAction_( this );
					}
				}
			}
		}
	}
}
