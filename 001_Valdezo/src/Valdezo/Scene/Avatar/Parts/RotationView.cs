	/*
	 * Rotates this widget's transform about the z axis to a clamped offset from a base angle.
	 * Setting CurrentAngle stores the value and applies it at once through SetAngel. In the
	 * editor, OnValidate reapplies the stored angle whenever inspector values change and the
	 * object is active and not playing, so edits preview immediately. OnDrawGizmos draws the base
	 * direction and both range limits as coloured rays.
	 */
	using UnityEngine;

	namespace Valdezo.Scene.Avatar.Parts
	{
		[RequireComponent(typeof(UIWidget))]
		public sealed class RotationView : MonoBehaviour
		{
			[SerializeField]
			private float currentAngle;

			/// <summary>
			/// The setter stores the raw value and only the applied rotation is clamped, so the
			/// getter can return a value outside ±angleRange.
			/// </summary>
			public float CurrentAngle
			{
				get { return currentAngle; }
				set
				{
					currentAngle = value;
					SetAngel(currentAngle);
				}
			}

			#region	キャッシュ
			//=============================================
			// キャッシュ
			//=============================================

			// 自身のウィジェット
			private UIWidget cachedWidget;

			/// <summary>
			/// 基準となる角度
			/// </summary>
			[SerializeField]
			[Range(0f, 360f)]
			private float defaultAngle = 270f;

			/// <summary>
			/// 左右の角度
			/// </summary>
			[Range(0f, 180f)]
			[SerializeField]
			private float angleRange = 45f;

			//=============================================
			// キャッシュゲッター
			//=============================================
			private UIWidget CachedWidget
			{
				get
				{
					// Uses Unity's object truth test, so a destroyed widget is fetched again as
					// well as a never-set one.
					if (!this.cachedWidget)
					{
						this.cachedWidget = this.GetComponent<UIWidget>();
					}
					return this.cachedWidget;
				}
			}

			#endregion

			#region 汎用
			//=============================================
			// 汎用メソッド
			//=============================================
			//inspectorで値が正しいかどうかチェック
			private bool Valid()
			{
				return true;
			}
			#endregion

			//=============================================
			// MonoBehaviourメソッド
			//=============================================
			private void OnValidate()
			{
				// FixView repeats the same play-mode and active checks before calling SetUp.
				if (!Application.isPlaying && NGUITools.GetActive(this) && Valid())
				{
					this.FixView();
				}
			}

			private void FixView()
			{
				if (!Application.isPlaying && NGUITools.GetActive(this))
				{
					this.SetUp();
				}
			}

			//============================================
			private void SetUp()
			{
				SetAngel(currentAngle);
			}

			///------------------------------
			/// Awake
			///------------------------------
			private void Awake()
			{
				this.cachedWidget = this.GetComponent<UIWidget>();
			}

			///------------------------------
			/// 範囲内に収めた角度を設定する
			///------------------------------
			private void SetAngel(float angle)
			{

				// Clamps to [-angleRange, angleRange], then sets z to defaultAngle + angle + 90;
				// e.g. with the defaults 270 and 45, an input of 60 becomes 45 and z = 405, which
				// is the same rotation as 45 degrees.
				if (angle < -angleRange)
				{
					angle = -angleRange;
				}
				else if (angleRange < angle)
				{
					angle = angleRange;
				}

				// z軸を回転(Euler=回転)
				this.transform.eulerAngles =
					new Vector3(0.0f, 0.0f, this.defaultAngle + angle + 90);
			}

			/// <summary>
			/// Draws 1.5-unit rays from Vector3.right rotated by defaultAngle (yellow),
			/// defaultAngle + angleRange (blue) and defaultAngle - angleRange (red); the +90 used
			/// by SetAngel is not added here.
			/// </summary>
			private void OnDrawGizmos()
			{
				float radius = 1.5f;

				Vector3 forward = Vector3.right * radius;

				// ラインの色をyellowに
				Gizmos.color = Color.yellow;
				// 基礎軸
				Vector3 defaultAngleForward = Quaternion.Euler(0.0f, 0.0f, this.defaultAngle) * forward;
				// 光線描画
				Gizmos.DrawRay(this.transform.position, defaultAngleForward);

				// ラインの色をblueに
				Gizmos.color = Color.blue;
				// 範囲の最大
				Vector3 max = Quaternion.Euler(0.0f, 0.0f, this.angleRange + this.defaultAngle) * forward;
				// 光線描画
				Gizmos.DrawRay(this.transform.position, max);

				// ラインの色をredに
				Gizmos.color = Color.red;
				// 範囲の最小
				Vector3 min = Quaternion.Euler(0.0f, 0.0f, -this.angleRange + this.defaultAngle) * forward;
				// 光線描画
				Gizmos.DrawRay(this.transform.position, min);
			}
		}

	}//Valdezo.アバター.パーツ
