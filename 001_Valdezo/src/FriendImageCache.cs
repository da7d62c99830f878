/*
 * Holds a player code together with the time it was last updated, stored in Unity-serialized
 * private fields behind plain properties.
 */
using System;
using UnityEngine;

public class FriendImageCache {
	[SerializeField] private String playerCode;                                     //<c-type name="string_c" generator="Std::String"></c-type>
	[SerializeField] private DateTime lastUpdateTime;

	public FriendImageCache() {
	}

	public String PlayerCode {
		get {
			return playerCode;
		}
		set {
			playerCode = value;
		}
	}
	public DateTime LastUpdateTime {
		get {
			return lastUpdateTime;
		}
		set {
			lastUpdateTime = value;
		}
	}
}
