/*
 * These tests drive the player through aim, click and frame, at 0.02 s per frame. Aim sets the
 * mouse in screen pixels so that the camera maps it back onto a chosen world point, and a click
 * then leaps toward it. Later checks read energy, velocity, rotation and position, along with the
 * camera, background, trail and material values that follow the player.
 */
using NUnit.Framework;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Leaping toward the mouse, the camera and the screen effects, frame by frame.
/// </summary>
public class MovementTests : InGame
{
    static Movement Movement => Player.GetComponent<Movement>();

    static Rigidbody2D Body => Player.GetComponent<Rigidbody2D>();

    /// <summary>
    /// Puts the mouse over a point of the world, as the camera now sees it.
    /// </summary>
    static void Aim(float x, float y)
    {
        var camera = Get("Main Camera").GetComponent<Camera>();
        // This inverts Camera.ScreenToWorldPoint. With orthographicSize 5 and height 1080, a pixel
        // is 10/1080 units, so world x 6 with the camera at x 0 becomes 6 × 108 + 960 = 1608
        // pixels.
        var unitsPerPixel = 2 * camera.orthographicSize / Screen.height;
        var centre = camera.transform.position;
        Input.mousePosition = new Vector3((x - centre.x) / unitsPerPixel + Screen.width / 2f, (y - centre.y) / unitsPerPixel + Screen.height / 2f);
    }

    static void Click(float x, float y)
    {
        Aim(x, y);
        Input.PressMouseButton(0);
        Frame();
    }

    [Test]
    public void ThePlayerFacesTheMouseAndAClickLeapsTowardIt()
    {
        Aim(0, 5);
        Frame();
        // Aiming straight up leaves rotation z at 0, and aiming right at (6, 0) turns it to 270.
        Assert.That(Player.transform.rotation.eulerAngles.z, Is.EqualTo(0).Within(0.01));

        Click(6, 0);
        Assert.That(Player.transform.rotation.eulerAngles.z, Is.EqualTo(270).Within(0.01));
        // A leap costs 25 energy, taking it from 100 to 75.
        Assert.That(Movement.energy, Is.EqualTo(75));
        Assert.That(Player.GetComponent<ParticleSystem>().isPlaying);

        Frame(10);
        Assert.That(Player.transform.position.x, Is.GreaterThan(0.1));
        Assert.That(Player.transform.position.y, Is.EqualTo(0).Within(1e-4));
        Frame(20);
        Assert.That(Movement.energy, Is.EqualTo(100), "refilled on the ground once the push faded");
    }

    [Test]
    public void NoLeapWithoutTheEnergyOrOverTheUI()
    {
        Player.transform.position = new Vector3(0, 10);
        Movement.energy = 20;
        Click(6, 10);
        // With 20 energy the click does nothing, and one frame of recovery in the water adds 0.2,
        // which is 10 per second.
        Assert.That(Movement.energy, Is.EqualTo(20.2).Within(1e-4));

        Movement.energy = 100;
        EventSystem.current.pointerOverUI = true;
        Click(6, 10);
        Frame(5);
        Assert.That(Movement.energy, Is.EqualTo(100));
        Assert.That(Body.velocity, Is.EqualTo(Vector2.zero));
    }

    [Test]
    public void ALeapWithinThreeUnitsIsWeaker()
    {
        Click(6, 0);
        Frame();
        var full = Body.velocity.x;

        // LoadGame reloads the scene, so the second leap starts from the same state as the first.
        LoadGame();
        Click(1.5f, 0);
        Frame();

        // The target 1.5 units away gives half the velocity of the leap toward 6 units.
        Assert.That(Body.velocity.x, Is.EqualTo(full / 2).Within(1e-4));
    }

    [Test]
    public void EnergyRecoversInTheWaterRefillsOnlyOnTheGroundAndHighUpAPullActsDown()
    {
        Player.transform.position = new Vector3(0, 10);
        Movement.energy = 50;
        Frame();
        Assert.That(Movement.energy, Is.EqualTo(50.2).Within(1e-4));
        Assert.That(Body.velocity, Is.EqualTo(Vector2.zero));

        Player.transform.position = new Vector3(0, 50);
        Frame();
        // At y 50 a downward pull acts even with no leap.
        Assert.That(Body.velocity.y, Is.LessThan(0));

        Player.transform.position = Vector3.zero;
        Body.velocity = Vector2.zero;
        Frame();
        // Energy refills to 100 only at ground level with the body at rest.
        Assert.That(Movement.energy, Is.EqualTo(100));
    }

    [Test]
    public void TheCameraAndEffectsFollowThePlayer()
    {
        Player.transform.position = new Vector3(10, 0);
        Aim(10, 5);
        // After 300 frames (6 s) the camera sits at x 10 and y 1, 1 above the player at y 0. The
        // clouds stay 50 above the player, at (10, 50).
        Frame(300);
        Assert.That(Get("Main Camera").transform.position.x, Is.EqualTo(10).Within(0.01));
        Assert.That(Get("Main Camera").transform.position.y, Is.EqualTo(1).Within(0.01));
        Assert.That(Get("Clouds").transform.position, Is.EqualTo(new Vector3(10, 50)));

        Aim(10, 5);
        Frame();
        Body.velocity = new Vector2(2, 0);
        Frame();
        // At speed 2 the trail time is 0.5, and aiming straight up sets _Angle to 2π.
        Assert.That(Get("Trail").GetComponent<TrailRenderer>().time, Is.EqualTo(0.5));
        var material = Player.GetComponent<PlayerRenderer>().material;
        Assert.That(material.GetFloat("_Angle"), Is.EqualTo(2 * Mathf.PI).Within(1e-4));
        Assert.That(Player.GetComponent<MeshRenderer>().materials, Is.EqualTo(new[] { material }));
        Assert.That(Graphics.lastBlitMaterial.GetInt("_xResolution"), Is.EqualTo(320));
    }

    [Test]
    public void TheBackgroundDarkensWithDepth()
    {
        var camera = Get("Main Camera");
        // These shades are sampled at camera heights 40, 10 and -20, with the camera's x and z
        // kept at 0 and -10.
        foreach (var (y, expected) in new[] { (40f, new Color(0, 0.7f, 1)), (10f, new Color(0, 0.175f, 0.55f)), (-20f, new Color(0, 0, 0.4f)) })
        {
            camera.transform.position = new Vector3(0, y, -10);
            Frame();
            var shade = camera.GetComponent<Camera>().backgroundColor;
            Assert.That(new[] { shade.r, shade.g, shade.b }, Is.EqualTo(new[] { expected.r, expected.g, expected.b }).Within(1e-4));
        }
    }

    [Test]
    public void ATintSetInPlayReachesTheMaterialByTheNextFrame()
    {
        Post.intensity.g = 1;
        Frame();
        // The green intensity set on PostProcessing shows in the last blit material after a single
        // frame.
        Assert.That(Graphics.lastBlitMaterial.GetColor("_intensity").g, Is.EqualTo(1));
    }
}
