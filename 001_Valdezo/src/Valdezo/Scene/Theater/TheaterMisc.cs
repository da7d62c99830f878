using System.Collections.Generic;
using Valdezo.Data;

namespace Valdezo.Scene.Theater
{
    /// <summary>
    /// Theater helpers.
    /// </summary>
    public static class TheaterMisc
    {
        /// <summary>
        /// The rival schools whose stories the player can read: a school is enabled when one of
        /// its characters represents a story that is out (not coming soon) and whose level the
        /// player has reached.
        /// </summary>
        public static List<MasterRivalSchool> GetTheaterSchoolListEnableData()
        {
            int playerLevel = DataManager.PlayerData.PlayerInfo.Level;
            var schoolIds = new HashSet<int>();
            foreach (MasterStory story in DataManager.MasterData.MasterStory)
            {
                if (story.Coming_soon != 0 || story.Player_level > playerLevel)
                {
                    continue;
                }
                MasterCharacter character = DataManager.MasterData.MasterCharacter.Find(obj => obj.Character_id == story.Represent_character_id);
                if (character != null && character.School_id != 0)
                {
                    schoolIds.Add(character.School_id);
                }
            }
            return DataManager.MasterData.MasterRivalSchool.FindAll(obj => schoolIds.Contains(obj.School_id));
        }
    }
}
