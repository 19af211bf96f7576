/*
 * Drives the pedestrian, guard, patrol and vision scripts through scenes built on the stub engine
 * and checks their visible effects. Each test passes Level a lambda that adds its own objects to
 * the level from Scenes.Level and keeps the scripts it needs in locals. It then hits characters
 * directly or moves the player, advances time with Run, and reads state back through Find, Get and
 * Target. Positions are chosen so that the stub's axis-aligned boxes overlap or miss as each step
 * requires.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

public class CharacterTests : GameTest
{
    /// <summary>
    /// Gives the target that the named character's AICharacterControl steers toward. Null means it
    /// has none, as when a patrol has ended or before a pedestrian starts its run.
    /// </summary>
    static Transform Target(string name) => Get<AICharacterControl>(name).target;

    [Fact]
    public void J17_AHitPedestrianAlertsPartnersThenRunsToAGuardAndHandsThePlayerOver()
    {
        // Kept outside the Level lambda because the scene is built only when Level loads it, and
        // the asserts below need this reference.
        NPCScript npc = null;
        Level(() =>
        {
            npc = Npc("Pedestrian", new Vector3(5, 0, -10));
            npc.startAnim = "Talking";
            npc.partners = new[] { Npc("Friend", new Vector3(6, 0, -10)).gameObject, Scenes.Guard("Partner", new Vector3(8, 0, -12), Gm) };
            npc.safePoints = new[] { Scenes.Guard("Post", new Vector3(5, 0, -13), Gm).transform };
        });
        // The startAnim set before the scene woke is expected to be playing already after Level's
        // first step.
        Assert.True(npc.animator.GetCurrentAnimatorStateInfo(0).IsName("Talking"));
        // A hit of 10 with the flag true must leave health at 90 and set this pedestrian
        // panicking. It must also panic the partner pedestrian and make the partner guard detect
        // and target the player.
        npc.GetHit(10, true);
        Assert.Equal(90, npc.GetComponent<HealthManager>().health);
        Assert.True(npc.animator.GetBool("PanicStand"));
        Assert.True(Get<Animator>("Friend").GetBool("PanicStand"));
        Assert.True(Get<EnemyAI>("Partner").playerDetected);
        Assert.Equal("Player", Target("Partner").name);

        // The safe point is picked between 4.9 and 5.1 seconds after the hit: there is still no
        // target after 4.9 s, and the Post guard is the target after 5.1 s.
        Run(4.9f);
        Assert.Null(Target("Pedestrian"));
        Run(0.2f);
        Assert.Equal("Post", Target("Pedestrian").name);
        Assert.False(Get<EnemyAI>("Post").playerDetected);
        // Reaching the Post does not alert it at once. Three more seconds must pass before the
        // Post guard detects and targets the player, and the pedestrian then drops its target.
        Run(3);
        Assert.True(Get<EnemyAI>("Post").playerDetected);
        Assert.Equal("Player", Target("Post").name);
        Assert.Null(Target("Pedestrian"));
    }

    [Fact]
    public void J17_DeathSpawnsEnablesAndDisablesByRuleAndHidesRadarSprites()
    {
        NPCScript npc = null;
        GameObject early = null, counted = null;
        Level(() =>
        {
            npc = Npc("Pedestrian", new Vector3(5, 0, -10));
            // The prefab is disabled, and the spawned copy is found by the "(Clone)" suffix on its
            // name.
            GameObject prefab = Make("Arrow");
            prefab.SetActive(false);
            npc.instantiateObject = new[] { prefab };
            npc.instantiateAfter = new[] { NPCScript.EnableAfter.ThisEnemyKilled };
            (early = Make("AllKilledSign")).SetActive(false);
            (counted = Make("NoKillsSign")).SetActive(false);
            npc.enableObject = new[] { early, counted };
            // The two enable rules differ. AllEnemiesKilled leaves early off, while
            // NumberOfEnemies with a count of 0 in numberOfEnemies2 turns counted on.
            npc.enableAfter = new[] { NPCScript.EnableAfter.AllEnemiesKilled, NPCScript.EnableAfter.NumberOfEnemies };
            npc.numberOfEnemies2 = new[] { 0, 0 };
            npc.disableobject = new[] { Make("Marker") };
            npc.disableAfter = new[] { NPCScript.DisableAfter.ThisEnemyKilledDisableAfter };
            // Only the child named radarSprite is expected to vanish when the pedestrian dies;
            // nameSprite, also a SpriteRenderer child, stays.
            Make("radarSprite", parent: npc.gameObject).AddComponent<SpriteRenderer>();
            Make("nameSprite", parent: npc.gameObject).AddComponent<SpriteRenderer>();
        });
        // A hit of 150 with the second flag false is lethal. Afterwards the pedestrian must be
        // untagged and show the Dead animation, with its script, agent and collider disabled.
        npc.GetHit(150, false);
        Assert.True(npc.isDead);
        Assert.Equal("Untagged", npc.tag);
        Assert.True(npc.animator.GetBool("Dead"));
        // The clone appears at the pedestrian's spot (5, 0, -10), raised by 0.1 on y.
        Assert.Equal(new Vector3(5, 0.1f, -10), Find("Arrow(Clone)").transform.position);
        Assert.False(early.activeSelf);
        Assert.True(counted.activeSelf);
        Assert.Null(Find("Marker"));
        Assert.Null(Find("radarSprite"));
        Assert.NotNull(Find("nameSprite"));
        Assert.False(npc.enabled);
        Assert.False(npc.GetComponent<NavMeshAgent>().enabled);
        Assert.False(npc.GetComponent<CapsuleCollider>().enabled);
    }

    [Fact]
    public void J17_TheCarBombsAndZonesActOnPedestrians()
    {
        Level(() =>
        {
            Npc("Runner", new Vector3(30, 0, 30));
            // The Cousin starts with a non-kinematic body so that the later check can show a zone
            // made it kinematic.
            Npc("Cousin", new Vector3(40, 0, 30)).GetComponent<Rigidbody>().isKinematic = false;
            Npc("Bystander", new Vector3(50, 0, 30));
            Npc("Walker", new Vector3(60, 0, 30));
            // The car is a kinematic trigger box at (30, 0, 40) tagged PlayerCar, a unit box
            // spanning y -0.5 to 0.5. Once moved there, the Runner's capsule box, centred at y 1
            // with height 2, spans y 0 to 2 and so overlaps it.
            GameObject car = Make("TheirCar", new Vector3(30, 0, 40), "PlayerCar");
            car.AddComponent<Rigidbody>().isKinematic = true;
            car.AddComponent<BoxCollider>().isTrigger = true;
            // Each zone is a cube of side 2: Turn, Blast and Siren sit 10 units in z ahead of the
            // Cousin, Bystander and Walker starts, and Bomb marks the Cousin's later teleport.
            Trigger<BombplayerDead>(Make("Bomb", new Vector3(40, 0, 50)), 2);
            var axis = Trigger<Rotate_Axis>(Make("Turn", new Vector3(40, 0, 40)), 2);
            (axis.x, axis.y, axis.z, axis.changeRotation, axis.isNPCAlone) = (0, 90, 0, true, true);
            GameObject blast = Make("Blast", new Vector3(50, 0, 40));
            blast.AddComponent<AudioSource>();
            var color = Trigger<Carcolor>(blast, 2);
            color.CArcolor = Make("Paint", parent: blast);
            color.CArcolor.AddComponent<MeshRenderer>();
            color.explosion = new AudioClip("explosion");
            GameObject siren = Make("Siren", new Vector3(60, 0, 40));
            var audio = Trigger<AudioNPC>(siren, 2);
            audio.helip = siren.AddComponent<AudioSource>();
            audio.helip.enabled = false;
        });
        // This is set on the Cousin only after the scene woke, and the test expects it to be false
        // once the Cousin has been through the zones.
        Get<NPCScript>("Cousin").levelFailIfKilled = true;
        foreach (string n in new[] { "Runner", "Cousin", "Bystander", "Walker" })
            Find(n).transform.position += new Vector3(0, 0, 10);
        Run(0.1f);
        // The Cousin is teleported into the Bomb only after the Turn zone has acted, so it still
        // carries the 90 degree turn about y when it dies there.
        Find("Cousin").transform.position = new Vector3(40, 0, 50);
        Run(0.1f);
        Assert.True(Get<NPCScript>("Runner").isDead);
        Assert.True(Find("Cousin").GetComponent<NPCScript>().isDead);
        Assert.Equal(90, Find("Cousin").transform.localEulerAngles.y, 3);
        Assert.True(Find("Cousin").GetComponent<Rigidbody>().isKinematic);
        Assert.False(Find("Cousin").GetComponent<NPCScript>().levelFailIfKilled);
        Assert.Equal(Color.gray, Get<MeshRenderer>("Paint").material.color);
        Assert.Equal("explosion", Assert.Single(Get<AudioSource>("Blast").played).name);
        Assert.True(Get<AudioSource>("Siren").enabled);
    }

    [Fact]
    public void J18_AGuardAlertsPartnersOnItsFirstHitAndDiesOnce()
    {
        // The extra action gives the level's own Guard a partner guard.
        Level(() => Get<EnemyAI>("Guard").partners = new[] { Scenes.Guard("Partner", new Vector3(-6, 0, 20), Gm) });
        var guard = Get<EnemyAI>("Guard");
        // A first hit of 40 leaves health at 60, sets GetHit and alerts the partner without
        // killing the guard.
        guard.GetHit(40, true);
        Assert.Equal(60, guard.GetComponent<HealthManager>().health);
        Assert.True(guard.GetComponent<Animator>().GetBool("GetHit"));
        Assert.True(Get<EnemyAI>("Partner").playerDetected);
        Assert.Equal("Player", Target("Partner").name);
        Assert.False(guard.isDead);

        // These are two lethal hits in a row, yet enemiesDefeated must read 1 and the counter text
        // "1 / 1", so a dead guard counts only once.
        guard.GetHit(60, false);
        guard.GetHit(60, false);
        Assert.True(guard.isDead);
        Assert.True(guard.GetComponent<Animator>().GetBool("Dead"));
        Assert.False(guard.GetComponent<AICharacterControl>().enabled);
        Assert.False(guard.GetComponent<NavMeshAgent>().enabled);
        Assert.False(guard.GetComponent<CapsuleCollider>().enabled);
        Assert.False(guard.GetComponent<RunCirclesNavMesh>().enabled);
        Assert.Equal(1, Gm.enemiesDefeated);
        Assert.Equal("1 / 1", Get<Text>("PeopleText").text);
    }

    /// <summary>
    /// Builds a guard at (-3, 0, z) that patrols three waypoints 6 units apart on x (-3, 3 and 9),
    /// the first lying on the guard itself. The repeat and allowStop flags choose between looping,
    /// ending and stopping.
    /// </summary>
    static RunCirclesNavMesh Patrol(string name, float z, bool repeat, bool allowStop)
    {
        GameObject guard = Scenes.Guard(name, new Vector3(-3, 0, z), Get<GameManager>("GameManager"));
        var patrol = guard.AddComponent<RunCirclesNavMesh>();
        (patrol.nma, patrol.aicc, patrol.speed, patrol.repeatWaypoints, patrol.allowStop) =
            (guard.GetComponent<NavMeshAgent>(), guard.GetComponent<AICharacterControl>(), 2, repeat, allowStop);
        patrol.waypoint = new[] { Make(name + "A", new Vector3(-3, 0, z)), Make(name + "B", new Vector3(3, 0, z)), Make(name + "C", new Vector3(9, 0, z)) };
        return patrol;
    }

    [Fact]
    public void J18_PatrolsLoopOrStopAtTheirEnd()
    {
        RunCirclesNavMesh looping = null, ending = null, stopping = null;
        Level(() =>
        {
            looping = Patrol("Looper", -20, true, false);
            ending = Patrol("Ender", -30, false, false);
            stopping = Patrol("Stopper", -40, false, true);
            stopping.stopWaypoint = 0;
        });
        // The Looper starts on waypoint A, so right after Level it already heads for index 1. The
        // Stopper, with stopWaypoint 0, stops on A at once and disables its patrol.
        Assert.Equal(1, looping.currentWaypoint);
        Assert.Equal("StopperA", Target("Stopper").name);
        Assert.False(stopping.enabled);
        // After 2.6 s the Looper heads for C. After 5.8 s in all it has wrapped back to index 0,
        // while the non-repeating Ender has dropped its target, disabled its patrol and made its
        // body kinematic.
        Run(2.6f);
        Assert.Equal(2, looping.currentWaypoint);
        Assert.Equal(1, looping.previousWaypoint);
        Run(3.2f);
        Assert.Equal(0, looping.currentWaypoint);
        Assert.Equal(2, looping.previousWaypoint);
        Assert.Null(Target("Ender"));
        Assert.False(ending.enabled);
        Assert.True(ending.GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void J19_FrontVisionSeesThePlayerOnlyByLineOfSight()
    {
        // The wall spans x -5 to -1, y -1 to 2 and z 9.75 to 10.25. With the player at (-3, 0,
        // 12), the wall is expected to block the sight line: castLine shows the front vision sees
        // the player, yet no detection follows.
        Level(() => Make("Wall", new Vector3(-3, 0.5f, 10)).AddComponent<BoxCollider>().size = new Vector3(4, 3, 0.5f));
        Find("Player").transform.position = new Vector3(-3, 0, 12);
        Run(0.2f);
        Assert.False(Get<EnemyAI>("Guard").playerDetected);
        Assert.True(Get<PlayerDetected>("EnemyVisionFront").castLine);
        // An inactive object's colliders drop out of the stub's line casts. The next step is then
        // expected to detect the player, stop the patrol and remove the front vision object.
        Find("Wall").SetActive(false);
        Run(0.1f);
        Assert.True(Get<EnemyAI>("Guard").playerDetected);
        Assert.Equal("Player", Target("Guard").name);
        Assert.False(Get<RunCirclesNavMesh>("Guard").enabled);
        Assert.Null(Find("EnemyVisionFront"));
    }

    [Fact]
    public void J19_RearVisionMissesACrouchedOrDisguisedPlayer()
    {
        Level(() =>
        {
            GameObject rear = Make("EnemyVisionRear", new Vector3(0, 1, -3), parent: Find("Guard"));
            // On layer 2 this trigger box is skipped by raycasts, so it cannot block line casts
            // itself.
            rear.layer = Physics.IgnoreRaycastLayer;
            var vision = Trigger<PlayerDetected>(rear, 3);
            (vision.parentEnemyObject, vision.visionType) = (Find("Guard"), PlayerDetected.VisionType.RearVision);
        });
        GameObject player = Find("Player");
        var script = player.GetComponent<PlayerScript>();
        // Three cases run in turn: crouching, then being named PoliceDisguise, must both go unseen
        // by rear vision; only the plain, standing player is detected.
        script.vtdc.crouch = true;
        player.transform.position = new Vector3(-3, 0, 5);
        Run(0.2f);
        Assert.False(Get<EnemyAI>("Guard").playerDetected);
        script.vtdc.crouch = false;
        player.name = "PoliceDisguise";
        Run(0.2f);
        Assert.False(Get<EnemyAI>("Guard").playerDetected);
        player.name = "Player";
        Run(0.1f);
        Assert.True(Get<EnemyAI>("Guard").playerDetected);
        Assert.Null(Find("EnemyVisionRear"));
    }

    [Fact]
    public void J19_ACameraSendsItsGuardAndFailsTheLevelAsDoesARunningWitness()
    {
        NPCScript witness = null;
        Level(() =>
        {
            GameObject cam = Make("SecurityCam", new Vector3(20, 0, 0));
            cam.AddComponent<AudioSource>();
            cam.AddComponent<MeshCollider>().isTrigger = true;
            // In the stub a MeshCollider is a unit box scaled by its transform, so scale 4 makes a
            // 4 by 4 by 4 trigger around (20, 0, 0), the same size as OldCam's box.
            cam.transform.localScale = new Vector3(4, 4, 4);
            var eye = cam.AddComponent<PlayerDetectednew>();
            (eye.parentEnemyObject, eye.visionType, eye.caughtText) = (Find("Guard"), PlayerDetectednew.VisionType.Camera, Make("CameraCaught"));
            eye.caughtText.SetActive(false);
            GameObject oldCam = Make("OldCam", new Vector3(20, 0, 0));
            oldCam.AddComponent<AudioSource>();
            var oldEye = Trigger<PlayerDetected>(oldCam, 4);
            (oldEye.parentEnemyObject, oldEye.visionType, oldEye.caughtText) = (Scenes.Guard("Watchman", new Vector3(20, 0, -10), Gm), PlayerDetected.VisionType.Camera, eye.caughtText);
            witness = Npc("Witness", new Vector3(30, 0, 0));
            // The sight box sits at local (0, 1, 3), which is world (30, 1, 3), spanning x 28 to
            // 32, y -1 to 3 and z 1 to 5. The player placed at (30, 0, 3) below is therefore
            // inside it.
            GameObject sight = Make("WitnessSight", new Vector3(0, 1, 3), parent: witness.gameObject);
            sight.layer = Physics.IgnoreRaycastLayer;
            var look = Trigger<PlayerDetected>(sight, 4);
            (look.parentEnemyObject, look.visionType, look.runOnSightTarget) = (witness.gameObject, PlayerDetected.VisionType.RunOnSight, Make("Exit Door").transform);
            look.caughtText = Make("WitnessCaught");
            look.caughtText.AddComponent<Text>();
            look.caughtText.SetActive(false);
        });
        Gm.end = true;
        GameObject player = Find("Player");
        player.transform.position = new Vector3(20, 0, 0);
        Run(0.1f);
        Assert.NotNull(Find("CameraCaught"));
        Assert.True(Get<AudioSource>("SecurityCam").isPlaying);
        Assert.False(Get<MeshCollider>("SecurityCam").enabled);
        Assert.Null(Find("OldCam"));
        Assert.All(new[] { "Guard", "Watchman" }, name => Assert.Equal("Player", Target(name).name));
        Assert.True(Get<EnemyAI>("Watchman").playerDetected && Get<EnemyAI>("Guard").playerDetected);
        // One more second after the camera sighting is expected to bring up the level-failed
        // panel.
        Run(1);
        Assert.NotNull(Find("LevelFailedPanel"));

        player.transform.position = new Vector3(30, 0, 3);
        Run(0.1f);
        Assert.Equal("Exit Door", Target("Witness").name);
        // A witness that runs on sight must head for the Exit Door at speed 1 and show "You were
        // seen !", and its sight object must be gone.
        Assert.Equal(1f, witness.GetComponent<NavMeshAgent>().speed);
        Assert.Equal("You were seen !", Get<Text>("WitnessCaught").text);
        Assert.Null(Find("WitnessSight"));
    }
}
