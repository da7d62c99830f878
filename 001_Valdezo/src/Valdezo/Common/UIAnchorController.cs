/*
 * Keeps a UIRect's four absolute anchor offsets in editable float fields, seeding them from the
 * rect in Awake and pushing them back every frame, in the editor as well.
 */
using DG.Tweening;
using UnityEngine;

namespace Valdezo.Common
{
	//Absolute値で利用
	[RequireComponent(typeof(UIRect))]
	[ExecuteInEditMode]
	public class UIAnchorController : MonoBehaviour
	{
		UIRect myRect;

		[SerializeField] float left;
		[SerializeField] float right;
		[SerializeField] float bottom;
		[SerializeField] float top;

		UIRect MyRect {
			get {
				if (myRect == null) {
					myRect = GetComponent<UIRect>();
				}
				return myRect;
			}
		}

		void Awake()
		{
			left = MyRect.leftAnchor.absolute;
			right = MyRect.rightAnchor.absolute;
			bottom = MyRect.bottomAnchor.absolute;
			top = MyRect.topAnchor.absolute;
		}

		void Update()
		{
			// The cast truncates toward zero, so 3.7 becomes 3 and -2.5 becomes -2.
			MyRect.leftAnchor.absolute = (int)left;
			MyRect.rightAnchor.absolute = (int)right;
			MyRect.bottomAnchor.absolute = (int)bottom;
			MyRect.topAnchor.absolute = (int)top;
		}



	}
}
