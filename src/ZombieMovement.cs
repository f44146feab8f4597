/*
 * Makes a zombie chase the object tagged Player on the NavMesh with a walk animation, and stop to
 * attack when it is within DistanceForAttack. The attack and hit routines share the move flag:
 * each clears it and stops the agent, waits, then sets it and resumes. In between, Update neither
 * re-targets nor restarts walking.
 */
using System.Collections;
using UnityEngine;

public class ZombieMovement : MonoBehaviour
{
    private GameObject Player;
    private NavMeshAgent navAgent;
    private Animation animation;
	public float DistanceForAttack;

    private float Distance;
    private bool move = true;


    void Start ()
	{
	    Player = GameObject.FindGameObjectWithTag("Player");
	    navAgent = GetComponent<NavMeshAgent>();
	    animation = gameObject.GetComponentInChildren<Animation>();
        
	}
	

	void Update ()
	{

        Distance = Vector3.Distance(Player.transform.position, transform.position);
	    // Inside attack range a new attack starts only once the last one has ended.
	    if (move && Distance <  DistanceForAttack)
	    {

            BroadcastMessage("preAttack");

            
	    }

        if (move)
        {
            navAgent.SetDestination(Player.transform.position);
            animation.Play("walk1");
        }
	}


    IEnumerator preAttack()
    {
        move = false;
        navAgent.Stop();
        animation.Play("attack1");
        yield return new WaitForSeconds(1);
        // Attack goes out only after the one-second wind-up has played.
        BroadcastMessage("Attack");
        move = true;
        navAgent.Resume();
        
    }

    IEnumerator GetDamage()
    {
        move = false;
        navAgent.Stop();
        animation.Play("hit");
        yield return new WaitForSeconds(0.8F);

        move = true;
        navAgent.Resume();
    }

    void PrepareForDie()
    {

        // Spawned zombies are named after their prefab plus (Clone), so Zombie_fat(Clone) loads
        // Prefab/Zombie_dead/Zombie_fat.
        string dead = gameObject.name.Replace("(Clone)", string.Empty);
        Instantiate(Resources.Load("Prefab/Zombie_dead/" + dead), 
            transform.position, transform.rotation);
    }


}
