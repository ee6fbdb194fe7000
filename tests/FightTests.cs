/*
 * Checks the player's fighting: sword and shield input, sword kills and their score, the saved
 * best score, heart losses from swings and bullets, a shield block, death and the reload, and
 * timed scenery. Sounds are counted through AudioSource.plays and effects by their clone names.
 * Each is read some frames after the action.
 */
using UnityEngine;
using Xunit;
using static Play;

public class FightTests
{
    static int Plays(string name) => Find(name).GetComponent<AudioSource>().plays;

    [Fact]
    public void MouseSwingsTheSwordAndQBlocksWithTheShield()
    {
        Arena();
        Frames(1, KeyCode.Mouse0);
        Frames(1);
        Assert.True(Anim("Sword").IsSet("RightMouse_Click"));
        Assert.Equal(1, Plays("Sword"));
        // Holding Mouse1 for 31 frames sets the hold-throw trigger. One frame of Q sets Blocking,
        // and Blocking clears on the frame Q is released.
        Frames(31, KeyCode.Mouse1);
        Assert.True(Anim("Sword").IsSet("LeftMouse_HoldThrow"));
        Frames(1, KeyCode.Q);
        Assert.True(Anim("Shield").GetBool("Blocking"));
        Frames(1);
        Assert.False(Anim("Shield").GetBool("Blocking"));
    }

    [Fact]
    public void WalkingIntoAnEnemyWithTheSwordKillsItAndScores()
    {
        Arena();
        // The enemy stands 2.2 ahead, facing away. Twenty frames of walking forward bring the
        // sword into it, leaving one body part and one sword effect; the effect is gone within 60
        // more frames.
        var enemy = Enemy(0, 0, 2.2f, 0);
        Frames(20, KeyCode.W);
        Assert.True(enemy == null);
        Assert.Equal(1, Count("BodyPart(Clone)"));
        Assert.Equal(1, Count("SwordEffect(Clone)"));
        Frames(10);
        Assert.Equal("1", Text("ScoreText"));
        Assert.Equal("1", Text("BestScoreText"));
        Frames(60);
        Assert.Equal(0, Count("SwordEffect(Clone)"));
    }

    [Fact]
    public void BestScoreIsSavedAndShownInTheNextRun()
    {
        Arena();
        Kill();
        Kill();
        Frames(10);
        Engine.End();
        // keepPrefs keeps the prefs file that Arena otherwise deletes. The second run therefore
        // reads a best score of 2 while its own score starts at 0, and one kill leaves the best at
        // 2.
        Arena(keepPrefs: true);
        Assert.Equal("2", Text("BestScoreText"));
        Assert.Equal("0", Text("ScoreText"));
        Kill();
        Frames(10);
        Assert.Equal("2", Text("BestScoreText"));
    }

    [Fact]
    public void AnEnemySwingCostsAHeartAndHeartsGoDarkFromTheTop()
    {
        Arena();
        // A melee enemy 4 behind swings within two seconds. One heart goes, so Heart3 hides,
        // DarkHeart3 shows and Heart2 stays.
        Enemy(0, 0, -4, 0);
        Seconds(2);
        Assert.Equal(2f, Health.health);
        Assert.False(Shown("Heart3"));
        Assert.True(Shown("DarkHeart3"));
        Assert.True(Shown("Heart2"));
        Assert.Equal(1, Plays("DamageSound"));
        Assert.Equal(0, Plays("ShieldSound"));
        Assert.Equal(1, Count("HitEffect(Clone)"));
        Seconds(2);
        Assert.Equal(0, Count("HitEffect(Clone)"));
    }

    [Fact]
    public void AShieldContactIsBlockedAndCostsNoHeart()
    {
        Arena();
        // This enemy comes from 4 to the left, turned by 90, and its contact meets the shield. No
        // heart is lost, the enemy gets Blocked, and the shield sound plays in place of the damage
        // sound.
        var enemy = Enemy(0, -4, 0, 90);
        Seconds(2);
        Assert.Equal(3f, Health.health);
        Assert.True(enemy.GetComponent<Animator>().IsSet("Blocked"));
        Assert.Equal(1, Plays("ShieldSound"));
        Assert.Equal(1, Count("BlockEffect(Clone)"));
        Assert.Equal(0, Plays("DamageSound"));
    }

    [Fact]
    public void AnEnemyBulletCostsHalfAHeart()
    {
        Arena();
        Enemy(1, 0, 9);
        Until(() => Count("EnemyBullet(Clone)") == 1, 300);
        Until(() => Count("EnemyBullet(Clone)") == 0, 120);
        // A bullet takes half a heart, from 3 to 2.5, and Heart3 stays shown after a half loss.
        Assert.Equal(2.5f, Health.health);
        Assert.True(Shown("Heart3"));
        Assert.Equal(1, Plays("DamageSound"));
    }

    [Fact]
    public void AtZeroTheDeathScreenShowsAndTheArenaReloadsAtFullHealthKeepingTheMusic()
    {
        Arena();
        var music = Find("Music");
        Enemy(0, 0, -4, 0);
        Enemy(0, 0, -6, 0);
        Enemy(0, 0, -8, 0);
        // Three melee enemies placed 4, 6 and 8 behind take all three hearts within 300 frames.
        Until(() => Health.health <= 0, 300);
        Frames(1);
        Assert.True(Shown("DeathScreen"));
        Assert.False(Shown("Heart1"));
        Seconds(1.9f);
        Assert.True(Shown("DeathScreen"));
        Seconds(0.2f);
        // The reload replaces the player object, so the static player is looked up again before
        // health is read.
        player = GameObject.FindWithTag("Player");
        Frames(1);
        Assert.Equal(3f, Health.health);
        Assert.True(Shown("Heart3"));
        Assert.False(Shown("DeathScreen"));
        // The music survives the reload as the same single object.
        Assert.Equal(1, Count("Music"));
        Assert.Same(music, Find("Music"));
    }

    [Theory]
    [InlineData("Fire", 15)]
    [InlineData("FightBanner", 5)]
    public void TheFireAndTheFightBannerGoAfterTheirTime(string name, float seconds)
    {
        Arena();
        Seconds(seconds - 0.1f);
        Assert.True(Shown(name));
        Seconds(0.2f);
        Assert.False(Shown(name));
    }
}
