/*
 * Declares an empty MonoBehaviour with no fields or behaviour of its own.
 */
using UnityEngine;

//--- アバター・MensHeart用スクリプト。
namespace Valdezo.Scene.Avatar.MensHeart
{
    public class AvatarMensHeart : MonoBehaviour
    {
    }
}
