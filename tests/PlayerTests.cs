/*
 * Scene tests for the player's gun and melee takedowns and for a standalone shooter that reacts to
 * what it aims at. Each test builds a level, sometimes adding objects through a callback. It then
 * calls the scripts' public methods directly and uses Run with a duration so timed behaviour can
 * finish. The checks cover button and object presence, animator states, health values and the
 * controller's currentAction string. Find returns null for inactive objects, so Find checks double
 * as checks on whether an object is active.
 */
using System.Collections.Generic;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

public class PlayerTests : GameTest
{
    /// <summary>
    /// Expression-bodied, so each access looks up the PlayerScript on "Player" again rather than
    /// caching it.
    /// </summary>
    PlayerScript Player => Get<PlayerScript>("Player");

    /// <summary>
    /// Reads the named object's HealthManager. These tests expect 100 for an untouched character
    /// and 50 after one player shot.
    /// </summary>
    static float Health(string name) => Get<HealthManager>(name).health;

    [Fact]
    public void J14_GunModeTurnsToTheNearestEnemyAndTheShotHurtsIt()
    {
        // Adds a guard that must win the nearest-enemy choice over the level's own "Guard", so the
        // two targets can be told apart.
        Level(() => Scenes.Guard("NearGuard", new Vector3(2, 0, 4), Gm));
        PlayerScript p = Player;
        // Crouching is set first so the test can show that equipping the gun clears it and swaps
        // the crouch button for the fire button.
        p.vtdc.crouch = true;
        p.Equip_Unequip_Gun();
        Assert.NotNull(Find("FireButton"));
        Assert.NotNull(Find("GunMesh"));
        Assert.Null(Find("CrouchButton"));
        Assert.False(p.vtdc.crouch);

        // Firing sets the action at once, but the target is only chosen after Run(0.1f) lets the
        // aim update.
        p.Firing();
        Assert.Equal("Firing", p.vtdc.currentAction);
        Run(0.1f);
        Assert.Same(Find("NearGuard"), p.currentFireTarget);
        p.WeaponFire();
        // One shot takes NearGuard from 100 to 50 while Guard stays at 100, so the damage goes
        // only to the current target.
        Assert.Equal(50, Health("NearGuard"));
        Assert.Equal(100, Health("Guard"));
        Assert.NotNull(Find("MuzzleFlash"));

        // After a second shot on NearGuard and a short run, it leaves enemiesInSight and aim moves
        // on to the remaining Guard.
        p.WeaponFire();
        Run(0.1f);
        Assert.Same(Find("Guard"), p.currentFireTarget);
        Assert.DoesNotContain(p.enemiesInSight, e => e.name == "NearGuard");
        // Stopping fire clears the target and resets currentAction to the empty string, not null.
        p.StopFiring();
        Assert.Null(p.currentFireTarget);
        Assert.Equal("", p.vtdc.currentAction);
        // The same method toggles, so a second call unequips and restores the crouch button.
        p.Equip_Unequip_Gun();
        Assert.NotNull(Find("CrouchButton"));
        Assert.Null(Find("FireButton"));
    }

    [Fact]
    public void J14_ShotsRobAnAtmAndHurtAPedestrian()
    {
        // Captured outside the callback because Level runs the lambda that assigns it.
        ATM atm = null;
        Level(() =>
        {
            // The ATM stands in the player's line of fire, with a tall box collider so the shot
            // hits it before anything behind.
            GameObject machine = Make("Atm", new Vector3(0, 0, 3), "ATM");
            machine.AddComponent<BoxCollider>().size = new Vector3(1, 3, 1);
            atm = machine.AddComponent<ATM>();
            atm.Colr = Make("Casing", parent: machine);
            atm.Colr.AddComponent<MeshRenderer>();
            // Hidden children start inactive, so Find shows which ones the robbery switches on.
            GameObject Hidden(string n) { GameObject h = Make(n, parent: machine); h.SetActive(false); return h; }
            (atm.alrm, atm.particle, atm.Money1, atm.Money2, atm.Money3) = (Hidden("Alarm"), Hidden("Sparks"), Hidden("Money1"), Hidden("Money2"), Hidden("Money3"));
            atm.Gm = Make("AtmScreen", parent: machine);
            var on = machine.AddComponent<ObjON>();
            (on.Smry, on.POI, on.Smry1, on.Smry2) = (Hidden("Summary"), Hidden("Point"), Make("OldSummary"), Make("OldSummary2"));
            // Walker stands behind the ATM at z 6, so it is only reachable once the ATM is out of
            // the way.
            Npc("Walker", new Vector3(0, 0, 6));
        });
        Player.WeaponFire();
        Assert.Equal(Color.gray, Get<MeshRenderer>("Casing").material.color);
        Assert.All(new[] { "Alarm", "Sparks", "Money1", "Money2", "Money3", "Summary", "Point" }, n => Assert.NotNull(Find(n)));
        Assert.All(new[] { "AtmScreen", "OldSummary", "OldSummary2" }, n => Assert.Null(Find(n)));

        // Deactivating the ATM clears the line of fire, so the next shot lands on Walker and
        // halves its health.
        Find("Atm").SetActive(false);
        Player.WeaponFire();
        Assert.Equal(50, Health("Walker"));
    }

