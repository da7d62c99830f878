/*
 * Picks, for each message row, the player's or the friend's bubble of one to four lines, then
 * writes the text with breaks every LINE_LENGTH characters and the send time. The bubble size
 * worked out from the message length and the breaks put into the text use the same width.
 */
using System.Collections.Generic;
using UnityEngine;
using Valdezo.Scene.Common.UI.ScrollView;
using Valdezo.Scene.Friend.Message;
using Valdezo.Utility;

namespace Valdezo.Scene.Friend.ScrollView
{
    /// <summary>
    /// Scroll list of the messages between the player and one friend, oldest first. A row takes
    /// the player's or the friend's bubble style that fits the message's lines.
    /// </summary>
    public class ScrollViewMessage : ScrollViewWrapper<FriendMessageParts, FriendMessageStatus>
    {
        /// <summary>Characters a bubble line holds, as the send popup breaks them.</summary>
        private const int LINE_LENGTH = 20;

        /// <summary>
        /// The largest bubble; longer messages still use the four-line parts.
        /// </summary>
        private const int MAX_LINES = 4;

        protected override List<FriendMessageStatus> SortData(List<FriendMessageStatus> dataOriginalCopyList)
        {
            return dataOriginalCopyList;
        }

        protected override void SetTheContents(FriendMessageParts cell, int index, FriendMessageStatus data)
        {
            cell.MessageStatus_ = data;
            // A null message is treated as empty, so it takes the one-line bubble.
            string text = data.Info_.MessageText ?? string.Empty;
            // The length divided by 20 and rounded up, then kept within 1 to 4. For example, 0
            // characters gives 1, 20 gives 1, 21 gives 2, 45 gives (45+19)/20 = 3, and 100 gives
            // 5, which is clamped to 4.
            int lines = Mathf.Clamp((text.Length + LINE_LENGTH - 1) / LINE_LENGTH, 1, MAX_LINES);
            // IsMyself is compared with the IsMyMessage value; any other value is drawn as the
            // friend's message.
            bool isMine = data.Info_.IsMyself == (int)FriendMessageInfo.MyMessageCondition.IsMyMessage;

            GameObject comment;
            GameObject date;
            if (isMine)
            {
                switch (lines)
                {
                    case 1: cell.SetActivatePartsMyOne(); comment = cell.commentLabelMyOne_; date = cell.dateLabelMyOne_; break;
                    case 2: cell.SetActivatePartsMyTwo(); comment = cell.commentLabelMyTwo_; date = cell.dateLabelMyTwo_; break;
                    case 3: cell.SetActivatePartsMyThree(); comment = cell.commentLabelMyThree_; date = cell.dateLabelMyThree_; break;
                    default: cell.SetActivatePartsMyFour(); comment = cell.commentLabelMyFour_; date = cell.dateLabelMyFour_; break;
                }
            }
            else
            {
                switch (lines)
                {
                    case 1: cell.SetActivatePartsFriendOne(); comment = cell.commentLabelFriendOne_; date = cell.dateLabelFriendOne_; break;
                    case 2: cell.SetActivatePartsFriendTwo(); comment = cell.commentLabelFriendTwo_; date = cell.dateLabelFriendTwo_; break;
                    case 3: cell.SetActivatePartsFriendThree(); comment = cell.commentLabelFriendThree_; date = cell.dateLabelFriendThree_; break;
                    default: cell.SetActivatePartsFriendFour(); comment = cell.commentLabelFriendFour_; date = cell.dateLabelFriendFour_; break;
                }
                // Only the friend's side calls SetRoundTexture.
                cell.SetRoundTexture();
            }
            comment.GetComponent<UILabel>().text = StringUtility.InsertStringsByInterval(text, LINE_LENGTH, "\n");
            // SendDate is a Unix time, shown as year/month/day hour:minute.
            date.GetComponent<UILabel>().text = TimeUtility.GetUnixTimeToDateTime(data.Info_.SendDate).ToString("yyyy/MM/dd HH:mm");
            cell.SetDepth(0);
            cell.CachedGameObject_.SetActive(true);
        }
    }
}
