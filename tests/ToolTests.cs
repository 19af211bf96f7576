/*
 * Tests small standalone tools: an object pool, a screenshot key, a scene checker that sorts child
 * objects by collider setup, and a pedestrian crossing trigger. The first three load a scene with
 * one extra object built by a callback and use Step to let the component run before asserting on
 * its fields or on files. The last test works on a bare object without loading a scene.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ToolTests : GameTest
{
    [Fact]
    public void J27_ThePoolHandsOutInactiveClonesAndRefillsDestroyedOnes()
    {
        Load(1, () => Make("Pool").AddComponent<Pool>());
        var pool = Get<Pool>("Pool");
        GameObject bullet = Make("Bullet");
        bullet.AddComponent<Animator>();
        // The pool holds two clones of the template. Each GetObject hands out an inactive clone
        // and activates it.
        pool.CreatePool(bullet, 2);
        GameObject first = pool.GetObject(), second = pool.GetObject();
        Assert.True(first.activeSelf && second.activeSelf);
        Assert.NotSame(first, second);
        // Changing one clone's animator leaves the other clone and the template untouched, so the
        // clones are independent objects.
        first.GetComponent<Animator>().SetBool("Hit", true);
        Assert.False(second.GetComponent<Animator>().GetBool("Hit"));
        Assert.False(bullet.GetComponent<Animator>().GetBool("Hit"));
        // With both clones handed out, a third request gets null.
        Assert.Null(pool.GetObject());
        Object.Destroy(first);
        Step();
        // After a clone is destroyed, the first request still returns null and the next one
        // returns a fresh clone.
        Assert.Null(pool.GetObject());
        GameObject refilled = pool.GetObject();
        Assert.Equal("Bullet(Clone)", refilled.name);
        Assert.True(refilled.activeSelf);
    }

    [Fact]
    public void J28_KSavesNumberedScreenshotsAcrossRuns()
    {
        // Leftover files are removed so the existence checks reflect only this run.
        File.Delete("Screenshot1.png");
        File.Delete("Screenshot2.png");
        Load(1, () => Make("Camera").AddComponent<CaptureScreen>());
        Step();
        UnityHost.PressKey(KeyCode.K);
        Step();
        Assert.True(File.Exists("Screenshot1.png"));
        // PlayerPrefs "Screenshot" holds the next number, 2 after one capture, so a reloaded scene
        // continues the numbering with Screenshot2.png.
        Assert.Equal(2, PlayerPrefs.GetInt("Screenshot"));
        Load(1, () => Make("Camera").AddComponent<CaptureScreen>());
        Step();
        UnityHost.PressKey(KeyCode.K);
        Step();
        Assert.True(File.Exists("Screenshot2.png"));
        File.Delete("Screenshot1.png");
        File.Delete("Screenshot2.png");
    }

    [Fact]
    public void J29_TheSceneCheckListsDoubleCollidersBareMeshesAndMeshColliders()
    {
        GetChildrenWithDuplicateComponents check = null;
        Load(1, () =>
        {
            GameObject city = Make("City");
            GameObject doubled = Make("Doubled", parent: city);
            doubled.AddComponent<BoxCollider>();
            doubled.AddComponent<BoxCollider>();
            Make("Bare", parent: city).AddComponent<MeshRenderer>();
            // A disabled renderer is not counted, so only "Bare" is listed as a mesh without a
            // collider.
            Make("Hidden", parent: city).AddComponent<MeshRenderer>().enabled = false;
            Make("Solid", parent: city).AddComponent<MeshRenderer>();
            Find("Solid").AddComponent<MeshCollider>();
            check = Make("Check").AddComponent<GetChildrenWithDuplicateComponents>();
            check.parentObject = city;
        });
        Step();
        Assert.Equal("Doubled", Assert.Single(check.objectsWithDoubleColliders).name);
        Assert.Equal("Bare", Assert.Single(check.objects_WithNoCollider_WithMesh).name);
        Assert.Equal("Solid", Assert.Single(check.objects_WithMeshColliders).name);
        // The count field matches the one object with two box colliders.
        Assert.Equal(1, check.objectsWithDoubleColliders_No);
    }

    [Fact]
    public void J30_APedestrianVehicleTriggerTakesItsNodeWithoutGravityAsATrigger()
    {
        GameObject crossing = Make("Crossing");
        var node = crossing.AddComponent<PedestrianNode>();
        // The test adds no Rigidbody or BoxCollider itself. Adding the trigger component is
        // expected to find the node and leave a gravity-free body and a trigger box on the object.
        var check = crossing.AddComponent<PedestrianVehicleCheckTrigger>();
        Assert.Same(node, check.m_node);
        Assert.False(crossing.GetComponent<Rigidbody>().useGravity);
        Assert.True(crossing.GetComponent<BoxCollider>().isTrigger);
    }
}
