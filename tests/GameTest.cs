using System;
using UnityEngine;
using UnityEngine.AI;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine and no saved values, builds its scene with the real
/// scripts, runs the loop and checks the result; no script may log an error or throw.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected GameTest()
    {
        UnityHost.Reset();
        PlayerPrefs.DeleteAll();
        MainMenuController.selectionshow = false;
        MainMenuController.ShowRateUs = true;
    }

    public void Dispose()
    {
        Assert.Empty(UnityHost.Errors);
        UnityHost.Reset();
    }

    protected static void Load(int buildIndex, Action build)
    {
        UnityHost.RegisterScene(buildIndex, build);
        UnityHost.LoadScene(buildIndex);
    }

    protected static void Run(float seconds) => UnityHost.Run(seconds);
    protected static void Step() => UnityHost.Step();
    protected static GameObject Find(string name) => GameObject.Find(name);
    protected static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    /// <summary>The start's level with the test's own objects, woken together as a scene load does; time runs as after ResumeGame.</summary>
    protected static void Level(Action extra = null)
    {
        Load(1, () =>
        {
            Scenes.Level();
            extra?.Invoke();
        });
        Step();
        Get<UIController>("UIController").ResumeGame();
    }

    protected static GameManager Gm => Get<GameManager>("GameManager");

    protected static GameObject Make(string name, Vector3 position = default, string tag = "Untagged", GameObject parent = null)
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.parent = parent?.transform;
        go.transform.localPosition = position;
        return go;
    }

    protected static T Trigger<T>(GameObject go, float size) where T : Component
    {
        var box = go.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(size, size, size);
        return go.AddComponent<T>();
    }

    /// <summary>A pedestrian as a level holds one.</summary>
    protected static NPCScript Npc(string name, Vector3 position)
    {
        GameObject npc = Make(name, position, "NPC");
        npc.AddComponent<Rigidbody>().isKinematic = true;
        npc.AddComponent<CapsuleCollider>().center = new Vector3(0, 1, 0);
        npc.AddComponent<Animator>();
        npc.AddComponent<HealthManager>();
        npc.AddComponent<NavMeshAgent>();
        npc.AddComponent<AICharacterControl>();
        var script = npc.AddComponent<NPCScript>();
        script.gameManager = Gm;
        script.bloodParticle = Make(name + "Blood");
        script.bloodParticle.SetActive(false);
        return script;
    }
}
