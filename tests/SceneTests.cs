using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

//The engine stand-in's state is static: these tests run one at a time, each on a new scene.
public class SceneTests {
    static float Distance(Vector3 a, Vector3 b) {
        Vector3 d = a - b;
        return Mathf.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
    }

    /// <summary>
    /// Distance from the y axis, with height ignored.
    /// </summary>
    static float Radius(ParticleSystem.Particle p) {
        return Mathf.Sqrt(p.position.x * p.position.x + p.position.z * p.position.z);
    }

    //The hue of a gate's particles and their count, such as "blue 2048".
    static string Cloud(Activator gate) {
        ParticleSystem.Particle[] p = Scene.Particles(gate);
        // A blue of 0 counts as yellow, below 0.5 as red, and anything else as blue; distinct hues
        // join with "/", so a mixed cloud reads like "yellow/blue 3528".
        return string.Join("/", p.Select(q => q.color.b == 0f ? "yellow" : q.color.b < 0.5f ? "red" : "blue").Distinct()) + " " + p.Length;
    }

    static string Logged(Action run) {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        // Debug.Log writes to Console, so its lines are caught too, and finally restores the old
        // writer even if run throws.
        Console.SetOut(log);
        try {
            run();
        } finally {
            Console.SetOut(console);
        }
        return log.ToString();
    }

    [Fact]
    public void HermiteBasisGivesHeadAtZeroAndTailAtOne() {
        Vector3 head = new Vector3(1f, 2f, 3f), headT = new Vector3(4f, -5f, 6f);
        Vector3 tail = new Vector3(-7f, 8f, 9f), tailT = new Vector3(-1f, 3f, -2f);
        // The tangents are arbitrary, because at t = 0 and at t = 1 only the end points may count,
        // for both curve classes.
        foreach (Func<float, Vector3> curve in new Func<float, Vector3>[] {
                t => new ArcElectricHermite().CubicCoords(t, head, headT, tail, tailT),
                t => new HermitePrileTia().CubicCoords(t, head, headT, tail, tailT) }) {
            Assert.Equal(0f, Distance(head, curve(0f)));
            Assert.Equal(0f, Distance(tail, curve(1f)));
        }
    }

    [Fact]
    public void GateCloudHoldsRingsThatNarrowAsTheyRise() {
        Scene scene = new Scene();
        scene.Wait(0.1f);
        ParticleSystem.Particle[] p = Scene.Particles(scene.gateOn);
        // 64 particles a ring times 32 rings.
        Assert.Equal(64 * 32, p.Length);
        for (int i = 0; i < p.Length; i++) {
            // Particle i belongs to ring i / 64. For example, i = 130 is ring 2, at height 1.8 /
            // 32 * 2 = 0.1125 and radius 0.45 * sqrt(30 / 32), about 0.436, within 1%.
            int ring = i / 64;
            float radius = 0.45f * Mathf.Sqrt((32f - ring) / 32f);
            Assert.Equal(1.8f / 32f * ring, p[i].position.y, 4);
            Assert.InRange(Radius(p[i]), radius * 0.99f - 1e-5f, radius * 1.01f + 1e-5f);
            Assert.Equal(0.8f, p[i].color.a);
            Assert.InRange(p[i].size, 0.075f, 0.125f);
        }
        //The brightest of each channel is the gate's blue; none is darker than nine tenths of it.
        foreach ((Func<Color, float> channel, float low, float high) in new (Func<Color, float>, float, float)[] {
                (c => c.r, 0.475f, 0.525f), (c => c.g, 0.575f, 0.625f), (c => c.b, 0.99f, 1f) }) {
            float max = p.Max(q => channel(q.color));
            Assert.InRange(max, low, high);
            Assert.All(p, q => Assert.InRange(channel(q.color), 0.9f * max - 1e-5f, max));
        }
    }

    //The gates' clouds, the 15 gate arcs, the arm's animation, and whether a fire launches a pumpkin.
    static void AssertScan(Scene scene, bool armed, string onCloud, string offCloud) {
        Assert.Equal(onCloud, Cloud(scene.gateOn));
        Assert.Equal(offCloud, Cloud(scene.gateOff));
        // Only the first 15 arcs, the gates' ones, are checked against the armed state.
        Assert.All(scene.arcs.Take(15), a => Assert.Equal(armed, a.renderer.enabled));
        Assert.Equal(armed, scene.arm.animation.enabled);
        // Pumpkins are counted before and after one Fire, so pumpkins left from earlier checks
        // cancel out; the 0.6 s wait comes first.
        int pumpkins = Scene.Pumpkins().Length;
        scene.Wait(0.6f);
        scene.Fire();
        Assert.Equal(pumpkins + (armed ? 1 : 0), Scene.Pumpkins().Length);
    }

