/*
 * Turns a 2×16 block map into child block objects of this level, and records the player's first
 * entry into the level's trigger. Build lays row 0 at StartBlock's height and row 1 one block
 * lower. Columns start at x = -17.85 and step by Blocks[1]'s sprite width plus a 0.025 gap.
 */
using UnityEngine;
using Random = System.Random;

public class LevelScript : MonoBehaviour
{
    public GameObject[] Blocks;
    public Transform StartBlock;
    /// <summary>
    /// Set on the first Player trigger contact; nothing here clears it.
    /// </summary>
    public bool HasBrokenBlock;


    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag == "Player" && !HasBrokenBlock)
        {
            HasBrokenBlock = true;
        }
    }

    public void Build(int[,] Map)
	{
	    float x = -17.85f;
	    float y = StartBlock.position.y;

        for (int i = 0; i < 2; i++)
	    {
	        for (int j = 0; j < 16; j++)
	        {
	            // Type 7 places the prefabs for types 5 and 6 in the same cell.
	            if (Map[i, j] == 7)
	            {
                    GameObject block = (GameObject)Instantiate(Blocks[4], new Vector2(x, y), Quaternion.identity);
	                block.transform.parent = gameObject.transform;

                    block = (GameObject)Instantiate(Blocks[5], new Vector2(x, y), Quaternion.identity);
                    block.transform.parent = gameObject.transform;
	            }
                else
                    if (Map[i, j] == 8)
                    {
                        for (int k = 0; k < 11; k++)
                        {
                            GameObject block = (GameObject)Instantiate(Blocks[1], new Vector2(x, y + (Blocks[1].GetComponent<SpriteRenderer>().bounds.size.y + 0.025f) * k), Quaternion.identity);
                            block.transform.parent = gameObject.transform;
                        }
                    }
                    else
                        if (Map[i, j] != 0)
                        {
                            GameObject block = (GameObject)Instantiate(Blocks[Map[i, j] - 1], new Vector2(x, y), Quaternion.identity);
                            block.transform.parent = gameObject.transform;
                        }

                x += Blocks[1].GetComponent<SpriteRenderer>().bounds.size.x + 0.025f;
	        }
	        x = -17.85f;
            y -= Blocks[1].GetComponent<SpriteRenderer>().bounds.size.y + 0.025f;
	    }
    }

   
}
