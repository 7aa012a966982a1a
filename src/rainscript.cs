using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class rainscript : MonoBehaviour
{
	public rainscript()
	{
		// Drops with energy above this value burst.
		burstEnergy = 10f;
	}

	public virtual void Start()
	{
	}

	public virtual void LateUpdate()
	{
		Particle[] particleArray = (gameObject.GetComponent(typeof(ParticleEmitter)) as ParticleEmitter).particles;
		int[] numArray = new int[particleArray.Length];
		int num = 0;
		// Only the first particleCount entries are live particles; the array can be longer, so the
		// loop bound comes from the emitter, not the array length.
		for (int i = 0; i < (gameObject.GetComponent(typeof(ParticleEmitter)) as ParticleEmitter).particleCount; i++)
		{
			if (particleArray[i].energy <= burstEnergy)
			{
				numArray[num++] = i;
			}
			else
			{
				particleArray[i].color = Color.yellow;
				if (explosionObject)
				{
					Transform transform = (Transform) UnityEngine.Object.Instantiate(explosionObject, particleArray[i].position, Quaternion.identity);
					transform.parent = gameObject.transform;
				}
			}
		}
		// Drops over the threshold are left out of the new array, so writing it back removes them.
		Particle[] particleArray2 = new Particle[num];
		for (int j = 0; j < num; j++)
		{
			particleArray2[j] = particleArray[numArray[j]];
			particleArray2[j].size = 0.85f;
		}
		(gameObject.GetComponent(typeof(ParticleEmitter)) as ParticleEmitter).particles = particleArray2;
	}

	public virtual void Main()
	{
	}

	public float burstEnergy;

	public Transform explosionObject;
}
