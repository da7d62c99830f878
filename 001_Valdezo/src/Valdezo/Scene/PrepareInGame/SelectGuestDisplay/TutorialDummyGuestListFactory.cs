/*
 * Builds a fixed list of five StageGuestInfo entries that the tutorial shows instead of the API
 * guest list. Each entry gets the same player code, level 1, IsFriend 0 and GachaPoint 5, and
 * differs only in its nickname and in a support card built from a card id through FindData.
 * SelectGuestDisplay shows the whole list, and tutorialDelegate takes its first entry.
 */
using System.Collections.Generic;
using Valdezo.Utility;

namespace Valdezo.Scene.PrepareInGame.SelectGuestDisplay
{
	public class TutorialDummyGuestListFactory
	{
		public List<StageGuestInfo> CreateDummyGuestList()
		{
			List<StageGuestInfo> list = new List<StageGuestInfo>();
            // Constructed with null, after which every field the list needs is assigned by hand.
            StageGuestInfo info = new StageGuestInfo(null);
            // Only the CardInfo of the created PlayerCardInfo is kept, as SupportCardInfo.
            PlayerCardInfo supportCardInfo = FindData.CreatePlayerCardInfoByCardId(100002901);
            info.PlayerCode = "999999999";
            info.Nickname = "聖櫻太郎";
            info.Level = 1;
            info.SupportCardInfo = supportCardInfo.CardInfo;
            info.IsFriend = 0;
            info.GachaPoint = 5;
            list.Add(info);

            StageGuestInfo info2 = new StageGuestInfo(null);

            PlayerCardInfo supportCardInfo2 = FindData.CreatePlayerCardInfoByCardId(100000701);
            info2.PlayerCode = "999999999";
            info2.Nickname = "聖櫻二郎";
            info2.Level = 1;
            info2.SupportCardInfo = supportCardInfo2.CardInfo;
            info2.IsFriend = 0;
            info2.GachaPoint = 5;
            list.Add(info2);
            StageGuestInfo info3 = new StageGuestInfo(null);

            PlayerCardInfo supportCardInfo3 = FindData.CreatePlayerCardInfoByCardId(100004701);
            info3.PlayerCode = "999999999";
            info3.Nickname = "聖櫻三郎";
            info3.Level = 1;
            info3.SupportCardInfo = supportCardInfo3.CardInfo;
            info3.IsFriend = 0;
            info3.GachaPoint = 5;
            list.Add(info3);
            StageGuestInfo info4 = new StageGuestInfo(null);

            PlayerCardInfo supportCardInfo4 = FindData.CreatePlayerCardInfoByCardId(100003001);
            info4.PlayerCode = "999999999";
            info4.Nickname = "聖櫻花子";
            info4.Level = 1;
            info4.SupportCardInfo = supportCardInfo4.CardInfo;
            info4.IsFriend = 0;
            info4.GachaPoint = 5;
            list.Add(info4);
            StageGuestInfo info5 = new StageGuestInfo(null);

            PlayerCardInfo supportCardInfo5 = FindData.CreatePlayerCardInfoByCardId(100004101);
            info5.PlayerCode = "999999999";
            info5.Nickname = "理事長";
            info5.Level = 1;
            info5.SupportCardInfo = supportCardInfo5.CardInfo;
            info5.IsFriend = 0;
            info5.GachaPoint = 5;
            list.Add(info5);

			// Order matters, because tutorialDelegate selects the entry at index 0.
			return list;
		}
	}
}
