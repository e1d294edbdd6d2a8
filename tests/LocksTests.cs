/*
 * Checks the lock table on the Locks component after a boot: which status codes count as locked,
 * how packs and store purchases open planes and environments, what gets written to player prefs,
 * and how LockAll returns the tables to the scene's starting values. Each test boots afresh, so
 * the tables start from the scene's values.
 */
using Launcher;
using UnityEngine;
using Xunit;

// The lock rules that the menus, missions and store rest on, on the Locks object that the first
// scene builds.
public class LocksTests
{
	[Fact]
	public void IsLockedOverTheLockCodes()
	{
		Play.Boot();
		Locks locks = Play.Locks;
		// Of codes 0 to 5, only 0 and 4 read as open. The loop ends with code 5 on plane 3, which
		// counts as the social-page kind and not the video kind.
		for (int code = 0; code <= 5; code++)
		{
			locks.planeLockStatus[3] = code;
			Assert.Equal(code != 0 && code != 4, locks.IsLocked(3));
		}
		Assert.True(locks.IsFacebook(3) && !locks.IsYouTube(3));
		Assert.False(locks.IsEnvLocked(0));
		Assert.True(locks.IsEnvLocked(5));
	}

	[Theory]
	[InlineData(0, 11, 20)]
	[InlineData(1, 21, 30)]
	[InlineData(2, 31, 40)]
	public void UnlockPackOpensItsTenPlanes(int pack, int first, int last)
	{
		Play.Boot();
		Locks locks = Play.Locks;
		locks.unlockPack(pack);
		// Planes 11 to 40 form three packs of ten, and only the chosen pack's range opens. For
		// example, pack 1 opens 21 to 30 and leaves 11 to 20 and 31 to 40 locked.
		for (int i = 11; i <= 40; i++) Assert.Equal(i < first || i > last, locks.IsLocked(i));
		Assert.Equal(0, PlayerPrefs.GetInt("packlock_" + pack, -1));
	}

	[Fact]
	public void SaveToPrefsWritesFourAsOpen()
	{
		Play.Boot();
		Locks locks = Play.Locks;
		// Status 4 is saved as 0. Plane 3 keeps its code 5, and environment 2 stays at 1.
		locks.planeLockStatus[7] = 4;
		locks.SaveToPrefs();
		Assert.Equal(0, PlayerPrefs.GetInt("planelock_7", -1));
		Assert.Equal(5, PlayerPrefs.GetInt("planelock_3", -1));
		Assert.Equal(1, PlayerPrefs.GetInt("environmentlock_2", -1));
	}

	[Fact]
	public void PurchaseSuccessfulUnlocksWhatTheSkuNames()
	{
		Play.Boot();
		Locks locks = Play.Locks;
		locks.PurchaseSuccessful("com.selrolin.airplane.p747");
		Assert.False(locks.IsLocked(12));
		Assert.True(locks.IsLocked(13));
		locks.PurchaseSuccessful("com.selrolin.airplane.storm");
		Assert.False(locks.IsEnvLocked(5));
		Assert.True(locks.IsEnvLocked(4));
		locks.PurchaseSuccessful("com.selrolin.airplane.militarypack");
		Assert.False(locks.IsLocked(31) || locks.IsLocked(40));
		Assert.True(locks.IsLocked(30));
		Play.NoErrors();
	}

	[Fact]
	public void LockAllRestoresTheScenesStates()
	{
		Play.Boot();
		Locks locks = Play.Locks;
		locks.UnlockAll();
		Assert.False(locks.IsLocked(40) || locks.IsEnvLocked(5));
		locks.LockAll();
		// LockAll must restore the exact arrays the scene lays out and delete the saved keys, not
		// just mark entries locked.
		Assert.Equal(Scenes.PlaneLocks(), locks.planeLockStatus);
		Assert.Equal(Scenes.EnvLocks(), locks.envLockStatus);
		Assert.False(PlayerPrefs.HasKey("planelock_40"));
	}
}
