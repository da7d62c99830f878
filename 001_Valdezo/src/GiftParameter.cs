/*
 * Carries the gift screen's chosen tab and five filter lists. Each list getter falls back to a new
 * one-element list holding that filter's All value when its field is null, so readers always get a
 * usable list. The setters store whatever is passed, including null, which brings back the
 * fallback.
 */
using System;
using System.Collections.Generic;
using Object = UnityEngine.Object;

[System.Serializable]
public class GiftParameter {
	[UnityEngine.SerializeField]
	private Valdezo.Scene.Gift.GiftTopDisplay.GiftTabMode tab;
	[UnityEngine.SerializeField]
	private List<Valdezo.Scene.Gift.GiftTopDisplay.FilterCondition_Attribute> attributeList;
	[UnityEngine.SerializeField]
	private List<Valdezo.Scene.Gift.GiftTopDisplay.FilterCondition_Rarity> rarityList;
	[UnityEngine.SerializeField]
	private List<Valdezo.Scene.Gift.GiftTopDisplay.FilterCondition_IsLessonOnly> lessonList;
	[UnityEngine.SerializeField]
	private List<Valdezo.Scene.Gift.GiftTopDisplay.FilterCondition_IsPowerUpOnly> powerupList;
	[UnityEngine.SerializeField]
	private List<Valdezo.Scene.Gift.GiftTopDisplay.FilterCondition_Other> otherList;

	public GiftParameter() {
	}
	public Valdezo.Scene.Gift.GiftTopDisplay.GiftTabMode Tab {
		set { tab = value; }
		get { return tab; }
	}
	public List<Valdezo.Scene.Gift.GiftTopDisplay.FilterCondition_Attribute> AttributeList {
		set { attributeList = value; }
		// The fallback list is created on every read and never stored in the field, so items added
		// to it are lost; assign through the setter to keep a selection.
		get {
			if (attributeList == null) {
				List<Valdezo.Scene.Gift.GiftTopDisplay.FilterCondition_Attribute> temp = new List<Valdezo.Scene.Gift.GiftTopDisplay.FilterCondition_Attribute>();
				temp.Add(Valdezo.Scene.Gift.GiftTopDisplay.FilterCondition_Attribute.All);
				return temp;
			}
			return attributeList;
		}
	}
	public List<Valdezo.Scene.Gift.GiftTopDisplay.FilterCondition_Rarity> RarityList {
		set { rarityList = value; }
		// Same fallback as AttributeList: a null field yields a fresh list containing only
		// FilterCondition_Rarity.All.
		get {
			if (rarityList == null) {
				List<Valdezo.Scene.Gift.GiftTopDisplay.FilterCondition_Rarity> temp = new List<Valdezo.Scene.Gift.GiftTopDisplay.FilterCondition_Rarity>();
				temp.Add(Valdezo.Scene.Gift.GiftTopDisplay.FilterCondition_Rarity.All);
				return temp;
			}
			return rarityList;
		}
	}
	public List<Valdezo.Scene.Gift.GiftTopDisplay.FilterCondition_IsLessonOnly> LessonList {
		// Only a null field triggers the fallback; an empty list is returned as is, so empty and
		// null mean different things to callers.
		get {
			if (lessonList == null) {
				List<Valdezo.Scene.Gift.GiftTopDisplay.FilterCondition_IsLessonOnly> temp = new List<Valdezo.Scene.Gift.GiftTopDisplay.FilterCondition_IsLessonOnly>();
				temp.Add(Valdezo.Scene.Gift.GiftTopDisplay.FilterCondition_IsLessonOnly.All);
				return temp;
			}
			return lessonList;
		}
		set { lessonList = value; }
	}
	public List<Valdezo.Scene.Gift.GiftTopDisplay.FilterCondition_IsPowerUpOnly> PowerupList {
		get {
			if (powerupList == null) {
				List<Valdezo.Scene.Gift.GiftTopDisplay.FilterCondition_IsPowerUpOnly> temp = new List<Valdezo.Scene.Gift.GiftTopDisplay.FilterCondition_IsPowerUpOnly>();
				temp.Add(Valdezo.Scene.Gift.GiftTopDisplay.FilterCondition_IsPowerUpOnly.All);
				return temp;
			}
			return powerupList;
		}
		set { powerupList = value; }
	}
	public List<Valdezo.Scene.Gift.GiftTopDisplay.FilterCondition_Other> OtherList {
		// Works like the other getters; set this to null to return to the All default.
		get {
			if (otherList == null) {
				List<Valdezo.Scene.Gift.GiftTopDisplay.FilterCondition_Other> temp = new List<Valdezo.Scene.Gift.GiftTopDisplay.FilterCondition_Other>();
				temp.Add(Valdezo.Scene.Gift.GiftTopDisplay.FilterCondition_Other.All);
				return temp;
			}
			return otherList;
		}
		set { otherList = value; }
	}
}
