/*
 * Holds the per-frame simulation and collider state of one bone, wrapping either a dynamic or a
 * static CSwingBone. A dynamic bone keeps a simulated tip position, which UpdateDynamic advances
 * by a Verlet-style step and holds at a fixed distance from the bone's own transform.
 * UpdateCollision can then move that tip, and ApplyDynamic rotates the transform so its rest axis
 * points at the tip. UpdateCollider derives the sphere or capsule shape and a bounding sphere from
 * either the simulated state or the transform state. A dynamic entry needs InitializeDynamicBone
 * before UpdateDynamic; otherwise isDynamic stays false and it is treated as static.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Valdezo.CSwing
{
public class CSwingWorkBone 
{
	// 高速衝突判定をする際の半径の拡大サイズ
	public const float FAST_HIT_SCALE = 1.1f;
	
	public CSwingBone				bone;

	public CSwingDynamicBone		dynamicBone;
	
	public CSwingStaticBone			staticBone;

	public Transform				transform					{	get{ return _transform; } private set{ _transform = value; } }
	
	public bool						isHit						{	get; set;									}

	public CSwingCollisionType		collisionType				{	get; private set;							}
	
	public CSwingSphereCollider		sphereCollider				{	get; private set;							}
	
	public CSwingCapsuleCollider	capsuleCollider				{	get; private set;							}

	public bool						isDynamic					{	get; private set;							}
	
	/// <summary>
	/// For dynamic bones, this is the simulated world position of the tip at the child end; for
	/// static bones, it is the transform position.
	/// </summary>
	public Vector3					position					{	get; private set;							}

	public Quaternion				rotation					{	get; private set;							}

	public Transform				childTransform				{	get; private set;							}
	
	public CSwingWorkBone			childBone					{	get; private set;							}
	
	public Transform				parentTransform				{	get; private set;							}

	public CSwingWorkBone			parentBone					{	get; private set;							}
	
	public Vector3					boneAxis					{	get{ return _boneAxis; }					}
	
	public float					boneLength					{	get{ return _boneLength; }					}

	/// <summary>
	/// Radius of the bounding sphere used by the fast pre-check, recomputed in UpdateCollider.
	/// </summary>
	public float					fastHitRadius				{	get; private set;							}
	
	public Vector3					fastHitPosition				{	get; private set;							}

	/// <summary>
	/// Extra downward velocity, added at full strength once fixDownTimer reaches 0.1.
	/// </summary>
	private static Vector3			fixDownForce				= new Vector3(0, -1.0f, 0);
	
	// Property End ------------------------------------------------
	
	public CSwingWorkBone( CSwingBone targetBone )
	{
		transform			= targetBone.transform;
		collisionType		= targetBone.collisionType;
		
		bone				= targetBone;
		// The cast that does not match the bone's runtime type leaves its field null.
		dynamicBone			= targetBone as CSwingDynamicBone;
		staticBone			= targetBone as CSwingStaticBone;		
		
		// Only the collider matching the type is created and the other stays null, so code must
		// switch on collisionType before using either one.
		if (collisionType == CSwingCollisionType.SPHERE)
		{
			sphereCollider		= new CSwingSphereCollider( bone.radius );
		} 
		else if (collisionType == CSwingCollisionType.CAPSULE ||
		         collisionType == CSwingCollisionType.LINE)
		{
			capsuleCollider		= new CSwingCapsuleCollider( bone.radius );
		}
	}
	
	public void InitializeStaticBone(Transform parentT)
	{
		isDynamic			= false;
		parentTransform		= parentT;
	}
	
	public void InitializeDynamicBone( CSwingWorkBone child ,CSwingWorkBone parent, Transform parentT )
	{
		isDynamic			= true;
		
		childBone			= child;
		parentBone			= parent;
		parentTransform		= parentT;
		
		// With a child, the tip starts at the child's world position, the length is the distance
		// to the child, and the rest axis is the direction of the child's local offset. Without a
		// child, only the length and axis are taken from the parent, and the tip is never
		// simulated because childTransform stays null.
		if ( child != null )
		{
			childTransform		= child.transform;
			position			= childTransform.position;
			_prevPosition		= position;
			_boneLength			= (position - transform.position).magnitude;
			_boneAxis			= childTransform.localPosition.normalized;
		}
		else 
		{
			if (parentTransform != null)
			{
			// 自分より親の情報から算出する
			_boneLength			= (transform.position - parentTransform.position).magnitude;
			_boneAxis			= transform.localPosition.normalized;
			}
		}
		
		// Rest local rotation, restored at the start of every UpdateDynamic.
		_startLocalRotation = transform.localRotation;
	}
	
	public void UpdateStatic()
	{
		position = transform.position;
		rotation = transform.rotation;
		
		UpdateCollider();
	}
	
	public void UpdateDynamic( float deltaTime, float fixDownTimer )
	{
		if ( !isDynamic ) {
			position = transform.position;
			rotation = transform.rotation;
			return;	
		}
		
		if ( childTransform == null ){ return; }
		
		childBone.isHit = false;
		
		// The world rotation is saved before the reset; localRotation is then put back to rest, so
		// the stiffness axis is measured from the rest pose and not from last frame's ApplyDynamic
		// result.
		rotation = transform.rotation;
		transform.localRotation = _startLocalRotation;
		
		_transformPosition = transform.position;
		
		// 自由落下
		float time				= ( deltaTime / 0.033333335f );
		
		// Velocity per step: stiffness pulls toward the rest axis, drag scales (previous minus
		// current), gravity adds 0.01 per unit of mass, and the manager's finalForce is added on
		// top.
		Vector3 velocity		= transform.rotation * ( _boneAxis * dynamicBone.stiffnessForce );
		velocity				+= ( _prevPosition - position ) * dynamicBone.dragForce;
		velocity				+= Vector3.down * 0.01f * dynamicBone.mass + CSwingManager.Instance.finalForce;

		if ( fixDownTimer > 0 )
		{
			// Ramps the extra force: a fixDownTimer of 0.05 gives t = 0.5 and adds (0, -0.5, 0).
			float t = fixDownTimer / ( 0.1f );
			
			if ( t > 1.0f ) { t = 1.0f; } else if ( t < 0.0f )  { t = 0.0f; }
			velocity +=  fixDownForce * t;
		}
		
		Vector3 tmpPos			= position;
		// Verlet step: new = current + (current - previous) + velocity. The result is then pulled
		// back onto a sphere of radius _boneLength around the bone's own position, so the bone
		// keeps its length.
		position				= position - _prevPosition + position + velocity;
		
		// 長さを調整する
		position				= ( position - _transformPosition ).normalized * ( _boneLength ) + _transformPosition;
		
		_prevPosition			= tmpPos;
		
		UpdateCollider();
	}
	
	public void UpdateCollider()
	{
		// Colliderを更新する		
		if ( !isDynamic )
		{
			// Static bones place their collider from the transform, offset by bone.offset along
			// the transform's own right, up and forward axes.
			Vector3 offset = Vector3.zero;
			
			offset += rotation * Vector3.right * bone.offset.x;
			offset += rotation * Vector3.up * bone.offset.y;
			offset += rotation * Vector3.forward * bone.offset.z;
			
			switch( collisionType )
			{
			case CSwingCollisionType.LINE:
				{
					// A static line runs from the bone to its parent; with no parent, it collapses
					// to a point.
					capsuleCollider.startPosition				=  transform.position;
					
					if (parentTransform != null)
					{
						capsuleCollider.endPosition				=  parentTransform.position;
					} else {
					// 親がない時は特殊な動作をするようにする
					// 親がないとinspectorで設定できないので実装の必要性がない
					capsuleCollider.endPosition					= capsuleCollider.startPosition; 
					}
				}
				break;
			case CSwingCollisionType.CAPSULE :
				{
					capsuleCollider.startPosition				= position + offset + ( rotation * bone.startPoint );
					capsuleCollider.endPosition					= position + offset + ( rotation * bone.endPoint );				
				}
				break;
			case CSwingCollisionType.SPHERE :
				{
					sphereCollider.position						= position + offset;
				}
				break;
			}
		}
		else
		{
			switch( collisionType )
			{
			case CSwingCollisionType.LINE :
				{
					// A dynamic line runs from the simulated tip back to the bone's own position.
					capsuleCollider.startPosition				= position;
					capsuleCollider.endPosition					= transform.position;
				}break;
			case CSwingCollisionType.CAPSULE :
				{
					capsuleCollider.startPosition				= position + ( rotation * bone.startPoint );
					capsuleCollider.endPosition					= position + ( rotation * bone.endPoint );
				} break;
			case CSwingCollisionType.SPHERE :
				{
					sphereCollider.position						= position;
				} break;
			}
		}

		switch( collisionType )
		{
		case CSwingCollisionType.LINE:
			{

				// The bounding sphere is centred on the segment midpoint, with a radius of half of
				// (length + 2r), then widened: a length of 2 and a radius of 0.5 give (2 + 1) *
				// 0.5 * 1.1 = 1.65.
				fastHitPosition					= Vector3.Lerp( capsuleCollider.endPosition ,	capsuleCollider.startPosition , 0.5f );
				fastHitRadius					= ( capsuleCollider.endPosition - capsuleCollider.startPosition ).magnitude;
				fastHitRadius					+= capsuleCollider.radius*2;
				fastHitRadius					*= 0.5f;
				fastHitRadius					*= FAST_HIT_SCALE;	
				
			}
			break;
		case CSwingCollisionType.CAPSULE :
			{

				fastHitPosition					= Vector3.Lerp( capsuleCollider.endPosition , capsuleCollider.startPosition ,0.5f);
				fastHitRadius					= ( capsuleCollider.endPosition - capsuleCollider.startPosition ).magnitude;
				fastHitRadius					+= capsuleCollider.radius*2;
				fastHitRadius					*= 0.5f;
				fastHitRadius					*= FAST_HIT_SCALE;
			} break;
		case CSwingCollisionType.SPHERE :
			{
				fastHitPosition					= sphereCollider.position;
				fastHitRadius					= sphereCollider.radius;
				fastHitRadius					*= FAST_HIT_SCALE;
			}break;
		}
	}
	
	/// <summary>
	/// Marks the child as hit and moves the tip toward the contact point, keeping it on the
	/// _boneLength sphere around the position saved in UpdateDynamic.
	/// </summary>
	public void UpdateCollision( CSwingCollision collision ) 
	{
		if ( childBone != null )
		{
			childBone.isHit = true;
		}

		position					= ( collision.position - _transformPosition ).normalized * _boneLength + _transformPosition;
	}

	public void ApplyDynamic()
	{
		float time					= ( 0.033333335f / CSwingManager.smoothDeltaTime );
	
		// Rotates the transform by the shortest arc from its rest axis in world space to the
		// direction of the simulated tip; because UpdateDynamic resets the local rotation first,
		// this does not compound across frames.
		Vector3 baseDir				= transform.TransformDirection ( _boneAxis );
		Quaternion look				= Quaternion.FromToRotation( baseDir , position - _transformPosition );
		Quaternion target  			= (look) * transform.rotation;
		
		transform.rotation			= target;
	}
	
	//-------------------------------------
	// Value
	//-------------------------------------
	private Vector3					_prevPosition;
	private Vector3					_transformPosition;
	private Vector3					_boneAxis;
	private float					_boneLength;
	private List<float>				_chainLength;
	private Transform				_transform;
	private Quaternion	            _startLocalRotation;
}
}
