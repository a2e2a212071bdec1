using System;
using System.IO;
using UnityEngine;
using Xunit;

// One class, so the tests, which share the game's statics, run one at a time; each builds the start's scene
// afresh, with a fresh PlayerPrefs file, and reads what the game prints.
public class GameTests {

	readonly StringWriter printed = new StringWriter();
	readonly Menu menu;

	public GameTests() {
		File.Delete("PlayerPrefs.txt");
		Console.SetOut(printed);
		UnityEngine.Random.seed = 1;
		menu = Program.Build();
	}

	static Vector3 At(string name) => GameObject.Find(name).transform.position;

	[Fact]
	public void TitleIgnoresTapsDuringTheIntroThenHandsOverToTheMan() {
		Program.Run(6.3F);
		Program.Tap();
		Assert.Equal(0, Menu.GAMESTATE);
		Assert.Equal(-80, menu.titleCurrent, 0);
		Program.Run(0.4F);
		float shown = menu.scoreStyle.normal.textColor.a;
		Program.Run(0.4F);
		Assert.NotEqual(shown, menu.scoreStyle.normal.textColor.a);
		Assert.Contains("Tap to shart!", printed.ToString());
		Program.Tap();
		Assert.Equal(1, Menu.GAMESTATE);
		Program.Run(1.1F);
		Assert.Equal(6, At("MenuDunny").x, 2);
		Assert.Equal(-5, At("Man").x, 2);
	}
}
