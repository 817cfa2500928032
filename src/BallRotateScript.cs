using UnityEngine;

public class BallRotateScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Spin halts while paused or outside a round, but Assist mode keeps turning regardless of
		// round state.
		if ((Time.timeScale == 0) || 
			(!SingletonMonoBehaviour<GameManager>.Instance.IsPlayingGame &&
				(SingletonMonoBehaviour<GameManager>.Instance.playMode != GameManager.PlayMode.PlayModeTitle)))
			return;

		// Degrees per frame, so spin rate depends on frame rate.
		transform.RotateAround (transform.position, Vector3.right, GamePlayScript.Instance.scrollSpeed * 1.1f);
	}
}
