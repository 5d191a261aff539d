/*
 * Checks the battle stage: map items, objects and animals saved and restored through SharData, a
 * dropped item's arc, the ufo's hover, abduction and death, and the weapon page's level changes.
 * Every test builds the stage through Stage() and reads the map back through the out-parameter
 * helpers. Frame-driven motion is checked with ranges where exact values depend on the path taken.
 */
using UnityEngine;
using Xunit;

public class StageTests : SceneTest
{
	/// <summary>The battle stage's map keeper with a player, an item prefab, two tool kinds and an animal kind.</summary>
	static ObjectInstance Stage()
	{
		// The item prefab stays inactive, and its GroundItem has coll already set to its own
		// Collider2D.
		GameObject item = Inactive("item");
		Collider2D coll = item.AddComponent<Collider2D>();
		item.AddComponent<GroundItem>().coll = coll;
		return Make<ObjectInstance>(oi =>
		{
			oi.playerObject = new GameObject("player");
			oi.itemPrefab = item;
			oi.mapObjectPrefabs = new[] { Inactive("trap"), Inactive("wall") };
			oi.animalPrefabs = new[] { Inactive("pig") };
		});
	}

	/// <summary>
	/// Each helper reads one of the map arrays that ObjectInstance keeps, through an out parameter.
	/// </summary>
	static Vector4[] Items() { Vector4[] v; ObjectInstance.instance.GetMapItem(out v); return v; }
	static Vector4[] Objects() { Vector4[] v; ObjectInstance.instance.GetMapObject(out v); return v; }
	static Vector4[] Animals() { Vector4[] v; ObjectInstance.instance.GetMapAnimal(out v); return v; }

	[Fact]
	public void RunSaveAndContinueBringBackTheMap()
	{
		ObjectInstance oi = Stage();
		SharData sd = SharData.instance;
		// Loading with nothing saved must leave all three arrays empty.
		sd.LoadGameItemObject();
		Assert.Empty(Items());
		Assert.Empty(Objects());
		Assert.Empty(Animals());

		Vector4[] items = { new Vector4(1f, 0f, 0f, 3f) };
		Vector4[] objects = { new Vector4(2f, 0f, 0f, 1f), new Vector4(-4f, 0f, 0f, 0f) };
		oi.SetMapItems(items);
		oi.SetMapObject(objects);
		oi.SetMapAnimals(new[] { new Vector4(5f, 0f, 0f, 0f) });
		sd.InitGameData();
		sd.swordLevel = 2;
		sd.treeCount = 9;
		sd.day = 4;
		sd.fireLevle = 3;
		oi.playerObject.transform.position = new Vector3(2.5f, 0.1f, 0f);
		// SetBackData and SaveGameData store the run. The state is then changed so that the loads
		// below have to bring every value back.
		sd.SetBackData();
		sd.SaveGameData();

		sd.InitGameData();
		oi.SetMapItems(new Vector4[0]);
		oi.SetMapAnimals(new Vector4[0]);
		oi.SetMapObject(new[] { new Vector4(7f, 0f, 0f, 0f) });
		oi.playerObject.transform.position = Vector3.zero;
		sd.LoadGameData();
		sd.LoadGameItemObject();
		// The loads must restore the counters and the player's x, clear isInitGame, and give back
		// the saved arrays.
		Assert.Equal(new[] { 2, 9, 4, 3 }, new[] { sd.swordLevel, sd.treeCount, sd.day, sd.fireLevle });
		Assert.False(sd.isInitGame);
		Assert.Equal(2.5f, oi.playerObject.transform.position.x);
		Assert.Equal(items, Items());
		Assert.Equal(objects, Objects());
		Assert.Equal(new[] { new Vector4(5f, 0f, 0f, 0f) }, Animals());

		oi.SetMapObject(new[] { new Vector4(7f, 0f, 0f, 0f) });
		sd.fireLevle = 5;
		// SaveContinueData, after a map change and fireLevle 5, must not store the map. Objects
		// and items read back as before, and animals come back empty. Only LoadGameData shows the
		// new fireLevle.
		sd.SaveContinueData();
		sd.LoadGameItemObject();
		Assert.Equal(objects, Objects());
		Assert.Equal(items, Items());
		Assert.Empty(Animals());
		sd.LoadGameData();
		Assert.Equal(5, sd.fireLevle);
	}

