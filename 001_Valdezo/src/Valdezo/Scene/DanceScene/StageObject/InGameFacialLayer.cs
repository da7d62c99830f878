/*
 * Holds a timed list of facial motions, each with a start and end time, a fade-out duration and a
 * clip length index. The list can also be stored as parallel arrays: SerializeList flattens the
 * list into the arrays and DeserializeList rebuilds it from them. The two forms only agree right
 * after one of these calls. GetFacialElement finds the entry in effect at a given time by binary
 * search on end time, so the list must already be sorted by endTime_.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Valdezo.Scene.DanceScene.StageObject
{
	[Serializable]
	public struct InGameFacialElement:IComparable<InGameFacialElement>,IEquatable<InGameFacialElement> {
		
		public FacialMotionEnum facialEnum_{ get; set; }
		public float startTime_{ get; set; }
		public float endTime_{ get; set; }
		public float outDuration_ { get; set; }
		public int clipLengthIndex_ { get; set; }

		/// <summary>
		/// Ordering uses endTime_ alone, which is the key that BinarySearch in GetFacialElement
		/// relies on.
		/// </summary>
		public int CompareTo (InGameFacialElement other){
			return this.endTime_.CompareTo (other.endTime_);
		}

		/// <summary>
		/// Equality ignores outDuration_ and clipLengthIndex_, so two entries that differ only in
		/// those two values count as equal.
		/// </summary>
		public bool Equals (InGameFacialElement other){
			return facialEnum_ == other.facialEnum_ && startTime_ == other.startTime_ && endTime_ == other.endTime_;
		}

		public override string ToString ()
		{
			return string.Format ("[InGameFacialElement: facialEnum_={0}, startTime_={1}, endTime_={2}, outDuration_={3}, clipLengthIndex_={4}]", facialEnum_, startTime_, endTime_, outDuration_,clipLengthIndex_);
		}
	}

	public class InGameFacialLayer:ScriptableObject
	{
		public List<InGameFacialElement> elemetList_;
		public int layerIndex_;

		public FacialMotionEnum[] facialEnumList_;
		public float[] startTimeList_;
		public float[] endTimeList_;
		public float[] outDurationList_;
		public int[] clipLengthIndexList_;

		public InGameFacialLayer ()
		{}

		/// <summary>
		/// The count comes from facialEnumList_, so each of the other arrays must be at least that
		/// long or indexing throws. Any existing list is replaced, not merged.
		/// </summary>
		public void DeserializeList(){
			elemetList_=new List<InGameFacialElement>();
			int listCount=facialEnumList_.Length;
			for(int i=0;i<listCount;i++){
				InGameFacialElement tempStruct=new InGameFacialElement();
				tempStruct.facialEnum_=facialEnumList_[i];
				tempStruct.startTime_=startTimeList_[i];
				tempStruct.endTime_=endTimeList_[i];
				tempStruct.outDuration_= outDurationList_[i];
				tempStruct.clipLengthIndex_ = clipLengthIndexList_[i];
				elemetList_.Add(tempStruct);
			}
		}
		/// <summary>
		/// Reallocates every array at the list's count. An empty list gives zero-length arrays, and
		/// a null list throws.
		/// </summary>
		public void SerializeList(){

			int count=elemetList_.Count;
			
			facialEnumList_=new FacialMotionEnum[count];
			startTimeList_=new float[count];
			endTimeList_=new float[count];
			outDurationList_=new float[count];
			clipLengthIndexList_ = new int[count];

			for(int i=0;i<count;i++){
				facialEnumList_[i]=elemetList_[i].facialEnum_;
				startTimeList_[i]=elemetList_[i].startTime_;
				endTimeList_[i]=elemetList_[i].endTime_;
				outDurationList_[i]=elemetList_[i].outDuration_;
				clipLengthIndexList_[i] = elemetList_[i].clipLengthIndex_;
			}
		}
		/// <summary>
		/// With no entries this returns a default element whose times are 0. Otherwise it returns
		/// the first entry whose end time is at or after currentTime, clamped to the last entry.
		/// </summary>
		public InGameFacialElement GetFacialElement(float currentTime){
			InGameFacialElement result=new InGameFacialElement();

			if(elemetList_==null || elemetList_.Count<=0){
				return result;
			}
			result.startTime_=currentTime;
			result.endTime_=currentTime;
			// The probe only needs endTime_, because CompareTo reads nothing else. With duplicate
			// end times, any one of the matching entries may be returned.
			int searchIndex=elemetList_.BinarySearch(result);
			if(searchIndex<0){
				// On a miss, the complement is the index of the first larger end time. For end
				// times [2,5,9], time 6 gives 2 (the entry ending at 9), while time 10 gives 3,
				// which is clamped below to 2.
				searchIndex=~searchIndex;
			}
			if(searchIndex>=elemetList_.Count){
				searchIndex=elemetList_.Count-1;
			}
			return elemetList_[searchIndex];
		}
	}
}
