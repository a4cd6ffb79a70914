/*
 * Handles a collectible diamond. DiamondDestroyer adds one to the stored "Diamonds" count, spawns
 * an explosion, removes the sprite, collider and sparks, then destroys the diamond and the
 * explosion after 2 s. A diamond that touches the camera's trigger is destroyed at once.
 */
using UnityEngine;

public class DiamondScript : MonoBehaviour
{
	public GameObject Explosive;
	public GameObject Sparks;

	GameObject _explosive;

	public void DiamondDestroyer ()
	{
		PlayerPrefs.SetInt ("Diamonds", PlayerPrefs.GetInt ("Diamonds") + 1);
		_explosive = Instantiate (Explosive, transform.position, Quaternion.identity) as GameObject;
		Destroy (GetComponent <SpriteRenderer> ());
		Destroy (GetComponent <PolygonCollider2D> ());
		Destroy (Sparks);
		Invoke ("DestroyExplosive", 2f);
	}

	void DestroyExplosive ()
	{
		Destroy (gameObject);
		Destroy (_explosive);
	}


	void OnTriggerEnter2D (Collider2D coll)
	{
		if (coll.tag == "MainCamera")
			Destroy (gameObject);
	}

}
