/*
 * Holds per-character model settings as a Unity asset: skin colour, bias, and height and habitus
 * defaults.
 */
using UnityEngine;
using Valdezo.Utility;

public  class CharacterModelInfomation : ScriptableObject {

  public float addedBias_;
  public Color skinColor_ = Color.white;
  public BodyHeightType bodyHeightType_ = BodyHeightType.Third;
  public BodyHabitusType bodyHabitusType_ = BodyHabitusType.Second;
}
