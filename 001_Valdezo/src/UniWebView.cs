using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
///  Define some edge insets for convenient settings.
/// </summary>
/// <seealso cref="UniWebView.insets"/>
[Serializable]
public class UniWebViewEdgeInsets {
	/// <summary>
	/// The top inset.
	/// </summary>
	public int top;

	/// <summary>
	/// The left inset.
	/// </summary>
	public int left;

	/// <summary>
	/// The bottom inset.
	/// </summary>
	public int bottom;

	/// <summary>
	/// The right inset.
	/// </summary>
	public int right;

	/// <summary>
	/// Creates a new <see cref="UniWebViewEdgeInsets"/> instance with given value.
	/// </summary>
	/// <param name="aTop">The top inset.</param>
	/// <param name="aLeft">The left inset.</param>
	/// <param name="aBottom">The bottom inset.</param>
	/// <param name="aRight">The right inset.</param>
	public UniWebViewEdgeInsets (int aTop, int aLeft, int aBottom, int aRight) {
		// Argument order is top, left, bottom, right, and all four are stored exactly as given,
		// negatives included.
		top = aTop;
		left = aLeft;
		bottom = aBottom;
		right = aRight;
	}

	/// @brief A override for shuting down Unity compile warning. Return any integer.
	/// @return An integer.
	public override int GetHashCode() {
		// Equal insets always give equal sums, so this agrees with Equals. Unequal ones can still
		// collide: (1,2,3,4) and (4,3,2,1) both give 10. The edges are public and mutable, so
		// changing one while the inset is a hash key moves its hash.
		return (top + left + bottom + right).GetHashCode();
	}

	/// @brief Compare this inset with any other.
	/// @param obj Any other inset.
	/// @return `True` if all edges are same. Otherwise `false`.
	public override bool Equals(object obj) {
		// Exact types are compared, so a subclass instance never equals a base instance with the
		// same edges.
		if (obj == null || this.GetType () != obj.GetType ()) {
			return false;
		}

		UniWebViewEdgeInsets anotherInset = (UniWebViewEdgeInsets)obj;
		return this.top == anotherInset.top && this.left == anotherInset.left && this.bottom == anotherInset.bottom && this.right == anotherInset.right;
	}

	/// @brief == operator overriden.
	/// @param inset1 First inset.
	/// @param inset2 Inset to compare with.
	/// @return `True` if all edges are same. Otherwise `false`.
	public static bool operator == (UniWebViewEdgeInsets inset1, UniWebViewEdgeInsets inset2) {
		// ReferenceEquals avoids calling this operator again. A null right side reaches Equals,
		// which returns false.
		if (object.ReferenceEquals (inset1, null)) {
			return object.ReferenceEquals (inset2, null);
		}
		return inset1.Equals (inset2);
	}

	/// @brief != operator overriden.
	/// @param inset1 First inset.
	/// @param inset2 Inset to compare with.
	/// @return `True` if any edge is different. Otherwise `false`.
	public static bool operator != (UniWebViewEdgeInsets inset1, UniWebViewEdgeInsets inset2) {
		// This is defined through ==, so the two operators cannot disagree.
		return !(inset1 == inset2);
	}
}

/// <summary>
/// Indicates a message sent from web page.
/// 
/// If web page send message with `uniWebView://action?key1=value1&key2=value2` format, the scheme is "uniWebView", path is "/action" and args is [, {]("key1":"value1"), {]("key2":"value2")].
/// </summary>
public struct UniWebViewMessage {
	/// <summary>
	/// Raw message string which sent from web page and recieved by UniWebView.
	/// </summary>
	/// /// <value>The raw message.</value>
	public string rawMessage {
		get;
		private set;
	}

	/// <summary>
	/// URL scheme of the message.
	/// </summary>
	/// <value>The scheme.</value>
	public string scheme {
		get;
		private set;
	}

	/// <summary>
	/// The path of the message.
	/// </summary>
	/// <value>The path.</value>
	public string path {
		get;
		private set;
	}

	/// <summary>
	/// The args of the message.
	/// </summary>
	/// <value>The arguments.</value>
	public Dictionary<string, string> args {
		get;
		private set;
	}

	/// <summary>
	/// A null rawMessage throws at the first Split call.
	/// </summary>
	public UniWebViewMessage (string rawMessage) {
		this.rawMessage = rawMessage;
		string[] comp = rawMessage.Split (new string[]{ ":" }, 2, StringSplitOptions.None);
		if (comp.Length >= 2) {
			scheme = comp [0];
			string otherPart = string.Empty;
			int i;
			for (i = 1; i < comp.Length; i++) {
				otherPart += comp[i];
			}
			// Only the text between the first and second '?' becomes args. Anything after a second
			// '?' is dropped.
			if (otherPart.StartsWith ("//")) {
				otherPart = otherPart.Substring (1);
			}
			string[] finalPart = otherPart.Split (new char[]{ '?' });
			path = finalPart [0].TrimEnd (new char[]{ '/' });
			args = new Dictionary<string, string> ();
			if (finalPart.Length > 1) {
				foreach (string eachKeyValue in finalPart[1].Split (new char[]{ '&' })) {
					string[] keyValueComp = eachKeyValue.Split (new char[]{ '=' });
					// Pieces without '=' are skipped, and in "k=a=b" the value is "a". A repeated
					// key keeps its last value.
					if (keyValueComp.Length > 1) {
						// Only values are unescaped. Keys are stored as received.
						args [keyValueComp [0]] = WWW.UnEscapeURL (keyValueComp [1]);
					}
				}
			}
		} else {
			// Without a ':' the message is only logged, and scheme, path and args stay null.
			Debug.LogError ("Bad url scheme. Can not be parsed to UniWebViewMessage: " + rawMessage);
		}
	}
}

/// <summary>
/// The orientation settings for UniWebView in ShowOptions.
/// </summary>
public enum UniWebViewOrientation {
	/// <summary>
	/// Portrait mode.
	/// </summary>
	Portrait,

	/// <summary>
	/// Landscape mode.
	/// </summary>
	LandScape,
}

/// <summary>
/// The transition edge definition.
/// </summary>
public enum UniWebViewTransitionEdge {
	/// <summary>
	/// No transition.
	/// </summary>
	None,

	/// <summary>
	/// Transition from top edge.
	/// </summary>
	Top,

	/// <summary>
	/// Transition from left edge.
	/// </summary>
	Left,

	/// <summary>
	/// Transition from bottom edge.
	/// </summary>
	Bottom,

	/// <summary>
	/// Transition from right edge.
	/// </summary>
	Right,
}
