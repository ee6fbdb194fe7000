/*
 * Checks how enemies behave around a player who stands still: walking up, keeping range, aiming
 * and firing, turning to face, timed spawning, the spawner boss and the lifetime limit. Enemies
 * are placed with Play.Enemy at offsets from the player, and each check reads positions, animator
 * triggers or object counts after a set run of frames.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;
using static Play;

public class EnemyTests
{
    static float Distance(GameObject enemy) => Vector3.Distance(enemy.transform.position, player.transform.position);

    [Fact]
    public void MeleeEnemiesWalkUpStopAndSwing()
    {
        Arena();
        // Starting 10 behind, the enemy closes about three units in the first second. Within four
        // seconds it has stopped 1.4 to 1.5 away and is swinging.
        var enemy = Enemy(0, 0, -10, 0);
        Seconds(1);
        Assert.InRange(Distance(enemy), 6.5f, 7.5f);
        Assert.False(enemy.GetComponent<Animator>().IsSet("Swing"));
        Seconds(3);
        Assert.InRange(Distance(enemy), 1.4f, 1.5f);
        Assert.True(enemy.GetComponent<NavMeshAgent>().isStopped);
        Assert.True(enemy.GetComponent<Animator>().IsSet("Swing"));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void RangedEnemiesKeepTheirDistanceAndBackOffWhenClose(bool boss)
    {
        Arena();
        // Index 1 is the ranged enemy, or the ranged spawner boss when boss is true. It settles
        // just under 7 away, and when moved to 2 away it backs off to about 4 within a second.
        var enemy = Enemy(1, 0, 12, boss: boss);
        Seconds(3);
        Assert.InRange(Distance(enemy), 6.9f, 7f);
        enemy.transform.position = player.transform.position + new Vector3(0, 0, 2);
        Seconds(1);
        Assert.InRange(Distance(enemy), 4f, 4.1f);
        if (boss)
            Assert.True(enemy.GetComponent<Animator>().IsSet("Swing") && enemy.GetComponent<Animator>().IsSet("Idle"));
    }

    [Fact]
    public void TheEnemyGunTurnsToThePlayerAndFiresEvery4sInRange()
    {
        Arena();
        // The gun's enemy stands 10 along x, so facing the player means a yaw near 270. The first
        // bullet comes between 3.9 and 4.1 seconds.
        Enemy(1, 10, 0, 0);
        Seconds(3.9f);
        Assert.Equal(0, Count("EnemyBullet(Clone)"));
        Assert.InRange(Find("EnemyGun").transform.eulerAngles.y, 265f, 275f);
        Seconds(0.2f);
        Assert.Equal(1, Count("EnemyBullet(Clone)"));
        Assert.Equal(1, Count("GunSpark(Clone)"));
    }

    [Fact]
    public void TheDeathBloomsTurnToFaceThePlayer()
    {
        Arena();
        Seconds(3);
        var bloom = Find("DeathBloom1").transform;
        var look = Quaternion.LookRotation(player.transform.position - bloom.position).eulerAngles.y;
        // Yaw must match the look direction to whole degrees and roll must stay near 0, so the
        // bloom turns only about its vertical axis.
        Assert.Equal(look, bloom.eulerAngles.y, 0);
        Assert.Equal(0f, bloom.eulerAngles.z, 1);
    }

    [Fact]
    public void EnemiesAppearAtTheSpawnerAfterTheStartWaitThenEveryFewSeconds()
    {
        // quiet: false keeps the spawners running. The first enemy appears between 4.9 and 5.1
        // seconds, at the spawner's position.
        Arena(quiet: false);
        Seconds(4.9f);
        Assert.Null(Object.FindObjectOfType<EnemyLifeTime>());
        Seconds(0.2f);
        var first = Object.FindObjectOfType<EnemyLifeTime>().gameObject;
        Assert.Equal(0f, Vector3.Distance(first.transform.position, Find("EnemySpawner").transform.position), 0);
        Assert.Equal(1, Count("SpawnParticles(Clone)"));
        Seconds(9.1f);
        Assert.True(Find("EnemySpawner").GetComponent<EnemySpawner>().enemySpawned >= 2);
    }

    [Fact]
    public void AfterMaxEnemyASpawnerBossAppears()
    {
        Arena(quiet: false);
        var spawner = Find("EnemySpawner").GetComponent<EnemySpawner>();
        // Lowering maxEnemy to 2 reaches the limit quickly. The boss comes the frame after the
        // second spawn, and enemySpawned goes back to 0.
        spawner.maxEnemy = 2;
        Until(() => spawner.enemySpawned == 2, 1000);
        Assert.Equal(0, Count("SpawnerBossMelee(Clone)") + Count("SpawnerBossRanged(Clone)"));
        Frames(1);
        Assert.Equal(1, Count("SpawnerBossMelee(Clone)") + Count("SpawnerBossRanged(Clone)"));
        Assert.Equal(0, spawner.enemySpawned);
    }

    [Fact]
    public void EnemiesVanishAfter60s()
    {
        Arena();
        // The test expects this enemy to be destroyed between 59.9 and 60.1 seconds after it is
        // placed.
        var enemy = Enemy(0, 0, -60, 0);
        Seconds(59.9f);
        Assert.False(enemy == null);
        Seconds(0.2f);
        Assert.True(enemy == null);
    }
}