    [Fact]
    public void PlayerThroughTheOnGateArmsAndThroughTheOffGateDisarms() {
        Scene scene = new Scene();
        scene.Frame();
        // A Visitor at the on gate changes nothing: both clouds stay blue 2048, nothing is armed
        // and no sound plays.
        scene.Send(scene.gateOn, "OnTriggerEnter", scene.ColliderTagged("Visitor"));
        AssertScan(scene, false, "blue 2048", "blue 2048");
        Assert.Empty(scene.gateOn.audio.played);

        // The player at the on gate arms: its cloud turns yellow 3528, the off gate's cloud halves
        // to 1024, and the on gate plays enterScan once.
        scene.Send(scene.gateOn, "OnTriggerEnter", scene.ColliderTagged("Player"));
        AssertScan(scene, true, "yellow 3528", "blue 1024");
        Assert.True(scene.arm.audio.enabled);
        Assert.Equal(new[] { "enterScan" }, scene.gateOn.audio.played.Select(c => c.name));

        scene.Send(scene.gateOff, "OnTriggerEnter", scene.ColliderTagged("Visitor"));
        AssertScan(scene, true, "yellow 3528", "blue 1024");
        Assert.Empty(scene.gateOff.audio.played);

        // The player at the off gate disarms and swaps the clouds, so on goes back to blue 1024
        // and off turns red 3528.
        scene.Send(scene.gateOff, "OnTriggerEnter", scene.ColliderTagged("Player"));
        AssertScan(scene, false, "blue 1024", "red 3528");
        Assert.False(scene.arm.audio.enabled);
        Assert.Equal(new[] { "enterScan" }, scene.gateOff.audio.played.Select(c => c.name));
    }

    [Fact]
    public void GateRingResolutionBelowTwoIsRaisedToTwo() {
        Scene scene = new Scene();
        scene.Frame();
        // A resolution of 1 gives 2 particles in each of the 32 rings, 64 in all.
        scene.gateOn.setDensityH(1);
        scene.Frame();
        Assert.Equal(2 * 32, Scene.Particles(scene.gateOn).Length);
    }

    [Fact]
    public void LitArcRunsFromHeadToTailWithinTheJitterAndAnUnlitOneIsHidden() {
        Scene scene = new Scene();
        scene.Frame();
        // Arc 15 is the first menu arc, drawn from the start, while arc 0 is a gate arc, hidden
        // until the player is armed.
        ArcElectricHermite arc = scene.arcs[15];
        LineRenderer line = (LineRenderer)arc.renderer;
        Vector3 head = arc.head.position, midd = arc.midd1.position, tail = arc.tail.position;
        Assert.True(line.enabled);
        // Seven points: head, two inner points of the first segment, midd1 at j = 3, two of the
        // second segment, then tail.
        Assert.Equal(7, line.positionCount);
        Assert.Equal(0f, Distance(head, line.GetPosition(0)));
        Assert.Equal(0f, Distance(tail, line.GetPosition(6)));
        for (int j = 1; j < 6; j++) {
            // j = 1..3 run t = 1/3, 2/3 and 1 from head to midd1, with t = 1 landing on midd1; j =
            // 4 and 5 run t = 1/3 and 2/3 from midd1 to tail.
            Vector3 curve = j < 4
                ? arc.CubicCoords(j / 3f, head, midd - head, midd, tail - head)
                : arc.CubicCoords((j - 3) / 3f, midd, tail - head, tail, tail - midd);
            Assert.InRange(Distance(curve, line.GetPosition(j)), 0f, arc.jitter + 1e-5f);
        }
        Assert.False(scene.arcs[0].renderer.enabled);
    }

    [Fact]
    public void WallArcHasTenPointsAndLogsItsCountsOnTheFirstFrameOnly() {
        Scene scene = null;
        // The scene is built inside Logged so output from Start is caught along with the first
        // frame's.
        string first = Logged(() => {
            scene = new Scene();
            scene.Frame();
        });
        Assert.Contains("Verts overall -> Required: 10", first);
        Assert.Contains("Verts per Point Pairs -> Required: 4", first);
        Assert.Contains("Verts overall -> Check: 10", first);
        // A second frame logs nothing.
        Assert.Empty(Logged(scene.Frame));
        LineRenderer line = (LineRenderer)scene.wall.renderer;
        Assert.Equal(10, line.positionCount);
        Assert.Equal(0f, Distance(scene.wall.head.position, line.GetPosition(0)));
        Assert.Equal(0f, Distance(scene.wall.tail.position, line.GetPosition(9)));
    }

