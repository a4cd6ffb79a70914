/*
 * Breaks at most one block while Hit is false. A Block or ice block gets Destroyed and a Triangle
 * gets DestroyedTriangle. Hit then stays set until the player clears it on landing.
 */
using UnityEngine;

public class RamScript : MonoBehaviour
{
    public bool Hit;

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Triangle" || coll.gameObject.tag == "Block" || coll.gameObject.tag == "IceBlockL" || coll.gameObject.tag == "IceBlockR")
        {
            if (!Hit)
            {
                Hit = true;
                var block = coll.gameObject.GetComponent<BlockScript>();
                if (coll.gameObject.tag == "Block" || coll.gameObject.tag == "IceBlockL" || coll.gameObject.tag == "IceBlockR")
                {
                    block.Destroyed();
                }
                else if (coll.gameObject.tag == "Triangle")
                {
                    block.DestroyedTriangle();
                }
            }
        }
    }
}
