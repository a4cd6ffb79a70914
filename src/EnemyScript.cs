using UnityEngine;

/// <summary>
/// Walks along a level, stops near a broken block and shoots it to rebuild it.
/// </summary>
public class EnemyScript : MonoBehaviour
{

	public float Speed;
	public GameObject BulletR;
	public GameObject BulletL;
	public GameObject Explosion;
	public bool _isGrounded;
	public Transform GroundCheck;
	public float GroundRadius;
	public LayerMask WhatIsGround;

	int _direction;
	bool _stop;
	bool _takePosition;
	float _enemyPosition;
	float _blockPosition;

	void Start ()
	{
		_stop = true;
		// Stands still for 11 s before the first walk; _stop blocks movement until Run.
		Invoke ("Run", 11f);
		// Starts walking toward the centre: positive x walks left.
		if (transform.position.x > 0)
			_direction = -1;
		else
			_direction = 1;
	}

	//When the enemy is destroyed
	public void DestroyEnemy ()
	{
		Destroy (GetComponent <SpriteRenderer> ());
		Destroy (GetComponent <PolygonCollider2D> ());
		Destroy (GetComponent <CircleCollider2D> ());
		// The field is replaced by the spawned copy so DestroyExplosion removes that copy, not the
		// prefab.
		Explosion = Instantiate (Explosion, new Vector2 (transform.position.x, transform.position.y), Quaternion.identity) as GameObject;
		Invoke ("DestroyExplosion", 1.5f);
	}

	void DestroyExplosion ()
	{
		Destroy (Explosion);
		Destroy (gameObject);
	}

	void Update ()
	{
		//Checking grounding
		
		_isGrounded = Physics2D.OverlapCircle (GroundCheck.position, GroundRadius, WhatIsGround);

		//Enemy movement
		if (_isGrounded && !_stop)
			transform.Translate (new Vector2 (Speed * _direction * Time.deltaTime, 0f));

		//Shoot when enemy is nearby block
		if (_takePosition) {
			//Looking down and block far away
			if (_direction < 0) {
				// Farther than 2.3 units ahead it shoots, already past it walks on, otherwise it
				// shuffles at triple speed to get into range.
				if (transform.position.x > _blockPosition + 2.3f)
					Shoot ();
				//Looking down and block is closer
				else if (transform.position.x < _blockPosition - 2.3f)
					_stop = false;
				//Enemy should move to block
				else
					transform.Translate (new Vector2 (Speed * 3f * Time.deltaTime * (_enemyPosition < _blockPosition ? _direction : -_direction), 0f));
				//Looking up and block far away
			} else {
				if (transform.position.x < _blockPosition - 2.3f)
					Shoot ();
				//Looking up and block is closer
				else if (transform.position.x > _blockPosition + 2.3f)
					_stop = false;
				//Enemy should move to block
				else		
					transform.Translate (new Vector2 (Speed * 3f * Time.deltaTime * (_enemyPosition > _blockPosition ? _direction : -_direction), 0f));
			}
		}
	}

	void OnTriggerEnter2D (Collider2D coll)
	{
		//Reaction to block contact
		if (coll.gameObject.layer == 9)
			if (!_takePosition) {
				_stop = true;
				_blockPosition = coll.gameObject.transform.position.x;
				_enemyPosition = transform.position.x;
				_takePosition = true;
			}
	}

	//Reaction to wall's collider
	void OnCollisionEnter2D (Collision2D coll)
	{
		if (coll.gameObject.tag == "MetallBlock")
			if (coll.gameObject.transform.position.y + 1f > transform.position.y) {
				_direction = -_direction;
			}
		if (coll.gameObject.tag == "Edge" || coll.gameObject.tag == "MainCamera")
			Destroy (gameObject);
	}

	//Enemy shoot
	void Shoot ()
	{
		_takePosition = false;
		if (_direction < 0)
			Instantiate (BulletL, new Vector2 (transform.position.x + 0.5f, transform.position.y + 0.2f), Quaternion.identity);
		else
			Instantiate (BulletR, new Vector2 (transform.position.x - 0.5f, transform.position.y + 0.2f), Quaternion.identity);
		// Walks again 0.7 s after firing.
		Invoke ("Run", 0.7f);
	}

	//Stop when enemy is shooting
	void Run ()
	{
		_stop = false;
	}
}
