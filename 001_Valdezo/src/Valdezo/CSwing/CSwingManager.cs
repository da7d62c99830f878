/*
 * A shared instance, created on first use, holds a force applied to every swinging bone and a
 * countdown for pressing bones down. It also exposes the frame time used to advance that
 * countdown.
 */
using UnityEngine;

namespace Valdezo.CSwing
{
    /// <summary>
    /// ゆれもの全体の設定: フレームの経過時間、全てのボーンに掛かる力、下へ押さえる時間
    /// </summary>
    public class CSwingManager
    {
        private static CSwingManager instance_;

        public static CSwingManager Instance
        {
            get
            {
                if (instance_ == null)
                {
                    instance_ = new CSwingManager();
                }
                return instance_;
            }
        }

        public static float deltaTime
        {
            get { return Time.deltaTime; }
        }

        public static float smoothDeltaTime
        {
            get { return Time.deltaTime; }
        }

        /// <summary>全ての揺れるボーンに加える力 (風など)</summary>
        public Vector3 finalForce = Vector3.zero;

        /// <summary>残りの下へ押さえる時間 (0以下で押さえない)</summary>
        public float fixDownTimer_ { get; private set; }

        /// <summary>下へ押さえる時間を設定する (負の値で止める)</summary>
        public void FixDown(float second)
        {
            // Overwrites any remaining time rather than adding to it.
            fixDownTimer_ = second;
        }

        /// <summary>下へ押さえる時間を進める</summary>
        public void UpdateFixDownTimer(float deltaTime)
        {
            // The countdown only runs while positive and can go below zero by up to one step: 0.05
            // left with a step of 0.1 ends at -0.05, which counts as stopped.
            if (fixDownTimer_ > 0f)
            {
                fixDownTimer_ -= deltaTime;
            }
        }
    }
}
