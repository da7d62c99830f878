using UnityEngine;

/// <summary>
/// GameManagr基底クラス
/// </summary>
public class GameManagerBase : MonoBehaviour
{
}
