using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds what a scene or prefab would hold. Each test starts from an empty scene.
public abstract class SceneTest
{
    protected SceneTest() { Engine.Reset(); }

    protected static GameObject Make(string name, Vector3 position = default(Vector3), string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.position = position;
        return go;
    }

    protected static T Box<T>(GameObject go, float width = 1f, float height = 1f, bool trigger = true) where T : Collider2D
    {
        T c = go.AddComponent<T>();
        c.isTrigger = trigger;
        if (c is BoxCollider2D box) box.size = new Vector2(width, height);
        return c;
    }

    protected static int Count(string name) { return System.Array.FindAll(Object.FindObjectsOfType<Transform>(), t => t.name == name).Length; }

    protected static void Tap(KeyCode key)
    {
        Engine.Press(key);
        Engine.Step();
        Engine.Release(key);
    }
}
