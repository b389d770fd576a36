/*
 * Drives the enemy AI scripts through the host's clock and checks how they behave over time. Each
 * test either loads level 1 or builds a few objects with Make and Scenes.Enemy, then advances time
 * with Host.Step or Host.Run. Results are read from the clip an object's Animation is playing,
 * from positions, from enabled flags and from the static FPSInputController.firstFire. Fire adds
 * Fire1 to the input and steps one frame, and serves as the player's shot. Play resets the statics
 * and the random seed before each test, so the random patrols repeat from run to run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : Play
{
    /// <summary>A Player that can shoot, and an enemy built as the level builds them.</summary>
    static EnemypetrolAI Enemy(float z, bool withPlayer = true)
    {
        // Passing false, as the second enemy in the replacement test does, keeps the scene to one
        // object named and tagged Player.
        if (withPlayer) Make("Player", tag: "Player").AddComponent<FPSInputController>();
        return Scenes.Enemy("Enemy", 0, z);
    }

    static MobileAttackEnemyAI Attacker(EnemypetrolAI patrol)
    {
        // The attack AI goes on the same object as the patrol AI and gets the patrol's run and
        // fire clips, so both scripts play the clip names the tests check for.
        MobileAttackEnemyAI attack = patrol.gameObject.AddComponent<MobileAttackEnemyAI>();
        attack.runAnim = patrol.runAnim;
        attack.fireAnim = patrol.fireAnim;
        return attack;
    }

    [Fact]
    public void EnemiesPatrolThenRunToTheirFirePositionAfterTheFirstShot()
    {
        // Enemy0 and its fire point Enemy0FirePos come from the level 1 layout.
        Host.Load(1);
        Host.Run(0.5f);
        GameObject enemy = Find("Enemy0");
        Vector3 start = enemy.transform.position;
        Assert.True(Playing(enemy, "walk"));
        // The test expects firstFire to be set and walk to give way to run within the single frame
        // that Fire steps.
        Fire();
        Assert.True(FPSInputController.firstFire);
        Assert.True(Playing(enemy, "run"));
        Host.Run(10);
        Vector3 firePos = Find("Enemy0FirePos").transform.position;
        // Ten seconds after the shot the enemy should be within 3 units of its fire point, firing
        // and facing the player at the origin.
        Assert.True(Vector3.Distance(enemy.transform.position, firePos) <= 3);
        Assert.True(Playing(enemy, "fire"));
        Assert.True(Faces(enemy.transform, Vector3.zero));
        // Reloading and stepping once must clear firstFire, so the alarm does not carry over into
        // a fresh round.
        Host.Load(1);
        Host.Step();
        Assert.False(FPSInputController.firstFire);
    }

    [Fact]
    public void RandomPatrolWaitsAtAPointThenMovesOn()
    {
        EnemypetrolAI ai = Enemy(0);
        ai.patrolPointMostDelay = 3;
        GameObject enemy = ai.gameObject;
        // Steps until walking stops, for at most 500 frames. The single | binds tighter than &&,
        // so the loop reads frame < 500 && (walking | frame == 0), and the first step runs even
        // before any clip has started.
        for (int frame = 0; frame < 500 && Playing(enemy, "walk") | frame == 0; frame++) Host.Step();
        Assert.True(Playing(enemy, "idle") || Playing(enemy, "lookAround"));
        Vector3 waitedAt = enemy.transform.position;
        // While it idles or looks around, the enemy must not move for 1.5 seconds.
        Host.Run(1.5f);
        Assert.Equal(waitedAt, enemy.transform.position);
        // Waits up to 1000 frames for walking to resume, then expects the enemy to have left the
        // point within one more second.
        for (int frame = 0; frame < 1000 && !Playing(enemy, "walk"); frame++) Host.Step();
        Host.Run(1);
        Assert.NotEqual(waitedAt, enemy.transform.position);
    }

    [Fact]
    public void LinearPatrolStopsAtTheLastPoint()
    {
        EnemypetrolAI ai = Enemy(0);
        ai.isLinearPathPatrol = true;
        // Three points on the z axis at 8, 16 and 24. A linear patrol should end within 3 units of
        // z=24 after 30 s and then stay exactly there for 5 more seconds.
        ai.AllDestinations = new[] { 8, 16, 24 }.Select(z => Make("Point" + z, 0, 0, z).transform).ToArray();
        Host.Run(30);
        Vector3 end = ai.transform.position;
        Assert.True(Vector3.Distance(end, new Vector3(0, 0, 24)) <= 3);
        Host.Run(5);
        Assert.Equal(end, ai.transform.position);
    }

    [Fact]
    public void StaticEnemyOnlyTurnsAndFires()
    {
        EnemypetrolAI ai = Enemy(10);
        ai.isStaticEnemy = true;
        // Turned to face +x while the player stands at the origin, 10 units towards -z, so the
        // later Faces check shows that the enemy really turned.
        ai.transform.rotation = Quaternion.Euler(0, 90, 0);
        Host.Run(1);
        Assert.False(Playing(ai.gameObject, "fire"));
        Fire();
        Host.Run(3);
        Assert.True(Playing(ai.gameObject, "fire"));
        Assert.True(Faces(ai.transform, Vector3.zero));
        // A static enemy may turn but must keep its exact starting position.
        Assert.Equal(new Vector3(0, 0, 10), ai.transform.position);
    }

    [Fact]
    public void SitStandEnemySquatsThenFiresInALoop()
    {
        EnemypetrolAI ai = Enemy(10);
        ai.isSitStandEnemy = true;
        // firePos points at the enemy's own object, so the fire position is where the enemy
        // already stands.
        ai.firePos = ai.gameObject;
        Fire();
        // The expected cycle: squatting 1 s after the shot, firing 4 s later, and squatting again
        // 1.2 s after that.
        Host.Run(1);
        Assert.True(Playing(ai.gameObject, "squat"));
        Host.Run(4);
        Assert.True(Playing(ai.gameObject, "fire"));
        Host.Run(1.2f);
        Assert.True(Playing(ai.gameObject, "squat"));
    }

    [Fact]
    public void SwitcherHandsTheEnemyToTheAttackAIAfterTheFirstShot()
    {
        EnemypetrolAI patrol = Enemy(40);
        MobileAttackEnemyAI attack = Attacker(patrol);
        // With OnlyOneTimeSwitchAI set, the switcher must keep the patrol running until the shot
        // and then swap the two scripts in the same frame.
        attack.enabled = false;
        patrol.gameObject.AddComponent<EnemyAISwitcher>().OnlyOneTimeSwitchAI = true;
        Host.Run(1);
        Assert.True(patrol.enabled && !attack.enabled);
        Fire();
        Assert.True(!patrol.enabled && attack.enabled);
        Host.Run(2);
        Assert.True(Playing(patrol.gameObject, "run"));
        Host.Run(10);
        // By now the enemy should have stopped within fireDistance of the player at the origin;
        // the extra second shows that it no longer moves.
        Vector3 firingFrom = patrol.transform.position;
        Host.Run(1);
        Assert.Equal(firingFrom, patrol.transform.position);
        Assert.True(Vector3.Distance(firingFrom, Vector3.zero) <= attack.fireDistance);
        Assert.True(Playing(patrol.gameObject, "fire"));
        Assert.True(Faces(patrol.transform, Vector3.zero));
    }

    [Fact]
    public void SwitcherWithTheFlagClearedForcesPatrolAndAlternatesAtRandomIntervals()
    {
        EnemypetrolAI patrol = Enemy(40);
        MobileAttackEnemyAI attack = Attacker(patrol);
        patrol.gameObject.AddComponent<EnemyAISwitcher>();
        // The patrol is turned off by hand. With default flags, the switcher should have it on
        // again, with attack off, after one step.
        patrol.enabled = false;
        Host.Step();
        Assert.True(patrol.enabled && !attack.enabled);
        // A second switcher on its own object. With min and max time both 1, OnlyOneTimeSwitchAI
        // is expected to flip once a second: true after one step, false at 1.1 s, true again a
        // second later.
        EnemyAISwitcher alternating = Make("Alternating").AddComponent<EnemyAISwitcher>();
        alternating.BothAIAlternateSwitch = true;
        alternating.AIswitchMinTime = alternating.AIswitchMaxTime = 1;
        Host.Step();
        Assert.True(alternating.OnlyOneTimeSwitchAI);
        Host.Run(1.1f);
        Assert.False(alternating.OnlyOneTimeSwitchAI);
        Host.Run(1);
        Assert.True(alternating.OnlyOneTimeSwitchAI);
    }

    [Fact]
    public void GuardWalksToTheLookoutWarnsAndRaisesTheAlarm()
    {
        EnemypetrolAI patrol = null;
        SpecificGameOverCondition guard = null;
        Host.Build(() =>
        {
            patrol = Enemy(30);
            patrol.enabled = false;
            Make("SeePlayerPoint", 0, 0, 10);
            guard = patrol.gameObject.AddComponent<SpecificGameOverCondition>();
            guard.casualWalk = Scenes.Clip("casualWalk");
            guard.lookAround = Scenes.Clip("lookAround");
            guard.warning = Scenes.Clip("warning");
        });
        // Timeline the test expects: a casual walk at 35.5 s with the patrol still off, looking
        // around from 45.5 s through 51.5 s, a warning at 53 s with no alarm yet, and by 55 s the
        // alarm raised, the patrol back on and the guard gone.
        Host.Run(35.5f);
        Assert.True(Playing(patrol.gameObject, "casualWalk") && !patrol.enabled);
        Host.Run(10);
        Assert.True(Playing(patrol.gameObject, "lookAround"));
        Host.Run(6);
        Assert.True(Playing(patrol.gameObject, "lookAround"));
        Host.Run(1.5f);
        Assert.True(Playing(patrol.gameObject, "warning"));
        Assert.False(FPSInputController.firstFire);
        Host.Run(2);
        Assert.True(FPSInputController.firstFire);
        // !guard uses the stub's null rule: a destroyed component converts to false.
        Assert.True(patrol.enabled && !guard);
    }

    [Fact]
    public void AShotHandsTheGuardBackToItsPatrol()
    {
        EnemypetrolAI patrol = Enemy(30);
        SpecificGameOverCondition guard = patrol.gameObject.AddComponent<SpecificGameOverCondition>();
        Make("SeePlayerPoint", 0, 0, 10);
        Host.Step();
        Assert.False(patrol.enabled);
        // A shot ends the guard at once: on the next step the patrol is enabled and the guard
        // component destroyed.
        Fire();
        Host.Step();
        Assert.True(patrol.enabled && !guard);
    }

    [Fact]
    public void ReplacementEnemyStartsWhenTheOneItReplacesIsGone()
    {
        // Destroying only Old0 must start only the first replacement, so the two arrays are paired
        // by index.
        GameObject[] replaced = { Make("Old0"), Make("Old1") };
        EnemypetrolAI[] replacements = { Enemy(20), Enemy(30, false) };
        foreach (EnemypetrolAI ai in replacements) ai.enabled = false;
        NewEnemyActivator activator = Make("Activator").AddComponent<NewEnemyActivator>();
        activator.activationAfterDeath = true;
        activator.enemyToBeReplaced = replaced;
        activator.replaceWithEnemy = replacements.Select(ai => ai.gameObject).ToArray();
        Host.Step();
        Assert.False(replacements[0].enabled);
        // Destroy only queues the object in the host; Run(0.1) gives the queue and the activator
        // time to act.
        Object.Destroy(replaced[0]);
        Host.Run(0.1f);
        Assert.True(replacements[0].enabled && !replacements[1].enabled);
    }

    [Fact]
    public void NextWaveStartsWhenFewerThanTwoEnemiesRemain()
    {
        // C and the instantiator start inactive, so only A and B are active; destroying A leaves
        // one, which is fewer than two.
        GameObject[] enemies = { Make("A", tag: "EnemyRoot"), Make("B", tag: "EnemyRoot"), Make("C", tag: "EnemyRoot") };
        GameObject instantiator = Make("NextInstantiator");
        enemies[2].SetActive(false);
        instantiator.SetActive(false);
        SoldierActivation wave = Make("Wave").AddComponent<SoldierActivation>();
        wave.enemiesFirstActivation = new[] { enemies[2] };
        wave.nextInstantiator = instantiator;
        Host.Step();
        Assert.False(enemies[2].activeSelf);
        Object.Destroy(enemies[0]);
        Host.Run(0.1f);
        // The wave component is expected to destroy itself once it has activated the next enemies.
        Assert.True(enemies[2].activeSelf && instantiator.activeSelf && !wave);
    }

    [Fact]
    public void AnythingEnteringTheTriggerActivatesTheFirstEnemies()
    {
        FirstSet trigger = Make("Trigger").AddComponent<FirstSet>();
        trigger.gameObject.AddComponent<Collider>().isTrigger = true;
        trigger.enemy1 = Make("Enemy1");
        trigger.enemy2 = Make("Enemy2");
        trigger.enemy1.SetActive(false);
        trigger.enemy2.SetActive(false);
        GameObject walker = Make("Walker", 5, 0, 0);
        walker.AddComponent<Collider>();
        Host.Step();
        Assert.False(trigger.enemy1.activeSelf);
        // At x=5 the walker is outside the trigger and nothing happens; moved to x=0.5 it is
        // inside, and the next step activates both enemies.
        walker.transform.position = new Vector3(0.5f, 0, 0);
        Host.Step();
        Assert.True(trigger.enemy1.activeSelf && trigger.enemy2.activeSelf);
    }

    [Fact]
    public void DeadBodiesPlayARandomDeathClipAndNamePropellers()
    {
        // Ten bodies give the random pick room to choose each death clip at least once under the
        // fixed seed.
        for (int i = 0; i < 10; i++)
        {
            GameObject body = Make("Body" + i);
            body.AddComponent<Animation>();
            body.AddComponent<RandomDeathAnims>().deathAnims = new[] { Scenes.Clip("death0"), Scenes.Clip("death1") };
        }
        GameObject wreck = Make("Wreck");
        Make("commanche_propeller", parent: wreck);
        Make("commanche_propeller", parent: Make("Rotor", parent: wreck));
        Make("wheel", parent: wreck);
        // The wreck holds two commanche_propeller objects, one nested under Rotor, and a wheel.
        // The log counts show that nested children are reached and that only the propeller name is
        // logged.
        Make("Log").AddComponent<testing1>().deadBody = wreck.transform;
        Host.Step();
        GameObject[] bodies = Enumerable.Range(0, 10).Select(i => Find("Body" + i)).ToArray();
        // ^ requires each body to play exactly one of the two clips.
        Assert.All(bodies, b => Assert.True(Playing(b, "death0") ^ Playing(b, "death1")));
        Assert.Contains(bodies, b => Playing(b, "death0"));
        Assert.Contains(bodies, b => Playing(b, "death1"));
        Assert.Equal(2, Logged("namecommanche_propeller"));
        Assert.Equal(0, Logged("namewheel"));
    }

    [Fact]
    public void ImportantEnemyLeavesItsParentAtStart()
    {
        GameObject group = Make("Group", 5, 0, 0);
        GameObject enemy = Make("Enemy", 6, 0, 0, group);
        enemy.AddComponent<ImpEnemyTasks>();
        Host.Step();
        // Once it has started the enemy has no parent, so moving the group to x=50 leaves the
        // enemy at its world x of 6.
        group.transform.position = new Vector3(50, 0, 0);
        Assert.Null(enemy.transform.parent);
        Assert.Equal(new Vector3(6, 0, 0), enemy.transform.position);
    }
}
