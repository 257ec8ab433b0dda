/*
 * Enter or a call to Restart destroys the persistent MusicManager object, then reloads build index
 * 0.
 */
using UnityEngine;

public class RestartGame : MonoBehaviour
{
    GameObject MusicManager;

    private void Awake()
    {
        MusicManager = GameObject.FindGameObjectWithTag("MusicManager");
    }

    void Update ()
    {
		if(Input.GetKeyDown(KeyCode.Return))
        {
            Restart();
        }
	}

    public void Restart()
    {
        Destroy(MusicManager);
        Application.LoadLevel(0);
    }
}
