/*
 * Each frame, removes emitter particles whose energy exceeds burstEnergy, spawning an optional
 * explosion at each one, then shrinks the survivors and writes them back.
 */
using System;
using UnityEngine;

[Serializable]
public class rainscript : MonoBehaviour
{
	public rainscript()
	{
		burstEnergy = 10f;
	}

	public virtual void Start()
	{
	}

	public virtual void LateUpdate()
	{
		Particle[] particles = GetComponent<ParticleEmitter>().particles;
		// Sized to the whole array; only the first liveCount slots get filled.
		int[] liveIndices = new int[particles.Length];
		int liveCount = 0;
		for (int i = 0; i < GetComponent<ParticleEmitter>().particleCount; i++)
		{
			// Energy exactly equal to burstEnergy (10 by default) counts as live.
			if (particles[i].energy <= burstEnergy)
			{
				liveIndices[liveCount++] = i;
			}
			else
			{
				particles[i].color = Color.yellow;
				if (explosionObject)
				{
					Transform explosion = (Transform) UnityEngine.Object.Instantiate(explosionObject, particles[i].position, Quaternion.identity);
					explosion.parent = transform;
				}
			}
		}
		Particle[] liveParticles = new Particle[liveCount];
		for (int j = 0; j < liveCount; j++)
		{
			liveParticles[j] = particles[liveIndices[j]];
			liveParticles[j].size = 0.85f;
		}
		// Assigning the shorter array drops the burst particles from the emitter.
		GetComponent<ParticleEmitter>().particles = liveParticles;
	}

	public virtual void Main()
	{
	}

	public float burstEnergy;

	public Transform explosionObject;
}