	[Fact]
	public void DroppedItemArcsToTheGroundAndBecomesCollectable()
	{
		ObjectInstance oi = Stage();
		// Drops an item of type 2 at (1, 0.5).
		oi.CreatSurviveItem(new Vector3(1f, 0.5f, 0f), 2);
		GroundItem item = (GroundItem)Object.FindObjectOfType(typeof(GroundItem));
		Collider2D coll = item.GetComponent<Collider2D>();
		Assert.Equal(2, item.type);

		// Half a second in, the item is still rising near y 0.8 and cannot be picked up. By 1.02 s
		// its collider is on.
		Run(0.5f);
		Assert.False(coll.enabled);
		Near(0.8f, item.transform.position.y, 0.02f);
		Run(0.52f);
		Assert.True(coll.enabled);
		// After 3 s the item rests on the ground, with y between -0.02 and 0. The x range allows
		// 0.4 of sideways travel from the drop point.
		Run(2f);
		Assert.InRange(item.transform.position.y, -0.02f, 0f);
		Assert.InRange(item.transform.position.x, 0.6f, 1.4f);
	}

	/// <summary>
	/// Builds the ufo inactive at y = 2 with a body child, a light child and runSpeed 2, so every
	/// field is set before it wakes. dieParticle may be null.
	/// </summary>
	static UfoMng Ufo(GameObject dieParticle)
	{
		GameObject ufo = Inactive("ufo");
		ufo.transform.position = new Vector3(0f, 2f, 0f);
		AudioSource audio = ufo.AddComponent<AudioSource>();
		UfoMng mng = ufo.AddComponent<UfoMng>();
		mng.myTrans = ufo.transform;
		mng.bodyTrans = new GameObject("body").transform;
		mng.bodyTrans.SetParent(ufo.transform);
		mng.lightTrans = new GameObject("light").transform;
		mng.lightTrans.SetParent(ufo.transform);
		mng.childAudio = audio;
		mng.dieParticle = dieParticle;
		mng.runSpeed = 2f;
		ufo.SetActive(true);
		return mng;
	}

	[Fact]
	public void UfoHoversThenAbductsTheNearestToolAndDropsItemsWhenHit()
	{
		ObjectInstance oi = Stage();
		oi.SetMapObject(new[] { new Vector4(6f, 0f, 0f, 0f), new Vector4(1.5f, 0f, 0f, 1f) });
		// Both tools are fetched by their x positions so the test can check which one moves.
		Transform far = oi.GetClosedTool(6f, 1);
		Transform near = oi.GetClosedTool(1.5f, 1);
		GameObject particle = Inactive("die");
		particle.AddComponent<DelayDestory>().isParticle = false;
		UfoMng ufo = Ufo(particle);

		// After 2 s the ufo must hover over the origin, within 1.1 across and between 0.4 and 1.1
		// up.
		Run(2f);
		Assert.InRange(ufo.transform.position.x, -1.1f, 1.1f);
		Assert.InRange(ufo.transform.position.y, 0.4f, 1.1f);

		float lightMax = 0f;
		// Runs six seconds of frames and keeps the largest y scale of the light, which shows
		// whether the beam opened.
		for (int i = 0; i < 300; i++)
		{
			Engine.Frame(0.02f);
			lightMax = System.Math.Max(lightMax, ufo.lightTrans.localScale.y);
		}
		Assert.True(lightMax > 0.5f);
		// The nearer tool must be lifted above 0.5 and tilted, while the one at x 6 stays
		// untouched.
		Assert.True(near.position.y > 0.5f);
		Assert.NotEqual(0f, near.eulerAngles.z);
		Assert.Equal(new Vector3(6f, 0f, 0f), far.position);

		// A hit must deactivate the ufo, drop 2 to 4 items and leave the die particle at the
		// body's position.
		ufo.HitAction(1, true);
		Assert.False(ufo.gameObject.activeSelf);
		Assert.InRange(Items().Length, 2, 4);
		DelayDestory left = (DelayDestory)Object.FindObjectOfType(typeof(DelayDestory));
		Near(ufo.bodyTrans.position, left.transform.position);
	}

