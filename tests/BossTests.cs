/*
 * Drives the two boss fights through the Play helpers: kills or a preset score reach 30 or 60, the
 * boss and its arena switch arrive on a timer, and repeated sword contacts take each boss's health
 * down through its animator phases to its death. Score writes the counter fields directly, so a
 * test can start one kill short of a boss. Hit and WalkPast move the player with held keys and
 * poll a condition frame by frame. Each test begins with Arena, which resets the engine and loads
 * a fresh arena.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;
using static Play;

public class BossTests
{
    static Vector3 Position => player.transform.position;

    /// <summary>Sets the kills a run has reached; past 30, boss one has come already.</summary>
    static void Score(int kills)
    {
        // Score(29) leaves levelOneSwitch false, so the next kill reaches 30 and brings boss one;
        // any preset over 30 sets it, as in a run that has already met boss one.
        Kills.score = kills;
        Kills.levelOneSwitch = kills > 30;
    }

    /// <summary>
    /// Steps back off the boss, staying inside its attackDist, waits out the double-tap window that would
    /// dash, and walks in until the sword touches it again.
    /// </summary>
    static void Hit(System.Func<int> health)
    {
        // Health is read through a delegate, so each poll sees the boss's current value; Until
        // stops on the first frame it falls below the value taken here, so one call lands one cut.
        int before = health();
        Frames(3, KeyCode.S);
        Frames(12);
        // Until fails the test if the health never drops within its default 20000 frames.
        Until(() => health() < before, keys: KeyCode.W);
    }

    /// <summary>
    /// The boss walks up behind the player and stops; the player walks back past it, the sword cutting it on
    /// the way, until the sword (1.5 in front) is clear of the boss (1 deep).
    /// </summary>
    static void WalkPast(string boss)
    {
        // The boss is waited on until its agent stops, so it stands still while the player backs
        // past it.
        Until(() => Find(boss).GetComponent<NavMeshAgent>().isStopped);
        // Holding S moves the player toward negative z, so the loop ends once the boss's z is 2.5
        // ahead of the player: the sword's 1.5 reach plus the boss's 1 depth. It allows at most
        // 600 frames.
        Until(() => Find(boss).transform.position.z > Position.z + 2.5f, 600, KeyCode.S);
    }

    [Fact]
    public void ThirtyKillsBringBossOneWhomSwordHitsTakeThroughItsPhasesToDeath()
    {
        Arena();
        // After 29 kills boss one is still away; the 30th kill brings it, and the score text reads
        // 31, one more than the kills.
        for (int i = 0; i < 29; i++)
            Kill();
        Assert.False(Shown("BossOne"));
        Kill();
        Frames(2);
        Assert.Equal("31", Text("ScoreText"));
        Assert.True(Shown("AscendText") && Shown("BossOne") && Shown("BossOneArena"));
        Until(() => Shown("BackUpArena"));
        Frames(1);
        var boss = Find("BossOne").GetComponent<EnemyBossHealth>();
        WalkPast("BossOne");
        // The cut made during WalkPast is expected to leave exactly 35 health and one SwordEffect
        // clone, and the portal stays hidden until the boss dies.
        Assert.Equal(35, boss.health);
        Assert.Equal(1, Count("SwordEffect(Clone)"));
        Assert.False(Shown("BossOnePortal"));
        // Each Hit removes at least one point, so the loop ends at 0 or below.
        while (boss.health > 0)
            Hit(() => boss.health);
        // One frame after the last hit, the test expects the Dead trigger, the open gate, and the
        // portal with its teleporter.
        Frames(1);
        Assert.True(boss.anim.IsSet("Dead"));
        Assert.True(Anim("BossGate").IsSet("Open"));
        Assert.True(Shown("BossOnePortal") && Shown("BossOneTeleporter"));
    }

    [Fact]
    public void BossOnesHitboxCostsAHeart()
    {
        Arena();
        // Score(29) plus one kill reaches 30 without needing 30 separate kills.
        Score(29);
        Kill();
        Until(() => Shown("BackUpArena"));
        Until(() => Find("BossOne").GetComponent<NavMeshAgent>().isStopped);
        // Beside the stopped boss, inside its attackDist, behind its hitbox.
        player.transform.position = Find("BossOneHitbox").transform.position + new Vector3(0, 0, 2);
        // Backing up with S from behind the hitbox carries the player into it; the heart has up to
        // 300 frames to go.
        Until(() => Health.health < 3, 300, KeyCode.S);
        Frames(1);
        // A hitbox contact costs exactly one heart, taking health from 3 to 2, with one hit effect
        // and one damage sound.
        Assert.Equal(2f, Health.health);
        Assert.Equal(1, Count("HitEffect(Clone)"));
        Assert.Equal(1, Find("DamageSound").GetComponent<AudioSource>().plays);
    }

    [Fact]
    public void TheThirtyKillBossStartsOnce()
    {
        Arena();
        Score(29);
        Kill();
        Frames(1);
        // The boss's arrival adds one point on top of the 30 kills, giving 31. Thirty frames later
        // the value is still 31 and only one BossOne exists, so the arrival is not repeated each
        // frame.
        Assert.Equal(31, Kills.scoreValue);
        Frames(30);
        Assert.Equal(31, Kills.scoreValue);
        Assert.Equal(1, Count("BossOne"));
    }

    [Fact]
    public void TwoKillsInOneFrameThatPassThirtyOrSixtyStillBringTheBossOnce()
    {
        foreach (var (score, boss) in new[] { (29, "BossOne"), (59, "BossTwo") })
        {
            Arena();
            Score(score);
            // Both enemies sit on the sword at the same spot, so both die together and the score
            // jumps from 29 to 31, or from 59 to 61.
            var enemies = new[] { Enemy(0, 0, 1.3f, 0), Enemy(0, 0, 1.3f, 0) };
            Until(() => enemies[0] == null && enemies[1] == null && Kills.score == score + 2, 600);
            Frames(1);
            Assert.True(Shown(boss), boss);
            // score + 3 is the two kills plus the single arrival point; it is unchanged 30 frames
            // later.
            Assert.Equal(score + 3, Kills.scoreValue);
            Frames(30);
            Assert.Equal(score + 3, Kills.scoreValue);
        }
    }

    [Fact]
    public void AtSixtyKillsBossTwoAppearsAndFightsTheSameWay()
    {
        Arena();
        Score(59);
        Kill();
        Frames(1);
        Assert.True(Shown("AscendTwoText") && Shown("BossTwo"));
        Until(() => Shown("BackUpArenaTwo"));
        var boss = Find("BossTwo").GetComponent<BossTwoAI>();
        WalkPast("BossTwo");
        // This loop stops at the first health not above 26, which puts boss two in StartingPhase;
        // one more hit moves it on to PhaseOne.
        while (boss.health > 26)
            Hit(() => boss.health);
        Frames(1);
        Assert.True(boss.anim.IsSet("StartingPhase"));
        Assert.False(boss.anim.IsSet("PhaseOne"));
        Hit(() => boss.health);
        Frames(1);
        Assert.True(boss.anim.IsSet("PhaseOne"));
        while (boss.health > 0)
            Hit(() => boss.health);
        Frames(1);
        // BossTwoAIThink keeps its own health, and the test expects it at 0 alongside the Dead
        // trigger.
        Assert.Equal(0, Find("BossTwo").GetComponent<BossTwoAIThink>().health);
        Assert.True(boss.anim.IsSet("Dead"));
        Assert.True(Shown("BossTwoPortal") && Shown("BossTwoTeleporter"));
    }

    [Fact]
    public void EachBossWalksUpToAStillPlayerAndStopsWithinAttackDist()
    {
        foreach (var (score, name, arena) in new[] { (29, "BossOne", "BackUpArena"), (59, "BossTwo", "BackUpArenaTwo") })
        {
            Arena();
            Score(score);
            Kill();
            Until(() => Shown(arena));
            var boss = Find(name).transform;
            float Distance() => Vector3.Distance(boss.position, Position);
            // start is taken when the backup arena appears, before the boss has walked in.
            float start = Distance();
            Until(() => boss.GetComponent<NavMeshAgent>().isStopped, 600);
            Seconds(1);
            // It came from where it was shown and stands within attackDist (3).
            Assert.True(start > 10 && Distance() < 3, name);
            // Only boss two is checked for the swing and the back-off.
            if (name == "BossOne")
                continue;
            var anim = boss.GetComponent<Animator>();
            Assert.True(anim.IsSet("Swing"));
            // Inside range (2) it stops swinging and backs off.
            float z = boss.position.z;
            Until(() => Distance() < 2, 60, KeyCode.S);
            Assert.True(anim.IsSet("Idle") && !anim.IsSet("Swing"));
            Until(() => Distance() >= 2, 60);
            Assert.True(boss.position.z < z);
        }
    }

    [Fact]
    public void BossOnesSwitchMovesThePlayerToTheBackupArenaAndTheTeleporterToItsPoint()
    {
        Arena();
        Score(29);
        Kill();
        // Boss one's switch shows between 4.9 and 5.1 seconds after the kill and replaces
        // AscendText. About three seconds later the player is at ArenaSpawn, and the first arena
        // and the switch are hidden.
        Seconds(4.9f);
        Assert.False(Shown("BossOneSwitch"));
        Assert.True(Shown("AscendText"));
        Seconds(0.2f);
        Assert.True(Shown("BossOneSwitch"));
        Assert.False(Shown("AscendText"));
        Seconds(2.9f);
        Assert.True(Shown("ArenaOne"));
        Seconds(0.2f);
        Assert.Equal(Find("ArenaSpawn").transform.position, Position);
        Assert.True(Shown("BackUpArena"));
        Assert.False(Shown("ArenaOne") || Shown("BossOneSwitch"));
        Seconds(1);
        // After a second at the new spawn, the player is at height 1, the same standing height
        // seen in the movement tests.
        Assert.Equal(1f, Position.y, 2);
        var teleporter = Find("BossOneTeleporter");
        // The teleporter is turned on by hand. Three frames standing on it put the player at the
        // point given by its xPosition, yPosition and zPosition fields.
        teleporter.SetActive(true);
        player.transform.position = teleporter.transform.position;
        Frames(3);
        var point = teleporter.GetComponent<TeleportPlayerAround>();
        Assert.Equal(new Vector3(point.xPosition, point.yPosition, point.zPosition), Position);
    }

    [Fact]
    public void BossTwosSwitchWaitsFiveSecondsAndTurnsOnTheSpawners()
    {
        Arena();
        Score(59);
        Kill();
        Seconds(5.1f);
        Assert.True(Shown("BossTwoSwitch"));
        // Boss two's switch shows by 5.1 seconds. The spawners come on between 10.0 and 10.2
        // seconds, when the player is moved to ArenaSpawnTwo.
        Seconds(4.9f);
        Assert.False(Shown("BossTwoSpawners"));
        Seconds(0.2f);
        Assert.Equal(Find("ArenaSpawnTwo").transform.position, Position);
        Assert.True(Shown("BossTwoSpawners") && Shown("BackUpArenaTwo"));
        Assert.False(Shown("BossTwoSwitch"));
    }
}
