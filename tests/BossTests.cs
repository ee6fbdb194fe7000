using UnityEngine;
using Xunit;
using static Play;

public class BossTests
{
    static Vector3 Position => player.transform.position;

    /// <summary>Steps back off the boss and walks in until the sword touches it again.</summary>
    static void Hit(System.Func<int> health)
    {
        int before = health();
        Frames(10, KeyCode.S);
        Until(() => health() < before, keys: KeyCode.W);
    }

    [Fact]
    public void ThirtyKillsBringBossOneWhomSwordHitsTakeThroughItsPhasesToDeath()
    {
        Arena();
        for (int i = 0; i < 29; i++)
            Kill();
        Assert.False(Shown("BossOne"));
        Kill();
        Frames(1);
        Assert.Equal("31", Text("ScoreText"));
        Assert.True(Shown("AscendText") && Shown("BossOne") && Shown("BossOneArena"));
        Until(() => Shown("BackUpArena"));
        Frames(1);
        var boss = Find("BossOne").GetComponent<EnemyBossHealth>();
        Until(() => boss.health < 36, 600, KeyCode.W);
        Assert.True(Position.z > 100);
        Frames(1);
        Assert.Equal(35, boss.health);
        Assert.Equal(1, Count("SwordEffect(Clone)"));
        Assert.False(Shown("BossOnePortal"));
        while (boss.health > 0)
            Hit(() => boss.health);
        Frames(1);
        Assert.True(boss.anim.IsSet("Dead"));
        Assert.True(Anim("BossGate").IsSet("Open"));
        Assert.True(Shown("BossOnePortal") && Shown("BossOneTeleporter"));
    }

    [Fact]
    public void BossOnesHitboxCostsAHeart()
    {
        Arena();
        Kills.score = 29;
        Kill();
        Until(() => Shown("BackUpArena"));
        player.transform.position += new Vector3(2, 0, 8);
        Until(() => Health.health < 3, 300, KeyCode.W);
        Frames(1);
        Assert.Equal(2f, Health.health);
        Assert.Equal(1, Count("HitEffect(Clone)"));
        Assert.Equal(1, Find("DamageSound").GetComponent<AudioSource>().plays);
    }

    [Fact]
    public void TheThirtyKillBossStartsOnce()
    {
        Arena();
        Kills.score = 29;
        Kill();
        Frames(1);
        Assert.Equal(31, Kills.scoreValue);
        Frames(30);
        Assert.Equal(31, Kills.scoreValue);
        Assert.Equal(1, Count("BossOne"));
    }

    [Fact]
    public void AtSixtyKillsBossTwoAppearsAndFightsTheSameWay()
    {
        Arena();
        Kills.score = 59;
        Kill();
        Frames(1);
        Assert.True(Shown("AscendTwoText") && Shown("BossTwo"));
        Until(() => Shown("BackUpArenaTwo"));
        var boss = Find("BossTwo").GetComponent<BossTwoAI>();
        Until(() => boss.health < 36, 600, KeyCode.W);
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
        Assert.Equal(0, Find("BossTwo").GetComponent<BossTwoAIThink>().health);
        Assert.True(boss.anim.IsSet("Dead"));
        Assert.True(Shown("BossTwoPortal") && Shown("BossTwoTeleporter"));
    }

    [Fact]
    public void BossOnesSwitchMovesThePlayerToTheBackupArenaAndTheTeleporterToItsPoint()
    {
        Arena();
        Kills.score = 29;
        Kill();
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
        Assert.Equal(1f, Position.y, 2);
        var teleporter = Find("BossOneTeleporter");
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
        Kills.score = 59;
        Kill();
        Seconds(5.1f);
        Assert.True(Shown("BossTwoSwitch"));
        Seconds(4.9f);
        Assert.False(Shown("BossTwoSpawners"));
        Seconds(0.2f);
        Assert.Equal(Find("ArenaSpawnTwo").transform.position, Position);
        Assert.True(Shown("BossTwoSpawners") && Shown("BackUpArenaTwo"));
        Assert.False(Shown("BossTwoSwitch"));
    }
}
