/*
 * Plays a Slate cutscene wrapped in a fade. SetupCinematic hooks ResumeGame to the cutscene's
 * OnStop and starts ScreenEffect, which fades the GameManager black screen in, pauses the game,
 * hides HUD and shooter, fades out and plays the video. When the video stops, ResumeGame restores
 * them, destroys this object and raises onCinematicComplete.
 */
using UnityEngine;
using System.Collections;
using Slate;

public class CinematicHelper : MonoBehaviour {

	CameraMapScout cms;
	GameManager gManager;

	public Cutscene video;

	public void SetupCinematic() {
		gManager = FindObjectOfType<GameManager> ();
		video.OnStop += ResumeGame;
		StartCoroutine ("ScreenEffect");
	}

	IEnumerator ScreenEffect() {
		if (gManager.blackScreen != null) {
			Color color = gManager.blackScreen.GetComponent<UnityEngine.UI.Image> ().color;
			float timer = 0;
			float time = 2f;
			color.a = 0;

			while (timer < time) {
				// Alpha rises linearly over two seconds; at timer 1 it is 0.5.
				color.a = Mathf.Lerp (0, 1, timer / time);
				gManager.blackScreen.GetComponent<UnityEngine.UI.Image> ().color = color;
				timer += Time.deltaTime;

				yield return new WaitForEndOfFrame ();
			}

			Constants.PAUSED = true;
			gManager.pnlHud.gameObject.SetActive (false);
			Helpers.GetShooter().SetActive(false);

			timer = 0;
			while (timer < time) {
				color.a = Mathf.Lerp (1, 0, timer / time);
				gManager.blackScreen.GetComponent<UnityEngine.UI.Image> ().color = color;
				timer += Time.deltaTime;

				yield return new WaitForEndOfFrame ();
			}

			color.a = 0;
			gManager.blackScreen.GetComponent<UnityEngine.UI.Image> ().color = color;

			video.Play();
		} else {
			video.Play ();
		}



	}

	public delegate void OnCinematicComplete();
	public event OnCinematicComplete onCinematicComplete;

	public void ResumeGame(Cutscene scene) {
		Helpers.GetShooter().SetActive(true);
		Constants.PAUSED = false;
		gManager.pnlHud.gameObject.SetActive (true);
		// Destroy takes effect at the end of the frame, so the event below still fires.
		Destroy (this.gameObject);
		if (onCinematicComplete != null)
			onCinematicComplete ();
	}
}
