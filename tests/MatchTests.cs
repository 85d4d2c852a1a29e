using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Play;

public class MatchTests
{
    static void Match(int scene = 1, int goals = 2, bool tournament = false, int matches = 1, int id = 1, int car = 0, int level = 1)
    {
        (Difficulty.goals, Difficulty.tornament, Difficulty.matches, Difficulty.tornamentId) = (goals, tournament, matches, id);
        (Difficulty.CarIndex, Difficulty.level) = (car, level);
        // Every timing below counts from this extra 0.1 s.
        Do($"load {scene}", "wait 0.1");
    }

    [Theory]
    [InlineData(false, 0, 3, 3.5f)]
    [InlineData(true, 1, 1, 3.5f)]
    [InlineData(true, 2, 2, 30f)]
    public void CountdownThenTheChosenCarAndTheLevelsEnemies(bool tournament, int id, int enemies, float speed)
    {
        Match(tournament: tournament, id: id, car: 2, level: 3);
        var count = Find<GameManger>().countDownText;
        Do("wait 1");
        // At 1.1 s in, the countdown shows "1".
        Assert.Equal("1", count.text);
        // At 3.9 s it shows "3", and no player car exists yet. At 4.1 s it shows "Go" and the
        // chosen car has spawned.
        Do("wait 2.8");
        Assert.Equal(("3", null), (count.text, Tagged("Player")));
        Assert.Equal(enemies, GameObject.FindGameObjectsWithTag("Enemy").Length);
        // A quick match at level 3 spawns three enemies at 3.5. Tournament 1 spawns one enemy, and
        // tournament 2 spawns two enemies at 30.
        Assert.Equal(speed, Tagged("Enemy").GetComponent<NavMeshAgent>().speed);
        Do("wait 0.2");
        Assert.Equal(("Go", "Car2(Clone)"), (count.text, Tagged("Player").name));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void PauseAndResume(bool tournament)
    {
        Match(tournament: tournament, matches: 2);
        var game = Find<GameManger>();
        Do("click GameManger Pause");
        Assert.True(game.resetPanel.activeSelf && !game.pauseButton.gameObject.activeSelf && game.resumeButton.gameObject.activeSelf);
        // Pause sets the time scale to 0.07. The Add object shows only in a tournament.
        Assert.Equal(("Pause", 0.07f, tournament), (game.resetPanel.GetComponent<UnityEngine.UI.Image>().sprite.name, Time.timeScale, game.Add.activeSelf));
        Do("click GameManger Pause");
        Assert.True(!game.resetPanel.activeSelf && game.pauseButton.gameObject.activeSelf && !game.resumeButton.gameObject.activeSelf);
        Assert.Equal((1f, false), (Time.timeScale, game.Add.activeSelf));
    }

    [Theory]
    [InlineData("Goal2", 1, 0)]
    [InlineData("Goal1", 0, 1)]
    public void GoalCountsAndShows(string goal, int player, int enemy)
    {
        Match();
        var goals = Find<GoalManager>();
        // Goal2 scores for the player and Goal1 for the enemy; the ball is dropped at that goal's
        // z.
        Do($"move Ball 0 1 {Tagged(goal).transform.position.z}", "wait 0.05");
        // A goal slows time to 0.2. The score text stays "0" until about 1.5 s later.
        Assert.Equal((player, enemy, 0.2f), (goals.playerGoalCount, goals.enemyGoalCount, Time.timeScale));
        Assert.True(Tagged("GoalEffect").GetComponent<ParticleSystem>().isPlaying);
        Assert.True(Find<CarUIHandler>().goalImage.color.a > 0.9f);
        Assert.Equal("0", goals.PlayerScores.text);
        Do("wait 1.5");
        Assert.Equal(("" + player, "" + enemy), (goals.PlayerScores.text, goals.EnemyScores.text));
    }

    [Theory]
    [InlineData(5, false)]
    [InlineData(15, true)]
    public void PlayersHitPushesTheBallTowardGoalTwoAndSoundsAboveTen(float speed, bool sound)
    {
        Match();
        Do("wait 4.1", "move Car0(Clone) 0 0.5 -160", $"drive 0 0 {speed}", "wait 0.3");
        var ball = Tagged("Ball");
        // Positive z is the Goal2 side.
        Assert.True(ball.GetComponent<Rigidbody>().velocity.z > 1);
        Assert.Equal(sound, ball.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void EnemysHitPushesTheBallTowardGoalOneAndAGoalResetsIt()
    {
        Match();
        Do("wait 3", "move Enemy(Clone) 0 0.5 -148", "wait 1.5");
        var ball = Tagged("Ball");
        Assert.True(ball.GetComponent<Rigidbody>().velocity.z < -1);
        // -195.9 is Goal1's z. After the goal the ball is hidden, without collider and kinematic.
        Do("move Ball 0 1 -195.9", "wait 0.1");
        Assert.False(ball.GetComponent<MeshRenderer>().enabled || ball.GetComponent<SphereCollider>().enabled);
        Assert.True(ball.GetComponent<Rigidbody>().isKinematic);
        // The ball reappears between 14.9 and 15.2 s after the goal, at its spawn point.
        Do("wait 14.8");
        Assert.False(ball.GetComponent<MeshRenderer>().enabled);
        Do("wait 0.3");
        Assert.True(ball.GetComponent<MeshRenderer>().enabled && ball.GetComponent<SphereCollider>().enabled);
        Near(new Vector3(0, 13.97f, -155.9f), ball.transform.position, 0.1f);
    }

    [Theory]
    [InlineData("Goal2", "Win")]
    [InlineData("Goal1", "Loss")]
    public void QuickMatchEndsAtTheSetGoals(string goal, string image)
    {
        Match(goals: 1);
        var game = Find<GameManger>();
        // The end panel appears between 4.95 and 5.15 s after the deciding goal, with the time
        // scale at 0.04.
        Do($"move Ball 0 1 {Tagged(goal).transform.position.z}", "wait 4.9");
        Assert.False(game.resetPanel.activeSelf);
        Do("wait 0.2");
        Assert.True(game.resetPanel.activeSelf && game.gameEnd && !game.pauseButton.interactable);
        Assert.Equal((image, 0.04f), (game.resetPanel.GetComponent<UnityEngine.UI.Image>().sprite.name, Time.timeScale));
    }

    [Fact]
    public void TournamentWinsOfferTheNextMatchThenSaveTheUnlock()
    {
        PlayerPrefs.SetInt("Won", 0);
        Match(scene: 2, goals: 1, tournament: true, matches: 2, id: 2);
        var game = Find<GameManger>();
        // -115.9 is Goal2's z in scene 2.
        Do("move Ball 0 1 -115.9", "wait 5.5");
        Assert.True(game.nextMatchBn.gameObject.activeSelf && game.Add.activeSelf);
        // Won is not saved until the last match of the tournament.
        Assert.Equal(0, PlayerPrefs.GetInt("Won"));
        Do("click GameManger NextMatch", "wait 0.6");
        Assert.Equal((1, "Matche : 1"), (Difficulty.matches, Find<GameManger>().MatchText.text));
        // NextMatch reloads the scene, so the manager is fetched again.
        game = Find<GameManger>();
        Do("wait 0.1", "move Ball 0 1 -115.9", "wait 5.5");
        // Winning the last match saves the tournament id, 2, as Won.
        Assert.Equal(2, PlayerPrefs.GetInt("Won"));
        Assert.False(game.nextMatchBn.gameObject.activeSelf || game.restartBn.gameObject.activeSelf);
    }

    [Fact]
    public void TournamentLossOffersRestartOnly()
    {
        Match(scene: 2, goals: 1, tournament: true, matches: 2);
        var game = Find<GameManger>();
        // A goal at Goal1 ends the match as a loss.
        Do("move Ball 0 1 -195.9", "wait 5.5");
        Assert.True(game.restartBn.gameObject.activeSelf && !game.nextMatchBn.interactable);
        Assert.Equal("Loss", game.resetPanel.GetComponent<UnityEngine.UI.Image>().sprite.name);
    }

    [Fact]
    public void TornamentManagerSpawnsTheChosenCarPausesAndEndsAtTheSetGoals()
    {
        Match(scene: 4, goals: 1, car: 1);
        var manager = Find<TornamentManager>();
        Do("wait 4.1", "click TornamentManager Pause");
        Assert.Equal(("Car1(Clone)", 0.07f, true), (Tagged("Player").name, Time.timeScale, manager.resetPanel.activeSelf));
        Do("click TornamentManager Pause", "move Ball 0 1 -195.9", "wait 5.5");
        Assert.True(manager.resetPanel.activeSelf && manager.gameEnd && !manager.restartButton.interactable);
        Assert.Equal("Loss", manager.resetPanel.GetComponent<UnityEngine.UI.Image>().sprite.name);
    }
}
