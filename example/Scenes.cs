/*
 * Builds one of five scenes by name in code and then starts it. It resets the Host, adds a camera
 * at z -10, fills in the chosen scene, then calls Host.Load and one Host.Step. It returns false
 * for an unknown scene or dots variant, so Program can print its usage. Small helpers make objects
 * at a local position with unit scale, and add placeholder sprites and clips, 2D boxes, audio
 * sources and particle systems. Game wires the whole app into eleven inactive slots, of which only
 * slots 0 to 6 get scripts, while the dots, sketch, draw and parts scenes each set up a few
 * scripts over small fixtures.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scenes, built in code as the Unity editor would have laid them out: objects, prefabs and the
/// inspector's values. Sprites and clips are blank placeholders; number sprites are named "0" to
/// "10" as the scripts parse them, and clips last about a second. The camera shows x -1.78 to 1.78
/// and y -1 to 1.
/// </summary>
public static class Scenes
{
	public static bool Build(string scene, string name = null)
	{
		// Begin runs before any object is made. Load and the Step run only after the switch has
		// filled in every field, so scripts start with their inspector values already set.
		Host.Begin();
		// This is the only Camera made in any scene, so Camera.main finds it. At z -10, looking
		// along +z, it sees the objects placed at z 0 to 5.
		Make("camera", null, 0f, 0f, -10f).AddComponent<Camera>();
		switch (scene)
		{
			case "game": Game(); break;
			// An unknown dots variant returns false before Load, so the scene is never started.
			case "dots": if (!DotsScene(name)) return false; break;
			case "sketch": SketchScene(); break;
			case "draw": DrawScene(); break;
			case "parts": PartsScene(); break;
			default: return false;
		}
		Host.Load();
		Host.Step();
		return true;
	}

	static GameObject Make(string name, GameObject parent, float x = 0f, float y = 0f, float z = 0f)
	{
		var go = new GameObject(name);
		// The parent is set before the local position, so x, y and z are measured from the parent.
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		go.transform.localScale = Vector3.one;
		return go;
	}

	static GameObject Inactive(GameObject go)
	{
		go.SetActive(false);
		return go;
	}

	static SpriteRenderer Picture(GameObject go, string sprite)
	{
		SpriteRenderer renderer = go.AddComponent<SpriteRenderer>();
		// A sprite here is only a name; the scripts tell sprites apart by that name.
		renderer.sprite = new Sprite(sprite);
		return renderer;
	}

	static BoxCollider2D Box2D(GameObject go, float size)
	{
		BoxCollider2D box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(size, size);
		return box;
	}

	static Sprite[] Sprites(string prefix, int count)
	{
		var sprites = new Sprite[count];
		// The prefix is followed by the index: Sprites("", 11) gives "0" to "10", and
		// Sprites("fish ", 11) gives "fish 0" to "fish 10".
		for (int i = 0; i < count; i++) sprites[i] = new Sprite(prefix + i);
		return sprites;
	}

	static AudioClip[] Clips(params string[] names)
	{
		var clips = new AudioClip[names.Length];
		// Every clip made here lasts one second.
		for (int i = 0; i < names.Length; i++) clips[i] = new AudioClip(names[i], 1f);
		return clips;
	}

	static AudioClip[] Numbered(string prefix, int from, int count)
	{
		var names = new string[count];
		// Names count up from the given start, so Numbered("you popped ", 1, 7) gives "you popped
		// 1" to "you popped 7".
		for (int i = 0; i < count; i++) names[i] = prefix + (from + i);
		return Clips(names);
	}

	static AudioSource Source(GameObject go, AudioClip clip = null)
	{
		AudioSource source = go.AddComponent<AudioSource>();
		// Without a clip, the source stays silent until a script gives it one or calls
		// PlayOneShot.
		source.clip = clip;
		return source;
	}

	static ParticleSystem Particles(GameObject go)
	{
		go.AddComponent<Renderer>();
		return go.AddComponent<ParticleSystem>();
	}

	/// <summary>The whole app: controller, sound, tutorial, transition and the eleven game slots.</summary>
	static void Game()
	{
		GameObject music = Make("backgroundSound", null);
		AudioSource musicSource = Source(music);

		SoundManager sound = Make("SoundManager", null).AddComponent<SoundManager>();
		// Three separate sources sit on the one object, so each kind of sound can play and stop
		// without cutting off the others.
		sound.source = Source(sound.gameObject);
		sound.sourceGenration = Source(sound.gameObject);
		sound.numberSoundSource = Source(sound.gameObject);
		// This is the same clipless source the music object carries; the controller gets the
		// object itself and the two music clips below.
		sound.backgroundSound = musicSource;
		sound.negativeGestureClipArray = Clips("try again");
		sound.positiveGestureClipArray = Numbered("praise ", 0, 7);
		sound.numberClipArray = Numbered("number clip ", 0, 11);
		sound.clips = Clips("bubble pop", "bubble wrong", "click", "object appears", "plus", "minus", "equals", "object appears 2", "whoosh", "ding", "dot appears");
		sound.numberClips = Numbered("english ", 0, 11);
		sound.arabicNumberClips = Numbered("number ", 0, 11);
		sound.arabicClips = Clips("arabic equals", "arabic minus", "arabic plus");
		sound.muteSprite = new Sprite("mute");
		sound.unmuteSprite = new Sprite("unmute");
		sound.soundButtonSpriteRenderer = Picture(Make("soundButton", null, 1.6f, 0.85f), "unmute");
		// Both sound buttons start on the unmute sprite, near the top right corner of the view.
		sound.soundButtonInGameSpriteRenderer = Picture(Make("soundButtonInGame", null, 1.6f, 0.6f), "unmute");

		GameObject main = Make("controller", null);
		controller control = main.AddComponent<controller>();
		control.applauseSound = new AudioClip("applause", 1f);
		Source(main, control.applauseSound);
		control.indianNumbers = Sprites("", 11);
		// Both number sets use the same names, "0" to "10", as the scripts parse them.
		control.englishNumbers = Sprites("", 11);
		control.Fishes = Sprites("fish ", 11);
		control.bGround = new[] { new Sprite("beach"), new Sprite("sand"), new Sprite("sea"), new Sprite("water"), new Sprite("reward"), new Sprite("dotGame"), new Sprite("newbeach") };
		// At z 5, the background lies behind every other object in the scene.
		control.bRenderer = Picture(Make("background", null, 0f, 0f, 5f), "beach");
		control.aniClips = new[] { new AnimationClip { name = "idle" }, new AnimationClip { name = "talk" } };
		control.button = Make("button", null);
		control.textwrite = Make("textwrite", null);
		control.textToDisplay = Make("textToDisplay", null);
		control.bg = Make("bg", null);
		control.character = Make("faris", null, -1.3f, -0.6f);
		control.character.AddComponent<Animator>();
		control.characterNoor = Make("noor", null, -1.3f, -0.6f);
		control.characterNoor.AddComponent<Animator>();
		control.backgroundSound = music;
		control.gameSound = new AudioClip("game music", 30f);
		control.gameSound1 = new AudioClip("menu music", 30f);
		GameObject pop = Host.Prefab("bubblePop");
		control.bubblePop = Particles(pop);
		control.finishBlast = Particles(Make("finishBlast", null));
		control.sortLayerName = "front";
		control.mainMenu = Make("mainMenu", null);
		control.tutorialButton = Make("tutorialButton", control.mainMenu, 0f, -0.5f);
		control.clipArray = Clips("character wrong", "character right short", "character right");
		GameObject home = Make("homeButton", null, -1.6f, 0.85f);
		// The home button has a 3D box of 0.2 by 0.2, and its pressed and unpressed looks are two
		// children.
		home.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 0.1f);
		Picture(Make("pressed", home), "home pressed");
		Picture(Make("unpressed", home), "home");
		control.homeButton = home;
		// The board and mermaid sit at z 1 and start hidden.
		control.board = Inactive(Picture(Make("board", null, 0f, 0.7f, 1f), "board").gameObject);
		control.mermaid = Inactive(Picture(Make("mermaid", null, 1.3f, -0.5f, 1f), "mermaid").gameObject);
		control.block1Array = new[] { 0, 1 };
		control.block3Array = new[] { 3, 4, 5 };
		control.block5Array = new[] { 7, 8, 9 };
		control.forMobileOperator = false;
		control.trans = Trans();
		control.tutorial = Lesson(home);
		control.game = new GameObject[11];
		// All eleven slots start inactive; slots 7 to 10 stay empty objects with no script.
		for (int i = 0; i < 11; i++) control.game[i] = Inactive(Make("game" + i, null));
		control.game[0].AddComponent<game1>();
		control.game[1].AddComponent<game1>();
		control.game[3].AddComponent<Game3>();
		control.game[4].AddComponent<Game3>();
		Balloons(control.game[2]);
		MissingNumber(control.game[5], control.bg);
		JoinTheDots(control.game[6]);
	}

	static GameObject Trans()
	{
		// At x 4, the transition starts beyond the right edge of the view (1.78); at z -3 it is in
		// front of the other objects; and it starts hidden.
		GameObject trans = Inactive(Picture(Make("trans", null, 4f, 0f, -3f), "wave").gameObject);
		Transition transition = trans.AddComponent<Transition>();
		transition.speed = 4f;
		GameObject dolphin = Make("dolphin", trans);
		Picture(dolphin, "dolphin");
		TransAnimSound calls = dolphin.AddComponent<TransAnimSound>();
		// The dolphin gets one source for each of its three sounds.
		calls.dolphinSound = Source(dolphin, new AudioClip("dolphin", 1f));
		calls.dolphinClapping = Source(dolphin, new AudioClip("clapping", 1f));
		calls.dolphinClapping2 = Source(dolphin, new AudioClip("clapping 2", 1f));
		transition.dolphin = dolphin;
		transition.animClip = new AnimationClip { name = "dolphin jump" };
		return trans;
	}

	/// <summary>The tutorial; its next and back buttons stand apart, so its children are the number
	/// and, while counting, the group of objects.</summary>
	static GameObject Lesson(GameObject home)
	{
		GameObject tutorial = Inactive(Make("tutorial", null));
		Tutorial lesson = tutorial.AddComponent<Tutorial>();
		// The Number child is the tutorial's first child, showing sprite "0" above the groups.
		Picture(Make("Number", tutorial, 0f, 0.6f), "0");
		lesson.nextButton = Inactive(Make("next", null, 1.5f, -0.8f));
		lesson.backButton = Inactive(Make("back", null, -1.5f, -0.8f));
		lesson.homeButton = home;
		lesson.prefeb = new GameObject[11];
		for (int n = 0; n <= 10; n++)
		{
			lesson.prefeb[n] = Host.Prefab("objects " + n);
			// Group n holds n fish named "1" to "n", at x -1.35 + 0.3 i, so group 3 puts them at
			// -1.05, -0.75 and -0.45. Group 0 is empty.
			for (int i = 1; i <= n; i++) Picture(Make(i.ToString(), lesson.prefeb[n], -1.35f + 0.3f * i, -0.2f), "fish 0");
		}
		return tutorial;
	}

	/// <summary>game2: balloons that carry groups of 1 to 6 items.</summary>
	static void Balloons(GameObject slot)
	{
		game2 game = slot.AddComponent<game2>();
		game.images = Sprites("item ", 11);
		GameObject balloon = Host.Prefab("balloon");
		balloon.transform.localScale = new Vector3(0.2f, 0.2f, 1f);
		scalingGame2 motion = balloon.AddComponent<scalingGame2>();
		motion.interval = 0.5f;
		motion.scalingfac = 1f;
		motion.x = -2.6f;
		// The sine motion starts disabled.
		balloon.AddComponent<SineMovement>().enabled = false;
		GameObject inner = Make("ballon", balloon);
		Picture(inner, "balloon 0");
		// The box is sized before the parent's 0.2 scale, so in world units it spans 0.5 × 0.2 =
		// 0.1.
		Box2D(inner, 0.5f);
		inner.AddComponent<tapObject>();
		game.prefebList = new GameObject[7];
		// Entry 0 is the balloon itself; entries 1 to 6 hold groups of that many items.
		game.prefebList[0] = balloon;
		for (int n = 1; n <= 6; n++)
		{
			game.prefebList[n] = Host.Prefab("items " + n);
			game.prefebList[n].AddComponent<spriteFilling>();
			// Item i sits at x -0.35 + 0.1 i, so six items span -0.25 to 0.25.
			for (int i = 1; i <= n; i++) Picture(Make("item" + i, game.prefebList[n], -0.35f + 0.1f * i, 0f), "item 0");
		}
		game.m_eachBallonInterval = 1.2f;
		game.ballonPointsX = new[] { 0.2f, 0f, -0.2f, 0.4f };
		game.ballonPointsY = new[] { 0.3f, 0f, -0.3f, 0.5f };
		// The second pair refers to the same arrays, so a change through either name changes both.
		game.ballonPointsX1 = game.ballonPointsX;
		game.ballonPointsY1 = game.ballonPointsY;
		game.title = Make("title", slot, 0f, 0.85f).AddComponent<tk2dTextMesh>();
		game.textObj = Make("score", slot);
		game.bubblePopedText = game.textObj.AddComponent<tk2dTextMesh>();
		game.textObjTransform = game.textObj.transform;
		game.speed = 1.5f;
		// The bubble maker starts inactive inside the slot.
		game.bubblesObject = Inactive(Make("bubbleMaker", slot));
		game.bubblesObject.AddComponent<BubbleGenration>();
		game.gameAudioClip = Clips("pop the balloons with", "well done", "try again");
		game.gameAudioSource = Source(slot);
		game.HeadingText = Make("heading", slot, 0f, 0.7f);
		game.bubbles = Particles(Make("bubbles", slot));
		game.farisAnimation = Make("farisAnimation", slot);
		game.noorAnimation = Make("noorAnimation", slot);
		game.aClip = Numbered("you popped ", 1, 7);
		game.ballonList = Sprites("balloon ", 3);
	}

	/// <summary>Game4: a row of five numbers with boxes for the missing ones, and three turtles.</summary>
	static void MissingNumber(GameObject slot, GameObject background)
	{
		Game4 game = slot.AddComponent<Game4>();
		game.imageArray = Sprites("", 11);
		// Numbers and boxes get the same start point and the same step of 0.5.
		game.numberPosition = game.boxPosition = new Vector2(-1f, 0.45f);
		game.xFactorOfNumber = game.xFactorOfBox = 0.5f;
		game.numberParent = Make("numbers", slot).transform;
		game.boxParent = Make("AnswerBoxs", slot).transform;
		game.numberPrefeb = Host.Prefab("number");
		game.numberPrefeb.AddComponent<SpriteRenderer>();
		// The number prefab carries a 3D box, while the answer box below carries a 2D one.
		game.numberPrefeb.AddComponent<BoxCollider>().size = new Vector3(0.4f, 0.4f, 0.2f);
		game.answerBoxPrefeb = Host.Prefab("answerBox");
		Picture(game.answerBoxPrefeb, "box");
		// DragingNumberGame4 tests a drop with this Collider2D's OverlapPoint, so the answer box
		// prefab must keep a 2D collider.
		Box2D(game.answerBoxPrefeb, 0.4f);
		game.optionPrefeb = Host.Prefab("turtle");
		// At x 2.6, the turtle starts beyond the right edge of the view, and TurtleAnimation moves
		// it toward its turtlePos.
		game.optionPrefeb.transform.localPosition = new Vector3(2.6f, -0.5f, 0f);
		Picture(game.optionPrefeb, "turtle");
		game.optionPrefeb.AddComponent<TurtleAnimation>();
		// The number rides on the turtle, 0.15 higher and 0.1 nearer the camera, with the 2D box
		// and drag script it is handled by.
		GameObject number = Make("Number", game.optionPrefeb, 0f, 0.15f, -0.1f);
		number.AddComponent<SpriteRenderer>();
		Box2D(number, 0.3f);
		number.AddComponent<DragingNumberGame4>();
		game.turtleSpeed = 2f;
		// Three positions, 0.7 apart, along the lower part of the view.
		game.assetPosition = new[] { new Vector3(-0.7f, -0.5f, 0f), new Vector3(0f, -0.5f, 0f), new Vector3(0.7f, -0.5f, 0f) };
		game.text = Make("instruction", slot, 0f, 0.85f).AddComponent<tk2dTextMesh>();
		game.bg = background;
		game.gameAudioClip = Clips("drag the missing number");
		game.gameAudioSource = Source(slot);
		game.title = Make("heading", slot, 0f, 0.7f);
	}

	/// <summary>Game5: two sketches of numbered dots, each with its picture.</summary>
	static void JoinTheDots(GameObject slot)
	{
		Game5 game = slot.AddComponent<Game5>();
		game.timeOfPointsAppearing = 0.5f;
		game.ArabicNumber = Sprites("", 11);
		game.indianNumber = Sprites("", 11);
		// The fish sketch reuses the five dot positions of the other scenes; the star has six
		// points.
		game.sketches = new[]
		{
			Drawing(slot, "fish", dotsXY),
			Drawing(slot, "star", new[] { 0f, 0.7f, 0.4f, -0.5f, -0.6f, 0.2f, 0.6f, 0.2f, -0.4f, -0.5f, 0.1f, -0.8f }),
		};
		game.mat = new Material();
		game.ScalingFactor = 1.5f;
		game.aplhaDuration = 1f;
		game.a = Make("a", slot).transform;
		game.b = Make("b", slot, 0.05f).transform;
		game.widthFac = 2f;
		// At x -3.73, the text starts beyond the left edge of the view, and hidden.
		game.text = Inactive(Make("text", slot, -3.73f, 0.8f));
		TextAppear appear = game.text.AddComponent<TextAppear>();
		appear.xPosition = 0f;
		appear.xPosition2 = 4f;
		appear.speed = 3f;
		appear.target = slot;
		// The touch clip lasts 0.3 seconds instead of one.
		game.touchClip = new AudioClip("touch", 0.3f);
		game.gameAudioSource = Source(slot, new AudioClip("join the dots", 1f));
		game.fishNames = Clips("fish", "star");
	}

	/// <summary>
	/// Each pair in xy is one dot, named "1" upward in order; an odd last value is ignored. A dot
	/// has a 2D box, a number label 0.12 above it, and a visible circle, while its bordered circle
	/// and star start hidden.
	/// </summary>
	static GameObject Drawing(GameObject slot, string name, float[] xy)
	{
		GameObject sketch = Inactive(Make(name, slot));
		// At z 1, the picture lies behind the dots.
		Picture(Make("pic", sketch, 0f, 0f, 1f), name + " picture");
		GameObject points = Make("points", sketch);
		for (int i = 0; i < xy.Length / 2; i++)
		{
			GameObject dot = Make((i + 1).ToString(), points, xy[2 * i], xy[2 * i + 1]);
			Box2D(dot, 0.2f);
			Picture(Make("Number", dot, 0f, 0.12f), "0");
			Picture(Make("circle", dot), "circle");
			Inactive(Picture(Make("circleWithBoder", dot), "circle with border").gameObject);
			Inactive(Picture(Make("Star", dot), "star").gameObject);
		}
		return sketch;
	}

	/// <summary>
	/// Five x, y pairs give five dots.
	/// </summary>
	static readonly float[] dotsXY = { -0.9f, 0.3f, -0.3f, 0.6f, 0.4f, 0.5f, 0.8f, -0.1f, 0f, -0.4f };

	static GameObject NumberedDots(bool solid)
	{
		GameObject container = Make("dots", null);
		for (int i = 0; i < dotsXY.Length / 2; i++)
		{
			GameObject dot = Make((i + 1).ToString(), container, dotsXY[2 * i], dotsXY[2 * i + 1]);
			Picture(dot, "dot");
			// Solid dots take a 3D box that raycasts can hit; the others take a 2D box for point
			// tests.
			if (solid) dot.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.2f, 0.2f);
			else Box2D(dot, 0.2f);
		}
		return container;
	}

	/// <summary>Five numbered dots and a Frame strip along the bottom, for one of the dot-to-dot
	/// scripts.</summary>
	static bool DotsScene(string name)
	{
		GameObject container = NumberedDots(false);
		BoxCollider2D frame = Make("Frame", null, 0f, -0.85f).AddComponent<BoxCollider2D>();
		// Centred at y -0.85, the strip covers x -1.7 to 1.7 and y -0.95 to -0.75, along the
		// bottom edge of the view.
		frame.size = new Vector2(3.4f, 0.2f);
		switch (name)
		{
			case "LineTesting":
				LineTesting lines = Make("lines", null).AddComponent<LineTesting>();
				lines.container = container;
				lines.mat = new Material();
				return true;
			case "linesdrawing":
				// The script goes on the camera object, found by the name Build gave it.
				linesdrawing drawing = GameObject.Find("camera").AddComponent<linesdrawing>();
				drawing.container = container;
				drawing.mat = new Material();
				drawing.a = Make("a", null).transform;
				drawing.b = Make("b", null, 0.15f).transform;
				return true;
			case "MakingLineMouse":
				MakingLineMouse mouse = Make("lines", null).AddComponent<MakingLineMouse>();
				mouse.container = container;
				mouse.lineMaterial = new Material();
				return true;
		}
		return false;
	}

	/// <summary>Sketch: the dots with 3D colliders, and in the same container the cherry and a Plane
	/// behind them whose texture the stroke paints.</summary>
	static void SketchScene()
	{
		GameObject container = NumberedDots(true);
		Sketch sketch = container.AddComponent<Sketch>();
		sketch.container = container;
		sketch.mat = new Material();
		sketch.st = new Texture2D(8, 8);
		sketch.cherry = Make("cherry", container);
		Picture(sketch.cherry, "cherry");
		// The plane sits at z 1, behind the dots at z 0. A ray along +z therefore reaches a dot's
		// box first, and the plane only where there is no dot.
		GameObject plane = Make("Plane", container, 0f, 0f, 1f);
		// At 3.2 by 1.8, the box covers most of the 3.56 by 2 view.
		plane.AddComponent<BoxCollider>().size = new Vector3(3.2f, 1.8f, 0.1f);
		plane.AddComponent<Renderer>().material = new Material { mainTexture = new Texture2D(160, 90) };
	}

	/// <summary>The free drawing test and the ray test on the camera, over three boxes.</summary>
	static void DrawScene()
	{
		GameObject camera = GameObject.Find("camera");
		test marks = camera.AddComponent<test>();
		// This plane has a 64 by 64 texture but no collider.
		marks.plane = Make("plane", null, 0f, 0f, 2f);
		marks.plane.AddComponent<Renderer>().material = new Material { mainTexture = new Texture2D(64, 64) };
		marks.colObj = Host.Prefab("colObj");
		marks.colObj.AddComponent<Renderer>();
		marks.mat = new Material { name = "marker" };
		marks.parent = Make("marks", null);
		camera.AddComponent<raycasttest>();
		// Boxes A and B overlap in x (A from -0.8 to -0.2, B from -0.6 to 0), with B farther back.
		// A ray along +z at x -0.4 meets A first, at x -0.7 it meets only A, and at x -0.1 it
		// meets only B.
		Make("boxA", null, -0.5f, 0f, 0f).AddComponent<BoxCollider>().size = new Vector3(0.6f, 0.6f, 0.2f);
		Make("boxB", null, -0.3f, 0f, 0.5f).AddComponent<BoxCollider>().size = new Vector3(0.6f, 0.6f, 0.2f);
		Make("boxC", null, 0.8f, 0.3f, 0f).AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 0.2f);
	}

	/// <summary>One object for each motion part, and the test menu.</summary>
	static void PartsScene()
	{
		Make("sine", null, 0f, 0f).AddComponent<SineMovement>().amplitudeY = 0.2f;
		movingBubble bob = Make("movingBubble", null, 0.5f, 0f).AddComponent<movingBubble>();
		bob.bobSpeed = 2f;
		bob.bobHeight = 0.3f;
		movingtox slide = Make("movingtox", null, 1.4f, 0f).AddComponent<movingtox>();
		slide.targetPos = new Vector3(-2f, 0f, 0f);
		slide.speed = 1f;
		Make("hover", null, -1f, 0.5f).AddComponent<HoverBubble>().speed = 1f;
		GameObject swim = Make("bubbleMotion", null, 1.5f, 0f);
		bubbleMotion motion = swim.AddComponent<bubbleMotion>();
		motion.x = 0.5f;
		motion.speed = 1f;
		SineMovement wobble = Make("bubble", swim).AddComponent<SineMovement>();
		wobble.amplitudeY = 0.1f;
		// The inner bubble's sine motion starts disabled.
		wobble.enabled = false;
		GameObject grow = Make("scaling", null, 1.35f, -0.6f);
		// This object starts at zero scale.
		grow.transform.localScale = Vector3.zero;
		scaling bubble = grow.AddComponent<scaling>();
		bubble.interval = 0.5f;
		bubble.num = 7;
		bubble.y = 0.3f;
		bubble.x = -1.5f;
		bubble.scalingfac = 1f;
		bubble.number = Make("number", grow).AddComponent<TextMesh>();
		TimedObjectDestructor timed = Make("timed", null, -1f, -0.5f).AddComponent<TimedObjectDestructor>();
		timed.timeOut = 1f;
		timed.detachChildren = true;
		// The survivor is a child of the timed object, which has detachChildren set.
		Make("survivor", timed.gameObject);
		TestingGameMenu menu = Make("menu", null).AddComponent<TestingGameMenu>();
		menu.game = Make("testGame", menu.gameObject);
		// The restart button starts hidden.
		menu.button = Inactive(Make("restartButton", menu.gameObject));
	}
}
