using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in holds one scene per process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the start's scene anew, with a data folder of the test's own.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected const float Dt = GameScene.FrameTime;
    protected readonly string Folder = Directory.CreateTempSubdirectory("zms-test").FullName;
    protected GameScene Scene;

    protected SceneTest()
    {
        Application.persistentDataPath = Folder;
        Scene = GameScene.Load();
        Engine.Frame(Dt);
    }

    public void Dispose()
    {
        Directory.Delete(Folder, true);
    }

    protected PlayerMovement Ship => Scene.Player.GetComponent<PlayerMovement>();
    protected Score Score => Scene.GameManager.GetComponent<Score>();

    protected T Of<T>(GameObject go)
    {
        return go.GetComponent<T>();
    }

    /// <summary>
    /// A finger on the screen over a world point, as the touch screen reports it.
    /// </summary>
    protected static Touch Finger(int id, TouchPhase phase, Vector3 world)
    {
        return new Touch { fingerId = id, phase = phase, position = Camera.main.WorldToScreenPoint(world) };
    }

    protected void RunUntil(Func<bool> done, float maxSeconds = 10)
    {
        for (float t = 0; !done(); t += Dt)
        {
            Assert.True(t < maxSeconds, "timed out");
            Engine.Frame(Dt);
        }
    }

    /// <summary>
    /// A second body, a small trigger, enters what stands at that object for one frame.
    /// </summary>
    protected void Visit(GameObject at)
    {
        var visitor = new GameObject("Visitor");
        visitor.AddComponent<Rigidbody2D>();
        var circle = visitor.AddComponent<CircleCollider2D>();
        circle.radius = 0.1f;
        circle.isTrigger = true;
        visitor.transform.position = at.transform.position;
        Engine.Frame(Dt);
        UnityEngine.Object.Destroy(visitor);
    }

    /// <summary>
    /// Flies into the planet on the path and waits until the menu is up.
    /// </summary>
    protected void CrashAndWaitForMenu()
    {
        RunUntil(() => Scene.ShipMenu.activeSelf);
        Engine.Frame(Dt);
    }
}
