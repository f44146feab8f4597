/*
 * Holds an enemy's health, set to 100 in Awake and lowered by TakeDamage with no lower limit.
 */
using UnityEngine;

public class MyEnemy : MonoBehaviour
{
    public int Health;
	// Use this for initialization
	void Awake ()
	{
	    Health = 100;
	}
	
	void Start () {
	
	}

    public void TakeDamage(int dmg)
    {
        Health -= dmg;

    }

    void Update ()
    {
		
	}
}
