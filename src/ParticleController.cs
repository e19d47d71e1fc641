/*
 * Keeps a fixed pool of 16 particles alive in one particle system and moves them by hand instead
 * of letting the system emit. `Start` emits the pool once with emission off and a huge lifetime.
 * `InitParticles` parks every particle off-screen. `ShootWhite` revives one slot at an element
 * position, and `LateUpdate` counts each slot down and parks it again once its time runs out.
 */
using UnityEngine;

public class ParticleController : MonoBehaviour
{
	public float 	PUPSIK, 
					speed;
	public GameManager gameManager; 
	public GameLogic gameLogic;

	public ParticleSystem whiteSystem;
	public ParticleSystem.Particle[] whiteParticles;

	private int size = 16, counter;
	/// <summary>
	/// Shadow lifetimes indexed like `whiteParticles`; the countdown is kept here and copied onto
	/// the particle each frame.
	/// </summary>
	private Poppy[] whitePoppys;
	private Vector3 parkPos = new Vector3(20, 20, 20);

	void Start ()
	{
		whitePoppys = new Poppy[size];
		whiteSystem.transform.rotation = Quaternion.identity;
		whiteParticles = new ParticleSystem.Particle[size];
		whiteSystem.emissionRate = 0;
		whiteSystem.startLifetime = 100000;
		whiteSystem.Emit(size);
		whiteSystem.renderer.sortingLayerID = gameManager.initialElement.GetComponent<SpriteRenderer>().sortingLayerID;
		whiteSystem.renderer.sortingOrder = 20;

		InitParticles();
	}

	void LateUpdate ()
	{
		counter = 0;
		whiteSystem.GetParticles(whiteParticles);
		for (int i = 0; i < size; i ++)
		{
			// The check runs before the decrement, so a slot is parked on the frame after its time
			// goes negative.
			if (whitePoppys[i].lifetime < 0)
			{
				whiteParticles[i].position = parkPos;
				counter++;
			}
			whitePoppys[i].lifetime -= Time.deltaTime;
			whiteParticles[i].lifetime = whitePoppys[i].lifetime;
		}
		whiteSystem.SetParticles(whiteParticles, size);
	}

	void InitParticles()
	{
		whiteSystem.GetParticles(whiteParticles);
		for (int i = 0; i < size; i ++)
		{
			whiteParticles[i].lifetime = 0;
			whitePoppys[i].lifetime = 0;
			whiteParticles[i].startLifetime = 1;
			whiteParticles[i].position = parkPos;
			whiteParticles[i].size = gameManager.initialElement.localScale.x * PUPSIK;
		}
		whiteSystem.SetParticles(whiteParticles, size); 
	}
	
	/// <summary>
	/// `pos` indexes both the pool and `gameLogic.elementPos`, so it must be 0 to 15. `dir` 0 to 3
	/// picks rotations 180, 0, 270 and 90; any other value keeps the previous rotation.
	/// </summary>
	public void ShootWhite(int pos, int dir)
	{
		whiteSystem.GetParticles(whiteParticles);
		whiteParticles[pos].lifetime = speed;
		whiteParticles[pos].startLifetime = speed;
		whitePoppys[pos].lifetime = speed;
		whiteParticles[pos].position = gameLogic.elementPos[pos];
		switch (dir)
		{
			case 0:
				whiteParticles[pos].rotation = 180;
			break;
			case 1:
			    whiteParticles[pos].rotation = 0;
			break;
			case 2:
			    whiteParticles[pos].rotation = 270;
			break;
			case 3:
			    whiteParticles[pos].rotation = 90;
			break;
		}
		
		whiteSystem.SetParticles(whiteParticles, size);
	}

	private struct Poppy
	{
		public float rotation;
		public float lifetime;
	}
}
