/*
 * Drives depth of field on the FxPro component and Camera that sit on this object, over a stage
 * animation whose time the base stage object advances. Each update derives the focal length
 * multiplier from the camera's field of view and the distance to the current target. It then
 * reapplies the blur settings and picks the focus target from specificParameterList_ by binary
 * search on the elapsed time. Resuming replays the Animator's MainState at the matching normalized
 * time. OnStart or OnEnable must fill in the range widths before any update divides by them.
 */
using UnityEngine;

namespace Valdezo.Effect
{
	public struct DofParameter : System.IComparable<DofParameter>
	{
		public string targetName_;
		public float startTime_;
		public float endTime_;
		/// <summary>
		/// Start times within Mathf.Approximately compare as equal, so BinarySearch counts them as
		/// a match. End time and target name take no part in ordering.
		/// </summary>
		public int CompareTo(DofParameter other)
		{
			if (Mathf.Approximately(startTime_, other.startTime_))
			{
				return 0;
			}
			return startTime_.CompareTo(other.startTime_);
		}
	}

	public class DofManager : Valdezo.Scene.DanceScene.StageObject.BaseStageObject
	{

		public float minDofLength_ = 0.2f;
		public float maxDofLength_ = 0.75f;

		public float minDofDistance_ = 4.5f;
		public float maxDofDistance_ = 7;

		public float minFov_ = 4.5f;
		public float maxFov_ = 25;

		public bool isDoubleIntensity_ = false;
		public float intensity_;
		
		public Transform target_;
		public Transform initTarget_;
		public DofParameter initParameter_;
		
		private float diffDistance_;
		private float diffFov_;
		
		public float animationClipLength_;

		public System.Collections.Generic.List<DofParameter> specificParameterList_
			= new System.Collections.Generic.List<DofParameter>();

		public System.Collections.Generic.Dictionary<string, Transform> targetDictionary_
			= new System.Collections.Generic.Dictionary<string, Transform>();

		private FxPro fx_;
		private Camera cameraComp;
		
		public override void OnStart()
		{
			base.OnStart();
			
			fx_ = GetComponent<FxPro>();
			cameraComp = GetComponent<Camera>();

			// These widths are the divisors in executeUpdate, so each min/max pair must differ.
			diffDistance_ = maxDofDistance_ - minDofDistance_;
			diffFov_ = maxFov_ - minFov_;
		}

		/// <summary>
		/// Recomputes the widths on every enable, so they follow the min/max fields as they stand
		/// at that moment.
		/// </summary>
		private void OnEnable()
		{
			diffDistance_ = maxDofDistance_ - minDofDistance_;
			diffFov_ = maxFov_ - minFov_;
		}

		public void OnStartMainState()
		{
			// With no Animator, animationClipLength_ stays as it was (0 by default), and
			// setDofParameterOnTime then does nothing.
			if (animator_ == null)
			{
				animator_ = GetComponent<Animator>();
				if (animator_ == null)
				{
					return;
				}
			}

			// Reads the length of the first clip playing on layer 0. setDofParameterOnTime uses it
			// to turn seconds into a normalized time.
			var clipInfoArray = animator_.GetCurrentAnimatorClipInfo(0);
			if (clipInfoArray != null && clipInfoArray.Length > 0 && clipInfoArray[0].clip != null)
			{
				animationClipLength_ = clipInfoArray[0].clip.length;
			}
		}

		public override void ExecuteResumeAnimation(float resumeTime)
		{
			// resumeTime is an absolute position and replaces the accumulated progress, unlike the
			// delta added in ExecuteAnimatorParameterUpdate.
			timeProgress_ = resumeTime;
			setDofParameterOnTime(resumeTime);
		}
		
		public override void ExecuteAnimatorParameterUpdate(float elapsedTime)
		{
			timeProgress_ += elapsedTime;
			executeUpdate();
		}

