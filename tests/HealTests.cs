/*
 * Waits for a heart pickup to appear, checks its spin, then stands the player on it to bring
 * health from 1 back to full.
 */
using UnityEngine;
using Xunit;
using static Play;

public class HealTests
{
    [Fact]
    public void HeartPickupsAppearSpinAndRestoreFullHealth()
    {
        Arena();
        Health.health = 1;
        Until(() => Object.FindObjectOfType<HealthBoost>() != null, 700);
        var heart = Object.FindObjectOfType<HealthBoost>();
        float turn = heart.transform.eulerAngles.y;
        Frames(30);
        // At 60 frames a second, 30 frames turn the heart 50 degrees. The modulo wraps the angle,
        // so 340 becomes 30.
        Assert.Equal((turn + 50) % 360, heart.transform.eulerAngles.y, 0);
        player.transform.position = heart.transform.position;
        Frames(3);
        Assert.Equal(3f, Health.health);
        // Taking the pickup turns its renderer off and plays its sound once.
        Assert.False(heart.GetComponent<MeshRenderer>().enabled);
        Assert.Equal(1, heart.GetComponent<AudioSource>().plays);
        Assert.True(Shown("Heart1") && Shown("Heart2") && Shown("Heart3"));
    }
}
