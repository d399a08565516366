/*
 * Checks that the colour index stays 0 before each of twelve turns and then moves to 1. After a
 * 0.6-second wait for the change, the saved colour, the camera background and the current floor's
 * tint must all use entry 1 of the ColorManager arrays.
 */
using UnityEngine;
using Xunit;

public class WorldTests
{
    [Fact]
    public void EveryTenFloorsTheRoadAndTheBackgroundTakeTheNextColour()
    {
        Driver.Start();
        Driver.StartRun();
        for (int i = 0; i < 12; i++)
        {
            Assert.Equal(0, WorldManager.Instance.CurrentColor);
            Driver.Turn();
        }
        Driver.Run("wait 0.6");

        Assert.Equal(1, SavingData.GetData(SavingData.ENVIRONMENT_COLOR));
        Assert.Equal(1, WorldManager.Instance.CurrentColor);
        Assert.Equal(ColorManager.Instance._backgroundColors[1], GameObject.Find("MainCamera").GetComponent<Camera>().backgroundColor);
        Assert.Equal(ColorManager.Instance._floorColors[1], Driver.CurrentFloor.GetComponent<tk2dSprite>().color);
    }
}
