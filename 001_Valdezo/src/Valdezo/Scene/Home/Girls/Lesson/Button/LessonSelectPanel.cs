/*
 * Holds Inspector-assigned references for the lesson selection panel: the random and lesson start
 * button sprites, the material icon container and its MaterialGirlIcon list. Each is exposed
 * through a read-only property. The list property returns the serialized list itself, so a caller
 * that changes it changes this panel's list.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Valdezo.Scene.Home.Girls.Lesson.Button
{
	public class LessonSelectPanel : MonoBehaviour
	{
		//-----------------------------------------------------------------
		[SerializeField]
		private UISprite randomButton_;
		[SerializeField]
		private UISprite lessonStartButton_;

		[SerializeField]
		private GameObject materialIconListObject_;
		[SerializeField]
		private List<MaterialGirlIcon> materialIconList_;
		//-----------------------------------------------------------------

		#region PublicProperty
		public UISprite RandomButton_
		{
			get {
				return randomButton_;
			}
		}

		public UISprite LessonStartButton_
		{
			get {
				return lessonStartButton_;
			}
		}

		public GameObject MaterialIconListObject_
		{
			get{
				return materialIconListObject_;
			}
		}

		public List<MaterialGirlIcon> MaterialIconList_
		{
			get {
				return materialIconList_;
			}
		}
		#endregion
	}
}
