/*
 * Runs scene 0 as the level creator, feeds it a sequence of key presses that place blocks, and
 * reads back the level that Shift+E appends to the XML file before deleting that file.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

public class LevelCreatorTests
{
	[Fact]
	public void KeysPlaceBlocksAndShiftEAppendsTheLevelToTheFile ()
	{
		const string path = "E:\\UnityWork\\Jumper\\0.1\\Jumper\\Jumper\\Levels.xml";
		File.Copy (Path.Combine (AppContext.BaseDirectory, "Resources", "Levels.xml"), path, true);
		Play.Reset ();
		Scenes.Register (true);
		Play.Load (0, "wait 0.1", "key D", "wait 0.1", "key Space", "wait 0.1", "key Q", "wait 0.1", "key S", "wait 0.1", "key Space", "wait 0.1",
			"key W", "wait 0.1", "key D", "wait 0.1", "key Space LeftShift", "wait 0.1", "key E LeftShift", "wait 0.1");
		var level = XDocument.Load (path).Root.Elements ().Last ();
		File.Delete (path);
		Assert.Equal ("13", level.Attribute ("id").Value);
		// Each cell becomes its i and j digits plus its Type, such as 01:1 for row 0, column 1,
		// type 1; empty type 0 cells are dropped.
		var cells = level.Elements ().Select (b => b.Attribute ("i").Value + b.Attribute ("j").Value + ":" + b.Attribute ("Type").Value).Where (c => !c.EndsWith (":0"));
		Assert.Equal (new[] { "01:1", "02:8", "11:2" }, cells);
		Assert.Equal (32, level.Elements ().Count ());
		Assert.Equal (6, Host.Objects.Count (o => o.GetComponent<SpriteRenderer> () != null));
	}
}
