using UnityEngine;
using Xunit;

public class SoloRunTests : GameTest
{
    [Fact]
    public void PlayStartsARunWithTheSnakeMovingUp()
    {
        Play("tap GameController.SetGame", "wait 2");
        Assert.Equal(GameController.GameState.GAME, GameController.gameState);
        Assert.True(GC.SM.BodyParts.Count >= 4);
        Assert.True(GC.SM.BodyParts[0].position.y > 4f);
        Assert.Contains("state: GAME", Play("show"));
    }
}
