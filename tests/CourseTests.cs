/*
 * Drives the "par3" scene of the course rig and checks the ball, hazards, the danda and the camera
 * through the flags of banda and the AutoAim component. Every test starts with Load("par3"), moves
 * objects with the Engine's contact and trigger calls, steps with Frames, and reads the results
 * back by name through Find. WaterRangeAndHole loads the scene again between its cases because the
 * water and the range each leave the ball destroyed.
 */
using UnityEngine;
using Xunit;

// The course rig ("par3", "par4", "par5").
public class CourseTests : SceneTest
{
    /// <summary>
    /// The ball is a clone of a prefab, so its name carries the "(Clone)" suffix that Instantiate
    /// adds.
    /// </summary>
    static GameObject TheBall => Find("golf ball-03(Clone)");

    [Fact]
    public void BallOnTheGroundStopsAndTakesDrag()
    {
        Load("par3");
        var ball = TheBall;
        ball.rigidbody.angularVelocity = new Vector3(0, 0, 5);
        Engine.Contact(ball, Find("Terrain"));
        Frames(1);
        Assert.False(banda.ball_stop);
        // With a spin of 5, the first frame after contact leaves ball_stop false, and the drag of
        // 1.5 shows only on the second frame.
        Frames(1);
        Assert.Equal(1.5f, ball.rigidbody.drag);
        banda.is_putter = true;
        // With is_putter set and the spin down to 0.5, a single frame sets drag to 0.5, stops the
        // ball and freezes all of its constraints.
        ball.rigidbody.angularVelocity = new Vector3(0, 0, 0.5f);
        Frames(1);
        Assert.Equal(0.5f, ball.rigidbody.drag);
        Assert.True(banda.ball_stop);
        Assert.Equal(RigidbodyConstraints.FreezeAll, ball.rigidbody.constraints);
        // Leaving the terrain brings the drag back to 0 within two frames.
        Engine.Leave(ball, Find("Terrain"));
        Frames(2);
        Assert.Equal(0, ball.rigidbody.drag);
    }

    [Fact]
    public void WaterRangeAndHole()
    {
        Load("par3");
        var ball = TheBall;
        Engine.Trigger(ball, Find("Water"));
        Frames(1);
        Assert.True(banda.water_hazard && Find("water_fountain(Clone)") && Find("water_splash(Clone)"));
        // Find hands back the destroyed ball, which tests false through Object's implicit bool, so
        // this assert checks that the water destroyed it.
        Assert.False(ball);
        Load("par3");
        ball = TheBall;
        Engine.Trigger(ball, Find("range"));
        Frames(1);
        Assert.True(banda.out_bounds);
        Assert.False(ball);
        Load("par3");
        Engine.Trigger(TheBall, Find("hole"));
        Frames(1);
        Assert.True(banda.ball_hole && TheBall);
    }

    [Fact]
    public void WaterLogsEveryoneAndStopsTheBall()
    {
        Load("par3");
        var ball = TheBall;
        ball.rigidbody.velocity = new Vector3(1, 2, 3);
        // A non-ball object in the water gets a printed line but no cheent clone; only the ball
        // spawns cheent at its own position and loses its velocity.
        Engine.Trigger(Find("bunker"), Find("Water"));
        Frames(1);
        Assert.True(Printed("bunker"));
        Assert.False(Find("cheent(Clone)"));
        Engine.Trigger(ball, Find("Water"));
        Frames(1);
        Assert.True(Printed("golf ball-03(Clone)"));
        Assert.Equal(ball.transform.position, Find("cheent(Clone)").transform.position);
        Assert.Equal(Vector3.zero, ball.rigidbody.velocity);
    }

    [Fact]
    public void StickFacesTheCamera()
    {
        Load("par3");
        var stick = Find("danda").transform;
        // The danda's forward points straight up and its up points along -z, within 0.001.
        Near(1, stick.forward.y, 0.001f);
        Near(-1, stick.up.z, 0.001f);
    }

    [Fact]
    public void CameraStaysBehindAndLooks()
    {
        Load("par3");
        var aim = Get<AutoAim>("Main Camera");
        var camera = aim.transform;
        Assert.Equal(new Vector3(0, 6, -10), camera.position);
        Assert.True(camera.forward.y > 0);
        aim.one_item = true;
        Frames(1);
        // Setting one_item turns the camera from looking upward to looking downward within one
        // frame.
        Assert.True(camera.forward.y < 0);
        aim.gaindi_going = true;
        Frames(200);
        // After 200 frames the yaw is 45, and x = z ≈ -7.07 matches a 45° turn of the start point
        // (0,6,-10) about the vertical axis through the origin, since 10·sin45° ≈ 7.07.
        Near(45, camera.eulerAngles.y, 0.1f);
        Near(-7.07f, camera.position.x, 0.01f);
        Near(-7.07f, camera.position.z, 0.01f);
    }
}
