/*
 * Tests the in-process engine's library helpers on small hand-built scenes: transform axis
 * setters, parenting, object pooling, a falling body, a hinged body, animation under a zero time
 * scale and saved music and effect settings. Every test starts with EngineFixture.Fresh, which
 * resets the engine and points its save paths at a new temporary folder, so no test sees another's
 * objects or saves. The "Engine" collection makes xunit run these tests one at a time with the
 * other engine tests.
 */
using System.Collections;
using System.Reflection;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class EngineLibraryTests
{
    [Fact]
    public void CSTransformSettersKeepTheOtherAxes()
    {
        EngineFixture.Fresh();
        Transform parent = new GameObject("parent").transform;
        // The parent's scale of 2 on x and y makes world and local coordinates differ, which the
        // SetPositionX checks below depend on.
        parent.localScale = new Vector3(2f, 2f, 1f);
        Transform t = new GameObject("t").transform;
        t.parent = parent;
        t.localPosition = new Vector3(1f, 2f, 3f);
        t.SetLocalPositionY(5f);
        Assert.Equal(new Vector3(1f, 5f, 3f), t.localPosition);
        // Setting world x to 10 leaves world y at 2 × 5 = 10 and z at 3, because the parent's z
        // scale is 1; in local space that is (10 / 2, 5, 3) = (5, 5, 3).
        t.SetPositionX(10f);
        Assert.Equal(new Vector3(10f, 10f, 3f), t.position);
        Assert.Equal(new Vector3(5f, 5f, 3f), t.localPosition);
        // A z angle of -10 reads back as 350, so the angles come back in the 0 to 360 range, and
        // setting x to 0 afterwards must leave z alone.
        t.SetLocalEulerAnglesZ(-10f);
        t.SetLocalEulerAnglesX(0f);
        Assert.Equal(350f, t.localEulerAngles.z, 3);
    }

    [Fact]
    public void UtilitySetParentKeepsOrClearsTheLocalPose()
    {
        EngineFixture.Fresh();
        Transform parent = new GameObject("parent").transform;
        parent.position = new Vector3(4f, 0f, 0f);
        GameObject kept = new GameObject("kept");
        kept.transform.localPosition = new Vector3(1f, 1f, 0f);
        // With false, the local position (1, 1, 0) is kept and offset by the parent's (4, 0, 0),
        // giving world (5, 1, 0).
        Utility.SetParent(kept, parent, false);
        Assert.Equal(new Vector3(5f, 1f, 0f), kept.transform.position);
        // CreateObject must place the new child at the parent's origin with unit scale.
        GameObject made = Utility.CreateObject("made", parent);
        Assert.Equal(parent.position, made.transform.position);
        Assert.Equal(Vector3.one, made.transform.localScale);
    }

    public class Counter : MonoBehaviour
    {
        /// <summary>
        /// Counts OnEnable calls, so the test can tell that a reused copy was enabled a second
        /// time.
        /// </summary>
        public int enables;
        void OnEnable() { enables++; }
    }

    [Fact]
    public void PoolReusesARecycledCopyAndEnablesItAgain()
    {
        EngineFixture.Fresh();
        Counter prefab = null;
        // The prefab is assigned inside the lambda, so it can only be read once Engine.Build has
        // run it.
        Engine.Build(() => prefab = Engine.MakePrefab(new GameObject("thing").AddComponent<Counter>()));
        prefab.CreatePool();
        Counter first = prefab.Spawn(new Vector3(1f, 0f, 0f));
        Assert.Equal(1, first.enables);
        // Recycling deactivates the copy and returns it to the pool, so the pool count goes from 0
        // to 1.
        first.Recycle();
        Assert.False(first.gameObject.activeSelf);
        Assert.Equal(1, ObjectPoolExtensions.Count(prefab));
        Counter second = prefab.Spawn(new Vector3(2f, 0f, 0f));
        // The second Spawn returns the same instance, not a new one. It is enabled again (enables
        // 2), moved to x 2, and taken out of the pool (count 0).
        Assert.Same(first, second);
        Assert.Equal(2, second.enables);
        Assert.Equal(2f, second.transform.position.x);
        Assert.Equal(0, ObjectPoolExtensions.Count(prefab));
    }

    [Fact]
    public void AFallingBodyStopsOnAFloorAndFallsThroughATrigger()
    {
        EngineFixture.Fresh();
        GameObject body = new GameObject("body");
        body.transform.position = new Vector3(0f, 2f, 0f);
        body.AddComponent<BoxCollider>();
        Rigidbody rigidbody = body.AddComponent<Rigidbody>();
        BoxCollider floor = new GameObject("floor").AddComponent<BoxCollider>();
        // The floor is 0.2 high around y 0, so its top is at 0.1. The resting height of 0.6 is
        // that top plus half of a unit-high box.
        floor.size = new Vector3(10f, 0.2f, 1f);
        Engine.Run(2f);
        Assert.Equal(0.6f, body.transform.position.y, 2);
        Assert.Equal(0f, rigidbody.velocity.y);
        // Making the floor a trigger ends the contact, so after one more second the body has
        // fallen below y -1.
        floor.isTrigger = true;
        Engine.Run(1f);
        Assert.True(body.transform.position.y < -1f);
    }

    [Fact]
    public void ABodyOnAHingeSwingsAtItsDistance()
    {
        EngineFixture.Fresh();
        // The anchor sits at the origin and the body starts 2 below it, moving sideways at speed
        // 2.
        HingeJoint hinge = new GameObject("anchor").AddComponent<HingeJoint>();
        Rigidbody body = new GameObject("body").AddComponent<Rigidbody>();
        body.transform.position = new Vector3(0f, -2f, 0f);
        body.velocity = new Vector3(2f, 0f, 0f);
        hinge.connectedBody = body;
        Engine.Run(1f);
        // After a second of swinging the body is still at distance 2 from the anchor, and it has
        // swung right past x 0.5.
        Assert.Equal(2f, body.transform.position.magnitude, 2);
        Assert.True(body.transform.position.x > 0.5f);
    }

    public class Player : MonoBehaviour
    {
        public bool ended;
        public IEnumerator Run()
        {
            // ended is set only after the coroutine playing Pause_out has finished.
            yield return StartCoroutine(animation.Play("Pause_out", false));
            ended = true;
        }
    }

    [Fact]
    public void AnimationIgnoringTimeScaleEndsWhilePaused()
    {
        EngineFixture.Fresh();
        GameObject go = new GameObject("pause");
        go.AddComponent<Animation>().AddClip(new AnimationClip("Pause_out", 0.5f), "Pause_out");
        Player player = go.AddComponent<Player>();
        // With the time scale at 0, the 0.5-second clip still ends between 0.4 and 0.6 seconds of
        // run time, so it runs on unscaled time.
        Time.timeScale = 0f;
        player.StartCoroutine(player.Run());
        Engine.Run(0.4f);
        Assert.False(player.ended);
        Engine.Run(0.2f);
        Assert.True(player.ended);
        Assert.False(go.animation.isPlaying);
    }

    [Fact]
    public void MusicAndEffectSettingsFlipSaveMuteAndComeBack()
    {
        string data = EngineFixture.Fresh();
        // Clears PlayerPrefsController's private static instance through reflection, so the next
        // Instance call does not reuse a controller from an earlier test.
        typeof(PlayerPrefsController).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        new GameObject("Main Camera").tag = "MainCamera";
        BackgroundMusicController music = BackgroundMusicController.Instance;
        EffectMusicController effects = EffectMusicController.Instance;
        music.Play(new AudioClip("BGM", 10f));
        // Music plays at 0.8 while its setting is on. Flipping the setting off drops it to 0, and
        // flipping it back on restores 0.8.
        Assert.Equal(0.8f, music.audio.volume);

        PlayerPrefsController.Instance.ChangeBgMusicState();
        PlayerPrefsController.Instance.ChangeSoundEffectState();
        Assert.Equal(0f, music.audio.volume);
        Assert.Equal(0f, effects.GetComponent<AudioSource>().volume);
        Assert.Equal((int)AudioState.turnOff, PlayerPrefs.GetInt("Game_BGMusicState"));

        // Re-pointing the engine at the same folder and clearing the instance again leaves the
        // saved prefs as the only source, so the turnOff reads below prove the flips were saved.
        Engine.SetPaths(data, data, data);
        typeof(PlayerPrefsController).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Assert.Equal(AudioState.turnOff, PlayerPrefsController.Instance.bgMusicState);
        Assert.Equal(AudioState.turnOff, PlayerPrefsController.Instance.soundEffectState);
        PlayerPrefsController.Instance.ChangeBgMusicState();
        PlayerPrefsController.Instance.ChangeSoundEffectState();
        Assert.Equal(0.8f, music.audio.volume);
        Assert.Equal(0.8f, effects.GetComponent<AudioSource>().volume);
    }
}
