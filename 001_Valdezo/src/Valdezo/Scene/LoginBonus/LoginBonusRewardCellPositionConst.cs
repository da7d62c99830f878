/*
 * Supplies fixed layout tables that give, for a number of reward cells, the position and scale of
 * each cell, with one table per login bonus kind, plus the struct that holds one cell's values.
 * Each table is a static dictionary keyed by cell count, and each list holds exactly that many
 * entries in slot order. A caller picks the table for its bonus kind, fetches the list for its
 * reward count and applies each entry's Position_ and Scale_ to the cell in the same slot. Nothing
 * is computed at run time: every value is either a literal or the shared posXCorrection_ constant.
 * The dictionaries are public, static and not readonly, so all callers share one instance, and any
 * entry that is added, replaced or removed changes the layout for every later lookup.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Valdezo.Scene.LoginBonus
{
    /// <summary>
    /// The tables cover different counts: Download and Beginner have keys 1 to 10, Aniv has 1 to 5,
    /// Attend has 13 to 16 and GenericCampaign has only 9. For a missing count, such as 11 for
    /// Download or 12 for Attend, the Dictionary indexer throws KeyNotFoundException, while
    /// TryGetValue returns false. Download layouts are centred on X 0: one row at Y 0 and full
    /// scale for 1 to 3 cells, one row at Y -44 for 4 or 5 cells, and two rows near Y 65 and -205
    /// for 6 to 10. Attend fills two rows of five at Y 351 and 72, then places the remaining key
    /// minus 10 cells at Y -205. GenericCampaign puts four cells at Y 80 above five at Y -180,
    /// spaced 250 apart.
    /// </summary>
    public class LoginBonusRewardCellPositionConst
    {
        /// <summary>
        /// Shared X value of -150, used wherever a table places a cell at that X. In the Aniv
        /// 2-cell and 4-cell layouts it pairs with a literal 150F, so those pairs stay symmetric
        /// only while this value is -150; at -160, the 2-cell layout would sit at -160 and 150.
        /// Each Beginner X equals the Download X for the same count and slot minus 150: for
        /// example, Download's 5-cell row -407, -203, 0, 206, 410 becomes -557, -353, -150, 56,
        /// 260. Only the slot that lands on -150 uses this constant, so changing it moves that one
        /// cell out of line with its literal neighbours. Because it is const, the initializers
        /// below read it without depending on static field order.
        /// </summary>
        const float posXCorrection_ = -150;

        /// <summary>
        /// ログインボーナスの「ダウンロード」ボーナスのCell座標表
        /// </summary>
        public static Dictionary<int, List<RewardCellTransform>> DownloadRewardCellDic_ = new Dictionary<int, List<RewardCellTransform>>
        {
            { 1, new List<RewardCellTransform>{
                    new RewardCellTransform(1,0F,0F,0F,1F,1F,1F)
                }
            },
            { 2, new List<RewardCellTransform>{
                    new RewardCellTransform(1,-225F,0F,0F,1F,1F,1F),
                    new RewardCellTransform(2,225F,0F,0F,1F,1F,1F)
                }
            },
            { 3, new List<RewardCellTransform>{
                    new RewardCellTransform(1,-325F,0F,0F,1F,1F,1F),
                    new RewardCellTransform(2,0F,0F,0F,1F,1F,1F),
                    new RewardCellTransform(3,325F,0F,0F,1F,1F,1F)
                }
            },
            { 4, new List<RewardCellTransform>{
                    new RewardCellTransform(1,-306F,-44F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(2,-102F,-44F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(3,102F,-44F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(4,306F,-44F,0F,0.74F,0.74F,0.74F)
                }
            },
            { 5, new List<RewardCellTransform>{
                    new RewardCellTransform(1,-407F,-44F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(2,-203F,-44F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(3,0F,-44F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(4,206F,-44F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(5,410F,-44F,0F,0.74F,0.74F,0.74F)
                }
            },
            { 6, new List<RewardCellTransform>{
                    new RewardCellTransform(1,-204F,65F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(2,0F,65F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(3,204F,65F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(4,-204F,-203F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(5,0F,-206F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(6,204F,-206F,0F,0.74F,0.74F,0.74F)
                }
            },
            { 7, new List<RewardCellTransform>{
                    new RewardCellTransform(1,-204F,65F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(2,0F,65F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(3,204F,65F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(4,-306F,-203F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(5,-102F,-206F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(6,102F,-206F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(7,306F,-203F,0F,0.74F,0.74F,0.74F)
                }
            },
            { 8, new List<RewardCellTransform>{
                    new RewardCellTransform(1,-306F,65F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(2,-102F,65F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(3,102F,65F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(4,306F,65F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(5,-306F,-206F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(6,-102F,-206F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(7,102F,-203F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(8,306F,-203F,0F,0.74F,0.74F,0.74F)
                }
            },
            { 9, new List<RewardCellTransform>{
                    new RewardCellTransform(1,-306F,65F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(2,-102F,65F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(3,102F,65F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(4,306F,65F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(5,-407F,-206F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(6,-203F,-206F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(7,0F,-203F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(8,203F,-203F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(9,407F,-203F,0F,0.74F,0.74F,88F)
                }
            },
            { 10, new List<RewardCellTransform>{
                    new RewardCellTransform(1,-407F,65F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(2,-203F,65F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(3,0F,65F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(4,203F,65F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(5,407F,65F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(6,-407F,-206F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(7,-203F,-206F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(8,0F,-203F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(9,203F,-203F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(10,407F,-203F,0F,0.74F,0.74F,88F)
                }
            }
        };

        /// <summary>
        /// ログインボーナスの「周年」ボーナスのCell座標表
        /// </summary>
        public static Dictionary<int, List<RewardCellTransform>> AnivRewardCellDic_ = new Dictionary<int, List<RewardCellTransform>>
        {
            { 1, new List<RewardCellTransform>{
                    new RewardCellTransform(1,0F,0F,0F,1F,1F,1F)
                }
            },
            { 2, new List<RewardCellTransform>{
                    new RewardCellTransform(1,posXCorrection_,0F,0F,1F,1F,1F),
                    new RewardCellTransform(2,150F,0F,0F,1F,1F,1F)
                }
            },
            { 3, new List<RewardCellTransform>{
                    new RewardCellTransform(1,-300F,0F,0F,1F,1F,1F),
                    new RewardCellTransform(2,0F,0F,0F,1F,1F,1F),
                    new RewardCellTransform(3,300F,0F,0F,1F,1F,1F)
                }
            },
            { 4, new List<RewardCellTransform>{
                    new RewardCellTransform(1,posXCorrection_,130F,0F,1F,1F,1F),
                    new RewardCellTransform(2,150F,130F,0F,1F,1F,1F),
                    new RewardCellTransform(3,posXCorrection_,-165F,0F,1F,1F,1F),
                    new RewardCellTransform(4,150F,-165F,0F,1F,1F,1F)
                }
            },
            { 5, new List<RewardCellTransform>{
                    new RewardCellTransform(1,posXCorrection_,130F,0F,1F,1F,1F),
                    new RewardCellTransform(2,150F,130F,0F,1F,1F,1F),
                    new RewardCellTransform(3,-300F,-165F,0F,1F,1F,1F),
                    new RewardCellTransform(4,0F,-165F,0F,1F,1F,1F),
                    new RewardCellTransform(5,300F,-165F,0F,1F,1F,1F)
                }
            }
        };

        /// <summary>
        /// ログインボーナスの「出席」ボーナスのCell座標表
        /// </summary>
        public static Dictionary<int, List<RewardCellTransform>> AttendRewardCellDic_ = new Dictionary<int, List<RewardCellTransform>>
        {
            { 13, new List<RewardCellTransform>{
                    new RewardCellTransform(1,-439F,351F,0F,0.75F,0.75F,1F),
                    new RewardCellTransform(2,-220F,351F,0F,0.75F,0.75F,1F),
                    new RewardCellTransform(3,0F,351F,0F,0.75F,0.75F,1F),
                    new RewardCellTransform(4,219F,351F,0F,0.75F,0.75F,1F),
                    new RewardCellTransform(5,438F,351F,0F,0.75F,0.75F,1F),
                    new RewardCellTransform(6,-439F,72F,0F,0.75F,0.75F,1F),
                    new RewardCellTransform(7,-220F,72F,0F,0.75F,0.75F,1F),
                    new RewardCellTransform(8,0F,72F,0F,0.75F,0.75F,1F),
                    new RewardCellTransform(9,219F,72F,0F,0.75F,0.75F,1F),
                    new RewardCellTransform(10,438F,72F,0F,0.75F,0.75F,1F),
                    new RewardCellTransform(11,-220F,-205F,0F,0.75F,0.75F,1F),
                    new RewardCellTransform(12,0F,-205F,0F,0.75F,0.75F,1F),
                    new RewardCellTransform(13,219F,-205F,0F,0.75F,0.75F,1F)
                }
            },
            { 14, new List<RewardCellTransform>{
                    new RewardCellTransform(1,-439F,351F,0F,0.75F,0.75F,1F),
                    new RewardCellTransform(2,-220F,351F,0F,0.75F,0.75F,1F),
                    new RewardCellTransform(3,0F,351F,0F,0.75F,0.75F,1F),
                    new RewardCellTransform(4,219F,351F,0F,0.75F,0.75F,1F),
                    new RewardCellTransform(5,438F,351F,0F,0.75F,0.75F,1F),
                    new RewardCellTransform(6,-439F,72F,0F,0.75F,0.75F,1F),
                    new RewardCellTransform(7,-220F,72F,0F,0.75F,0.75F,1F),
                    new RewardCellTransform(8,0F,72F,0F,0.75F,0.75F,1F),
                    new RewardCellTransform(9,219F,72F,0F,0.75F,0.75F,1F),
                    new RewardCellTransform(10,438F,72F,0F,0.75F,0.75F,1F),
                    new RewardCellTransform(11,-329F,-205F,0F,0.75F,0.75F,1F),
                    new RewardCellTransform(12,-111F,-205F,0F,0.75F,0.75F,1F),
                    new RewardCellTransform(13,108F,-205F,0F,0.75F,0.75F,1F),
                    new RewardCellTransform(14,327F,-205F,0F,0.75F,0.75F,1F)
                }
            },
            { 15, new List<RewardCellTransform>{
                    new RewardCellTransform(1,-439F,351F,0F,0.75F,0.75F,1F),
                    new RewardCellTransform(2,-220F,351F,0F,0.75F,0.75F,1F),
                    new RewardCellTransform(3,0F,351F,0F,0.75F,0.75F,1F),
                    new RewardCellTransform(4,219F,351F,0F,0.75F,0.75F,1F),
                    new RewardCellTransform(5,438F,351F,0F,0.75F,0.75F,1F),
                    new RewardCellTransform(6,-439F,72F,0F,0.75F,0.75F,1F),
                    new RewardCellTransform(7,-220F,72F,0F,0.75F,0.75F,1F),
                    new RewardCellTransform(8,0F,72F,0F,0.75F,0.75F,1F),
                    new RewardCellTransform(9,219F,72F,0F,0.75F,0.75F,1F),
                    new RewardCellTransform(10,438F,72F,0F,0.75F,0.75F,1F),
                    new RewardCellTransform(11,-439F,-205F,0F,0.75F,0.75F,1F),
                    new RewardCellTransform(12,-220F,-205F,0F,0.75F,0.75F,1F),
                    new RewardCellTransform(13,0F,-205F,0F,0.75F,0.75F,1F),
                    new RewardCellTransform(14,219F,-205F,0F,0.75F,0.75F,1F),
                    new RewardCellTransform(15,438F,-205F,0F,0.75F,0.75F,1F)
                }
            },
            { 16, new List<RewardCellTransform>{
                    new RewardCellTransform(1,-439F,351F,0F,0.75F,0.75F,1F),
                    new RewardCellTransform(2,-220F,351F,0F,0.75F,0.75F,1F),
                    new RewardCellTransform(3,0F,351F,0F,0.75F,0.75F,1F),
                    new RewardCellTransform(4,219F,351F,0F,0.75F,0.75F,1F),
                    new RewardCellTransform(5,438F,351F,0F,0.75F,0.75F,1F),
                    new RewardCellTransform(6,-439F,72F,0F,0.75F,0.75F,1F),
                    new RewardCellTransform(7,-220F,72F,0F,0.75F,0.75F,1F),
                    new RewardCellTransform(8,0F,72F,0F,0.75F,0.75F,1F),
                    new RewardCellTransform(9,219F,72F,0F,0.75F,0.75F,1F),
                    new RewardCellTransform(10,438F,72F,0F,0.75F,0.75F,1F),
                    new RewardCellTransform(11,-548F,-205F,0F,0.75F,0.75F,1F),
                    new RewardCellTransform(12,-329F,-205F,0F,0.75F,0.75F,1F),
                    new RewardCellTransform(13,-111F,-205F,0F,0.75F,0.75F,1F),
                    new RewardCellTransform(14,108F,-205F,0F,0.75F,0.75F,1F),
                    new RewardCellTransform(15,327F,-205F,0F,0.75F,0.75F,1F),
                    new RewardCellTransform(16,548F,-205F,0F,0.75F,0.75F,1F)
                }
            }
        };

        /// <summary>
        /// ログインボーナスの「ビギナー」ボーナスのCell座標表
        /// </summary>
        public static Dictionary<int, List<RewardCellTransform>> BeginnerRewardCellDic_ = new Dictionary<int, List<RewardCellTransform>>
        {
            { 1, new List<RewardCellTransform>{
                    new RewardCellTransform(1,posXCorrection_,0F,0F,1F,1F,1F)
                }
            },
            { 2, new List<RewardCellTransform>{
                    new RewardCellTransform(1,-375F,0F,0F,1F,1F,1F),
                    new RewardCellTransform(2,75F,0F,0F,1F,1F,1F)
                }
            },
            { 3, new List<RewardCellTransform>{
                    new RewardCellTransform(1,-475F,0F,0F,1F,1F,1F),
                    new RewardCellTransform(2,posXCorrection_,0F,0F,1F,1F,1F),
                    new RewardCellTransform(3,175F,0F,0F,1F,1F,1F)
                }
            },
            { 4, new List<RewardCellTransform>{
                    new RewardCellTransform(1,-456F,-44F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(2,-252F,-44F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(3,-48F,-44F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(4,156F,-44F,0F,0.74F,0.74F,0.74F)
                }
            },
            { 5, new List<RewardCellTransform>{
                    new RewardCellTransform(1,-557F,-44F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(2,-353F,-44F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(3,posXCorrection_,-44F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(4,56F,-44F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(5,260F,-44F,0F,0.74F,0.74F,0.74F)
                }
            },
            { 6, new List<RewardCellTransform>{
                    new RewardCellTransform(1,-354F,65F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(2,posXCorrection_,65F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(3,54F,65F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(4,-354F,-203F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(5,posXCorrection_,-206F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(6,54F,-206F,0F,0.74F,0.74F,0.74F)
                }
            },
            { 7, new List<RewardCellTransform>{
                    new RewardCellTransform(1,-354F,65F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(2,posXCorrection_,65F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(3,54F,65F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(4,-456F,-203F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(5,-252F,-206F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(6,-48F,-206F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(7,156F,-203F,0F,0.74F,0.74F,0.74F)
                }
            },
            { 8, new List<RewardCellTransform>{
                    new RewardCellTransform(1,-456F,65F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(2,-252F,65F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(3,-48F,65F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(4,156F,65F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(5,-456F,-206F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(6,-252F,-206F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(7,-48F,-203F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(8,156F,-203F,0F,0.74F,0.74F,0.74F)
                }
            },
            { 9, new List<RewardCellTransform>{
                    new RewardCellTransform(1,-456F,65F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(2,-252F,65F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(3,-48F,65F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(4,156F,65F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(5,-557F,-206F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(6,-353F,-206F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(7,posXCorrection_,-203F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(8,53F,-203F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(9,257F,-203F,0F,0.74F,0.74F,88F)
                }
            },
            { 10, new List<RewardCellTransform>{
                    new RewardCellTransform(1,-557F,65F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(2,-353F,65F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(3,posXCorrection_,65F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(4,53F,65F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(5,257F,65F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(6,-557F,-206F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(7,-353F,-206F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(8,posXCorrection_,-203F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(9,53F,-203F,0F,0.74F,0.74F,0.74F),
                    new RewardCellTransform(10,257F,-203F,0F,0.74F,0.74F,88F)
                }
            }
        };

        /// <summary>
        /// ログインボーナスの「イベント別」ボーナスのCell座標表
        /// </summary>
        public static Dictionary<int, List<RewardCellTransform>> GenericCampaignRewardCellDic_ = new Dictionary<int, List<RewardCellTransform>>
        {
            // 9個敷き詰め基本
            { 9, new List<RewardCellTransform>{
                    new RewardCellTransform(1,-555F,80F,0F,1F,1F,1F),
                    new RewardCellTransform(2,-305F,80F,0F,1F,1F,1F),
                    new RewardCellTransform(3,-55F,80F,0F,1F,1F,1F),
                    new RewardCellTransform(4,195F,80F,0F,1F,1F,1F),
                    new RewardCellTransform(5,-680F,-180F,0F,1F,1F,1F),
                    new RewardCellTransform(6,-430F,-180F,0F,1F,1F,1F),
                    new RewardCellTransform(7,-180F,-180F,0F,1F,1F,1F),
                    new RewardCellTransform(8,70F,-180F,0F,1F,1F,1F),
                    new RewardCellTransform(9,320F,-180F,0F,1F,1F,1F)
                }
            }
        };
    }

    /// <summary>
    /// One cell's layout entry: a slot number plus position and scale vectors. In every table,
    /// Count_ runs 1, 2, and so on up to the dictionary key in list order, so it works as a 1-based
    /// slot index, and the last entry's Count_ equals its key. Download and Beginner use full scale
    /// for up to 3 cells and 0.74 in X and Y from 4 cells on, while Attend uses 0.75 in X and Y
    /// with a Z of 1. As a struct, an entry is copied on assignment and when read from a List, so
    /// writing a field of that copy leaves the table unchanged unless the modified value is stored
    /// back into the list.
    /// </summary>
    public struct RewardCellTransform
    {
        /// <summary>
        /// 報酬数
        /// </summary>
        public int Count_;

        /// <summary>
        /// Cellの座標
        /// </summary>
        public Vector3 Position_;

        /// <summary>
        /// Cellの倍率
        /// </summary>
        public Vector3 Scale_;

        /// <summary>
        /// Builds an entry from vectors the caller already has. Vector3 is itself a struct, so the
        /// stored values are copies, and later changes to the caller's variables do not reach this
        /// entry. The tables use only the seven-float overload below.
        /// </summary>
        public RewardCellTransform(int count, Vector3 position, Vector3 scale)
        {
            // Both constructors set every field, so no entry keeps a default slot, position or
            // scale. A field added to the struct needs an assignment in each constructor.
            Count_ = count;
            // Stored unchanged: no offset such as posXCorrection_ is applied here, because the
            // tables already build any shift into their X values.
            Position_ = position;
            // Scale_ is also stored as given, so a zero or negative component passes through
            // without a check.
            Scale_ = scale;
        }
        /// <summary>
        /// The float form used by every table entry: the first three floats become Position_ and
        /// the last three become Scale_, each in X, Y, Z order. For example, (2, 225F, 0F, 0F, 1F,
        /// 1F, 1F), the second of two Download cells, gives slot 2 at (225, 0, 0) with unit scale.
        /// All six values share the float type, so swapping two arguments compiles and silently
        /// moves or stretches the cell.
        /// </summary>
        public RewardCellTransform(int count, float posX, float posY, float posZ, float scaleX, float scaleY, float scaleZ)
        {
            // Not checked against anything; the tables keep it equal to the entry's 1-based place
            // in its list, starting at 1 rather than 0.
            Count_ = count;
            // Z is 0 in every table entry, so all the layouts lie in one plane.
            Position_ = new Vector3(posX, posY, posZ);
            // For example, 0.74F, 0.74F, 0.74F gives a cell 74 percent of its size on each axis,
            // and 1F on every axis leaves it unscaled.
            Scale_ = new Vector3(scaleX, scaleY, scaleZ);
        }

        /// <summary>
        /// Joins three labelled parts with commas into a single line.
        /// </summary>
        public override string ToString()
        {
            // For slot 1 the result begins "Count_ : 1,Position : " followed by Vector3's own
            // text, which contains commas of its own, so the string cannot be split back into its
            // three parts on commas. The position label has no trailing underscore, while the
            // other two labels do.
            return string.Format("{0},{1},{2}", "Count_ : " + Count_, "Position : " + Position_.ToString(), "Scale_ : " + Scale_.ToString());
        }
    }
}
