using System.Linq;
using EngineHost;
using UnityEngine;

/// <summary>
/// Runs each test on the start's scenes, from a clean engine.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Engine.Reset();
        Scenes.Register();
    }

    protected static GameObject Find(string name)
    {
        return Engine.Objects.First(o => o.name == name);
    }

    protected static T Get<T>() where T : Object
    {
        return (T)Engine.FindObjectOfType(typeof(T));
    }

    protected static int Loads(string sceneName)
    {
        return Engine.Printed.Count(l => l == "Loading scene " + sceneName);
    }
}
