using Valdezo.Data;
using Valdezo.Debug;
using Valdezo.Net;
using Valdezo.Net.GameServerProtocol;
using MiniJSON;
using BestHTTP;
using UI.ScrollView;
using UnityEngine;

namespace Valdezo.Scene.Avatar.AvatarList {
    /// <summary>
    /// Holds no behaviour of its own.
    /// </summary>
    public class AvatarList : MonoBehaviour {

    }
}
