/*
 * Moves the camera upward at a speed that eases from a minimum to a maximum, and keeps two
 * particle edge objects fixed above and below it. Start fits the orthographic size, position and
 * collider offset to the screen aspect ratio, and it hides the edge particles. StartMove raises
 * the maximum speed, shows the edges and starts a chain of UpSpeed calls. StopMove sets both speed
 * bounds to zero.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour
{

	public GameObject UpEdge;
	public GameObject DownEdge;

	float _speed;
	float _minSpeed;
	float _maxSpeed;
	float _timer;
	int _time;
	float _edgePositions;

	void Start ()
	{
		//Setting of camera's perspective for different aspect ratios
		switch (((float)Screen.width / Screen.height).ToString ("0.00")) {
		// The ratio is formatted to two decimals, so 1920x1200 gives "1.60". Any ratio without its
		// own case falls to the default branch.
		case "1.67":
			GetComponent <Camera> ().orthographicSize = 11.44f;
			transform.position = new Vector3 (0f, -0.52f, -1f);
			GetComponent <BoxCollider2D> ().offset = new Vector2 (0f, -13f);
			break;
		case "1.50":
			GetComponent <Camera> ().orthographicSize = 12.7f;
			transform.position = new Vector3 (0f, 0.8f, -1f);
			GetComponent <BoxCollider2D> ().offset = new Vector2 (0f, -14f);
			break;
		case "1.60":
			GetComponent <Camera> ().orthographicSize = 11.9f;
			transform.position = new Vector3 (0f, 0f, -1f);
			GetComponent <BoxCollider2D> ().offset = new Vector2 (0f, -13.5f);
			break;
		default:
			GetComponent <Camera> ().orthographicSize = 10.72f;
			transform.position = new Vector3 (0f, -1.22f, -1f);
			GetComponent <BoxCollider2D> ().offset = new Vector2 (0f, -12.5f);
			break;
		}
		// The edges sit 16 units from the camera until StartMove pulls them in to 12.8.
		_edgePositions = 16f;
		UpEdge.GetComponent <ParticleSystem> ().maxParticles = 0;
		DownEdge.GetComponent <ParticleSystem> ().maxParticles = 0;

	}

	void Update ()
	{
		//Updating edges positions
		UpEdge.transform.position = (new Vector2 (transform.position.x, transform.position.y + _edgePositions));
		DownEdge.transform.position = (new Vector2 (transform.position.x, transform.position.y - _edgePositions));

		//Movement of camera
		_speed = Mathf.Lerp (_minSpeed, _maxSpeed, _timer);
		transform.Translate (new Vector2 (transform.position.x, _speed * Time.deltaTime));
		// _timer is the lerp parameter. With _time = 5 it grows by deltaTime/5 per frame, so the
		// speed reaches _maxSpeed after 5 s and Mathf.Lerp clamps it there after that.
		_timer += Time.deltaTime / _time;
	}

	//Speed controlling
	void UpSpeed ()
	{
		// Once AbleGameOver is set, a pending UpSpeed does nothing and does not reschedule itself,
		// so the chain ends.
		if (!GetComponent <GameControllerScript> ().AbleGameOver) {
			// Each step makes the old maximum the minimum and raises the maximum by 0.3, easing in
			// over 5 s and repeating every 5 s until the maximum reaches 2.
			_minSpeed = _maxSpeed;
			_maxSpeed += 0.3f;
			_timer = 0;
			_time = 5;
			// Worked example: after StartMove(1.6f) from zero, the first step gives a maximum of
			// 1.9, which is below 2, so another step is scheduled. The next step gives 2.2 and the
			// chain stops.
			if (_maxSpeed < 2f)
				Invoke ("UpSpeed", 5f);
		}
	}

	//Appearing trow edges
	public void StartMove (float addedSpeed)
	{
		// Each StartMove also raises LevelGenerator's enemy chance. It ramps to the new maximum
		// over 1 s (_time = 1) before the first UpSpeed runs at 3 s.
		GetComponent <LevelGenerator> ().UpEnemyChance ();
		_maxSpeed += addedSpeed;
		_timer = 0;
		_time = 1;
		Invoke ("UpSpeed", 3f);
		UpEdge.GetComponent <ParticleSystem> ().maxParticles = 250;
		DownEdge.GetComponent <ParticleSystem> ().maxParticles = 250;
		_edgePositions = 12.8f;
	}

	public void StopMove ()
	{
		// With both bounds at zero, the Lerp in Update gives 0 whatever _timer is, so the camera
		// stops.
		_maxSpeed = 0;
		_minSpeed = 0;
	}
}
