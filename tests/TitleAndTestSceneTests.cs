/*
 * Checks the title and test scenes. The title volume slider clamps its value to between 0 and 1
 * and plays the Coin sound, while the starting screen has no sound. Middle clicks save numbered
 * screenshots and keep counting across scene loads. In the Test scene, left clicks cycle the item
 * kind, holding Mouse0 places pooled balls under the mouse, and a drag spawns bears along the
 * dragged line.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class TitleAndTestSceneTests : GameTest
{
    [Fact]
    public void TheSliderSetsTheClampedVolumeWithTheCoinSoundAfterTheTitlesOwnChange()
    {
        string start = Host.Screen();
        Assert.Contains("volume 1.00", start);
        // The title sets its volume at start without playing a sound, so Coin first appears after
        // the slider moves.
        Assert.Contains("sounds: \n", start);
        string screen = Run("slider 0.5");
        Assert.Contains("volume 0.50", screen);
        Assert.Contains("sounds: Coin", screen);
        // Values outside 0 to 1 are clamped: 1.5 gives 1.00 and -1 gives 0.00.
        Assert.Contains("volume 1.00", Run("slider 1.5"));
        Assert.Contains("volume 0.00", Run("slider -1"));
        Assert.Contains("(quit)", Run("button End"));
    }

    [Fact]
    public void EachMiddleClickSavesTheNextScreenshotAcrossSceneLoads()
    {
        // Deleting the file first makes the File.Exists check prove this run saved it.
        File.Delete("Screen1.png");
        Assert.Contains("screenshots: Screen0.png", Run("click Mouse2"));
        Run("load Test");
        // The number goes on from 0 to 1 even after the Test scene is loaded.
        Assert.Contains("screenshots: Screen1.png", Run("click Mouse2"));
        Assert.True(File.Exists("Screen1.png"));
    }

    [Fact]
    public void EachLeftClickTurnsTheItemToTheNextKind()
    {
        Run("load Test");
        Assert.Contains("item: donut (animator Type 1)", Run("click Mouse0"));
        Assert.Contains("item: ramen (animator Type 2)", Run("click Mouse0"));
        // Three clicks cycle donut, ramen, cake, with animator Type 1, 2, 0.
        Assert.Contains("item: cake (animator Type 0)", Run("click Mouse0"));
    }

    [Fact]
    public void HoldingTheLeftButtonPlacesPooledObjectsAtTheMouse()
    {
        Run("load Test", "mouse 500 400");
        Assert.Contains("Ball x3", Run("press Mouse0", "wait 0.04"));
        // Mouse pixel (500, 400) maps to world (2, 2), where every ball is placed.
        Assert.All(Engine.Objects.Where(go => go.name == "Ball"), ball => Assert.Equal(new Vector3(2, 2), ball.transform.position));
    }

    [Fact]
    public void ADragSpawnsEnemyNumKumaBluesAlongTheDraggedLine()
    {
        Run("load Test", "mouse 200 300", "press Mouse0", "mouse 600 300", "release Mouse0");
        Assert.Contains("Birth(Clone) x5", Host.Screen());
        Run("wait 0.5");
        GameObject[] bears = Engine.Objects.Where(go => go.name == "KumaBlue" && go.activeSelf).ToArray();
        // The drag from pixel x 200 to 600 spawns five bears evenly spaced, 1.33 apart from -3.33
        // to 2.
        Assert.Equal(new[] { -3.33f, -2f, -0.67f, 0.67f, 2f }, bears.Select(b => (float)System.Math.Round(b.transform.position.x, 2)));
    }
}
