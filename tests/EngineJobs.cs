using UnityEngine;
using UnityStandardAssets.Effects;
using Xunit;

public class SplashTests : Play {
	[Fact]
	public void SplashOpensLoadingAfterFourSeconds ()
	{
		Engine.Run (3.9f);
		Assert.NotNull (Find ("SplashScript"));
		Engine.Run (0.2f);
		Assert.Null (Find ("SplashScript"));
		Assert.Contains ("Scene Loading", Engine.log);
	}
}

public class EffectsTests : Play {
	[Fact]
	public void SimpleRotateTurnsSpeedDegreesASecond ()
	{
		var rotate = new GameObject ("Rotor").AddComponent<SimpleRotate> ();
		Engine.Run (1);
		Assert.Equal (50, rotate.transform.rotation.eulerAngles.y, 1);
	}

	[Fact]
	public void ParticleSystemMultiplierScalesAndRestarts ()
	{
		var effect = new GameObject ("Effect");
		var system = new GameObject ("Sparks").AddComponent<ParticleSystem> ();
		system.transform.SetParent (effect.transform);
		effect.AddComponent<ParticleSystemMultiplier> ().multiplier = 3;
		Engine.Frame ();
		Assert.Equal (3, system.startSize);
		Assert.Equal (3, system.startSpeed);
		Assert.Equal (2, system.startLifetime);
		Assert.True (system.isPlaying);
	}
}
