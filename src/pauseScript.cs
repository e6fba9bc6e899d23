/*
 * Toggles the game between paused and running by setting Time.timeScale to 0 or 1 and showing or
 * hiding the pause image.
 */
using UnityEngine;
using UnityEngine.UI;

public class pauseScript : MonoBehaviour {

    public bool paused;
    public Image pauseimage;

	// Use this for initialization
	void Start () {
        paused = false;
        pauseimage.gameObject.SetActive(false);
    }
	
	// Update is called once per frame
	void Update ()
    {
	}

    public void pause()
    {
        paused = !paused;
        if (paused)
        {
            // A time scale of 0 stops Time.deltaTime-driven motion, but unscaled and real-time
            // timers keep running.
            Time.timeScale = 0;
            pauseimage.gameObject.SetActive(true);           
        }
        else if (!paused)
        {
            Time.timeScale = 1;
            pauseimage.gameObject.SetActive(false);
        }
    }


}
