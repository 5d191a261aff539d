/*
 * Checks how SharData finds or creates its shared instance, its two audio sources, and the
 * currency and account values it keeps in PlayerPrefs. It also covers the version 1 save
 * migration, the bit and word helpers, and the Play Games sign-in and leaderboard flow.
 * SceneTest's constructor clears the scene and the prefs, so the first read of SharData.instance
 * builds a fresh object unless a test has placed one.
 */
using System.IO;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class SharDataTests : SceneTest
{
	/// <summary>
	/// Key passed to Encrypt and Decrypt here. The checks pass only if it is the key SharData uses
	/// for the stringGem and stringGold entries.
	/// </summary>
	const string Key = "12345678901234567890123456789012";

	[Fact]
	public void InstanceIsFoundOrCreatedWithItsAudioAndKeptAcrossLoads()
	{
		SharData placed = Make<SharData>();
		Assert.Same(placed, SharData.instance);

		// After Quit the getter finds no object and must build one with two AudioSources. The
		// first loops for music; the second plays effects as one-shots.
		Engine.Quit();
		SharData sd = SharData.instance;
		AudioSource[] sources = sd.gameObject.GetComponents<AudioSource>();
		Assert.True(sources[0].loop);
		Assert.False(sources[1].loop);

		AudioClip bgm = new AudioClip { name = "bgm" }, shot = new AudioClip { name = "shot" };
		sd.PlayeBgm(bgm);
		sd.PlayEffect(shot, 1f);
		Assert.Same(bgm, sources[0].clip);
		Assert.True(sources[0].isPlaying);
		Assert.Equal(new[] { shot }, sources[1].oneShots);

		GameObject other = new GameObject("scene object");
		// Loading a level must destroy the other root objects but keep the SharData object as the
		// instance.
		Application.LoadLevel(3);
		Assert.True(other == null);
		Assert.Same(sd, SharData.instance);
	}

	[Fact]
	public void CurrencyIsKeptAsAesTextAndReadsBack()
	{
		SharData sd = SharData.instance;
		Assert.Equal(0, sd.bejewrdCount);
		Assert.Equal(0, sd.goldCount);

		sd.bejewrdCount = 1234;
		sd.goldCount = 56;
		Assert.Equal(1234, sd.bejewrdCount);
		Assert.Equal(56, sd.goldCount);

		sd.SaveBejewered();
		// Comparing ciphertexts works only because Encrypt gives the same text for the same input
		// and key.
		Assert.Equal(SharData.Encrypt("1234", Key), PlayerPrefs.GetString("stringGem", ""));
		Assert.Equal("56", SharData.Decrypt(PlayerPrefs.GetString("stringGold", ""), Key));
	}

	[Fact]
	public void AccountSaveComesBack()
	{
		SharData sd = SharData.instance;
		sd.bejewrdCount = 7;
		sd.goldCount = 300;
		sd.characterLock = 5;
		sd.weaponLock = 3;
		sd.isgameLoad = 1;
		sd.introMovie = 0;
		sd.SaveBejewered();
		// isgameLoad is saved as a plain int under isgameLoadnew.
		Assert.Equal(1, PlayerPrefs.GetInt("isgameLoadnew", -1));

		// Quit drops the object but not PlayerPrefs, so LoadBejererd on the new instance reads
		// back the saved values.
		Engine.Quit();
		sd = SharData.instance;
		sd.LoadBejererd();
		Assert.Equal(new[] { 7, 300, 5, 3, 1, 0 },
			new[] { sd.bejewrdCount, sd.goldCount, sd.characterLock, sd.weaponLock, sd.isgameLoad, sd.introMovie });
	}

	[Fact]
	public void VersionOneSaveMigratesOnce()
	{
		// A version 1 save keeps the gem count as a plain int and the gold encrypted.
		PlayerPrefs.SetInt("version", 1);
		PlayerPrefs.SetInt("bejewrdCount", 30);
		PlayerPrefs.SetInt("isgameLoadnew", 1);
		PlayerPrefs.SetString("stringGold", SharData.Encrypt("10", Key));
		SharData sd = SharData.instance;

		sd.LoadBejererd();
		Assert.Equal(30, sd.bejewrdCount);
		// Loading migrates the save: the 30 gems are kept and rewritten encrypted, the stored gold
		// of 10 becomes 60, isgameLoad is reset to 0 and the version becomes 2.
		Assert.Equal(60, sd.goldCount);
		Assert.Equal(0, sd.isgameLoad);
		Assert.Equal(2, PlayerPrefs.GetInt("version", 0));
		Assert.Equal(SharData.Encrypt("30", Key), PlayerPrefs.GetString("stringGem", ""));

		// A second load must not migrate again, so gold stays 60.
		sd.LoadBejererd();
		Assert.Equal(60, sd.goldCount);
	}

	[Fact]
	public void BitAndWordHelpersGiveTheirCommentedValues()
	{
		SharData sd = SharData.instance;
		// 0x00050003 has high word 5 and low word 3, and -1 gives a high word of 0xffff with no
		// sign extension. MAKEPARAM(3, 5) puts the second argument high: 5 × 65536 + 3 = 327683. 5
		// is binary 101, so bit 2 is set and bit 1 is clear. Setting bit 0 of 4 gives 5, and
		// clearing bit 2 of 5 gives 1.
		Assert.Equal(5, sd.HiWord(0x00050003));
		Assert.Equal(3, sd.LoWord(0x00050003));
		Assert.Equal(0xffff, sd.HiWord(-1));
		Assert.Equal(327683, sd.MAKEPARAM(3, 5));
		Assert.True(sd.GetBitData(5, 2));
		Assert.False(sd.GetBitData(5, 1));
		Assert.Equal(5, sd.SetBitData(4, 0, true));
		Assert.Equal(1, sd.SetBitData(5, 2, false));
	}

	[Fact]
	public void StartSignsInAndReadsScoresThatASubmitUpdates()
	{
		SharData sd = SharData.instance;
		// maxRank is set to -1 so that reading 0 after the first frame shows the scores were
		// loaded after sign-in.
		sd.maxRank = -1;
		Engine.Frame(0.02f);
		Assert.True(Social.localUser.authenticated);
		Assert.Equal(new long[] { 0, 0, 0, 0 }, new[] { sd.maxScore, sd.maxRank, sd.wmaxScore, sd.wmaxRank });

		// With no other scores, the submitted 120 becomes the best score at rank 1 in both pairs.
		sd.SubmitScore(120);
		Assert.Equal(new long[] { 120, 1, 120, 1 }, new[] { sd.maxScore, sd.maxRank, sd.wmaxScore, sd.wmaxRank });

		StringWriter shown = new StringWriter();
		TextWriter console = System.Console.Out;
		// Console output is captured to read what OpenUI shows, and the console is restored before
		// the assert.
		System.Console.SetOut(shown);
		sd.OpenUI();
		System.Console.SetOut(console);
		Assert.Contains("LEADERBOARD_ID_PLACEHOLDER: LocalPlayer 120", shown.ToString());
	}

	[Fact]
	public void FailedSignInLoadsNoScores()
	{
		// failSignIn is static and SceneTest does not reset it, so the finally block clears it for
		// the other tests.
		PlayGamesPlatform.failSignIn = true;
		try
		{
			SharData sd = SharData.instance;
			sd.maxScore = -1;
			// Two frames give the failed sign-in time to report. maxScore keeps -1 because no
			// scores are read.
			Engine.Frame(0.02f);
			Engine.Frame(0.02f);
			Assert.False(Social.localUser.authenticated);
			Assert.Equal(-1, sd.maxScore);
		}
		finally
		{
			PlayGamesPlatform.failSignIn = false;
		}
	}
}