    [Fact]
    public void J15_KnockoutFromBehindAcrossNorthHoldsInputForFiveSeconds()
    {
        Level();
        GameObject guard = Find("Guard");
        guard.transform.position = new Vector3(-0.35f, 0, 1.5f);
        // Yaw 5 counts as behind the guard and gives the knockout, while the next test's yaw 180
        // gives the counter.
        guard.transform.eulerAngles = new Vector3(0, 5, 0);
        // A short run lets the special-attack zone pick up the guard and enable the button.
        Run(0.04f);
        PlayerScript p = Player;
        Assert.Same(guard, p.saz.currentTarget);
        Assert.True(Get<Button>("SpecialAttackButton").interactable);

        p.SpecialAttack();
        Step();
        // One Step is enough for the guard's animator to enter the knockout state, and its AI and
        // front vision are removed at the same point.
        Assert.True(guard.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("GetKnockOutAnim1"));
        Assert.Null(guard.GetComponent<AICharacterControl>());
        Assert.Null(Find("EnemyVisionFront"));
        Assert.Equal("Knockout", p.vtdc.currentAction);
        Assert.False(p.vtdc.receiveLeftStickInput);
        // Input stays locked for the whole knockout. After five seconds the action clears, the
        // stick works again and the target is dropped.
        Run(5);
        Assert.Equal("", p.vtdc.currentAction);
        Assert.True(p.vtdc.receiveLeftStickInput);
        Assert.Null(p.saz.currentTarget);
    }

    [Fact]
    public void J15_CounterFromTheFrontInterrogationFromBehindAndAlertOnDeath()
    {
        Level();
        GameObject guard = Find("Guard");
        guard.transform.position = new Vector3(0, 0, 1.5f);
        guard.transform.eulerAngles = new Vector3(0, 180, 0);
        Run(0.04f);
        PlayerScript p = Player;
        Animator anim = guard.GetComponent<Animator>();
        p.SpecialAttack();
        Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("GetCounterKnockOutAnim1"));
        Assert.Equal("CounterKnockout", p.vtdc.currentAction);
        // Just over three seconds, so the counter knockout has finished and the action is empty
        // again.
        Run(3.1f);
        Assert.Equal("", p.vtdc.currentAction);

