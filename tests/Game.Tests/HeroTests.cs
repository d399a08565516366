/*
 * Tests turns, combos and speed changes by tapping at measured distances through Driver.Turn. Hero
 * sizes, the combo counter, speed and audio pitch are read from Hero and SoundController, with
 * private fields reached through Driver.Field.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class HeroTests
{
    /// <summary>
    /// An early tap cuts the trailing side and a late one the leading side, always on the axis of the direction the
    /// hero was moving in; what is left sits inside the next floor.
    /// </summary>
    [Fact]
    public void ATurnCutsTheOverhangInEveryDirection()
    {
        Driver.Start();
        Driver.StartRun();
        HashSet<int> seen = new HashSet<int>();
        // Runs up to 40 turns, stopping once a cut has been seen in all four directions.
        for (int i = 0; i < 40 && seen.Count < 4; i++)
        {
            int direction = Driver.CurrentFloor.Direction;
            bool vertical = direction == 0 || direction == 2;
            Floor next = WorldManager.Instance.GetNextFloor(0);
            int before = vertical ? Hero.Instance.HeroHeight : Hero.Instance.HeroWidth;
            // Cuts only the first time a direction comes up, and only while the size is at least
            // 6. Even loop counts tap 0.17 early; odd ones tap 0.12 late.
            float early = seen.Contains(direction) || before < 6 ? 0f : (i % 2 == 0 ? 0.17f : -0.12f);

            Driver.Turn(early);

            int after = vertical ? Hero.Instance.HeroHeight : Hero.Instance.HeroWidth;
            // A cut takes off exactly one size unit; a centred tap takes off none.
            Assert.Equal(early == 0f ? before : before - 1, after);
            float centre = vertical ? next.FloorTransform.position.y : next.FloorTransform.position.x;
            Driver.Run("wait 0.6");
            Vector3 hero = Hero.Instance.transform.position;
            // Each size unit is 0.05 world units. For example, width 10 and size 8 allow an offset
            // of at most 0.1 from the floor's centre.
            Assert.True(Mathf.Abs((vertical ? hero.y : hero.x) - centre) <= (next.Width - after) * 0.05f + 0.001f);
            if (early != 0f)
                seen.Add(direction);
        }
        Assert.Equal(4, seen.Count);
    }

    [Fact]
    public void FivePerfectTurnsGrowTheHeroBackWithRisingPitchAndACutResetsTheCombo()
    {
        Driver.Start();
        Driver.StartRun();
        // A tap 0.27 early leaves height 8 and a combo count of 0.
        Driver.Turn(0.27f);
        Assert.Equal(8, Hero.Instance.HeroHeight);
        Assert.Equal(0, (int)Driver.Field(Hero.Instance, "_comboCounter"));
        // The pitch of the seventh audio source is checked after the regrowth.
        AudioSource expand = ((List<AudioSource>)Driver.Field(SoundController.Instance, "_audioSources"))[6];

        // Up to 12 centred turns, stopping once the height is back to 10.
        for (int i = 0; i < 12 && Hero.Instance.HeroHeight < 10; i++)
            Driver.Turn();

        Assert.Equal(10, Hero.Instance.HeroHeight);
        Assert.Equal(5, (int)Driver.Field(Hero.Instance, "_comboCounter"));
        Assert.True(expand.pitch > 1f);
        // A late tap cuts the hero and resets the combo to 0.
        Driver.Turn(-0.12f);
        Assert.Equal(0, (int)Driver.Field(Hero.Instance, "_comboCounter"));
    }

    [Fact]
    public void TheHeroSpeedsUpEveryFewTurnsDownToTheMaximum()
    {
        Driver.Start();
        Driver.StartRun();
        // After eight centred turns the speed is 0.45; twelve more reach 0.3.
        for (int i = 0; i < 8; i++)
            Driver.Turn();
        Assert.Equal(0.45f, Hero.Instance.Speed, 3);

        for (int i = 0; i < 12; i++)
            Driver.Turn();
        Assert.Equal(0.3f, Hero.Instance.Speed, 3);
    }

    [Fact]
    public void TheSlowDownWorksWhenSwitchedOn()
    {
        Driver.Start();
        // Five taps open the debug panel, which holds the slow-down toggle.
        for (int i = 0; i < 5; i++)
            Driver.Run("click Settings");
        Driver.Run("click UseDownSpeed");
        Assert.True(Hero.Instance.UseDownSpeed);
        Driver.Run("click CloseDebug");
        Driver.Run("click CloseSettings");
        Driver.StartRun();
        for (int i = 0; i < 17; i++)
            Driver.Turn();
        Assert.Equal(0.3f, Hero.Instance.Speed, 3);

        // A small hero that grows back at top speed slows down for the next turns.
        Driver.Turn(0.85f);
        Driver.Turn(0.85f);
        for (int i = 0; i < 6; i++)
            Driver.Turn();
        Assert.True(Hero.Instance.Speed > 0.3f);
    }
}
