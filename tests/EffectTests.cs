/*
 * Checks the camera rig, the sprite fades, the tweened UI moves, the timed removals, particle
 * start-up and two small relays. Each component is built with SceneTest.Make, and its fields are
 * set in the setup before the object wakes, so it starts with the test values. The tests then step
 * Engine.Frame or Run and compare transforms, colours and flags. Positions go through Near, so the
 * small float drift of frame steps does not fail a check.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EffectTests : SceneTest
{
	/// <summary>
	/// Builds a ChildLerpColor with one child SpriteRenderer. The child is attached in the setup so
	/// it exists before the fader wakes. A null parent leaves the fader at the root.
	/// </summary>
	static ChildLerpColor Fader(Transform parent)
	{
		return Make<ChildLerpColor>(f => new GameObject("sprite").AddComponent<SpriteRenderer>().transform.SetParent(f.transform), parent);
	}

	[Fact]
	public void CameraFollowsFadesScrollsAndShakes()
	{
		Transform player = new GameObject("player").transform;
		Transform rig = new GameObject("rig").transform;
		List<ChildLerpColor> clouds = new List<ChildLerpColor>(), stars = new List<ChildLerpColor>();
		List<Transform> backs = new List<Transform>();
		// Builds three clouds, three stars and three backgrounds under the rig. The backgrounds
		// start 5.8 apart, at x = -5.8, 0 and 5.8.
		for (int i = 0; i < 3; i++)
		{
			clouds.Add(Fader(rig));
			stars.Add(Fader(rig));
			backs.Add(new GameObject("back").transform);
			backs[i].SetParent(rig);
			backs[i].localPosition = new Vector3(-5.8f + 5.8f * i, 0f, 0f);
		}
		AudioClip bgm = new AudioClip { name = "bgm" };
		CameraLook look = Make<CameraLook>(c =>
		{
			c.player = player;
			c.myTrans = rig;
			c.cam = Make<Camera>(null, rig);
			c.dayClouds = clouds.ToArray();
			c.nightStars = stars.ToArray();
			c.backImages = backs.ToArray();
			c.bgm = bgm;
		});

		// The first frame must start bgm on the AudioSource of SharData's object and put the rig
		// 0.3 above the player, who is at the origin.
		Engine.Frame(0.02f);
		AudioSource music = SharData.instance.gameObject.GetComponent<AudioSource>();
		Assert.Same(bgm, music.clip);
		Assert.True(music.isPlaying);
		Near(new Vector3(0f, 0.3f, 0f), rig.position);

		player.position = new Vector3(1f, 0f, 0f);
		Engine.Frame(0.02f);
		// Moving the player 1 to the right shifts the middle background and the first cloud by
		// -0.5, and lowers the backgrounds by 0.3. The leftmost background, now at -5.8 - 0.5 =
		// -6.3, is expected 9 further right, at 2.7.
		Near(new Vector3(-6.3f + 9f, -0.3f, 0f), backs[0].localPosition);
		Near(-0.5f, backs[1].localPosition.x);
		Near(-0.5f, clouds[0].myTrans.localPosition.x);

		player.position = new Vector3(20f, 0f, 0f);
		SharData.instance.dayTime = 100f;
		// With the player far right and dayTime at 100, five seconds let the rig reach x = 12.3.
		// In that time the day clouds fade out and the night stars fade in.
		Run(5f);
		Near(new Vector3(12.3f, 0.3f, 0f), rig.position);
		Near(5.3f, backs[2].localPosition.x);
		Assert.True(clouds[2].GetComponentsInChildren<SpriteRenderer>()[0].color.a < 0.01f);
		Assert.True(stars[0].GetComponentsInChildren<SpriteRenderer>()[0].color.a > 0.99f);

		// The shake must move the camera off its local origin within one frame. Once the 0.1 s
		// shake has run out, checked 0.2 s later, the camera must be back at zero.
		look.ShakeCam(0.1f, 0.1f);
		Engine.Frame(0.02f);
		Assert.NotEqual(0f, look.cam.transform.localPosition.magnitude);
		Run(0.2f);
		Near(Vector3.zero, look.cam.transform.localPosition);

		look.SetZoom(1.6f);
		// The zoom is expected to be stored as a tenth of the value passed, so 1.6 gives 0.16.
		Near(0.16f, look.zoom, 0.0001f);
	}

	[Fact]
	public void ChildFadeTurnsEveryChildSpriteWhiteWithTheAlpha()
	{
		ChildLerpColor fader = Fader(null);
		SpriteRenderer second = new GameObject("second").AddComponent<SpriteRenderer>();
		// The second child starts red, so the check below shows that SetAlpha resets RGB to white
		// as well as setting alpha.
		second.color = new Color(1f, 0f, 0f, 1f);
		second.transform.SetParent(fader.transform);
		Engine.Frame(0.02f);

		fader.SetAlpha(0.4f);
		foreach (SpriteRenderer sr in fader.GetComponentsInChildren<SpriteRenderer>())
			Assert.Equal(new Color(1f, 1f, 1f, 0.4f), sr.color);
	}

	[Fact]
	public void CharacterLookFollowsTheSelection()
	{
		Sprite h0 = new Sprite(), h1 = new Sprite(), b0 = new Sprite(), b1 = new Sprite(), w0 = new Sprite(), w1 = new Sprite();
		CharacteUI ui = Make<CharacteUI>(c =>
		{
			c.headRenderer = Make<SpriteRenderer>();
			c.bodyRenderer = Make<SpriteRenderer>();
			c.weaponRenderer = Make<SpriteRenderer>();
			c.chSprites = Make<CharacterSprites>(cs =>
			{
				cs.characterHeads = new[] { h0, h1 };
				cs.characterBodys = new[] { b0, b1 };
				cs.WeaponStats = new[] { new CharacterSprites.weaponOptions { weapon = w0 }, new CharacterSprites.weaponOptions { weapon = w1 } };
			});
		});
		// characterNum 1 picks the second head and body. weaponNum stays at its default of 0, so
		// the first weapon sprite shows. A later frame must pick up the change of weaponNum.
		SharData.instance.characterNum = 1;
		Engine.Frame(0.02f);
		Assert.Equal(new[] { h1, b1, w0 }, new[] { ui.headRenderer.sprite, ui.bodyRenderer.sprite, ui.weaponRenderer.sprite });

		SharData.instance.weaponNum = 1;
		Engine.Frame(0.02f);
		Assert.Same(w1, ui.weaponRenderer.sprite);
	}

	/// <summary>
	/// Builds a UI_Move with a 1 s move from start to target. The start is set in the setup, before
	/// the object wakes, so the move begins from it.
	/// </summary>
	static UI_Move Mover(baseValue.MoveType type, Vector3 start, Vector3 target, bool isEffect = false, bool isLocal = false, Transform parent = null)
	{
		return Make<UI_Move>(m =>
		{
			m.transform.position = start;
			m.MoveType = (int)type;
			m.TargetPosition = target;
			m.MoveTime = 1f;
			m.IsEffect = isEffect;
			m.IsLocal = isLocal;
		}, parent);
	}

	[Fact]
	public void EachMoveTypeTweensTheObject()
	{
		Vector3 target = new Vector3(2f, 0f, 0f);
		UI_Move to = Mover(baseValue.MoveType.To, Vector3.zero, target);
		UI_Move pingPong = Mover(baseValue.MoveType.PingPong, Vector3.zero, target);
		UI_Move loop = Mover(baseValue.MoveType.Loop, Vector3.zero, target);
		UI_Move from = Mover(baseValue.MoveType.From, Vector3.zero, target);

		// After the first frame the From mover already stands at the target and is heading back to
		// the origin.
		Engine.Frame(0.1f);
		Near(target, from.transform.position);
		// Five more 0.1 s frames are half of the 1 s move. The expected values match a linear
		// ease: x = 1 on the way out for To and on the way back for From.
		Run(0.5f, 0.1f);
		Near(1f, to.transform.position.x);
		Near(1f, from.transform.position.x);
		// Five more frames end the first pass: To and PingPong reach the target, and From reaches
		// the origin.
		Run(0.5f, 0.1f);
		Near(target, to.transform.position);
		Near(target, pingPong.transform.position);
		Near(Vector3.zero, from.transform.position);
		// Two frames into the second pass, To stays at the target. PingPong heads back, giving 2 -
		// 0.2 × 2 = 1.6. Loop restarts from the origin, giving 0.2 × 2 = 0.4.
		Run(0.2f, 0.1f);
		Near(target, to.transform.position);
		Near(1.6f, pingPong.transform.position.x);
		Near(0.4f, loop.transform.position.x);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void ReverseResetAndEffectOffsets(bool isLocal)
	{
		// Under a parent away from the origin, a local move offsets from, and returns to, its local start.
		Transform parent = new GameObject("Panel").transform;
		parent.position = new Vector3(5f, 0f, 0f);
		// World x 7 is local x 2 under the parent at 5. As an effect, the target (0, 1, 0) is an
		// offset, so both modes must end at (7, 1, 0). The 1.2 s run leaves 0.2 s past the 1 s
		// move.
		UI_Move move = Mover(baseValue.MoveType.To, new Vector3(7f, 0f, 0f), new Vector3(0f, 1f, 0f), true, isLocal, parent);
		Run(1.2f, 0.1f);
		Near(new Vector3(7f, 1f, 0f), move.transform.position);

		// ReverseMoveTo must take the object back to the start it had before the offset.
		move.ReverseMoveTo();
		Run(1.2f, 0.1f);
		Near(new Vector3(7f, 0f, 0f), move.transform.position);

		move.MoveTo();
		Run(0.6f, 0.1f);
		// Reset in the middle of a move must put the object back exactly on its start, so the
		// check uses Equal rather than Near.
		move.Reset();
		Assert.Equal(new Vector3(7f, 0f, 0f), move.transform.position);
	}

	[Fact]
	public void SpriteColourReachesTheTargetAfterTheDelay()
	{
		UI_SpriteColor fade = Make<UI_SpriteColor>(f =>
		{
			f.sprite = f.gameObject.AddComponent<SpriteRenderer>();
			f.TargetColor = new Color(1f, 0f, 0f, 0f);
			f.ColorTime = 2f;
			f.DelayTime = 1f;
		});
		// Nine 0.1 s frames stay inside the 1 s delay, so the sprite keeps its white colour.
		Run(0.9f, 0.1f);
		Assert.Equal(Color.white, fade.sprite.color);
		// At 2 s in all, the fade is 1 s into its 2 s, so green is half way from 1 to 0.
		Run(1.1f, 0.1f);
		Near(0.5f, fade.sprite.color.g);
		// By 3.1 s the fade is over and the colour equals the target exactly.
		Run(1.1f, 0.1f);
		Assert.Equal(new Color(1f, 0f, 0f, 0f), fade.sprite.color);
	}

	[Fact]
	public void BillboardKeepsTheCameraOrientation()
	{
		Camera cam = Make<Camera>(c => c.transform.eulerAngles = new Vector3(20f, 30f, 0f));
		UI_Billboard board = Make<UI_Billboard>();
		Engine.Frame(0.02f);
		// The board's forward must point back along the camera's forward, and it must still do so
		// after the camera turns 90° about y.
		Near(-cam.transform.forward, board.transform.forward);

		cam.transform.Rotate(new Vector3(0f, 90f, 0f));
		Engine.Frame(0.02f);
		Near(-cam.transform.forward, board.transform.forward);
	}

	[Fact]
	public void TimedRemovalsAndLightOff()
	{
		UI_Destroy removed = Make<UI_Destroy>(d => d.DelayTime = 0.5f);
		Light light = Make<Light>();
		Make<DelayLight>(d => { d.pointLight = light; d.delay = 0.5f; });
		// At 0.4 s neither 0.5 s delay has passed: the component is alive and the light keeps
		// intensity 1.
		Run(0.4f, 0.1f);
		Assert.False(removed == null);
		Assert.Equal(1f, light.intensity);
		// At 0.6 s UI_Destroy is gone, so the == null check is true, and the light is off.
		Run(0.2f, 0.1f);
		Assert.True(removed == null);
		Assert.Equal(0f, light.intensity);
	}

	[Fact]
	public void EffectIsDestroyedOrOnlyDeactivatedWhenReused()
	{
		DelayDestory effect = Make<DelayDestory>(d =>
		{
			d.delayTime = 0.5f;
			new GameObject("sparks").AddComponent<ParticleSystem>().transform.SetParent(d.transform);
		});
		DelayDestory pooled = Make<DelayDestory>(d => { d.delayTime = 0.5f; d.isEnable = true; d.isParticle = false; });
		Engine.Frame(0.1f);
		// On the first frame, the renderer of the particle child is expected to get sorting order
		// 25.
		Assert.Equal(25, effect.GetComponentsInChildren<Renderer>()[0].sortingOrder);

		// After 0.6 s in all the plain effect is destroyed. The one with isEnable only deactivates
		// its object, and its component is kept.
		Run(0.5f, 0.1f);
		Assert.True(effect == null);
		Assert.False(pooled.gameObject.activeSelf);
		Assert.False(pooled == null);

		// Reactivating restarts the 0.5 s wait: the object is still active at 0.4 s and off again
		// at 0.6 s.
		pooled.gameObject.SetActive(true);
		Run(0.4f, 0.1f);
		Assert.True(pooled.gameObject.activeSelf);
		Run(0.2f, 0.1f);
		Assert.False(pooled.gameObject.activeSelf);
	}

	[Fact]
	public void AutoRotateTurnsBySpeedPerSecond()
	{
		CFX2_AutoRotate rotate = Make<CFX2_AutoRotate>();
		// With its default fields the component is expected to turn 40° about y per second.
		Run(1f);
		Near(new Vector3(0f, 40f, 0f), rotate.transform.eulerAngles, 0.05f);
	}

	[Fact]
	public void ParticlesStartOneFrameAfterAwake()
	{
		GameObject fx = Inactive("fx");
		ParticleSystem root = fx.AddComponent<ParticleSystem>();
		ParticleSystem child = Inactive("child", fx.transform).AddComponent<ParticleSystem>();
		child.gameObject.SetActive(true);
		// The parent is built inactive with the root system, and the child is active under it. The
		// fix is added before the parent wakes, which is the order a scene load gives.
		fx.AddComponent<CFX_ShurikenThreadFix>();
		fx.SetActive(true);
		// Right after activation nothing emits or plays; the systems start only on the next frame.
		Assert.False(root.enableEmission || child.enableEmission || root.isPlaying);

		Engine.Frame(0.02f);
		Assert.True(root.enableEmission && child.enableEmission && root.isPlaying && child.isPlaying);
	}

	/// <summary>
	/// Records the value from the last EventAction call. The method is private, so the relay can
	/// reach it only through reflection, such as a message sent by name.
	/// </summary>
	class Receiver : MonoBehaviour
	{
		public int received;

		void EventAction(int type)
		{
			received = type;
		}
	}

	[Fact]
	public void EventReachesTheUpObjectOrNothingHappens()
	{
		Receiver receiver = Make<Receiver>();
		EventUp relay = Make<EventUp>();
		// With upObject unset, GetEvent must do nothing and leave received at its default of 0.
		relay.GetEvent(3);
		Assert.Equal(0, receiver.received);

		relay.upObject = receiver.gameObject;
		relay.GetEvent(3);
		Assert.Equal(3, receiver.received);
	}

	[Fact]
	public void CraftBoxResetHidesTheSelectionLine()
	{
		GameObject line = new GameObject("line");
		// Reset is called straight after Make, before any frame runs.
		Make<CraftBox>(c => c.selectLine = line).Reset();
		Assert.False(line.activeSelf);
	}
}
