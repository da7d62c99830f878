/*
 * Watches a ParticleSystem hierarchy after Play and, once no system in it is still playing, calls
 * Stop, which clears IsPlaying_ and raises OnStopped_. Stop can also be called directly or from
 * the context menu, and it raises OnStopped_ every time it runs.
 */
using UnityEngine;
using System;

namespace Valdezo.TapEffect
{
	[RequireComponent(typeof(ParticleSystem))]
	public class ShurikenController : MonoBehaviour
	{
		private ParticleSystem rootParticle_;
		private ParticleSystem[] particles_;
		
		public Action<ShurikenController> OnStopped_{get; set;}
		public bool IsPlaying_{ get; set; }
		
		private void Awake()
		{
			rootParticle_ = this.gameObject.GetComponent<ParticleSystem>();
			// GetComponentsInChildren includes this object's own system. The array is collected
			// once, so systems added later are not checked.
			particles_ = this.gameObject.GetComponentsInChildren<ParticleSystem>();
		}

		[ContextMenu("Play")]
		public void Play()
		{
			rootParticle_.Play();
			IsPlaying_ = true;
		}

		[ContextMenu("Stop")]
		public void Stop()
		{
			rootParticle_.Stop();
			IsPlaying_ = false;

			if(OnStopped_ != null)
			{
				OnStopped_(this);
			}
		}

		private void Update()
		{
			// Nothing is checked until Play sets the flag, so an idle controller never raises
			// OnStopped_ on its own.
			if(!IsPlaying_)
			{
				return;
			}

			bool result = false;

			foreach(ParticleSystem particle in particles_)
			{
				if(particle.isPlaying)
				{
					result = true;
					break;
				}
			}

			// A single system still playing keeps the effect alive. Stop runs only when every
			// system has finished.
			if(!result)
			{
				Stop();
			}
		}
	}
}
