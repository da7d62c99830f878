/*
 * Shows a character as layered widgets: a body texture and a face texture that texture cachers
 * load by string key, or one combined simple-texture renderer when mix mode is on. LoadCharacter
 * and LoadFace record the target ids and start loads. Each load first stops the previous one,
 * builds its key from the ids, and on failure retries once with costume id 0. Completion flags and
 * optional callbacks follow each load. A failed body load sets forceUniformChange, which face
 * loads started afterwards read so the face falls back to costume 0 too. Fade and move tweens run
 * through iTween under per-instance names kept in tweenNameList, so TweenAllComplete can finish
 * every running tween at once.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections;
using Valdezo.Common;
using Valdezo.Common.StaticScripts;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Valdezo.Character
{
	public class UniversalCharacter : UIWidget
	{

		public delegate void LoadCalbackDelegate();
		public delegate void TweenEndDelegate();


		//-----------------------------
		// variables
		//-----------------------------
		private static readonly TextureCacherLoadOption MIXMODE_LOAD_OPTION = new TextureCacherLoadOption( UnityEngine.FilterMode.Bilinear );

		/// <summary>
		/// Reference sizes that scale the face relative to the body; for example, a 512x980 widget
		/// gives a face of 700*512/1024 = 350 by 700*980/1960 = 350, using integer division.
		/// </summary>
		public static readonly int ORIGINAL_WIDTH_CHARACTER = 1024;
		public static readonly int ORIGINAL_HEIGHT_CHARACTER = 1960;

		public static readonly int ORIGINAL_WIDTH_FACE = 700;
		public static readonly int ORIGINAL_HEIGHT_FACE = 700;

		/// <summary>
		/// Static, so it is shared by every instance, and OnUpdate only applies it when the
		/// widget's depth changes.
		/// </summary>
		public static bool IsDebugText = false;


		[SerializeField] public UITextureCacher mainImg;
		[SerializeField] public UITextureCacher faceImg;
		[SerializeField] public UIWidget scalePoint;
		[SerializeField] public CharacterSimpleTexture characterSimpleTexture;
		[NonSerialized] private bool isMixMode = false;
		[SerializeField] private UIWidget debugContainer;
		[SerializeField] private UILabel debugText;
		/// <summary>
		/// Turning mix mode on enables the combined renderer but does not hide the separate images
		/// until the next OnImageChange; turning it off re-activates both image objects at once.
		/// </summary>
		public bool IsMixMode
		{
			get { return isMixMode; }
			set
			{
				isMixMode = value;
				characterSimpleTexture.CachedMeshRenderer.enabled = isMixMode;
				if ( !isMixMode )
				{
					mainImg.cachedGameObject.SetActive( true );
					faceImg.cachedGameObject.SetActive( true );
				}
			}
		}

		[SerializeField]
		private UnityEngine.GameObject head;

		/// <summary>
		/// Unique per instance and appended to every tween name, so StopByName on one character
		/// never stops another character's tweens.
		/// </summary>
		private string instanceID = System.Guid.NewGuid().ToString();

		[NonSerialized]
		public bool isLoadCompletedCharacter = false;
		[NonSerialized]
		public bool isLoadCompletedFace = false;


		/// <summary>
		/// Set only when the body falls back to costume 0; StartLoadFace reads it to force costume
		/// 0 for the face as well.
		/// </summary>
		private bool forceUniformChange;

		public UITexture GetFaceImg()
		{
			return faceImg;
		}

		public GameObject GetHead()
		{
			return head;
		}


		public int EffectIndex { set; get; }
		private List<GameObject> effectList_ = new List<GameObject>();

		public List<GameObject> GetEffectList()
		{
			return effectList_;
		}


		/// <summary>
		/// Pushes the value to the combined texture and the base widget only when it actually
		/// changes.
		/// </summary>
		public override float alpha
		{
			set
			{
				if ( mColor.a != value )
				{
					characterSimpleTexture.alpha = value;
					base.alpha = value;
				}
			}
			get { return mColor.a; }
		}


		//-----------------------------
		// callback
		//-----------------------------

		int lastUpdateDepth = -1;

		protected override void OnStart()
		{
			base.OnStart();
			// Places the face at the widget's top-left; for example, width 512 and height 980 give
			// (-256, 490).
			faceImg.cachedTransform.localPosition = new Vector3( -width / 2, height / 2 );
		}

		protected override void OnUpdate()
		{
			base.OnUpdate();

			// Layers are recomputed only on a depth change: body at +1, face at +2, debug at +10
			// and +11, and the combined texture at z = -depth. A change to IsDebugText alone is
			// therefore not applied until depth changes.
			if ( lastUpdateDepth != depth )
			{
				lastUpdateDepth = depth;

				mainImg.depth = depth + 1;
				faceImg.depth = depth + 2;

				characterSimpleTexture.CachedTransform.localPosition = new Vector3( characterSimpleTexture.CachedTransform.localPosition.x, characterSimpleTexture.CachedTransform.localPosition.y, -depth );

				debugContainer.depth = depth + 10;
				debugText.depth = depth + 11;

				debugText.enabled = IsDebugText;
				debugContainer.enabled = IsDebugText;
			}
		}
		private void OnDestroy()
		{
			// Cancels any pending loads on both cachers when the object is destroyed.
			StopLoadCharacter();
			StopLoadFace();
		}

		//-----------------------------
		// method
		//-----------------------------
		public void LoadCharacter( int characterId, int characosId, LoadCalbackDelegate callback = null )
		{
			// Clears the effect objects attached to head. Destroy is deferred to the end of the
			// frame, so childCount stays stable while this loop runs.
			if ( head != null )
			{
				for ( int i = 0; i < head.transform.childCount; i++ )
				{
					Destroy( head.transform.GetChild( i ).gameObject );
				}
			}
			effectList_.Clear();

			debugText.depth = depth + 10;


			debugText.text = "Id: " + characterId + "\nCosId: " + characosId;
			targetCharacterId = characterId;
			targetCharacosId = characosId;
			// Load character
			StartLoadCharacter( characterId, characosId, callback );
		}

		/// <summary>
		/// The face load starts right after the body load without waiting for it, so the face sees
		/// forceUniformChange as it was before this body load's fallback.
		/// </summary>
		public void LoadCharacter( int characterId, int characosId, int facialId, LoadCalbackDelegate callbackCharacterLoad = null, LoadCalbackDelegate callbacFaceLoad = null )
		{

			debugText.depth = depth + 1;
			debugText.text = "Id: " + characterId;
			targetCharacterId = characterId;
			targetCharacosId = characosId;
			targetFacialId = facialId;

			// Load character
			StartLoadCharacter( characterId, characosId, callbackCharacterLoad );

			// Load face
			StartLoadFace( characterId, characosId, facialId, callbacFaceLoad );
		}

		private void StopLoadCharacter()
		{
			mainImg.StopLoad();
			// After a stop the flag reads true, so a cancelled load never appears to be still
			// pending.
			isLoadCompletedCharacter = true;
		}



		private void StartLoadCharacter( int characterId, int characosId, LoadCalbackDelegate callback = null )
		{
			StopLoadCharacter();
			isLoadCompletedCharacter = false;
			isLoadCompletedCharacter = false;

			TextureCacherLoadOption loadOption = null;
			if ( IsMixMode )
			{
				loadOption = MIXMODE_LOAD_OPTION;
			}
			// Cleared before each body load so an earlier fallback does not affect this one.
			forceUniformChange = false;

			characterSimpleTexture.DiffOn = false;
			// The key is the zero-padded character id plus the costume id; for example, 7 and 3
			// give "007_3", and a failure retries with "007_0".
			mainImg.LoadTexture( string.Format( "{0:000}_{1}", characterId, characosId ), ( obj ) =>
			{
				isLoadCompletedCharacter = true;
				characterSimpleTexture.MainTex = mainImg.mainTexture;
				OnImageChange();

				if ( callback != null )
				{
					callback();
				}

			}, () =>
			{
				isLoadCompletedCharacter = false;
				// Reassigns the captured parameter so the retry key uses costume 0, and marks the
				// fallback for later face loads.
				characosId = 0;
				forceUniformChange = true;

				mainImg.LoadTexture( string.Format( "{0:000}_{1}", characterId, characosId ), ( obj ) =>
				{
					isLoadCompletedCharacter = true;
					characterSimpleTexture.MainTex = mainImg.mainTexture;
					OnImageChange();

					if ( callback != null )
					{
						callback();
					}

				}, () =>
				{
					// If the fallback also fails, the flag stays false and the callback is never
					// invoked.
					isLoadCompletedCharacter = false;
				}, loadOption );

			}, loadOption );
		}

		/// <summary>
		/// Uses the character id recorded by the last LoadCharacter call, which is -1 if none has
		/// run.
		/// </summary>
		public void LoadFace( int facialId, int characosId, LoadCalbackDelegate callback = null )
		{
			targetFacialId = facialId;
			StartLoadFace( targetCharacterId, characosId, facialId, callback );
		}


		private void StopLoadFace()
		{
			faceImg.StopLoad();
			isLoadCompletedFace = true;
		}


		private void StartLoadFace( int characterId, int characosId, int facialId, LoadCalbackDelegate callback = null )
		{
			StopLoadFace();
			isLoadCompletedFace = false;

			TextureCacherLoadOption loadOption = null;
			if ( IsMixMode )
			{
				loadOption = MIXMODE_LOAD_OPTION;
			}


			// Costume ids outside 4 to 15 use the costume-0 face; for example, 3 becomes 0, 4
			// stays 4 and 16 becomes 0.
			if ( characosId < 4 || characosId > 15 )
			{
				characosId = 0;
			}

			if ( forceUniformChange )
			{
				characosId = 0;
			}


			// The key adds the facial id; for example, 7, 5 and 2 give "007_5_2", and a failure
			// retries with "007_0_2".
			faceImg.LoadTexture( string.Format( "{0:000}_{1}_{2}", characterId, characosId, facialId ), ( obj ) =>
			{
				isLoadCompletedFace = true;
				// A width of 10 or less is treated as unsized, so the size is derived from the
				// reference proportions.
				if ( faceImg.width <= 10 )
				{
					faceImg.width = ( ORIGINAL_WIDTH_FACE * width ) / ORIGINAL_WIDTH_CHARACTER;
					faceImg.height = ( ORIGINAL_HEIGHT_FACE * height ) / ORIGINAL_HEIGHT_CHARACTER;
				}

				// In mix mode the face texture is handed to the combined renderer as its overlay
				// texture.
				if ( IsMixMode )
				{
					characterSimpleTexture.DiffOn = true;
					characterSimpleTexture.DiffTex = faceImg.mainTexture;
				}

				OnImageChange();

				if ( callback != null )
				{
					callback();
				}

			}, () =>
			{
				// If this retry fails, its failure handler is empty and isLoadCompletedFace stays
				// false.
				characosId = 0;
				faceImg.LoadTexture( string.Format( "{0:000}_{1}_{2}", characterId, characosId, facialId ), ( obj ) =>
				{
					isLoadCompletedFace = true;
					if ( faceImg.width <= 10 )
					{
						faceImg.width = ( ORIGINAL_WIDTH_FACE * width ) / ORIGINAL_WIDTH_CHARACTER;
						faceImg.height = ( ORIGINAL_HEIGHT_FACE * height ) / ORIGINAL_HEIGHT_CHARACTER;
					}
					if ( IsMixMode )
					{
						characterSimpleTexture.DiffOn = true;
						characterSimpleTexture.DiffTex = faceImg.mainTexture;
					}
					OnImageChange();

					if ( callback != null )
					{
						callback();
					}

				}, () =>
				{

				}, loadOption );
			}, loadOption );
		}


		//面倒なのでフックしてる
		private void OnImageChange()
		{
			// Once an image arrives in mix mode, the combined renderer draws both layers, so the
			// separate widgets are hidden.
			if ( IsMixMode )
			{
				mainImg.cachedGameObject.SetActive( false );
				faceImg.cachedGameObject.SetActive( false );
			}
		}


		//-----------------------------
		// tween
		//-----------------------------

		private List<string> tweenNameList = new List<string>();

		/// <summary>
		/// Jumps every running tween to its end state and runs its end callback. The loop walks a
		/// copy because the stop and complete methods remove names from the list.
		/// </summary>
		public void TweenAllComplete()
		{
			foreach ( string tweenName in tweenNameList.ToArray() )
			{
				if ( tweenName.Equals( GetTweenName( TWEEN_NAME_FADE_IN ) ) )
				{
					FadeInStop();
					FadeInOnComplete();
				}
				else if ( tweenName.Equals( GetTweenName( TWEEN_NAME_FADE_OUT ) ) )
				{
					FadeOutStop();
					FadeOutOnComplete();
				}
				else if ( tweenName.Equals( GetTweenName( TWEEN_NAME_MOVE ) ) )
				{
					MoveStop();
					MoveOnComplete();
				}
			}
			tweenNameList.Clear();
		}

		private string GetTweenName( string name )
		{
			return name + instanceID;
		}


		//-----------------------------
		// tween fade in
		//-----------------------------

		static readonly string TWEEN_NAME_FADE_IN = "FadeIn";
		static readonly float tweenFadeInTime = 0.200f;
		static private float GetTweenFadeInTime()
		{
			return tweenFadeInTime;
		}

		private TweenEndDelegate fadeInEndCallback;

		/// <summary>
		/// Stops both fades first so only one fade runs at a time. iTween then calls FadeInOnUpdate
		/// and FadeInOnComplete by name on cachedGameObject over 0.2 s.
		/// </summary>
		public void FadeIn( TweenEndDelegate tweenEndDelegate )
		{
			FadeOutStop();
			FadeInStop();

			fadeInEndCallback = tweenEndDelegate;


			Hashtable options = new Hashtable();
			options.Add( "name", GetTweenName( TWEEN_NAME_FADE_IN ) );
			options.Add( "from", 0.0f );
			options.Add( "to", 1.0f );
			options.Add( "time", GetTweenFadeInTime() );
			options.Add( "easetype", iTween.EaseType.linear );
			options.Add( "onupdate", "FadeInOnUpdate" );
			options.Add( "oncomplete", "FadeInOnComplete" );

			alpha = 0.0f;
			// Recorded so that TweenAllComplete can find and finish this tween.
			tweenNameList.Add( GetTweenName( TWEEN_NAME_FADE_IN ) );
			iTween.ValueTo( cachedGameObject, options );
		}

		private void FadeInStop()
		{
			iTween.StopByName( GetTweenName( TWEEN_NAME_FADE_IN ) );
			tweenNameList.Remove( GetTweenName( TWEEN_NAME_FADE_IN ) );
		}

		private void FadeInOnUpdate( float value )
		{
			alpha = value;
		}

		private void FadeInOnComplete()
		{
			// Sets alpha to the exact end value and removes the name before the caller's callback
			// runs.
			alpha = 1f;
			tweenNameList.Remove( GetTweenName( TWEEN_NAME_FADE_IN ) );
			fadeInEndCallback();
		}






		//-----------------------------
		// tween fade out
		//-----------------------------

		static readonly string TWEEN_NAME_FADE_OUT = "FadeOut";
		static readonly float tweenFadeOutTime = 0.175f;
		static private float GetTweenFadeOutTime()
		{
			return tweenFadeOutTime;
		}

		private TweenEndDelegate fadeOutEndCallback;

		/// <summary>
		/// The mirror of FadeIn: it runs from 1 to 0 over 0.175 s.
		/// </summary>
		public void FadeOut( TweenEndDelegate tweenEndDelegate )
		{
			FadeInStop();
			FadeOutStop();

			fadeOutEndCallback = tweenEndDelegate;


			Hashtable options = new Hashtable();
			options.Add( "name", GetTweenName( TWEEN_NAME_FADE_OUT ) );
			options.Add( "from", 1.0f );
			options.Add( "to", 0.0f );
			options.Add( "time", GetTweenFadeOutTime() );
			options.Add( "easetype", iTween.EaseType.linear );
			options.Add( "onupdate", "FadeOutOnUpdate" );
			options.Add( "oncomplete", "FadeOutOnComplete" );

			alpha = 1.0f;
			tweenNameList.Add( GetTweenName( TWEEN_NAME_FADE_OUT ) );
			iTween.ValueTo( cachedGameObject, options );
		}

		private void FadeOutStop()
		{
			iTween.StopByName( GetTweenName( TWEEN_NAME_FADE_OUT ) );
			tweenNameList.Remove( GetTweenName( TWEEN_NAME_FADE_OUT ) );
		}

		private void FadeOutOnUpdate( float value )
		{
			alpha = value;
		}

		private void FadeOutOnComplete()
		{
			// Sets alpha to exactly 0, removes the name, then runs the callback stored by FadeOut.
			alpha = 0f;
			tweenNameList.Remove( GetTweenName( TWEEN_NAME_FADE_OUT ) );
			fadeOutEndCallback();
		}


		//-----------------------------
		// tween move
		//-----------------------------

		static readonly string TWEEN_NAME_MOVE = "Move";
		static readonly float tweenMoveTime = 0.500f;

		/// <summary>
		/// Each target id stays at -1 until a LoadCharacter or LoadFace call sets it.
		/// </summary>
		[NonSerialized]
		public int targetCharacterId = -1;
		[NonSerialized]
		public int targetCharacosId = -1;
		[NonSerialized]
		public int targetFacialId = -1;



		private TweenEndDelegate moveEndCallback;

		private Vector3 moveFromPosition = Vector3.zero;
		private Vector3 moveToPosition = Vector3.zero;

		/// <summary>
		/// Places the widget at fromPosition immediately, then tweens its local position linearly
		/// to toPosition over 0.5 s.
		/// </summary>
		public void Move( TweenEndDelegate tweenEndDelegate, Vector3 fromPosition, Vector3 toPosition )
		{
			MoveStop();

			moveEndCallback = tweenEndDelegate;

			moveFromPosition = fromPosition;
			moveToPosition = toPosition;

			Hashtable options = new Hashtable();
			options.Add( "name", GetTweenName( TWEEN_NAME_MOVE ) );
			options.Add( "islocal", true );
			options.Add( "position", moveToPosition );
			options.Add( "time", tweenMoveTime );
			options.Add( "easetype", iTween.EaseType.linear );
			options.Add( "oncomplete", "MoveOnComplete" );

			cachedTransform.localPosition = moveFromPosition;
			tweenNameList.Add( GetTweenName( TWEEN_NAME_MOVE ) );
			iTween.MoveTo( cachedGameObject, options );
		}

		private void MoveStop()
		{
			iTween.StopByName( GetTweenName( TWEEN_NAME_MOVE ) );
			tweenNameList.Remove( GetTweenName( TWEEN_NAME_MOVE ) );
		}

		private void MoveOnComplete()
		{
			// Snaps to the target position so the end state matches even when TweenAllComplete
			// finishes the move early.
			cachedTransform.localPosition = moveToPosition;
			tweenNameList.Remove( GetTweenName( TWEEN_NAME_MOVE ) );
			moveEndCallback();
		}


		//-----------------------------
		// OnDrawGizmos
		//-----------------------------
		void OnDrawGizmos()
		{
			// Draws a translucent box over the widget's world-space rectangle, sized from the
			// absolute differences between corners 0 and 2, which are opposite corners.
			Gizmos.color = new Color32( 4, 140, 255, 50 );


			var left = cachedTransform.TransformPoint( localCorners[0] );
			var left2 = cachedTransform.TransformPoint( localCorners[2] );

			var size = new Vector3( Mathf.Abs( left.x - left2.x ), Mathf.Abs( left.y - left2.y ) );

			Gizmos.DrawCube( cachedTransform.TransformPoint( this.localCenter ), size );
		}


	}
}
