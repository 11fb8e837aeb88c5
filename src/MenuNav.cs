/*
 * Plays the welcome clip after a delay. In the Story scene any key loads Pong once the clip ends,
 * and in Buffer space loads Story.
 */
using UnityEngine;
using System.Collections;

public class MenuNav : MonoBehaviour {

	public AudioClip welcomeAudio;
	private AudioSource audio;
	public float delay;

	// Use this for initialization
	void Start () {
		audio = GetComponent<AudioSource>();
		audio.clip = welcomeAudio;
		audio.PlayDelayed(delay);
	}

	IEnumerator MyMethod()
	{
		yield return new WaitForSeconds(delay);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (!audio.isPlaying && Application.loadedLevelName == "Story")
		{
			if (Input.anyKeyDown)
				Application.LoadLevel("Pong");
		}
		else if (Application.loadedLevelName == "Buffer")
		{
			// Space and the left and right mouse buttons are excluded, so only other keys go
			// straight to Pong.
			if (Input.anyKeyDown && !Input.GetKeyDown(KeyCode.Space) && !Input.GetMouseButtonDown(0) && !Input.GetMouseButtonDown(1))
			     {
				Application.LoadLevel("Pong");
			}
			else if(Input.GetKeyDown(KeyCode.Space))
				Application.LoadLevel("Story");
		}
	}
}
