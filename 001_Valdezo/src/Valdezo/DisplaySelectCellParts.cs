/*
 * Scroll-list row that holds one GameManager display value and shows that value's enum name as its
 * label.
 */
using UnityEngine;

namespace Valdezo
{
    namespace DebugMode
    {
        /// <summary>
        /// ディスプレイ切り替えのディスプレイ選択盤
        /// </summary>
        public class DisplaySelectCellParts : Scene.Common.UI.ScrollView.ScrollRowBase
        {
            [SerializeField] private UILabel displayNameLabel_;

            /// <summary>
            /// 対象Display
            /// </summary>
            public Scene.GameManager.Displays TargetDisplays_ { get; private set; }

            protected override void Awake()
            {
                base.Awake();
                TargetDisplays_ = Scene.GameManager.Displays.None;
            }

            /// <summary>
            /// Stores the display this row represents and writes its enum name to the label; until
            /// this is called, TargetDisplays_ stays at the None value set in Awake.
            /// </summary>
            public void SetData(Scene.GameManager.Displays data)
            {
                TargetDisplays_ = data;
                displayNameLabel_.text = data.ToString();
            }
        }
    }
}
