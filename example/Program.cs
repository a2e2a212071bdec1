// The start: does the host's part of a Unity scene and player. It builds in code the objects the scripts
// expect, then reads lines "seconds [x y]": runs that many seconds of frames, then one frame with a tap at
// screen point x, y. At the end of input it runs 3 s more and prints the score and the best score.
using System;
using System.Globalization;
using UnityEngine;

public static class Program {

	static int state;

	static void Main(string[] args) {
		if (args.Length > 0) UnityEngine.Random.seed = int.Parse(args[0]);
		var menu = Build();
		for (string line; (line = Console.ReadLine()) != null;) {
			var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			Run(Number(words[0]));
			if (words.Length > 2) Tap(Number(words[1]), Number(words[2]));
			else Tap();
		}
		Run(3);
		Engine.Print("score " + menu.score + ", best " + menu.highScore);
	}

	static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

	public static void Run(float seconds) {
		for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++) Frame(false, 0, 0);
	}

	public static void Tap(float x = 0, float y = 0) => Frame(true, x, y);

	static void Frame(bool tap, float x, float y) {
		Engine.Frame(tap, x, y);
		if (Menu.GAMESTATE != state) Engine.Print("GAMESTATE " + (state = Menu.GAMESTATE));
	}

	/// <summary>A new scene, as at a start of the program; the view spans about x -9 to 9 and y -5 to 5.</summary>
	public static Menu Build() {
		Engine.Clear();
		state = Menu.GAMESTATE = 0;
		Menu.GAMESPEED = 0;
		MenuDunny.menuExit = Man.manEnter = true;

		var menu = Make("Menu", 0, 0).AddComponent<Menu>();
		menu.gameObject.AddComponent<AudioSource>();
		menu.title = menu.scoreDunny = menu.highScoreDunny = menu.banner = menu.soundOn = menu.soundOff = new Texture2D { name = "blank" };
		menu.style = new GUIStyle();
		menu.scoreStyle = new GUIStyle();
		menu.titleFactor = 320; // the title's 320 pixels in duration (4 s)
		menu.launch = Clip("launch");
		menu.death = Clip("death");
		menu.man = Make("Man", -12, -1.5F).AddComponent<Man>().transform;
		menu.menuToilet = Make("MenuDunny", 10, 2.6F).AddComponent<MenuDunny>().transform;
		menu.menuToilet.gameObject.AddComponent<Animator>();

		var player = Make("Player", 0, 0, "Player", 0.6F, false);
		player.AddComponent<Rigidbody>();
		player.AddComponent<AudioSource>();
		var p = player.AddComponent<Player>();
		p.jumpForce = 5;
		p.shitSplosion = 100;
		p.corny = Child(player, Make("corny", -0.3F, -0.3F));
		p.farts = new[] { Clip("fart1"), Clip("fart2"), Clip("fart3") };
		p.littleSharts = new[] { Poo(0.2F), Poo(0.2F), Poo(0.2F), Poo(0.2F) };
		p.bigSharts = new[] { Poo(0.4F), Poo(0.4F), Poo(0.4F) };
		Engine.Prefab(menu.player = player);

		var dunny = Make("Dunny", 0, 0, "Dunny", 0.5F);
		dunny.AddComponent<Scroll>();
		Child(dunny, Make("Top", 0, 6.5F, "Obstacle", 1.5F, false, 10)).AddComponent<Obstacle>();
		Child(dunny, Make("Bottom", 0, -6.5F, "Obstacle", 1.5F, false, 10)).AddComponent<Obstacle>();
		Child(dunny, Make("Goal", 0, 0, "Goal", 0.2F, true, 3)).AddComponent<Goal>();
		Engine.Prefab(dunny);
		Make("DunnySpawn", 10, 0).AddComponent<DunnySpawn>().dunny = dunny;

		var decore = Make("DecoreSpawn", 10, -4.5F).AddComponent<DecoreSpawn>();
		decore.Decore = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			decore.Decore[i] = Make("Decore" + i, 0, 0, "Floor", 1);
			decore.Decore[i].AddComponent<Scroll>();
			Engine.Prefab(decore.Decore[i]);
		}

		var tiles = new[] { Make("BackGround", 0, 0).AddComponent<BackGround>(), Make("BackGround", 50, 0).AddComponent<BackGround>() };
		foreach (var tile in tiles) {
			tile.gameObject.AddComponent<Scroll>();
			tile.otherBg = tiles[tile == tiles[0] ? 1 : 0].transform;
		}
		Make("Destroy", -11, 0, "Untagged", 1, true, 40).AddComponent<Destroy>();
		Make("Ground", 0, -6, "Obstacle", 40, true, 1);
		return menu;
	}

	/// <summary>An object in the scene at x, y; with a size, a box of that width and height (height = width unless given).</summary>
	static GameObject Make(string name, float x, float y, string tag = "Untagged", float size = 0, bool trigger = true, float height = 0) {
		var g = new GameObject(name) { tag = tag };
		g.transform.position = new Vector3(x, y, 0);
		if (size > 0) {
			var box = g.AddComponent<Collider>();
			box.size = new Vector3(size, height > 0 ? height : size, 1);
			box.isTrigger = trigger;
		}
		return g;
	}

	static GameObject Child(GameObject parent, GameObject child) {
		child.transform.SetParent(parent.transform);
		return child;
	}

	static GameObject Poo(float size) {
		var poo = Make("Poo", 0, 0, "Poo", size, false);
		poo.AddComponent<Rigidbody>();
		poo.AddComponent<PooGibs>();
		poo.AddComponent<SelfDestroy>();
		Engine.Prefab(poo);
		return poo;
	}

	static AudioClip Clip(string name) => new AudioClip { name = name };
}
