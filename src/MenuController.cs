using UnityEngine;

public class MenuController : MonoBehaviour
{


	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

    public void Game()
    {
        // Scene names are looked up by name, so this must match the scene added to the build.
        Application.LoadLevel("game");

    }
}
