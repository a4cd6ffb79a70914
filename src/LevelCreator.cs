/*
 * A keyboard level editor. Q cycles which block prefab acts as the cursor, and A/D/W/S move it
 * across a grid of 16 columns by 2 rows. Space stamps a copy and records its type in _blockMap.
 * Shift+E appends the map as a new Level element to an XML file and reloads scene 0. The cursor's
 * grid indices are tracked separately from its world position, and cells are spaced by the sprite
 * size plus a 0.025 gap.
 */
using UnityEngine;
using System;
using System.Xml;

public class LevelCreator : MonoBehaviour
{
	public GameObject[] Blocks;

	int _xBlockIndex;
	int _yBlockIndex;
	/// <summary>
	/// _blockMap[row, column] holds one type code per cell. 0 means nothing was placed,
	/// blockIndex+1 is a placed block, 7 is a placement over a 5 or 6, and 8 is a stacked pair.
	/// </summary>
	int[,] _blockMap;
	int _blockIndex;
	GameObject _mainBlock;

	void Start ()
	{
		_blockMap = new int[2, 16];
		_blockIndex = 0;
		_mainBlock = Blocks [0];
	}
	
	// Update is called once per frame
	void Update ()
	{
		//Change block
		if (Input.GetKeyDown (KeyCode.Q)) {
			var x = _mainBlock.transform.position.x;
			var y = _mainBlock.transform.position.y;
			_blockIndex++;
			if (_blockIndex == Blocks.Length)//Last block 
				_blockIndex = 0;
			// The outgoing block moves to where the incoming block sat, and the incoming block
			// takes the cursor spot, so the cursor position survives the swap.
			_mainBlock.transform.position = new Vector2 (Blocks [_blockIndex].transform.position.x, Blocks [_blockIndex].transform.position.y);
			_mainBlock = Blocks [_blockIndex];
			_mainBlock.transform.position = new Vector2 (x, y);
		}

		//Block placement by A,D,W,S and patterns by Space
		//Move block to left
		if (Input.GetKeyDown (KeyCode.A) && _xBlockIndex != 0) {
			_xBlockIndex--;
			// Each step is one sprite width (or height) plus the 0.025 gap. The index checks keep
			// the cursor within columns 0 to 15 and rows 0 to 1.
			_mainBlock.transform.Translate (new Vector2 (-_mainBlock.GetComponent <SpriteRenderer> ().bounds.size.x - 0.025f, 0f));
		}
		//Move block to right
		if (Input.GetKeyDown (KeyCode.D) && _xBlockIndex != 15) {
			_xBlockIndex++;
			_mainBlock.transform.Translate (new Vector2 (_mainBlock.GetComponent <SpriteRenderer> ().bounds.size.x + 0.025f, 0f));
		}
		//Move block to 1 line
		if (Input.GetKeyDown (KeyCode.W) && _yBlockIndex != 0) {
			_yBlockIndex--;
			_mainBlock.transform.Translate (new Vector2 (0f, _mainBlock.GetComponent <SpriteRenderer> ().bounds.size.y + 0.025f));
		}
		//Move block to 2 line
		if (Input.GetKeyDown (KeyCode.S) && _yBlockIndex != 1) {
			_yBlockIndex++;
			_mainBlock.transform.Translate (new Vector2 (0f, -_mainBlock.GetComponent <SpriteRenderer> ().bounds.size.y - 0.025f));
		}
		//To create block
		if (Input.GetKeyDown (KeyCode.Space)) {
			Instantiate (_mainBlock);
			// Placing on a cell already coded 5 or 6 turns it into 7. Otherwise, holding Shift
			// with block index 1 also stamps a copy one cell higher and codes the cell 8. Any
			// other placement stores blockIndex+1.
			if (_blockMap [_yBlockIndex, _xBlockIndex] == 5 || _blockMap [_yBlockIndex, _xBlockIndex] == 6)
				_blockMap [_yBlockIndex, _xBlockIndex] = 7;
			else if (Input.GetKey (KeyCode.LeftShift) && _blockIndex == 1) {
				Instantiate (_mainBlock, new Vector2 (_mainBlock.transform.position.x, _mainBlock.transform.position.y + _mainBlock.GetComponent <SpriteRenderer> ().bounds.size.y + 0.025f), Quaternion.identity);
				_blockMap [_yBlockIndex, _xBlockIndex] = 8;
			} else
				_blockMap [_yBlockIndex, _xBlockIndex] = _blockIndex + 1;
		}
		//To write XML with pattern and restart Level to see result
		if (Input.GetKeyDown (KeyCode.E) && Input.GetKey (KeyCode.LeftShift)) {
			XmlDocument xmlDoc = new XmlDocument ();
			// With XmlResolver set to null, external entities and DTDs are not fetched while the
			// file loads.
			xmlDoc.XmlResolver = null;
			xmlDoc.Load ("E:\\UnityWork\\Jumper\\0.1\\Jumper\\Jumper\\Levels.xml");		

			XmlElement lvl = xmlDoc.CreateElement ("Level");

			for (int j=0; j<2; j++)
				for (int i=0; i<16; i++) {
				
					XmlElement block = xmlDoc.CreateElement ("Block");
					// Attribute i holds the row and j the column, the reverse of the loop variable
					// names. Rows are written in order, giving 32 Block elements per Level.
					block.SetAttribute ("i", j.ToString ());
					block.SetAttribute ("j", i.ToString ());
					block.SetAttribute ("Type", _blockMap [j, i].ToString ());
					lvl.AppendChild (block);
				}
			// The new id is the first attribute of the document's last child plus one, for example
			// 12 gives 13. It is set after the blocks are appended, so the id attribute comes
			// first on the new element as well.
			lvl.SetAttribute ("id", (Convert.ToInt16 (xmlDoc.DocumentElement.LastChild.Attributes [0].Value) + 1).ToString ());
			xmlDoc.DocumentElement.AppendChild (lvl);

			xmlDoc.Save ("E:\\UnityWork\\Jumper\\0.1\\Jumper\\Jumper\\Levels.xml");
			
			Application.LoadLevel (0);
		}
	}
}
