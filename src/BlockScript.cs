/*
 * Switches a block between a built, solid state and a destroyed state that other objects can pass
 * through. A bullet entering a destroyed block rebuilds it through Construction, and the bullet's
 * parent object is destroyed 0.5 s later. Destroyed reverts the block. DestroyedTriangle plays the
 * destroyed animation and removes the object after 0.6 s.
 */
using UnityEngine;
using System.Collections;

public class BlockScript : MonoBehaviour
{

	Animator _animator;
	bool _construction;
	GameObject _bullet;

	void Start ()
	{
		_animator = GetComponent <Animator> ();
	}

	void OnTriggerEnter2D (Collider2D coll)
	{
		// _construction stops a second bullet from triggering the rebuild again while the block is
		// already built.
		if (coll.tag == "Bullet" && !_construction) {
			coll.gameObject.GetComponent <Animator> ().SetBool ("Shoot", false);
			coll.gameObject.GetComponent <Animator> ().SetBool ("Inside", true);
			Construction ();
			_bullet = coll.gameObject.transform.parent.gameObject;
			Invoke ("DestroyBullet", 0.5f);
		}
	}

	void DestroyBullet ()
	{
		Destroy (_bullet);
	}

	public void Destroyed ()
	{
		_construction = false;
		_animator.SetBool ("Construction", false);
		_animator.SetBool ("Destroyed", true);
		// Layer 9 is the layer EnemyScript.OnTriggerEnter2D reacts to, so enemies stop at
		// destroyed blocks. Construction sets layer 8 and turns the collider solid again.
		gameObject.layer = 9;
		gameObject.GetComponent <BoxCollider2D> ().isTrigger = true;
		gameObject.GetComponent <BoxCollider2D> ().offset = new Vector2 (0f, 0.2f);
	}

	public void DestroyedTriangle ()
	{
		_animator.SetBool ("Destroyed", true);
		StartCoroutine (wait (0.6f));
	}

	public void Construction ()
	{
		_construction = true;
		gameObject.GetComponent <BoxCollider2D> ().offset = new Vector2 (0f, 0f);
		gameObject.layer = 8;
		gameObject.GetComponent <BoxCollider2D> ().isTrigger = false;
		_animator.SetBool ("Destroyed", false);
		_animator.SetBool ("Construction", true);
	}

	IEnumerator wait (float t)
	{
		yield return new WaitForSeconds (t);
		Destroy (gameObject);
	}
}
