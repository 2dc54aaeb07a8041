/*
 * Puts a walker on a floor in a built level and drives joystick, buttons and time to check
 * movement, jumping, stamina and the footstep and landing clips. It also checks that camera shake
 * offsets and restores the camera, and that the stage follows the player. Walker runs a frame
 * before returning so the walker has started on the floor before a test acts.
 */
using UnityEngine;
using Xunit;

// Walking, camera shake and the player stage.
public class PlayerTests : SceneTest {

	/// <summary>
	/// The floor sits at y -0.5. The walker is added to ThePlayer in the Dungeon and to ThePlayer02
	/// in any other scene, so the helper fits both player rigs.
	/// </summary>
	static FPSWalkerEnhanced Walker (string scene, int level) {
		FPSWalkerEnhanced walker = null;
		Level(scene, level, () => {
			Rig.Floor(new Vector3(0f, -0.5f, 0f));
			walker = Rig.Add<FPSWalkerEnhanced>(GameObject.Find(scene == "Dungeon" ? "ThePlayer" : "ThePlayer02"));
		});
		Host.Frame();
		return walker;
	}

	/// <summary>
	/// A forward stick of (0, 1) moves the body about 1 unit along z in 1 s while y stays at 1,
	/// with the walk animation and stone steps. One held Jump plays the sound, counts totalJump,
	/// lifts the body above 1.1, and lands back at 1 within 1 s.
	/// </summary>
	[Fact]
	public void JoystickWalksTheBodyWithFootstepsAndJumpCounts () {
		FPSWalkerEnhanced walker = Walker("Dungeon", 1);
		Transform body = walker.transform;
		Assert.Equal(1f, body.position.y, 3);
		VirtualJoystickRegion.VJRnormals = new Vector2(0f, 1f);
		Host.Run(1f);
		Assert.Equal(1f, body.position.z, 1);
		Assert.Equal(1f, body.position.y, 3);
		Assert.True(Camera.main.GetComponent<Animation>().IsPlaying("player-walk"));
		AudioSource steps = body.GetComponent<AudioSource>();
		Assert.True(steps.isPlaying);
		Assert.Equal("footstepsStone", steps.clip.name);

		Host.HoldButton("Jump");
		Host.Frame();
		Host.ReleaseButton("Jump");
		Assert.Contains("jump", Host.sounds);
		Assert.Equal(1, PlayerPrefs.GetInt("totalJump"));
		Assert.True(body.position.y > 1.1f);
		Host.Run(1f);
		Assert.Equal(1f, body.position.y, 3);
		Assert.Contains("jumpLand", Host.sounds);
	}

	/// <summary>
	/// Auto-run gives run speed and a step pitch of 2. Breath runs out between 12.4 and 12.6 s of
	/// running, with a heart shock, near-full fade, stamina goal and walk speed. After 20.2 s of
	/// rest it runs again, and 12.6 s later it is out of breath a second time while the goal is
	/// cleared.
	/// </summary>
	[Fact]
	public void RunningDrainsStaminaUntilOutOfBreathThenItRefills () {
		FPSWalkerEnhanced walker = Walker("Dungeon", 1);
		Host.HoldButton("AutoRun");
		Host.Run(1f);
		Assert.Equal(walker.runSpeed, walker.speed);
		Assert.Equal(2f, walker.GetComponent<AudioSource>().pitch);
		Host.Run(11.4f);
		Assert.Equal(0, PlayerPrefs.GetInt("totalBreath"));
		Host.Run(0.2f);
		Assert.Equal(1, PlayerPrefs.GetInt("totalBreath"));
		Assert.True(HeartRate.heartShock);
		Assert.InRange(GameObject.Find("CameraFade").GetComponent<CameraFade>().alpha, 0.9f, 1f);
		Assert.Equal("Don't forget to save your stamina", Goal);
		Assert.Equal(walker.walkSpeed, walker.speed);
		Host.Run(20.2f);
		Assert.Equal(walker.runSpeed, walker.speed);
		Host.Run(12.6f);
		Assert.Equal(2, PlayerPrefs.GetInt("totalBreath"));
		Assert.Equal("", Goal);
	}

