using UnityEngine;
using Xunit;

public class RuleTests
{
    [Fact]
    public void RandomRarityWalksTheRunningSumAndGivesMinusOneAboveAShortTotal()
    {
        float[] weights = { 50, 30, 15 };
        for (int seed = 0; seed < 300; seed++)
        {
            Random.InitState(seed);
            float roll = Random.Range(0f, 100);
            Random.InitState(seed);
            int expected = roll <= 50 ? 0 : roll <= 80 ? 1 : roll <= 95 ? 2 : -1;
            Assert.Equal(expected, RandomRarity.GetRandomRarity(weights));
        }
        Assert.Equal(2, RandomRarity.GetRandomRarity(new float[] { 0, 0, 100 }));
    }
}
