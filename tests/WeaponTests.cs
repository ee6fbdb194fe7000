/*
 * Checks the weapon power-ups: pickups, their icons, the number keys that swap a weapon in, the 30
 * s countdown and its Q refill, gun bullets and bomb bursts. TakeUp copies one of the
 * RandomPowerUp prefabs onto the player, confirms the pickup hid its mesh and played its sound
 * once, then presses the weapon key. Tests read timings only through Frames and Seconds, so every
 * bound below is measured from those steps.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class WeaponTests
{
    /// <summary>Touches a copy of the random power-up's pickup (0 axe, 1 bomb, 2 gun) and takes up its weapon.</summary>
    static GameObject TakeUp(int index, KeyCode key)
    {
        var prefab = Find("PowerUpSpawner").GetComponent<RandomPowerUp>().powerUps[index];
        var pickup = Object.Instantiate(prefab, player.transform.position, Quaternion.identity);
        // Three frames give the touch time to register before the hidden renderer and single sound
        // play are checked.
        Frames(3);
        Assert.False(pickup.GetComponent<MeshRenderer>().enabled);
        Assert.Equal(1, pickup.GetComponent<AudioSource>().plays);
        Frames(1, key);
        Frames(1);
        return pickup;
    }

    [Fact]
    public void APickupLightsItsIconAndItsKeySwapsTheWeaponInFor30s()
    {
        Arena();
        var pickup = Object.FindObjectOfType<PowerUpDestroy>().gameObject;
        // The tag picks the icon pair, key and item name, with any tag other than Axe or Bomb
        // treated as the gun.
        var (ready, notReady, key, item) = pickup.tag switch
        {
            "Axe" => ("AxeReady", "AxeNotReady", KeyCode.Alpha1, "Axe"),
            "Bomb" => ("BombReady", "BombNotReady", KeyCode.Alpha2, "BombLauncher"),
            _ => ("GunReady", "GunNotReady", KeyCode.Alpha3, "Gun"),
        };
        player.transform.position = pickup.transform.position;
        Frames(3);
        // Every child renderer, not just the root, must be hidden after the touch.
        Assert.All(pickup.GetComponentsInChildren<MeshRenderer>(), r => Assert.False(r.enabled));
        Assert.True(Shown(ready));
        Assert.False(Shown(notReady));
        Frames(1, key);
        // Thirty frames after the key press the swap must be complete, with sword and shield gone.
        Frames(30);
        Assert.False(Shown("Sword"));
        Assert.False(Shown("Shield"));
        Assert.True(Shown(item));
        var countdown = Find(item).GetComponentsInChildren<TMPro.TextMeshPro>().Single();
        Assert.Equal("30", countdown.text);
        // At 30.2 s the countdown shows 0 while the weapon is still out; 1.5 s later sword and
        // shield return.
        Seconds(30.2f);
        Assert.Equal("0", countdown.text);
        Assert.True(Shown(item));
        Seconds(1.5f);
        Assert.True(Shown("Sword"));
        Assert.True(Shown("Shield"));
        Assert.False(Shown(item));
    }

    [Fact]
    public void ThePutAwayComesAfter30sAndEachPickupGivesOneUse()
    {
        Arena();
        var pickup = TakeUp(0, KeyCode.Alpha1);
        Assert.True(Shown("Axe"));
        Seconds(29.9f);
        // PutAway stays false at 29.9 s and turns true by 30.1 s.
        Assert.False(Anim("Axe").GetBool("PutAway"));
        Seconds(0.2f);
        Assert.True(Anim("Axe").GetBool("PutAway"));
        // Stepping 5 units away then back onto the same pickup must not ready the axe again, so
        // one touch gives one use.
        player.transform.position += new Vector3(5, 0, 0);
        Frames(3);
        player.transform.position = pickup.transform.position;
        Frames(3);
        Assert.False(Shown("AxeReady"));
    }

    [Fact]
    public void QRefillsTheCountdownWhichCountsOnOnceQIsLetGo()
    {
        Arena();
        TakeUp(0, KeyCode.Alpha1);
        var countdown = Find("Axe").GetComponentsInChildren<TMPro.TextMeshPro>().Single();
        Seconds(3);
        // Three seconds after taking up the axe the countdown reads 28.
        Assert.Equal("28", countdown.text);
        Frames(60, KeyCode.Q);
        Assert.Equal("30", countdown.text);
        // One refill is pending, not one for each frame Q was held.
        Frames(60);
        Assert.Equal("29", countdown.text);
    }

    [Fact]
    public void TheSwordAndShieldKeyEndsTheWeaponAtOnce()
    {
        Arena();
        TakeUp(2, KeyCode.Alpha3);
        Assert.True(Shown("Gun"));
        // The Alpha4 key swaps back within a single frame.
        Frames(1, KeyCode.Alpha4);
        Assert.False(Shown("Gun"));
        Assert.True(Shown("Sword"));
        Assert.True(Shown("Shield"));
    }

    [Fact]
    public void UnusedPickupsVanishAfter10sAndTheDropReadiesTheAxe()
    {
        Arena();
        // Unused pickups must exist at 9.9 s and be gone by 10.1 s.
        Seconds(9.9f);
        Assert.NotNull(Object.FindObjectOfType<PowerUpDestroy>());
        Seconds(0.2f);
        Assert.Null(Object.FindObjectOfType<PowerUpDestroy>());
        // Standing on AxeDrop readies the axe after the pickup has vanished.
        player.transform.position = Find("AxeDrop").transform.position;
        Frames(3);
        Assert.True(Shown("AxeReady"));
    }

    [Fact]
    public void TheGunsFireBulletsFromEachSideAtTheirFireRate()
    {
        Arena();
        TakeUp(2, KeyCode.Alpha3);
        Frames(1, KeyCode.Mouse0);
        Frames(1);
        Assert.Equal(1, Count("Bullet(Clone)"));
        Assert.True(Anim("LeftGun").IsSet("LeftMouse_Click"));
        // A second Mouse0 right after the first adds no bullet, while the Mouse1 shot does,
        // bringing the count to 2.
        Frames(1, KeyCode.Mouse0);
        Frames(1, KeyCode.Mouse1);
        Assert.Equal(2, Count("Bullet(Clone)"));
        Assert.True(Anim("RightGun").IsSet("RightMouse_Click"));
        Seconds(1);
        Frames(1, KeyCode.Mouse0);
        Assert.Equal(3, Count("Bullet(Clone)"));
        // The third bullet, fired about 1 s later, outlives the first two by 1.5 s and is gone 1 s
        // after that.
        Seconds(1.5f);
        Assert.Equal(1, Count("Bullet(Clone)"));
        Seconds(1);
        Assert.Equal(0, Count("Bullet(Clone)"));
    }

    [Fact]
    public void ABulletKillsTheEnemyItHitsAndVanishes()
    {
        Arena();
        TakeUp(2, KeyCode.Alpha3);
        var enemy = Enemy(0, -0.3f, 8, 0);
        Frames(1, KeyCode.Mouse0);
        Frames(20);
        // The hit enemy and the bullet must both be destroyed within 20 frames of the shot.
        Assert.True(enemy == null);
        Assert.Equal(0, Count("Bullet(Clone)"));
        Frames(10);
        // The score text reads 1 ten frames after the kill.
        Assert.Equal("1", Text("ScoreText"));
    }

    [Fact]
    public void ABombFliesTwoSecondsThenBurstsAndTheBurstKills()
    {
        Arena();
        TakeUp(1, KeyCode.Alpha2);
        var enemy = Enemy(0, 0.3f, 46, 0);
        Frames(1, KeyCode.Mouse0);
        Frames(1);
        var bomb = Find("Bomb(Clone)");
        Seconds(1.9f);
        // Past z 35 at 1.9 s the bomb is still in flight with no burst yet.
        Assert.True(bomb.transform.position.z > 35);
        Assert.Equal(0, Count("BombBurst(Clone)"));
        Seconds(0.2f);
        // By 2.1 s the bomb is gone and exactly one burst exists; the enemy must die within 3 more
        // frames, and the burst within 1.5 s.
        Assert.True(bomb == null);
        Assert.Equal(1, Count("BombBurst(Clone)"));
        Frames(3);
        Assert.True(enemy == null);
        Seconds(1.5f);
        Assert.Equal(0, Count("BombBurst(Clone)"));
    }
}