    [Fact]
    public void RingGrowsEveryFifthOfASecondAndWrapsBelowHalf() {
        Scene scene = new Scene();
        List<float> radii = new List<float>();
        for (int f = 0; f < 150; f++) {
            scene.Frame();
            ParticleSystem.Particle[] p = Scene.Particles(scene.ring);
            Assert.Equal(10, p.Length);
            // All 10 particles sit at one radius, so they form a single ring.
            Assert.All(p, q => Assert.Equal(Radius(p[0]), Radius(q), 4));
            radii.Add(Radius(p[0]));
        }
        Assert.Equal(0.05f, radii[0], 4);
        Assert.All(radii, r => Assert.InRange(r, 0f, 0.49999f));
        // Frame indices where the radius differs from the frame before; at least one of these must
        // be a drop.
        int[] changes = Enumerable.Range(1, radii.Count - 1).Where(i => radii[i] != radii[i - 1]).ToArray();
        Assert.Contains(changes, i => radii[i] < radii[i - 1]);
        for (int k = 1; k < changes.Length; k++) {
            // Changes come 10 or 11 frames apart, which is 0.2 to 0.22 s.
            Assert.InRange((changes[k] - changes[k - 1]) * Scene.frameTime, 0.2f, 0.22f + 1e-4f);
            float step = radii[changes[k]] - radii[changes[k] - 1];
            // Each change is a rise of 0.05, or a wrap counted as one: 0.45 to 0 gives -0.45, and
            // adding 0.5 gives 0.05.
            Assert.Equal(0.05f, step < 0f ? step + 0.5f : step, 4);
        }
    }

    [Fact]
    public void MenuHoldsThePlayerUntilEnterTogglesInfoAndLeaves() {
        Scene scene = new Scene();
        scene.Frame();
        MouseLook look = scene.player.GetComponent<MouseLook>();
        CharacterMotor motor = scene.player.GetComponent<CharacterMotor>();
        // After the first frame the menu holds the player: look and motor are off, info is hidden
        // and the six menu arcs are drawn.
        Assert.False(look.enabled);
        Assert.False(motor.enabled);
        Assert.False(scene.infoTexture.enabled);
        Assert.All(scene.arcs.Skip(15), a => Assert.True(a.renderer.enabled));

        // Hover swaps to the rollover texture without showing the presentation, and leaving swaps
        // it back.
        scene.Send(scene.info, "OnMouseEnter");
        Assert.Same(scene.info.rollTexture, scene.info.guiTexture.texture);
        Assert.False(scene.presTexture.enabled);
        scene.Send(scene.info, "OnMouseExit");
        Assert.Same(scene.info.normTexture, scene.info.guiTexture.texture);

        // Each click on Info toggles it; the third click shows it again so that the Enter click
        // can be seen to hide it.
        scene.Send(scene.info, "OnMouseUp");
        Assert.True(scene.infoTexture.enabled);
        scene.Send(scene.info, "OnMouseUp");
        Assert.False(scene.infoTexture.enabled);
        scene.Send(scene.info, "OnMouseUp");
        scene.Send(scene.enter, "OnMouseUp");
        Assert.True(look.enabled);
        Assert.True(motor.enabled);
        Assert.False(scene.infoTexture.enabled);

        Assert.False(Application.quitRequested);
        scene.Send(scene.leave, "OnMouseUp");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void ArmedGunLaunchesOnePumpkinAHalfSecondThatIsGoneTwoMinutesLater() {
        Scene scene = new Scene();
        scene.Frame();
        scene.Send(scene.gateOn, "OnTriggerEnter", scene.ColliderTagged("Player"));
        // Two Fires in successive frames log "Fired: 1" once and launch one pumpkin.
        Assert.Equal("Fired: 1" + Environment.NewLine, Logged(() => {
            scene.Fire();
            scene.Fire();
        }));
        Rigidbody pumpkin = Assert.Single(Scene.Pumpkins());
        Transform paraSail = pumpkin.transform.FindChild("Cucurb-ParaSail");
        Assert.NotNull(paraSail.rigidbody);
        // The clone has its own parasail child, not the template's.
        Assert.NotSame(scene.gun.pumpkin.transform.FindChild("Cucurb-ParaSail"), paraSail);
        Vector3 force = pumpkin.force;
        // The summed force has x from 3200 to 4800, y a quarter of x, and z between 0.6 and 0.8 of
        // x.
        Assert.InRange(force.x, 3200f, 4800f);
        Assert.Equal(0.25f * force.x, force.y, 2);
        Assert.InRange(force.z / force.x, 0.6f, 0.8f);
        Assert.Equal(new[] { "gunFire" }, scene.gun.audio.played.Select(c => c.name));

        // After 5998 frames the pumpkin is still live; 3 more frames pass the two-minute mark and
        // it is gone.
        scene.Wait(119.96f);
        Assert.Single(Scene.Pumpkins());
        scene.Wait(0.06f);
        Assert.Empty(Scene.Pumpkins());
    }
}
