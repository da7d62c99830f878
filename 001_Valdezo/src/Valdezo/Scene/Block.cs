/*
 * Enumerates None plus four sides: Top, Bottom, Right and Left.
 */
using UnityEngine;
using Valdezo.Debug;
using Valdezo.Utility;

namespace Valdezo.Scene
{
  namespace InGame{

  public enum Block{
    None,
    Top,
    Bottom,
    Right,
    Left,
  }
}
}
