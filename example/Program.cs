// The start: plays the engine's part. It builds the scene objects as a scene file would (built inactive,
// fields set, then activated), runs frames and prints a line for each thing the scripts do.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drives two scenes in turn through the shared SharData instance. It builds a weapon page, prints
/// the sprites that page shows, holds Escape for one frame and calls GameStart, then prints the
/// stats left in SharData. It then builds the battle stage (an ObjectInstance with one trap, a
/// camera rig and a UFO) and runs 500 frames. In those frames it prints each listed event at the
/// first frame its test holds, and hits the UFO at 8 seconds if it is still active. Saving and
/// quitting come last.
/// </summary>
static class Program
{
	/// <summary>
	/// Deactivated at once so that scripts added later do not run Awake or OnEnable until their
	/// fields are filled and SetActive(true) is called.
	/// </summary>
	static GameObject Build(string name, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		if (parent != null)
			go.transform.SetParent(parent);
		return go;
	}

	/// <summary>
	/// Activated before the component is added, so a script added here wakes at once; under a
	/// parent that is still inactive it waits for the parent's SetActive(true) instead.
	/// </summary>
	static T Place<T>(string name, Transform parent = null) where T : Component
	{
		GameObject go = Build(name, parent);
		go.SetActive(true);
		return go.AddComponent<T>();
	}

	static ChildLerpColor Layer(string name, Transform rig)
	{
		GameObject go = Build(name, rig);
		Place<SpriteRenderer>(name + " sprite", go.transform).sprite = new Sprite { name = name };
		ChildLerpColor layer = go.AddComponent<ChildLerpColor>();
		// The layer object is active from here on, but under the still-inactive rig its
		// ChildLerpColor wakes only at the rig's SetActive(true), after its sprite child exists.
		go.SetActive(true);
		return layer;
	}

