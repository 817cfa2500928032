/*
 * Moves a cube toward negative z each frame at the shared scroll speed and fades its alpha from 0
 * to 1 as it travels from maxFadeDistance toward minFadeDistance. GamePlayScript.Instance supplies
 * the speed and the game-over flag. Touching the EndPoint trigger hands the cube to the spawn
 * point script and deactivates it, and InitCubeWithLocalPosition resets the fade and reactivates
 * it.
 */
using UnityEngine;

public class CubeScript : MonoBehaviour {

	public float maxFadeDistance;
	public float minFadeDistance;

	private Rigidbody rigid;
	private float alpha;
	private bool isFade;

	private Renderer _renderer;
	
	private void Start () {
		rigid = GetComponent<Rigidbody>();

		if (!_renderer)
		{
			_renderer = GetComponent<Renderer>();			
		}
		
		isFade = true;
		alpha = 0;
    }
	
	private void Update () {
		if (GamePlayScript.Instance.isOver)
		{
			return;
		}
		
		float scrollSpeed = GamePlayScript.Instance.scrollSpeed;
		Vector3 vel = rigid.transform.localPosition;
		vel.z -= scrollSpeed * Time.deltaTime;
		rigid.transform.localPosition = vel;
		
		if (isFade)
		{
			float zPos = transform.localPosition.z;
			// Example: with max 50 and min 30, z 40 gives |40-50|/20 = 0.5, and at z 30 alpha
			// reaches 1 and fading stops.
			alpha = Mathf.Abs(zPos - maxFadeDistance) / (maxFadeDistance - minFadeDistance);
			if (alpha >= 1)
			{
				alpha = 1;
				isFade = false;
			}

			// Renderer.material yields a per-object material instance, so each cube fades on its
			// own.
			Material material = _renderer.material;
			Color color = material.GetColor("_Color");
			color.a = alpha;
			material.SetColor("_Color", color);
		}
	}

	private void OnTriggerEnter (Collider col) {
		if (col.gameObject.name == "EndPoint") {

			GamePlayScript.Instance.spawnPointScript.CubeOnInActive(gameObject);
			
			gameObject.SetActive(false);
		}
	}

	public void InitCubeWithLocalPosition(Vector3 localposition)
	{
		isFade = true;
		alpha = 0;
		
		if (!_renderer)
		{
			_renderer = GetComponent<Renderer>();			
		}
		Material material = _renderer.material;
		Color color = material.GetColor("_Color");
		color.a = alpha;
		material.SetColor("_Color", color);
		
		gameObject.name = "Cube";
		gameObject.SetActive(true);
		transform.localPosition = localposition;
	}
}
