/*
 * Builds an endless upward stack of levels from the Levels XML resource. Start parses the XML and
 * places three starting levels. Each time a Level-tagged trigger enters this collider, that level
 * is destroyed and a new one is added above. AddLevel may drop a diamond or an enemy and picks a
 * layout different from the last one. It fills a 2×16 map from that layout, patches it around the
 * previous level's pillar, passes it to LevelScript.Build and raises the spawn point by 10.01.
 */
using System;
using System.Xml;
using UnityEngine;
using Random = System.Random;

public class LevelGenerator : MonoBehaviour
{
    public GameObject Level;
    public GameObject Enemy;
    public GameObject Diamond;

    /// <summary>
    /// Carried between AddLevel calls: whether the previous level had a pillar, and that pillar's
    /// column.
    /// </summary>
    private bool _lastLevelHavePillar;
    private int _indexLastPillar;
    private int _indexLastLevel;
    private Vector2 _positionNewLevel;
    private int _enemyChance;

    private XmlDocument LevelsDocument;
    private Random rnd = new Random();

    void Start ()
	{
	    TextAsset maps = (TextAsset)Resources.Load("Levels");
	    LevelsDocument = new XmlDocument();
        LevelsDocument.LoadXml(maps.text);

        _enemyChance = 1;
        _positionNewLevel = new Vector2(-22.8f, 5.86f);
        for (int i = 0; i < 3; i++)
        {
            AddLevel(true);
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Level")
        {
            Destroy(other.gameObject);
            AddLevel(false);
        }
    }

    void AddLevel(bool Start)
    {
        // One draw in twenty drops a diamond at an integer x from -18 to 17, 5.8 below the new
        // level.
        if (rnd.Next(0, 20) == 5)
        {
            Instantiate(Diamond, new Vector2(rnd.Next(-18, 18), _positionNewLevel.y - 5.8f), Quaternion.identity);
        }

        // Starting levels never get an enemy; later ones get one on _enemyChance draws in ten, at
        // x = 20.25 or -20.25.
        if (!Start && rnd.Next(0, 10) < _enemyChance)
        {
            Instantiate(Enemy, new Vector2((rnd.Next(0, 2) == 1 ? -1 : 1) * 20.25f, _positionNewLevel.y - 5.8f), Quaternion.identity);
        }

        int indexRandomLevel = 0;

        int[,] Map = new int[2, 16];
        bool HasPillar = false;
        int IndexPillar = 0;

        // Starting levels use children 1 to 10, later ones 1 to the last child, so child 0 is
        // never picked. Retrying keeps two neighbouring levels from sharing a layout.
        do
        {
            indexRandomLevel = Start ? rnd.Next(1, 11) : rnd.Next(1, LevelsDocument.DocumentElement.ChildNodes.Count);
        } while (indexRandomLevel == _indexLastLevel);

        XmlNode level = LevelsDocument.DocumentElement.ChildNodes[indexRandomLevel];
            // Each of the 32 nodes sets one cell: attribute 0 is the row, 1 the column and 2 the
            // block type. Type 8 marks a pillar, and its column is kept.
            for (int i = 0; i < 32; i++)
            {
                Map[Convert.ToInt16(level.ChildNodes[i].Attributes[0].Value),
                    Convert.ToInt16(level.ChildNodes[i].Attributes[1].Value)] = Convert.ToInt16(level.ChildNodes[i].Attributes[2].Value);
                if (Convert.ToInt16(level.ChildNodes[i].Attributes[2].Value) == 8)
                {
                    HasPillar = true;
                    IndexPillar = Convert.ToInt16(level.ChildNodes[i].Attributes[1].Value);
                }
            }


        GameObject levelObject = Instantiate(Level, _positionNewLevel, Quaternion.identity) as GameObject;

        // If the previous level had a pillar, its column in row 1 is emptied and the neighbours
        // are re-typed. For example, with the pillar in column 4, Map[1,3] goes 0→6 or 5→7, and
        // Map[1,5] goes 0→5 or 6→7.
        if (_lastLevelHavePillar)
        {
            Map[1, _indexLastPillar] = 0;
            if (Map[1, _indexLastPillar - 1] == 0 || Map[1, _indexLastPillar - 1] == 5)
            {
                if(Map[1, _indexLastPillar-1] != 7)
                if (Map[1, _indexLastPillar - 1] == 5)
                {
                    Map[1, _indexLastPillar - 1] = 7;
                }
                else
                {
                    Map[1, _indexLastPillar - 1] = 6;
                }
            }

            if (Map[1, _indexLastPillar + 1] == 0 || Map[1, _indexLastPillar + 1] == 6)
            {
                if (Map[1, _indexLastPillar + 1] != 7)
                    if (Map[1, _indexLastPillar + 1] == 6)
                    {
                        Map[1, _indexLastPillar + 1] = 7;
                    }
                    else
                    {
                        Map[1, _indexLastPillar + 1] = 5;
                    }

            }
            // If row 0 is open there, type 1 fills outwards to the first non-zero cell on each
            // side, e.g. zeros in columns 2 to 6 all become 1.
            if (Map[0, _indexLastPillar] == 0)
            {
                for (int i = _indexLastPillar; Map[0, i] == 0; i--)
                {
                    Map[0, i] = 1;
                }
                for (int i = _indexLastPillar+1; Map[0, i] == 0; i++)
                {
                    Map[0, i] = 1;
                }
            }
        }

        // Set after the patch above, so the next level sees this one's pillar flag and column.
        _lastLevelHavePillar = HasPillar;
        _indexLastPillar = IndexPillar;

        levelObject.GetComponent<LevelScript>().Build(Map);
        _indexLastLevel = indexRandomLevel;
        _positionNewLevel.y += 10.01f;
    }

    public void UpEnemyChance()
    {
        // Each call adds one and reschedules itself 15 s later while the value is below 9, so the
        // odds stop at 9 in 10.
        _enemyChance++;
        if (_enemyChance < 9)
            Invoke("UpEnemyChance", 15f);
    }
}
