using UnityEngine;

/// <summary>
/// ノーツ到達時間変更スクリプト
/// </summary>
public class NoteArrivalSecondChanger : MonoBehaviour
{
}
