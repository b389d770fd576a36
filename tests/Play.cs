using UnityEngine;
using Xunit;

// The stand-in's host is one global scene, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty scene, with the game's statics as a new level leaves them.</summary>
public abstract class Play : System.IDisposable
{
    protected const string AdMob = "Ad asked for: AdMob interstitial";

    protected Play()
    {
        Scenes.Register();
        Time.timeScale = 1;
        Random.seed = 7;
        Application.platform = RuntimePlatform.WindowsEditor;
        FPSInputController.firstFire = false;
        Gun.gunIsZoomed = false;
        GameController.isGameOver = GameController.isMissionComplete = false;
        PlayerPrefs.SetInt("Level", 0);
        Debug.logged.Clear();
        Host.Build(() => { });
    }

    /// <summary>No script threw: the host logs a script's exception as Unity's console does.</summary>
    public void Dispose() => Assert.DoesNotContain(Debug.logged.Keys, message => message.Contains("Exception in "));

    protected static GameObject Make(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null, string tag = "Untagged") =>
        Scenes.Make(name, x, y, z, parent, tag);

    protected static GameObject Find(string name) => GameObject.Find(name);

    protected static void Fire()
    {
        Input.buttonsDown.Add("Fire1");
        Host.Step();
    }

    /// <summary>Turns the main camera to face an object and keeps looking for some seconds.</summary>
    protected static void Look(string name, float seconds)
    {
        Transform eye = Camera.main.transform;
        eye.rotation = Quaternion.LookRotation(Find(name).transform.position - eye.position);
        Host.Run(seconds);
    }

    protected static void Click(float x, float y)
    {
        GUI.click = new Vector2(x, y);
        Host.Step();
    }

    protected static int Logged(string message) => Debug.logged.TryGetValue(message, out int count) ? count : 0;

    protected static bool Playing(GameObject g, string clip) => g.GetComponent<Animation>().IsPlaying(clip);

    /// <summary>Whether a transform looks along the level direction to a point, within about 3 degrees.</summary>
    protected static bool Faces(Transform t, Vector3 point)
    {
        Vector3 to = point - t.position, forward = t.forward;
        to.y = forward.y = 0;
        return (forward.normalized - to.normalized).magnitude < 0.05f;
    }
}
