/*
 * Builds and runs a per-frame bone-swing simulation. UpdateBoneList turns the supplied dynamic
 * bones into CSwingWorkBone entries, grouped by order and linked to their parent and child, and
 * turns static bones into collision bodies. UpdateTransform first refreshes the static colliders.
 * It then steps each dynamic bone that has a child, resolves that bone's collision against every
 * static bone, and writes the result back to its transform. Collision testing runs a cheap
 * bounding-sphere check before the exact sphere, capsule or line test, and several hits are merged
 * into one averaged contact. Both lists start empty, so UpdateTransform does nothing until
 * UpdateBoneList has run.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Valdezo.CSwing{
public class CSwingWork
{
	/// <summary>
	/// Holds the dynamic bones in groups, one inner list per run of equal order values;
	/// UpdateTransform walks the groups in list order.
	/// </summary>
	private List<List<CSwingWorkBone>> _dynamicOrderList = null;	
	private List<CSwingWorkBone> _static = null;
	
	public CSwingWork()
	{
		_dynamicOrderList = new List<List<CSwingWorkBone>>();
		_static = new List<CSwingWorkBone>();
	}
	
	//--------------------------------------------------
	// PublicMethod
	//--------------------------------------------------
	public void UpdateBoneList(List<CSwingDynamicBone> dynamicBone, List<CSwingStaticBone> staticBone)
	{
		int i,j;
		// Releases the previous build so that a repeated call starts from empty lists.
		for (i = 0;i < _dynamicOrderList.Count;i++)
		{
			if (_dynamicOrderList[i] != null )
			{
				for (j = 0;j < _dynamicOrderList[i].Count;j++)
				{
					_dynamicOrderList[i][j] = null;
				}
				_dynamicOrderList[i].Clear();
				_dynamicOrderList[i] = null;
			}
		}
		_dynamicOrderList.Clear();

		// childDic maps a parent transform to the first dynamic bone found under it; parentDic
		// maps each dynamic bone's own transform to its work entry, and Dictionary.Add throws if
		// the same transform appears twice.
		Dictionary<Transform, CSwingWorkBone> childDic = new Dictionary<Transform, CSwingWorkBone>(dynamicBone.Count);
		Dictionary<Transform, CSwingWorkBone> parentDic = new Dictionary<Transform, CSwingWorkBone>(dynamicBone.Count);

		int order = -1;
		for (int dynamicBoneCount = 0; dynamicBoneCount < dynamicBone.Count; dynamicBoneCount++)
		{
			// 動的ボーンのリストを作る
			int dynamicBoneOrder = dynamicBone[dynamicBoneCount].order;
			// A new group starts only when order differs from the previous bone's order, so the
			// input is expected sorted by order; for example, orders 0,0,1,0 give three groups of
			// sizes 2, 1 and 1.
			if (order != dynamicBoneOrder) 
			{
				// order違いならリストを作成する
				_dynamicOrderList.Add (new List<CSwingWorkBone>());
				order = dynamicBoneOrder;
			}

			CSwingWorkBone work = new CSwingWorkBone(dynamicBone[dynamicBoneCount]);
			Transform parent = dynamicBone[dynamicBoneCount].transform.parent;

			// 子用リストに保存
			if (parent != null)
			{
				// A second child of the same parent keeps the first child's entry; the error is
				// logged only when that parent is itself a dynamic bone that was listed earlier
				// and is already in parentDic.
				if (childDic.ContainsKey (parent))
				{
					if (parentDic.ContainsKey (parent))
					{
						UnityEngine.Debug.LogError ("複数の子を持っているため親子関係が破綻しています: bone-" + work.transform.name);
					}
				} 
				else
				{
					childDic.Add (parent, work);	
				}
			}

			// 親用リストに保存
			parentDic.Add(work.transform, work);

			// 作成したリストに保存
			_dynamicOrderList[_dynamicOrderList.Count - 1].Add (work);
		}

		// 動的ボーンの親子関係を構築する
		for (int dynamicCount = 0;dynamicCount < _dynamicOrderList.Count;dynamicCount++)
		{
			for (int boneCount = 0;boneCount < _dynamicOrderList[dynamicCount].Count;boneCount++)
			{
				CSwingWorkBone bone = _dynamicOrderList[dynamicCount][boneCount];
				CSwingWorkBone child = null;
				CSwingWorkBone parent = null;

				// Linking runs after all entries exist, so a child listed after its parent is
				// still found; a bone whose parent transform is not a dynamic bone gets a null
				// parent entry but still keeps the transform.
				childDic.TryGetValue (bone.transform, out child);
				if (bone.transform.parent != null) parentDic.TryGetValue (bone.transform.parent, out parent);

				bone.InitializeDynamicBone (child, parent, bone.transform.parent);
			}
		}


		// Static bones are rebuilt from scratch on each call, and each one records only its parent
		// transform.
		for (int staticCount = 0; staticCount < _static.Count; staticCount++)
		{
			_static[staticCount] = null;
		}
		_static.Clear();

		for (int staticBoneCount = 0; staticBoneCount < staticBone.Count; staticBoneCount++)
		{
			CSwingWorkBone work = new CSwingWorkBone(staticBone[staticBoneCount]);
			work.InitializeStaticBone (staticBone[staticBoneCount].transform.parent);
			_static.Add (work);
		}
	}

	public void UpdateTransform(float fixDownTimer)
	{
		int count;

		// Static colliders are refreshed first, so every dynamic bone tests against this frame's
		// positions.
		for ( count = 0; count < _static.Count; count++) {
			_static[count].UpdateStatic();	
		}

		// One collision record is shared and overwritten by every test in this call.
		CSwingCollision collision = new CSwingCollision();
		float deltaTime = CSwingManager.deltaTime;
		
		for ( int dynamicCount = 0;dynamicCount < _dynamicOrderList.Count;dynamicCount++)
		{
			for ( int boneCount = 0;boneCount < _dynamicOrderList[dynamicCount].Count;boneCount++)
			{
				CSwingWorkBone boneData = _dynamicOrderList[dynamicCount][boneCount];

				// Bones without a child transform have no tip to simulate and are skipped
				// entirely, including ApplyDynamic.
				if (boneData.childTransform == null) {
					continue;	
				}
				
				// Per bone the order is: integrate, push out of any static collider, then rotate
				// the transform; isHit records whether this frame's step collided.
				boneData.UpdateDynamic( deltaTime, fixDownTimer );
				if ( CheckDynamicCollision( boneData, ref collision ) )
				{
					boneData.UpdateCollision ( collision );
					boneData.isHit = true;
				}
				else
				{
					boneData.isHit = false;	
				}
				boneData.ApplyDynamic();
			}
		}
	}

	/// <summary>
	/// Tests one dynamic bone against every static bone and merges the hits: contact positions are
	/// averaged, and normals are summed and then normalized. For example, hits at (0,1,0) and
	/// (0,3,0) give a contact at (0,2,0).
	/// </summary>
	private bool CheckDynamicCollision( CSwingWorkBone bone, ref CSwingCollision collision )
	{
		// 以下の条件で衝突点を決定する
		// 複数衝突したら当たった全ての座標の平均座標を返す
		// 衝突返しのノーマルも平均

		Vector3 position = Vector3.zero;
		Vector3 normal = Vector3.zero;
		int hitCount = 0;
		float avgLength = 0;


		for (int count = 0;count < _static.Count;count++)
		{
			if (CheckCollision ( bone, _static[count], ref collision ))
			{
				avgLength += (collision.position - bone.position).magnitude;

				position += collision.position;
				normal += collision.normal;
				hitCount++;
			}
		}

		if (hitCount == 0) {
			return false; 
		}

		avgLength /= hitCount;

		position /= hitCount;
		// Normalizing the sum weights each hit's normal equally; if opposite normals cancel out,
		// Unity's Normalize leaves a zero vector.
		normal.Normalize ();

		collision.position = position;
		collision.normal = normal;

		// For capsule and line bones, a merged contact lying within the capsule radius of the
		// parent bone's simulated position is rejected, and no collision is reported.
		if (bone.collisionType == CSwingCollisionType.CAPSULE ||
			bone.collisionType == CSwingCollisionType.LINE)
		{
			if (bone.parentBone != null)
			{
				if ((bone.parentBone.position - collision.position).sqrMagnitude < 
					(bone.capsuleCollider.radius * bone.capsuleCollider.radius))
				{
					return false;
				}
			}
		}

		return true;
	}
	
	/// <summary>
	/// Runs the bounding-sphere pre-check, then the exact test chosen by the pair of types. Only
	/// SPHERE and LINE from-bones are tested; any other from-type, or an unmatched target type,
	/// returns false.
	/// </summary>
	private bool CheckCollision(CSwingWorkBone from, CSwingWorkBone target, ref CSwingCollision collision)
	{
		bool ret = CheckFastCollision(
			from,
			target );
		
		if (!ret) 
		{
			// Fast Collisionで衝突していなければ衝突判定する必要なし
			return false; 
		}
			
		
		if (from.collisionType == CSwingCollisionType.SPHERE	)
		{
			if (target.collisionType == CSwingCollisionType.SPHERE	)
			{
				if (ProcessSphereToSphere(
					from.sphereCollider,
					target.sphereCollider,
					ref collision )){ return true; }
			}
			else if (target.collisionType == CSwingCollisionType.CAPSULE ||
			         target.collisionType == CSwingCollisionType.LINE
					)
			{
				if (ProcessSphereToCapsule(
					from.sphereCollider,
					target.capsuleCollider,
					ref collision )){ return true; }
			}			
		} 
		else if (from.collisionType == CSwingCollisionType.LINE)
		{
			if (target.collisionType == CSwingCollisionType.SPHERE	)
			{
				if (ProcessCapsuleToSphere(
					from.capsuleCollider,
					target.sphereCollider,
					ref collision )){ return true; }
			}
			else if (target.collisionType == CSwingCollisionType.CAPSULE ||
			         target.collisionType == CSwingCollisionType.LINE
					)
			{
				if (ProcessCapsuleToCapsule(
					from.capsuleCollider,
					target.capsuleCollider,
					ref collision )){ return true; }
			}			
			
		}
		return false;	
	}

	/// <summary>
	/// Compares the bounding spheres computed in UpdateCollider without a square root; for example,
	/// radii 1.1 and 0.55 allow a centre distance of up to 1.65, which is checked as a squared
	/// distance against 2.7225.
	/// </summary>
	private bool CheckFastCollision(CSwingWorkBone fromBone, CSwingWorkBone targetBone)
	{
		// 衝突判定をしていいか高速に判定する
		// 登録された段階で事前に計算した値を使用し判定する
		
		Vector3 diff = fromBone.fastHitPosition - targetBone.fastHitPosition;
		float maxDistance = fromBone.fastHitRadius + targetBone.fastHitRadius;
		
		if (diff.sqrMagnitude > maxDistance * maxDistance)
		{
			// 衝突判定が必要ない
			return false;	
		}
		
		return true;
	}
	
	
	private bool ProcessSphereToSphere( CSwingSphereCollider fromCollider , CSwingSphereCollider targetCollider, ref CSwingCollision collision)
	{
		// 球 to 球
		
		// 衝突処理
		if( CollisionSphereSphere( fromCollider , 
		                          targetCollider ,
		                          ref collision) ){
			return true;
		}
		return false;
	}
	
	private bool ProcessSphereToCapsule( CSwingSphereCollider fromCollider , CSwingCapsuleCollider targetCollider, ref CSwingCollision collision )
	{
		// 衝突処理
		
		if (CollisionSphereCapsule( fromCollider ,
		                           targetCollider ,
		                           ref collision) ){

			// The sphere-capsule test returns the nearest point on the capsule axis and a normal
			// pointing toward the sphere; adding both radii along that normal moves the contact to
			// where the sphere centre would just touch.
			collision.position = collision.position + collision.normal * (fromCollider.radius + targetCollider.radius);
			return true;
		}
		
		return false;
	}
	
	private bool ProcessCapsuleToSphere( CSwingCapsuleCollider fromCollider , CSwingSphereCollider targetCollider, ref CSwingCollision collision)
	{
		if (CollisionSphereCapsule( targetCollider , 
		                           fromCollider,
		                           ref collision )){
			
			// CollisionSphereCapsule gets the sphere as its first argument, so its normal points
			// from the capsule toward the sphere; flipping it makes the normal point from the
			// sphere toward the capsule, and the contact becomes the sphere centre pushed out by
			// both radii.
			collision.normal.Scale(new Vector3( -1, -1, -1));
			collision.position = targetCollider.position + collision.normal * (targetCollider.radius + fromCollider.radius);

			return true;
		}
		
		return false;
	}
	
	private bool ProcessCapsuleToCapsule( CSwingCapsuleCollider fromCollider , CSwingCapsuleCollider targetCollider, ref CSwingCollision collision)
	{
		if (CollisionCapsuleCapsule(
			fromCollider, // fromColider
			targetCollider, // targetCollider
			ref collision))
		{
			return true;
		}
		
		return false;
	}
	
	// 衝突判定
	private bool CollisionSphereSphere(CSwingSphereCollider sphereA, CSwingSphereCollider sphereB, ref CSwingCollision collision)
	{
		Vector3 diff = sphereA.position - sphereB.position;
		
		float sqrDist = diff.sqrMagnitude;
		// Despite its name, this holds the plain sum of the radii, which is squared only in the
		// comparison below.
		float sqrSize = sphereA.radius + sphereB.radius;
		
		
		bool ret = sqrDist <= sqrSize * sqrSize;
		
		if( ret )
		{
			float dist;
			Vector3 norm;
			
			dist = Mathf.Sqrt( sqrDist );
			norm = Vector3.zero;
			
			// Coincident centres leave a zero normal, so the contact falls on sphereB's centre.
			if( dist > 0.00001f )
			{
				norm = diff / dist;
			}
			
			collision.normal = norm;
			// The contact lies on the combined-radius shell around sphereB, in the direction of
			// sphereA.
			collision.position =  sphereB.position + ( norm * sqrSize );
		}
		
		return ret;
	}
	
	// 衝突判定
	// 球と線の衝突判定
	private bool CollisionSphereCapsule( CSwingSphereCollider sphereCollider, CSwingCapsuleCollider capsuleCollider, ref CSwingCollision collision)
	{
		Vector3 diffLine = capsuleCollider.endPosition - capsuleCollider.startPosition;
		float length = diffLine.magnitude;

		float len = 0;

		if( length > 0.00001f )
		{
			// len is the projection of the sphere centre onto the axis, as a fraction of the axis
			// length. With start at the origin, end at (2,0,0) and the sphere at (1,1,0), the dot
			// is 1 and len is 0.5. A zero-length axis keeps len at 0 and uses the start point.
			len = Vector3.Dot( diffLine.normalized , sphereCollider.position - capsuleCollider.startPosition ) / length;
		}
		
		Vector3 posOnLine = diffLine * len;
		Vector3 setPos = Vector3.zero;
		Vector3 setnorm = Vector3.zero;
		Vector3 diffLC = sphereCollider.position - capsuleCollider.startPosition - posOnLine;
		
		// Beyond either end, the nearest point is that end of the axis; otherwise it is the
		// projected point, with the normal running from that point toward the sphere centre.
		if( len >= 1 )
		{
			Vector3 normSp2Cl = sphereCollider.position - capsuleCollider.endPosition;

			setnorm = normSp2Cl.normalized;
			setPos = capsuleCollider.endPosition;
			
		}else if( len <= 0 )
		{
			Vector3 normSp2Cl = sphereCollider.position - capsuleCollider.startPosition;

			setnorm = normSp2Cl.normalized;
			setPos = capsuleCollider.startPosition;
		}else{
			setnorm = diffLC.normalized;
			setPos = posOnLine + capsuleCollider.startPosition;
		}
		
		float colSize = sphereCollider.radius + capsuleCollider.radius;
		// On a hit, position is the nearest point on the axis, not a surface point; callers offset
		// it themselves.
		bool ret = (sphereCollider.position - setPos).sqrMagnitude <= colSize * colSize;		

		if(ret)
		{
			collision.normal = setnorm;
			collision.position = setPos;
		}
		
		return ret;
	}

	// 衝突判定
	// 線と線の衝突判定
	private bool CollisionCapsuleCapsule( CSwingCapsuleCollider capsuleA, CSwingCapsuleCollider capsuleB, ref CSwingCollision collision)
	{
		// Finds the closest pair of points: CA on segment A with parameter s, and CB on segment B
		// with parameter t, both clamped to 0..1. Segments whose squared length falls below
		// 0.00001 take separate paths.
		Vector3 VecA = capsuleA.endPosition - capsuleA.startPosition;
		Vector3 VecB = capsuleB.endPosition - capsuleB.startPosition;
		Vector3 VecAB = capsuleA.startPosition - capsuleB.startPosition;
		
		float A = VecA.sqrMagnitude;
		float B = VecB.sqrMagnitude;
		float C = Vector3.Dot( VecB , VecAB );
		
		float t,s;
		
		Vector3 CA,CB;
		
		if( A <= 0.00001f && B<= 0.00001f )
		{
			s = 0;
			t = 0;
			CA = capsuleA.startPosition;
			CB = capsuleB.startPosition;
		}else
		{
			if( A <= 0.00001f )
			{
				s = 0;
				t = Mathf.Clamp01( C / B );
			}else{
				float D = Vector3.Dot( VecA , VecAB );
				
				if( B <= 0.00001f )
				{
					s = Mathf.Clamp01( -D / A );
					t = 0;
				}else{
					float E = Vector3.Dot( VecA , VecB );
					// denom is zero for parallel segments, where any s works, so s falls back to
					// 0.
					float denom = A * B - E * E;
					// 0 <=  s <= 1 
					if( denom > Mathf.Epsilon )
					{
						s = Mathf.Clamp01( ( E * C - D * B ) / denom );
					}else{
						s = 0.0f;
					}
					
					t = ( E * s + C ) / B ;
					
					
					// When t leaves the 0..1 range, it is clamped and s is recomputed as the
					// closest point on A to that end of B.
					if( t < 0.0f ) {
						s = Mathf.Clamp01( -D / A );
						t = 0.0f;
					}else if( t > 1 ) {
						s = Mathf.Clamp01( ( E - D ) / A );
						t = 1;
					}
				}
			}			
			
			
			CA = capsuleA.startPosition + VecA * s;
			CB = capsuleB.startPosition + VecB * t;
		}
		
		float colSize = capsuleA.radius + capsuleB.radius;
		Vector3 CACB = CA-CB;
		float sqDist = CACB.sqrMagnitude;
		bool ret = sqDist <= colSize * colSize;
		
		if( ret )
		{
			float dist;
			Vector3 norm;
			
			dist = Mathf.Sqrt( sqDist );
			norm = Vector3.zero;
			
			if( dist > 0.00001f )
			{
				norm = CACB / dist;
			}
			
			collision.normal = norm;
			// As in the sphere test, the contact is placed at the combined radius from CB, along
			// the direction toward CA.
			collision.position =  CB + ( norm * colSize );
		}
		
		return ret;
	}

	/// <summary>
	/// Returns the live list, not a copy; the next UpdateBoneList clears and rebuilds it.
	/// </summary>
	public List<List<CSwingWorkBone>> GetDynamicBones()
	{
		return _dynamicOrderList;
	}
}
}
