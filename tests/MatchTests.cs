using UnityEngine;
using Xunit;

public class MatchTests
{
    [Fact]
    public void CountdownSpawnsTheChosenCar()
    {
        Difficulty.CarIndex = 2;
        Play.Do("load 1", "wait 3.9");
        Assert.Null(Play.Tagged("Player"));
        Play.Do("wait 0.2");
        Assert.Equal("Car2(Clone)", Play.Tagged("Player").name);
        Assert.Equal("Go", Play.Find<GameManger>().countDownText.text);
    }
}
