/*
 * Each test builds bare GameObjects, adds one game script and the components it reaches, then
 * drives it by calling its methods or running engine frames and checks what the stubs recorded.
 * The assembly attribute runs the tests one at a time, because they all work on the one Engine
 * reached through static calls.
 */
using EngineHost;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The scripts that need no whole scene, each on just the objects it reaches.
/// </summary>
public class ComponentTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so every test starts from a reset engine.
    /// </summary>
    public ComponentTests()
    {
        Engine.Reset();
    }

    [Fact]
    public void SoundManagerSwitchesTheCameraAudioAndPlaysTheHorn()
    {
        SoundManager sound = new GameObject("SoundManager").AddComponent<SoundManager>();
        sound.RccCam = new GameObject("Rcccam");
        AudioSource camAudio = sound.RccCam.AddComponent<AudioSource>();
        sound.Horn = new GameObject("Horn");
        AudioSource horn = sound.Horn.AddComponent<AudioSource>();
        sound.hornsound = new AudioClip { name = "horn" };

        sound.soundoff();
        Assert.False(camAudio.enabled);
        sound.soundon();
        Assert.True(camAudio.enabled);
        sound.hornsounds();
        // Comparing the array with the played list checks both order and count, so the horn clip
        // was played exactly once.
        Assert.Equal(new[] { sound.hornsound }, horn.played);
    }

    [Fact]
    public void SteeringWheelTurnsAboutZAgainstTheHorizontalInput()
    {
        GameObject wheel = new GameObject("Steering");
        wheel.AddComponent<SteeringWheel>();
        Engine.SetAxis("Horizontal", 1);
        Engine.RunSeconds(1);
        // 355 is the wrapped form of -5, since Wrap adds 360 to a negative angle, so one second of
        // full positive input turns the wheel 5 degrees the opposite way; two decimal places
        // absorb frame rounding.
        Assert.Equal(355f, wheel.transform.rotation.eulerAngles.z, 2);
    }

    [Fact]
    public void StretcherHelperPutsHandsOnTargetsOnlyWhileIkIsActive()
    {
        GameObject steacher = new GameObject("Steacher");
        Animator animator = steacher.AddComponent<Animator>();
        SteacherWithHelper helper = steacher.AddComponent<SteacherWithHelper>();
        helper.rightHandObj = new GameObject("Right").transform;
        helper.rightHandObj.position = new Vector3(1, 2, 3);
        helper.leftHandObj = new GameObject("Left").transform;
        helper.leftHandObj.rotation = Quaternion.Euler(0, 90, 0);
        helper.lookObj = new GameObject("Look").transform;
        helper.lookObj.position = new Vector3(4, 5, 6);
        helper.ikActive = true;

        Engine.RunFrame();
        Assert.Equal(1, animator.GetIKPositionWeight(AvatarIKGoal.RightHand));
        Assert.Equal(1, animator.GetIKRotationWeight(AvatarIKGoal.LeftHand));
        Assert.Equal(2, animator.GetIKPosition(AvatarIKGoal.RightHand).y);
        Assert.Equal(90, animator.GetIKRotation(AvatarIKGoal.LeftHand).eulerAngles.y);
        Assert.Equal(1, animator.lookAtWeight);
        Assert.Equal(6, animator.lookAtPosition.z);

        helper.ikActive = false;
        Engine.RunFrame();
        Assert.Equal(0, animator.GetIKPositionWeight(AvatarIKGoal.RightHand));
        Assert.Equal(0, animator.GetIKRotationWeight(AvatarIKGoal.LeftHand));
        Assert.Equal(0, animator.lookAtWeight);
    }
}
