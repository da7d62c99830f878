/*
 * Base for reward cells that play animated states and move their NGUI panels through the draw
 * order together. Subclasses implement SetStateProcess, and PlayState records a state only when it
 * returns true. Each panel's inspector depth is captured once, on Awake or on the first
 * SetDepthPanels, and later offsets are applied to those captured values.
 */
namespace Valdezo.Scene.LoginBonus
{
	using System.Collections.Generic;
	using UnityEngine;

	public abstract class LoginBonusRewardCellBase : MonoBehaviour
	{
		[SerializeField]
		private Animator myAnimator_;

		private CellState currentState_;

		private bool isCalledInitPanelDepthManage_;

		[SerializeField]
		private List<UIPanel> panelList_ = new List<UIPanel>();

		private Dictionary<UIPanel, int> panelDefaultDepthDic_ = new Dictionary<UIPanel, int>();

		public CellState CurrentState_
		{
			get
			{
				return this.currentState_;
			}
		}

		public Animator MyAnimator_
		{
			get
			{
				return this.myAnimator_;
			}
		}

		private void Awake()
		{
			this.InitPanelDepthManage();
		}

		public bool PlayState(CellState state)
		{
			if (!this.SetStateProcess(state))
			{
				return false;
			}
			this.currentState_ = state;
			return true;
		}

		protected abstract bool SetStateProcess(CellState state);

		/// <summary>
		/// Runs once. Each non-null panel may appear only once in panelList_, because a repeat
		/// makes Dictionary.Add throw.
		/// </summary>
		private void InitPanelDepthManage()
		{
			if (this.isCalledInitPanelDepthManage_)
			{
				return;
			}
			this.isCalledInitPanelDepthManage_ = true;
			using (List<UIPanel>.Enumerator enumerator = this.panelList_.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					UIPanel current = enumerator.Current;
					if (!(current == null))
					{
						this.panelDefaultDepthDic_.Add(current, current.depth);
					}
				}
			}
		}

		/// <summary>
		/// Returns the largest depth among the non-null panels, or -9999 when there are none.
		/// </summary>
		public int GetPanelsTopDepth()
		{
			int num = -9999;
			using (List<UIPanel>.Enumerator enumerator = this.panelList_.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					UIPanel current = enumerator.Current;
					if (!(current == null))
					{
						if (num == -9999)
						{
							num = current.depth;
						}
						else if (num < current.depth)
						{
							num = current.depth;
						}
					}
				}
			}
			return num;
		}

		/// <summary>
		/// Depth becomes the captured default plus setDepth, not the current depth plus setDepth: a
		/// panel at 3 goes to 13 with 10, then to 23 with 20. Only panels captured at init are
		/// moved.
		/// </summary>
		public void SetDepthPanels(int setDepth)
		{
			this.InitPanelDepthManage();
			using (Dictionary<UIPanel, int>.Enumerator enumerator = this.panelDefaultDepthDic_.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					KeyValuePair<UIPanel, int> current = enumerator.Current;
					current.Key.depth = current.Value + setDepth;
				}
			}
		}
	}
}