		private void executeUpdate()
		{
			if (fx_ != null && cameraComp != null && target_ != null)
			{
				// Despite their names, distanceRatio holds the clamped field of view and fovRatio
				// holds the clamped target distance. Each becomes a 0 to 1 rate within its range.
				float distanceRatio = cameraComp.fieldOfView;
				distanceRatio = Mathf.Clamp(distanceRatio, minFov_, maxFov_) - minFov_;
				float distanceRate = distanceRatio / diffFov_;

				float fovRatio = Vector3.Distance(transform.position, target_.position);
				fovRatio = Mathf.Clamp(fovRatio, minDofDistance_, maxDofDistance_) - minDofDistance_;
				float fovRate = fovRatio / diffDistance_;
				
				// The distance rate is halved, so dofRate stays within 0 to 0.5 and the length
				// never drops below the midpoint of the range. Example: FOV 14.75 gives 10.25/20.5
				// = 0.5 and distance 5.75 gives 1.25/2.5 = 0.5. dofRate is 0.5*0.25 = 0.125, and
				// the length is 0.75 - 0.55*0.125 = 0.68125.
				float dofRate = distanceRate * (fovRate *0.5f) ;
				float resultLength = Mathf.Lerp(maxDofLength_, minDofLength_, dofRate);
				fx_.DOFParams.FocalLengthMultiplier = resultLength;
			}
			
			// Runs even when the block above was skipped. setDofParam handles a missing fx_
			// itself.
			setDofParam(fx_);
			setDofTargetParameter(timeProgress_);
		}

		private void setDofTargetParameter(float time)
		{
			if (fx_ == null || specificParameterList_ == null)
			{
				return;
			}

			if (specificParameterList_.Count <= 0)
			{
				return;
			}

			// The search key is timeProgress_, and the list must be sorted by startTime_ for
			// BinarySearch to work.
			DofParameter targetParam = new DofParameter {startTime_ = timeProgress_};
			int index = specificParameterList_.BinarySearch(targetParam);

			if (index < 0)
			{
				// A negative result is the complement of the insertion point, so this selects the
				// entry that starts before the time. Example: starts 0, 5, 10 and time 7 give ~2,
				// which becomes 1, the entry starting at 5. A time before every entry gives -1,
				// which is clamped to 0 below.
				index = ~index - 1;
			}

			if (specificParameterList_.Count < index)
			{
				return;
			}
			
			// Without an exact match, step back one from the insertion point; then clamp into 0 to
			// Count-1. For example, with three entries and a time after all of them, index 3
			// becomes 2.
			index = index != specificParameterList_.Count ? index : index - 1;
			index = index > 0 ? index : 0;
			DofParameter resultParam = specificParameterList_[index];
			
			// The target switches only while the time lies in [start, end). An unknown or empty
			// name keeps the current target. Any time outside the window falls back to
			// initTarget_.
			if (resultParam.startTime_ <= timeProgress_ && resultParam.endTime_ > timeProgress_)
			{
				if (!string.IsNullOrEmpty(resultParam.targetName_) 
				    && targetDictionary_.ContainsKey(resultParam.targetName_)
				    && targetDictionary_[resultParam.targetName_] != null)
				{
					target_ = targetDictionary_[resultParam.targetName_];
					fx_.DOFParams.Target = target_;
				}
			}
			else
			{
				target_ = initTarget_;
			}
			
			// Assigned on every call, so the fallback initTarget_ also reaches FxPro.
			fx_.DOFParams.Target = target_;
			setDofParam(fx_);
		}
		
		private void setDofParameterOnTime(float time)
		{
			if (animator_ == null || Mathf.Approximately(0, animationClipLength_))
			{
				return;
			}
			// Example: resuming at 6 seconds with a 12 second clip plays MainState at normalized
			// time 0.5.
			animator_.Play("MainState", 0, time/animationClipLength_);
			setDofParam(fx_);
		}
		
		private void setDofParam(FxPro target)
		{
			if (target == null)
			{
				return;
			}
			
			// Copies the inspector blur settings into FxPro. It is called after each target or
			// time change.
			target.DOFParams.DoubleIntensityBlur = isDoubleIntensity_;
			target.DOFParams.DOFBlurSize = intensity_;
		}
	}
}