	/// <summary>
	/// The surface column names a bool field of Interactions that the test sets by reflection, and
	/// an empty value leaves every field untouched.
	/// </summary>
	[Theory]
	[InlineData("Dungeon", 2, "", "footstepsStone")]
	[InlineData("Dungeon", 5, "", "footstepsCarpet")]
	[InlineData("Dungeon", 7, "", "footstepsMetal")]
	[InlineData("Dungeon", 2, "onElevator", "footstepsMetal")]
	[InlineData("Dungeon", 2, "onFenceSteam", "footstepsMetal")]
	[InlineData("Main", 2, "", "footstepsCarpet")]
	[InlineData("End", 8, "onGrass", "footstepsGrass")]
	[InlineData("End", 8, "", "footstepsStone")]
	public void FootstepsSoundOfTheSceneLevelAndSurface (string scene, int level, string surface, string clip) {
		FPSWalkerEnhanced walker = Walker(scene, level);
		Interactions interactions = walker.GetComponent<Interactions>();
		if (surface != "") typeof(Interactions).GetField(surface).SetValue(interactions, true);
		Host.Frame();
		Assert.Equal(clip, walker.GetComponent<AudioSource>().clip.name);
	}

	/// <summary>
	/// A drop in the End scene lands on stone, and in water it plays the water landing instead of
	/// the plain one.
	/// </summary>
	[Fact]
	public void LandingSoundsByScene () {
		FPSWalkerEnhanced walker = Walker("End", 8);
		walker.transform.position = new Vector3(0f, 2f, 0f);
		Host.Run(1f);
		Assert.Contains("jumpLandStone", Host.sounds);

		walker = Walker("Dungeon", 1);
		walker.inWater = true;
		walker.transform.position = new Vector3(0f, 2f, 0f);
		Host.Run(1f);
		Assert.Contains("jumpLandWater", Host.sounds);
		Assert.DoesNotContain("jumpLand", Host.sounds);
	}

	/// <summary>
	/// The trigger callbacks are sent by hand with a collider named Stairs Border. While onStairs
	/// is set, a drop lands without the plain landing sound.
	/// </summary>
	[Fact]
	public void StairsBorderSetsOnStairsAndSilencesTheLanding () {
		FPSWalkerEnhanced walker = Walker("Dungeon", 1);
		Collider stairs = Rig.Make("Stairs Border", null, typeof(BoxCollider)).GetComponent<Collider>();
		walker.gameObject.SendMessage("OnTriggerStay", stairs);
		Assert.True(walker.onStairs);
		walker.transform.position = new Vector3(0f, 2f, 0f);
		Host.Run(1f);
		Assert.DoesNotContain("jumpLand", Host.sounds);
		walker.gameObject.SendMessage("OnTriggerExit", stairs);
		Assert.False(walker.onStairs);
	}

	/// <summary>
	/// The stage takes the player's x and z but keeps its own y, giving (2, -3, 5). During a shake
	/// of amount 0.05 the camera offset stays within 0.05 and its animation is off. After 0.1 s it
	/// is back at rest with the animation on.
	/// </summary>
	[Fact]
	public void ShakeOffsetsTheCameraThenReturnsAndTheStageFollows () {
		Scene("Dungeon", () => {
			Rig.Player().transform.position = new Vector3(2f, 1f, 5f);
			Rig.Make("Stage", null, typeof(PlayerStage)).transform.position = new Vector3(0f, -3f, 0f);
		});
		Host.Frame();
		Assert.Equal(new Vector3(2f, -3f, 5f), GameObject.Find("Stage").transform.position);
		Shake shake = Camera.main.GetComponent<Shake>();
		Vector3 rest = Camera.main.transform.localPosition;
		shake.shakeAmount = 0.05f;
		shake.shake = 0.1f;
		Host.Frame();
		float offset = Vector3.Distance(rest, Camera.main.transform.localPosition);
		Assert.InRange(offset, 0.0001f, 0.05f);
		Assert.False(Camera.main.GetComponent<Animation>().enabled);
		Host.Run(0.1f);
		Assert.Equal(rest, Camera.main.transform.localPosition);
		Assert.True(Camera.main.GetComponent<Animation>().enabled);
	}
}
