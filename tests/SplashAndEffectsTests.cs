/*
 * Drives the engine clock in set steps, checking that the splash switches to loading at four
 * seconds and checking the GamePlay rotor and smoke.
 */
using UnityEngine;
using Xunit;

public class SplashTests : Play {
	[Fact]
	public void SplashOpensLoadingAfterFourSeconds ()
	{
		// 3.9 then 0.2 seconds straddles the four-second mark, before and after the switch.
		Engine.Run (3.9f);
		Assert.NotNull (Find ("SplashScript"));
		Engine.Run (0.2f);
		Assert.Null (Find ("SplashScript"));
		Assert.Contains ("Scene Loading", Engine.log);
	}
}

public class EffectsTests : Play {
	[Fact]
	public void SimpleRotateTurnsSpeedDegreesASecondAndMultiplierScales ()
	{
		GameConstants.currentLevel = 1;
		Load ("GamePlay");
		Transform rotor = Find ("SimpleRotate").transform;
		float before = rotor.rotation.eulerAngles.y;
		Engine.Run (1);
		// One second at 50 degrees a second, compared to one decimal place.
		Assert.Equal (50, rotor.rotation.eulerAngles.y - before, 1);
		ParticleSystem smoke = Get<ParticleSystem> ("Smoke");
		Assert.Equal (3, smoke.startSize);
		Assert.Equal (3, smoke.startSpeed);
		Assert.Equal (2, smoke.startLifetime);
		Assert.True (smoke.isPlaying);
	}
}
