using UnityEngine;
using Xunit;
using static Play;

public class CarTests
{
    // A quick match with one enemy, run until the player's car is out.
    static void Match()
    {
        (Difficulty.goals, Difficulty.tornament, Difficulty.CarIndex, Difficulty.level) = (2, false, 0, 1);
        Do("load 1", "wait 4.1");
    }

    [Fact]
    public void EnemyDrivesToTheMarkerUnderTheBallAndPushesWhenItIsAhead()
    {
        Match();
        // The marker sits at ground height under the ball's spawn point; the ball itself resets to
        // y 13.97 over the same x and z.
        Near(new Vector3(0, 0.5f, -155.9f), Find<BallScript>().ballCross.posHair.position);
        var enemy = Find<CarAi>();
        var agent = enemy.GetComponent<NavMeshAgent>();
        Vector3 toMarker = (new Vector3(0, 0.5f, -155.9f) - enemy.transform.position).normalized;
        // Straight at the marker at 3.5 units per second, the agent speed of a quick match.
        Near(toMarker * 3.5f, agent.velocity);
        Assert.NotEqual(0, enemy.WheelFL.eulerAngles.x);
        // Puts the ball 3.5 units from the enemy along z and 1.5 higher.
        Do("move Enemy(Clone) 0 0.5 -190", "move Ball 0 2 -186.5", "wait 0.05");
        Assert.True(enemy.GetComponentInChildren<AiBallCheck>().ballInfront);
        Assert.True(Vector3.Dot(enemy.GetComponent<Rigidbody>().velocity, enemy.transform.forward) > 1);
    }

    [Fact]
    public void JumpAndBoostWorkOnlyOnceTheCarIsOut()
    {
        (Difficulty.goals, Difficulty.tornament, Difficulty.CarIndex) = (2, false, 0);
        // The car appears at 4 s, so these clicks at 3.5 s must leave the boost untouched.
        Do("load 1", "wait 3.5", "click CarUIHandler Jump", "click CarUIHandler OnBoostStart", "wait 0.6");
        var car = Tagged("Player");
        var boost = car.GetComponent<BoostManager>();
        Assert.Equal((false, 1f), (boost.canBoost, boost.boostamount));
        Do("click CarUIHandler Jump");
        float rise = car.GetComponent<Rigidbody>().velocity.y;
        Assert.True(rise > 4);
        // A second jump in the same frame leaves the rise unchanged.
        Do("click CarUIHandler Jump");
        Assert.Equal(rise, car.GetComponent<Rigidbody>().velocity.y);

        Do("click CarUIHandler OnBoostStart", "wait 1", "click CarUIHandler OnBoostEnd");
        var engine = car.GetComponent<RCCCarControllerV2>();
        Assert.Equal((boost.boostTorque, true), (engine.engineTorque, boost.speedParticals.isPlaying));
        // The end click at 1 s leaves the boost on; only the one 1.2 s later restores the torque
        // and stops the particles.
        Do("wait 1.2", "click CarUIHandler OnBoostEnd");
        Assert.Equal((boost.originalTorque, false), (engine.engineTorque, boost.speedParticals.isPlaying));
    }

    [Theory]
    [InlineData(30, true)]
    [InlineData(15, false)]
    public void BarrelBlastsOnlyOnAHitFasterThanTwenty(float speed, bool blasted)
    {
        Match();
        Do("move Car0(Clone) 16 0.5 -170", $"drive {speed} 0 0", "wait 0.3");
        var barrel = Find<BarrelScript>();
        Assert.Equal(!blasted, barrel.GetComponent<BoxCollider>().enabled);
        Assert.Equal(!blasted, barrel.GetComponent<MeshRenderer>().enabled);
        // A blast costs the player 20 health.
        Assert.Equal(blasted ? 80 : 100, Tagged("Player").GetComponent<CarHealth>().health);
    }

    [Fact]
    public void BallPointerFollowsTheCarAndTurnsTowardTheBall()
    {
        Match();
        Do("move Car0(Clone) 10 0.5 -150", "wait 2");
        var arrow = Find<BallPointer>().transform;
        Near(Tagged("Player").transform.position, arrow.position);
        // From the car at (10, -150) to the ball at (0, -155.9): dx -10, dz -5.9, i.e. (-1, -0.59)
        // flattened and normalised.
        Near(new Vector3(-1, 0, -0.59f).normalized, arrow.forward);
    }

    [Fact]
    public void SkidPlaysAboveTwoTenthsOfSlip()
    {
        Match();
        // Sideways speed 3 is expected to skid; 0.1 is expected not to.
        Do("drive 3 0 5", "wait 0.1");
        var skid = Find<SkidFriction>();
        Assert.True(skid.skidSmoke.isPlaying && skid.skidTrail.activeSelf);
        Do("drive 0.1 0 5", "wait 0.1");
        Assert.False(skid.skidSmoke.isPlaying || skid.skidTrail.activeSelf);
    }
}
