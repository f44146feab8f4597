/*
 * Casts a fan of rays across a horizontal field of view every frame and stores each ray's hit in
 * frontHits. With debug rays enabled, it colours each ray by what it hit. For rays that reach a
 * spawn point, it asks that point's ZombieSpawner to spawn while the shared counter is below the
 * wave quota. OnDrawGizmosSelected marks every stored point in the editor.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TPSA_AI_Eyes : MonoBehaviour
{
	public bool Alert;
	public bool Active = true;
	public bool debugRaysEnabled;
	public int quality = 1;
	public int fovAngle = 90;
	public float fovMaxDistance = 15f;
	public LayerMask exceptLayer;
	
	public List<RaycastHit> frontHits = new List<RaycastHit>();
	
	private int numRays;
	private float currentAngle;
	private Vector3 direction;
	private RaycastHit hit;
    public static int counter = 0;
	
	void Update()
	{
		if (!Active) { return; }

		// A fovAngle of 90 with quality 1 gives 90 rays stepping 1 degree from -45 to 44, and
		// quality 2 doubles the rays and halves the step. fovAngle / 2 is integer division, so 91
		// also starts at -45.
		numRays = fovAngle * quality;
		currentAngle = (fovAngle / 2) * -1;
		
		frontHits.Clear();
		
		for (int i = 0; i < numRays; i++)
		{
			direction = Quaternion.AngleAxis(currentAngle, transform.up) * transform.forward;
			hit = new RaycastHit();
			if(!Physics.Raycast(transform.position, direction, out hit, fovMaxDistance, ~exceptLayer))
			{
				// A miss still gets a point at full range so the fan has an end there; its
				// distance stays 0 and its transform null, so it is drawn cyan below.
				hit.point = transform.position + (direction * fovMaxDistance);
			}
			
			frontHits.Add(hit);
			
			currentAngle += (1f / quality);
		}
		
		if (debugRaysEnabled && frontHits.Count() > 0)
		{
			foreach (RaycastHit h in frontHits)
			{
				if (h.distance <= fovMaxDistance)
				{
					if (h.transform && h.transform.tag == "Enemy")
					Debug.DrawLine(transform.position, h.point, Color.red);

					else if (h.transform && h.transform.tag == "SpawnPoint")
				    {
                        Debug.DrawLine(transform.position, h.point, Color.green);

					    // Spawning is reached only inside the debug-ray branch, once per ray that
					    // sees a spawn point, with each spawner's own timer limiting repeats.
					    if (counter < SpawnController.LiveZombie)
					    {
					        ZombieSpawner spawner = h.transform.GetComponent<ZombieSpawner>();
					        spawner.SpawnZombie();
					    }
					}
					
					else
					Debug.DrawLine(transform.position, h.point, Color.cyan);
				}
			}
		}
	}


	
	void OnDrawGizmosSelected()
	{
		Gizmos.color = Color.cyan;
		if (debugRaysEnabled && frontHits.Count() > 0)
		{
			foreach (RaycastHit h in frontHits)
			{
				//These are the points where the AI can "see" -- these are highlyhighly inefficient and just for demonstration; NEVER call DrawSphere() in any real release.
				Gizmos.DrawSphere(h.point, 0.08f);
			}
		}
	}
}