	static void Main()
	{
		// A fixed seed makes every Random.Range draw, and so the printed times, the same from run
		// to run.
		UnityEngine.Random.InitState(4);
		SharData sd = SharData.instance;

		// The weapon page.
		GameObject page = Build("weapon page");
		CharacterSprites sprites = page.AddComponent<CharacterSprites>();
		sprites.characterHeads = new[] { new Sprite { name = "head 0" }, new Sprite { name = "head 1" } };
		sprites.characterBodys = new[] { new Sprite { name = "body 0" }, new Sprite { name = "body 1" } };
		sprites.WeaponStats = new[]
		{
			new CharacterSprites.weaponOptions { weapon = new Sprite { name = "sword" }, atk = 2, ats = 1, def = 1, hp = 5 },
			new CharacterSprites.weaponOptions { weapon = new Sprite { name = "axe" }, atk = 4, ats = 2, def = 0, hp = 10 },
		};
		CharacteUI look = page.AddComponent<CharacteUI>();
		look.headRenderer = Place<SpriteRenderer>("head", page.transform);
		look.bodyRenderer = Place<SpriteRenderer>("body", page.transform);
		look.weaponRenderer = Place<SpriteRenderer>("weapon", page.transform);
		look.chSprites = sprites;
		GameObject panel = Place<Transform>("buy panel", page.transform).gameObject;
		SelectWeponBuyMng buy = page.AddComponent<SelectWeponBuyMng>();
		buy.buyPanel = panel;
		buy.isBuy = true;
		WeaponStageMng stage = page.AddComponent<WeaponStageMng>();
		stage.chSprites = sprites;
		stage.swbMng = buy;
		stage.clickSound = new AudioClip { name = "click" };
		// Activated last, so every field above is set before any script on the page runs Awake and
		// OnEnable; Start follows in the first Frame.
		page.SetActive(true);

		sd.characterNum = 1;
		sd.weaponNum = 1;
		Engine.Frame(0.02f);
		Console.WriteLine("weapon page shows " + look.headRenderer.sprite + ", " + look.bodyRenderer.sprite + " and " + look.weaponRenderer.sprite);
		// Escape counts as down for this frame only, since Frame clears the keys when it ends.
		Engine.Frame(0.02f, KeyCode.Escape);
		Console.WriteLine("Escape closes the buy panel: panel shown " + panel.activeSelf);
		stage.GameStart();
		Console.WriteLine("start: atk " + sd.atk + ", ats " + sd.ats + ", def " + sd.def + ", hp " + sd.hpv + "; level " + Application.loadedLevel + " loaded");

		// The battle stage that level 3 stands for.
		GameObject map = Build("object instance");
		ObjectInstance oi = map.AddComponent<ObjectInstance>();
		oi.playerObject = Place<Transform>("player").gameObject;
		oi.itemPrefab = Build("item");
		// The prefab stays inactive, so its GroundItem never runs; Instantiate copies the coll
		// field so that each clone points at its own Collider2D.
		oi.itemPrefab.AddComponent<GroundItem>().coll = oi.itemPrefab.AddComponent<Collider2D>();
		oi.mapObjectPrefabs = new[] { Build("trap") };
		oi.animalPrefabs = new[] { Build("pig") };
		map.SetActive(true);
		oi.SetMapObject(new[] { new Vector4(1.5f, 0f, 0f, 0f) });
		// The trap sits at x 1.5, so its distance is 0, within range 1, and tool is the trap's
		// transform.
		Transform tool = oi.GetClosedTool(1.5f, 1);

		GameObject rig = Build("camera rig");
		CameraLook cameraLook = rig.AddComponent<CameraLook>();
		cameraLook.player = oi.playerObject.transform;
		cameraLook.myTrans = rig.transform;
		cameraLook.cam = Place<Camera>("camera", rig.transform);
		cameraLook.dayClouds = new[] { Layer("cloud 0", rig.transform), Layer("cloud 1", rig.transform), Layer("cloud 2", rig.transform) };
		cameraLook.nightStars = new[] { Layer("stars 0", rig.transform), Layer("stars 1", rig.transform), Layer("stars 2", rig.transform) };
		cameraLook.backImages = new[] { Place<Transform>("back 0", rig.transform), Place<Transform>("back 1", rig.transform), Place<Transform>("back 2", rig.transform) };
		cameraLook.bgm = new AudioClip { name = "battle bgm" };
		rig.SetActive(true);

		GameObject ufoObject = Build("ufo");
		ufoObject.transform.position = new Vector3(-3f, 2f, 0f);
		UfoMng ufo = ufoObject.AddComponent<UfoMng>();
		ufo.myTrans = ufoObject.transform;
		ufo.bodyTrans = Place<Transform>("body", ufoObject.transform);
		ufo.lightTrans = Place<Light>("light", ufoObject.transform).transform;
		ufo.childAudio = ufoObject.AddComponent<AudioSource>();
		ufo.dieParticle = Build("die particle");
		ufo.dieParticle.AddComponent<DelayDestory>().delayTime = 1f;
		ufo.dieParticle.AddComponent<ParticleSystem>();
		ufo.grung = new AudioClip { name = "grung" };
		ufo.hitSound = new AudioClip { name = "hit" };
		ufo.runSpeed = 2f;
		ufoObject.SetActive(true);

		AudioSource music = sd.gameObject.GetComponent<AudioSource>();
		List<KeyValuePair<string, Func<bool>>> events = new List<KeyValuePair<string, Func<bool>>>
		{
			new KeyValuePair<string, Func<bool>>("camera plays " + cameraLook.bgm + " and follows the player", () => music.isPlaying && rig.transform.position.y == 0.3f),
			new KeyValuePair<string, Func<bool>>("UFO hovers by the player", () => Vector3.Distance(ufo.myTrans.position, oi.playerObject.transform.position) < 1.2f),
			new KeyValuePair<string, Func<bool>>("UFO beams the trap", () => ufo.lightTrans.localScale.y > 0.5f),
			new KeyValuePair<string, Func<bool>>("UFO pulls the trap up", () => tool.position.y > 0.5f),
			new KeyValuePair<string, Func<bool>>("UFO flies off", () => !ufoObject.activeSelf),
		};
		for (int frame = 1; frame <= 500; frame++)
		{
			Engine.Frame(0.02f);
			// Walked backwards so that RemoveAt does not skip the next entry; each event prints
			// once, at the first frame its test holds.
			for (int i = events.Count - 1; i >= 0; i--)
			{
				if (events[i].Value())
				{
					// Each frame adds 0.02 s, so frame 400 prints as 8.00 s.
					Console.WriteLine((frame * 0.02f).ToString("F2") + " s: " + events[i].Key);
					events.RemoveAt(i);
				}
			}
			if (frame == 400 && ufoObject.activeSelf)
			{
				ufo.HitAction(1, true);
				Vector4[] items;
				oi.GetMapItem(out items);
				Console.WriteLine("8.00 s: UFO is hit, leaves its die particle and disappears, dropping " + items.Length + " items");
				// Clearing the list drops any UFO event not yet seen, leaving only the
				// dropped-items test.
				events.Clear();
				// Only objects active in the hierarchy are searched, so the inactive prefab is
				// passed over and a dropped clone is found, if there is one.
				GroundItem item = (GroundItem)UnityEngine.Object.FindObjectOfType(typeof(GroundItem));
				events.Add(new KeyValuePair<string, Func<bool>>("dropped items land and can be picked up", () => item.coll.enabled && item.transform.position.y <= 0f));
			}
		}

		sd.SaveGameData();
		Console.WriteLine("saved day " + sd.day + " with " + PlayerPrefs.GetInt("itemCount", 0) + " items and " + PlayerPrefs.GetInt("objCount", 0) + " tools");
		// Quit sends OnApplicationQuit and destroys every object, so it comes after the save and
		// the last print.
		Engine.Quit();
	}
}