        // The target is set explicitly before each attack so every call acts on the same guard.
        p.saz.currentTarget = guard;
        p.InterrogateAttack();
        // The guard still faces the player, so interrogation is refused. Copying the player's
        // rotation puts the player behind it.
        Assert.Equal("", p.vtdc.currentAction);
        guard.transform.eulerAngles = p.transform.eulerAngles;
        p.InterrogateAttack();
        Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("GetInterrogatedAnim1"));
        Assert.Equal("Interrogation", p.vtdc.currentAction);
        p.InterrogationAttackEnd();
        Assert.Null(p.saz.currentTarget);

        p.saz.currentTarget = guard;
        p.CounterKnockOutAttack2Start();
        Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("GetCounterKnockOut2Anim1"));
        Run(2.1f);
        Assert.Equal("", p.vtdc.currentAction);

        p.saz.currentTarget = guard;
        // Zeroing the player's health is enough for the guard's animator to switch to "Alert"
        // within a short run.
        p.vtdc.currentHealth = 0;
        Run(0.04f);
        Assert.True(anim.GetCurrentAnimatorStateInfo(0).IsName("Alert"));
    }

    /// <summary>
    /// Builds a shooter with one 30-damage pistol. NPC tags count as captives, while Enemy and
    /// Player tags count as enemies, so guards and the player take damage and NPCs panic.
    /// </summary>
    static WeaponManagerScript Shooter(Vector3 at)
    {
        GameObject shooter = Make("Shooter", at);
        shooter.AddComponent<Animator>();
        GameObject pistol = Make("Pistol", new Vector3(0, 1, 0.5f), parent: shooter);
        pistol.AddComponent<AudioSource>();
        var weapon = pistol.AddComponent<WeaponScript>();
        weapon.damage = 30;
        weapon.muzzleFlash = Make("Flash", parent: pistol);
        var manager = shooter.AddComponent<WeaponManagerScript>();
        manager.weapons = new[] { weapon };
        manager.captiveTags = new List<string> { "NPC" };
        manager.enemyTags = new List<string> { "Enemy", "Player" };
        return manager;
    }

    [Fact]
    public void J16_ACaptiveInAimPanicsThenRunsAndAnEnemyInAimTakesTheDamage()
    {
        WeaponManagerScript manager = null;
        NPCScript captive = null;
        Level(() =>
        {
            // The shooter and captive are placed at x 20, with the captive 5 units straight ahead
            // in its aim.
            manager = Shooter(new Vector3(20, 0, 0));
            captive = Npc("Captive", new Vector3(20, 0, 5));
            captive.safePoints = new[] { Make("SafePoint", new Vector3(40, 0, 5)).transform };
        });
        Run(0.1f);
        Assert.True(captive.isTargeted);
        Assert.True(captive.animator.GetBool("PanicAfraid"));
        // At about 1.9 seconds of aim the captive is still targetable. By about 2.2 seconds it is
        // not and heads for the safe point.
        Run(1.8f);
        Assert.True(captive.canBeTargeted);
        Run(0.3f);
        Assert.False(captive.canBeTargeted);
        Assert.Equal("SafePoint", captive.GetComponent<AICharacterControl>().target.name);

        GameObject guard = Find("Guard");
        // The guard steps in between at z 3, becomes lastTarget and ends the captive's panic.
        guard.transform.position = new Vector3(20, 0, 3);
        Run(0.1f);
        Assert.Same(guard, manager.lastTarget);
        Assert.False(captive.animator.GetBool("PanicAfraid"));
        // FireButton only sets the animator's Fire flag. Fire applies the damage, taking the guard
        // from 100 to 70.
        manager.FireButton();
        Assert.True(manager.GetComponent<Animator>().GetBool("Fire"));
        manager.Fire();
        Assert.Equal(70, Health("Guard"));

        GameObject player = Find("Player");
        // The player at z 2 is now nearest in aim and drops to 70 on the next Fire.
        player.transform.position = new Vector3(20, 0, 2);
        Run(0.1f);
        manager.Fire();
        Assert.Equal(70, player.GetComponent<vTopDownController>().currentHealth);

        // With everyone moved far away, Fire does no further damage and lookingAtEnemy turns
        // false.
        player.transform.position = guard.transform.position = captive.transform.position = new Vector3(60, 0, 60);
        Run(0.1f);
        manager.Fire();
        Assert.Equal(70, player.GetComponent<vTopDownController>().currentHealth);
        Assert.False(manager.lookingAtEnemy);
    }

    [Fact]
    public void J16_ACaptiveLeftOutOfAimBeforeTwoSecondsStays()
    {
        NPCScript captive = null;
        Level(() =>
        {
            Shooter(new Vector3(20, 0, 0));
            captive = Npc("Captive", new Vector3(20, 0, 5));
            captive.safePoints = new[] { Make("SafePoint", new Vector3(40, 0, 5)).transform };
            Make("Wall", new Vector3(30, 0, 30)).AddComponent<BoxCollider>();
        });
        Run(1);
        // At one second, well before two seconds of aim, a wall is moved between the shooter and
        // the captive.
        Find("Wall").transform.position = new Vector3(20, 1, 3);
        Run(1.5f);
        // Blocked aim means no targeting, and the captive keeps canBeTargeted with no run target.
        Assert.False(captive.isTargeted);
        Assert.True(captive.canBeTargeted);
        Assert.Null(captive.GetComponent<AICharacterControl>().target);
    }
}
