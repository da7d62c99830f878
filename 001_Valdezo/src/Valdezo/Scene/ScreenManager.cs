/*
 * Full-screen overlay kept across scene loads, used both as a modal layer and as a black fade.
 * Instance_ builds it from a Resources prefab on first use and calls Awake directly, and the
 * isAlreadyAwake guard turns any second Awake into a no-op. ExecSetModalLayer shows it at the
 * given panel and widget depths, and ExecReleaseModalLayer hides it back at depth 1000.
 * ExecBlackOut and ExecBlackOutRelease tween the background between clear and black over 0.25
 * seconds.
 */
using System;
using UnityEngine;
using DG.Tweening;

namespace Valdezo.Scene
{
	public class ScreenManager : MonoBehaviour
	{
		private enum ScreenManagerDepthOrder
		{
			/// <summary>
			/// Colider shares 0 with Widget, so those two always get the same depth, with the
			/// background one above them and the label two above.
			/// </summary>
			Widget = 0,
			Colider = 0,
			BackGround = 1,
			Label = 2,
		}

		[SerializeField] private UIWidget widget_;
		[SerializeField] private UIWidget coliderInWidget_;

		[SerializeField] private UISprite background_;
		[SerializeField] private UILabel labelInBackground_;

		private readonly float Duration = 0.25f;

		private UIPanel panel_;
		private bool isAlreadyAwake;



		private void Awake()
		{
			if (isAlreadyAwake)
				return;
			isAlreadyAwake = true;

			instance_ = this;

			panel_ = GetComponent<UIPanel>();
			DontDestroyOnLoad(panel_.cachedGameObject);
			panel_.cachedGameObject.SetActive(false);
			background_.color = new Color(0, 0, 0, 0);

			//固定パネル
			SetAnchor();
			// 1000 is the resting depth, which ExecReleaseModalLayer restores.
			SetDepthParent(1000);
		}

		public void Activate()
		{
			panel_.cachedGameObject.SetActive(true);
		}

		public void Deactivate()
		{
			panel_.cachedGameObject.SetActive(false);
		}

		/// <summary>
		/// Activates and re-anchors only when the overlay is hidden. For example, (500, 10) gives
		/// panel 500, widget and collider 10, background 11 and label 12.
		/// </summary>
		public void ExecSetModalLayer(int parent, int child)
		{
			if (!panel_.cachedGameObject.activeSelf)
			{
				SetAnchor();
				Activate();
			}

			SetDepthParent(parent);
			SetDepthChild(child);
		}

		public void ExecReleaseModalLayer()
		{
			if (panel_.cachedGameObject.activeSelf)
			{
				SetAnchor();
				Deactivate();
				SetDepthParent(1000);
			}
		}

		public void SetDepthParent(int panelDepth)
		{
			panel_.depth = panelDepth;
			// Child depths return to base 0, so any earlier child offset is dropped.
			SetDepthChild(0);
		}

		public void SetDepthChild(int widgetDepth)
		{
			widget_.depth = (int) ScreenManagerDepthOrder.Widget + widgetDepth;
			coliderInWidget_.depth = (int) ScreenManagerDepthOrder.Colider + widgetDepth;
			background_.depth = (int) ScreenManagerDepthOrder.BackGround + widgetDepth;
			labelInBackground_.depth = (int) ScreenManagerDepthOrder.Label + widgetDepth;
		}

		public void ExecActionInModalLayer(Action action)
		{
			ExecSetModalLayer(1000, 0);
			action.Invoke();
			ExecReleaseModalLayer();
		}

		public Tweener ExecBlackOut()
		{
			SetAnchor();
			// The colour is reset to clear first so each blackout fades from alpha 0. The caller
			// gets the tween back to wait on or chain.
			background_.color = new Color(0, 0, 0, 0);

			Activate();
			var tween = DOTween.To(
				() => background_.color,
				x => background_.color = x,
				new Color(0, 0, 0, 1),
				Duration)
				.SetEase(Ease.InOutQuad);

			return tween;
		}

		public Tweener ExecBlackOutRelease()
		{
			// The panel is deactivated only when this fade completes, and it stays active until
			// then.
			var tween = DOTween.To(
				() => background_.color,
				x => background_.color = x,
				new Color(0, 0, 0, 0),
				Duration)
				.SetEase(Ease.InOutQuad)
				.OnComplete(() => Deactivate() );

			return tween;
		}




		private void SetAnchor()
		{
			// Returns before Awake has cached panel_, which serves as the anchor target.
			if (!isAlreadyAwake || panel_ == null)
				return;

			widget_.leftAnchor.target = panel_.cachedTransform;
			widget_.leftAnchor.absolute = 0;
			widget_.rightAnchor.target = panel_.cachedTransform;
			widget_.rightAnchor.absolute = 0;
			widget_.topAnchor.target = panel_.cachedTransform;
			widget_.topAnchor.absolute = 0;
			widget_.bottomAnchor.target = panel_.cachedTransform;
			widget_.bottomAnchor.absolute = 0;
			widget_.cachedTransform.localScale = Vector3.one;
		}


		private static ScreenManager instance_;
		public static ScreenManager Instance_
		{
			get
			{
				CreateInstance();
				return instance_;
			}
		}
			
        public static void CreateInstance()
		{
			if(instance_ != null)
			{
				return;
			}

            // The prefab is loaded from Resources by path and instantiated only when no instance
            // exists yet.
            GameObject tmpObj = Instantiate(Resources.Load("Prefab/ScreenManager"), Vector3.zero, Quaternion.identity) as GameObject;
            instance_ = tmpObj.GetComponent<ScreenManager>();
            instance_.Awake();
		}
	}
}
