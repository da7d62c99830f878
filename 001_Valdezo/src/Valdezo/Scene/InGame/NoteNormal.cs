/*
 * Holds a single-tap note. It is timed only at touch began, against its arrival second.
 * CreateInstances clones this object into a pool. ExecTouchBegan turns a judged result into combo,
 * damage and score values and passes them to inGameManager_ as one frame of data. It then plays
 * the button's tap animation and deactivates the note.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Valdezo.Scene.InGame
{
	public class NoteNormal : NoteSingleBase
	{
		public override float TouchBeganJustSecond_
		{
			get
			{
				return ArrivalSecond_;
			}
		}

		/// <summary>
		/// Returns -1 because only touch began is judged; the moved and ended handlers below do
		/// nothing.
		/// </summary>
		public override float TouchMovedJustSecond_
		{
			get
			{
				return -1f;
			}
		}

		public override float TouchEndedJustSecond_
		{
			get
			{
				return -1f;
			}
		}

		/// <summary>
		/// With pool 3 the clones are named NoteNormal_1 to NoteNormal_3; with pool 0 an empty
		/// array comes back. Scale is reset after reparenting because setting transform.parent
		/// keeps the world scale.
		/// </summary>
		public NoteNormal[] CreateInstances(Transform parent, int pool)
		{
			List<NoteNormal> managementList = new List<NoteNormal>();
			
			for (int i = 0; i < pool; i++)
			{
				NoteNormal note = Instantiate(this) as NoteNormal;
				note.transform.parent = parent;
				note.transform.localScale = Vector3.one;
				note.name = "NoteNormal_" + (i + 1);
				
				managementList.Add(note);
			}
			
			return managementList.ToArray();
		}

		public override void ExecTouchBegan (Vector2 touchPos, NoteResultType result)
		{
			// A None result leaves the note unresolved so that a later touch or timeout can still
			// judge it.
			if(result == NoteResultType.None)	return;
			InfoData_.isResult_ = true;
			
			RecordFirstEffectedActionLog();
			
			NoteResultType resultType = GetNoteResultType(result);
			// isPerfect, combo, damage and score all use the type before the PerfectPlus upgrade
			// below, so that upgrade only changes the recorded result and the animation.
			bool isPerfect = resultType == NoteResultType.Perfect;
			int addCombo = GetAddCombo(resultType);
			int addDamage = CalcAddDamage(resultType);
			// Score is built in three steps: a fixed score chosen by whether the button shares the
			// attribute, then a correction by result, then the blow correction.
			decimal originScore = scoreLogic_.GetFixScore(TargetButton_.IsSameAttribute());
			decimal blowCorrectedBaseScore = CalcBaseCorrentedScore(originScore, resultType);
			decimal blowCorrectedScore = CalcBlowCorrectedScore(blowCorrectedBaseScore, isPerfect);
			
			if(IsPerfectPlus(resultType))	resultType = NoteResultType.PerfectPlus;
			
			// 一時保存
			inGameManager_.RegisterOneFrameGameData(new OneFrameData(inGameManager_.GetSoundSec(), InfoData_.index_, InfoData_.buttonType_, blowCorrectedScore, addDamage, TargetButton_.IsEffectedProtect(), addCombo, NoteType.Normal, resultType, resultType, IsBlueText(blowCorrectedScore, resultType), InfoData_.isEffectedMirrorBonus_));
			TargetButton_.PlayTapAnimation(resultType);
			
			// 自身の削除
			Deactivate(true);
		}

		public override void ExecTouchMoved (Vector2 beganPos, Vector2 touchPos, NoteResultType result)
		{
			// none.
		}

		public override void ExecTouchEnded (Vector2 beganPos, Vector2 touchPos, NoteResultType result)
		{
			// none.
		}
	}
}
