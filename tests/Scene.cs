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
        // Every object tagged "Player" gets KeepLives, so a test's lives outlast the game state
        // the player reads in its Start.
        if (tag == "Player") go.AddComponent<KeepLives>();
        return go;
    }

    // A player takes a new game's lives from the game state in its Start: the lives a test gives it stand again
    // before the first frame's physics.
    class KeepLives : MonoBehaviour
    {
        int life;
        /// <summary>
        /// Takes the lives the test assigned. FixedUpdate writes them back once and then removes
        /// the component, so later changes made by the game stand.
        /// </summary>
        void Start() { if (GetComponent<PlayerBase>() != null) life = GetComponent<PlayerBase>().life; }
        void FixedUpdate() { if (GetComponent<PlayerBase>() != null) GetComponent<PlayerBase>().life = life; Destroy(this); }
    }

    protected static T Box<T>(GameObject go, float width = 1f, float height = 1f, bool trigger = true) where T : Collider2D
    {
        T c = go.AddComponent<T>();
        c.isTrigger = trigger;
        // Only box colliders get a size here. Callers set a circle's radius themselves.
        if (c is BoxCollider2D box) box.size = new Vector2(width, height);
        return c;
    }

    /// <summary>
    /// Matches whole names only, so spawned prefabs are counted through their "(Clone)" names.
    /// </summary>
    protected static int Count(string name) { return System.Array.FindAll(Object.FindObjectsOfType<Transform>(), t => t.name == name).Length; }

    // A player as the stage holds it, standing still, with 5 lives.
    protected static Player P1(float x, float y = 0f)
    {
        GameObject go = Make("Player", new Vector3(x, y, 0f), "Player");
        // Zero gravity keeps the player where the test puts it.
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        Box<BoxCollider2D>(go);
        Player p = go.AddComponent<Player>();
        p.life = 5;
        return p;
    }

    protected static Player2P P2(float x, float y = 0f)
    {
        GameObject go = Make("Player2P", new Vector3(x, y, 0f), "Player");
        go.AddComponent<Rigidbody2D>().gravityScale = 0f;
        Box<BoxCollider2D>(go);
        Player2P p = go.AddComponent<Player2P>();
        p.life = 5;
        return p;
    }

    // A scene object whose own logic is not under test: found, and sent trigger messages, but not run.
    protected static T Off<T>(GameObject go) where T : Behaviour
    {
        T c = go.AddComponent<T>();
        c.enabled = false;
        return c;
    }

    protected static void Tap(KeyCode key)
    {
        // The key is held for exactly one Step and released before the next.
        Engine.Press(key);
        Engine.Step();
        Engine.Release(key);
    }
}