	[Fact]
	public void ToolVanishingDuringTheBeamEndsTheAttack()
	{
		ObjectInstance oi = Stage();
		oi.SetMapObject(new[] { new Vector4(1.5f, 0f, 0f, 0f) });
		Transform tool = oi.GetClosedTool(1.5f, 1);
		UfoMng ufo = Ufo(null);
		// Steps until the beam's y scale grows, with a cap of 500 frames; the audio must be
		// playing by then.
		for (int i = 0; i < 500 && ufo.lightTrans.localScale.y == 0f; i++)
			Engine.Frame(0.02f);
		Assert.True(ufo.childAudio.isPlaying);

		// Hiding the tool in the middle of the beam must stop the audio within 1.5 s and leave the
		// tool where it was.
		tool.gameObject.SetActive(false);
		Run(1.5f);
		Assert.False(ufo.childAudio.isPlaying);
		Assert.Equal(new Vector3(1.5f, 0f, 0f), tool.position);
	}

	[Fact]
	public void WeaponPageStartsARunOrTheIntroAndEscapeClosesTheBuyPanel()
	{
		// Index 1 holds the stats that GameStart must copy when weaponNum is 1.
		CharacterSprites.weaponOptions[] stats =
		{
			new CharacterSprites.weaponOptions(),
			new CharacterSprites.weaponOptions { atk = 4, ats = 3, def = 2, hp = 10 },
		};
		GameObject panel = new GameObject("buy panel");
		SelectWeponBuyMng buy = Make<SelectWeponBuyMng>(b => { b.buyPanel = panel; b.isBuy = true; });
		System.Func<WeaponStageMng> page = () => Make<WeaponStageMng>(w =>
		{
			w.chSprites = Make<CharacterSprites>(cs => cs.WeaponStats = stats);
			w.swbMng = buy;
		});
		WeaponStageMng first = page();
		SharData sd = SharData.instance;
		sd.weaponNum = 1;
		sd.treeCount = 5;

		// With the buy panel open, the first Escape only closes it and loads no level.
		Engine.Frame(0.02f, KeyCode.Escape);
		Assert.False(panel.activeSelf);
		Assert.False(buy.isBuy);
		Assert.Equal(0, Application.loadedLevel);
		// The second Escape loads level 1, which destroys the page.
		Engine.Frame(0.02f, KeyCode.Escape);
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(first == null);

		sd.introMovie = 0;
		// With introMovie 0, GameStart loads level 4 and copies atk 4, ats 3, def 2 and hp 10, and
		// treeCount stays 5.
		page().GameStart();
		Assert.Equal(4, Application.loadedLevel);
		Assert.Equal(new[] { 4, 3, 2, 10, 5 }, new[] { sd.atk, sd.ats, sd.def, sd.hpv, sd.treeCount });

		sd.introMovie = 1;
		sd.isgameLoad = 1;
		// With introMovie 1 and isgameLoad set, GameStart loads level 3, resets treeCount and
		// isgameLoad to 0 and sets isInitGame.
		page().GameStart();
		Assert.Equal(3, Application.loadedLevel);
		Assert.Equal(new[] { 0, 0 }, new[] { sd.treeCount, sd.isgameLoad });
		Assert.True(sd.isInitGame);
	}
}
