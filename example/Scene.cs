// The start's part of the engine: builds the scene in code, as the scene file and the inspector set
// it up in Unity, calls Start once on every script and runs the frames. Art and sounds are blank
// placeholders with names.
using System.Linq;
using System.Text;
using UnityEngine;

public class Scene {
    /// <summary>
    /// Seconds per frame, so 50 frames a second, and Time.time after n frames is n * 0.02.
    /// </summary>
    public const float frameTime = 0.02f;
    public readonly GameObject player;
    public readonly GameObject arm;
    public readonly PumpkinSeed gun;
    public readonly Activator gateOn;
    public readonly Activator gateOff;
    public readonly ArcElectricHermite[] arcs; //15 for the gates, then 6 for the menu.
    public readonly HermitePrileTia wall;
    public readonly Fabrica01 ring;
    public readonly GUITexture infoTexture;
    public readonly GUITexture presTexture;
    public readonly MainMenu enter;
    public readonly MainMenu info;
    public readonly MainMenu leave;
    /// <summary>
    /// Frames run since construction; Frame derives Time.time from this count rather than adding up
    /// floats.
    /// </summary>
    private int frame;

    public Scene() {
        // Must come first, because each new GameObject adds itself to the live list this clears,
        // along with the clock, input and quit flag.
        Application.NewScene();
        player = new GameObject("FPC-PrileTia-01") { tag = "Player" };
        player.AddComponent<Collider>();
        player.AddComponent<MouseLook>();
        player.AddComponent<CharacterMotor>();

        arm = new GameObject("Arm");
        arm.AddComponent<Animation>();
        // One clip serves as both the AudioSource's clip and ArmSound's armSwing field.
        arm.AddComponent<AudioSource>().clip = arm.AddComponent<ArmSound>().armSwing = new AudioClip { name = "armSwing" };
        GameObject gunObject = new GameObject("PumpingGun");
        gun = gunObject.AddComponent<PumpkinSeed>();
        gunObject.AddComponent<AudioSource>();
        gun.gunFire = new AudioClip { name = "gunFire" };
        gun.pumpkin = new GameObject("Pumpkin").AddComponent<Rigidbody>();
        // The parasail is a child of the pumpkin template, so each clone made by Instantiate
        // carries its own copy.
        new GameObject("Cucurb-ParaSail").AddComponent<Rigidbody>().transform.parent = gun.pumpkin.transform;

        // Built before the gates and buttons, which take arcs by index; Select passes each index
        // k, so arc k stands at x = k.
        arcs = Enumerable.Range(0, 21).Select(Arc).ToArray();
        gateOn = Gate("ScannerOn");
        gateOn.activeOnn = true;
        gateOff = Gate("ScannerOff");
        gateOff.activeOff = true;
        gateOn.opposite = gateOff;
        gateOff.opposite = gateOn;

        GameObject wallObject = new GameObject("WallArc");
        wallObject.AddComponent<LineRenderer>();
        wall = wallObject.AddComponent<HermitePrileTia>();
        wall.head = Point("head", 0f, 0f, -5f);
        wall.midd1 = Point("midd1", 1f, 1f, -5f);
        wall.midd2 = Point("midd2", 2f, 1f, -5f);
        wall.tail = Point("tail", 3f, 0f, -5f);

        GameObject ringObject = new GameObject("Fabrica");
        ringObject.AddComponent<ParticleSystem>();
        ring = ringObject.AddComponent<Fabrica01>();

        infoTexture = new GameObject("Info").AddComponent<GUITexture>();
        presTexture = new GameObject("Presentation").AddComponent<GUITexture>();
        enter = Button("Enter");
        enter.enterButton = true;
        info = Button("Info");
        info.infoButton = true;
        leave = Button("Leave");
        leave.leaveButton = true;

        // Start goes to every object only after all fields are wired; the array is taken once, so
        // an object made during Start gets no Start here.
        foreach (GameObject o in Object.FindObjectsOfType<GameObject>()) {
            o.SendMessage("Start");
        }
    }

    /// <summary>
    /// Writes a public field named at run time, such as arcB1 to arcD6 on the gates and arcA1 to
    /// arcA6 on the buttons; GetField gives null for a name that is not a public field.
    /// </summary>
    static void Set(object script, string field, object value) {
        script.GetType().GetField(field).SetValue(script, value);
    }

    static Transform Point(string name, float x, float y, float z) {
        Transform point = new GameObject(name).transform;
        point.position = new Vector3(x, y, z);
        return point;
    }

    /// <summary>
    /// Arc k has head (k, 0, 0), midd1 (k, 1, 0.5) and tail (k, 2, 0); midd2 is left unset.
    /// </summary>
    static ArcElectricHermite Arc(int k) {
        GameObject o = new GameObject("Arc" + k);
        o.AddComponent<LineRenderer>();
        ArcElectricHermite arc = o.AddComponent<ArcElectricHermite>();
        arc.head = Point("head", k, 0f, 0f);
        arc.midd1 = Point("midd1", k, 1f, 0.5f);
        arc.tail = Point("tail", k, 2f, 0f);
        return arc;
    }

    Activator Gate(string name) {
        GameObject o = new GameObject(name);
        Activator gate = o.AddComponent<Activator>();
        o.AddComponent<ParticleSystem>();
        o.AddComponent<AudioSource>();
        gate.enterScan = new AudioClip { name = "enterScan" };
        gate.gunStatus = gun;
        // The names map in order to arcs 0 to 14, so both gates share the same 15 arcs.
        string[] names = { "B1", "B2", "B3", "C1", "C2", "C3", "C4", "C5", "C6", "D1", "D2", "D3", "D4", "D5", "D6" };
        for (int i = 0; i < names.Length; i++) {
            Set(gate, "arc" + names[i], arcs[i]);
        }
        return gate;
    }

    MainMenu Button(string name) {
        GameObject o = new GameObject(name);
        MainMenu button = o.AddComponent<MainMenu>();
        button.normTexture = new Texture2D { name = name + "-normal" };
        button.rollTexture = new Texture2D { name = name + "-rollover" };
        o.AddComponent<GUITexture>().texture = button.normTexture;
        button.infoTexture = infoTexture;
        button.presTexture = presTexture;
        for (int i = 1; i <= 6; i++) {
            // i = 1..6 gives arcs 15 to 20, and all three buttons share these six.
            Set(button, "arcA" + i, arcs[14 + i]);
        }
        return button;
    }

    //One frame: the clock moves on and every live object gets Update.
    public void Frame() {
        // The frame is counted first, so the first frame runs at Time.time 0.02; Destroy deadlines
        // are compared against this value.
        Time.time = ++frame * frameTime;
        // The list is pruned of gone objects and copied, so an object a script creates during
        // Update waits for the next frame.
        foreach (GameObject o in Object.FindObjectsOfType<GameObject>()) {
            o.SendMessage("Update");
        }
        // Cleared after Update, so a Fire is seen for exactly one frame.
        Input.releasedButton = null;
    }

    public void Wait(float seconds) {
        // Rounds to whole frames: 0.6 s gives 30 and 119.96 s gives 5998, while zero or negative
        // seconds run none.
        for (int n = (int)System.Math.Round(seconds / frameTime); n > 0; n--) {
            Frame();
        }
    }

    //A message to one object, such as a mouse or trigger event, then one frame.
    public void Send(Component target, string message, object value = null) {
        // The message comes before the frame, so that frame's Update already sees its effect.
        target.gameObject.SendMessage(message, value);
        Frame();
    }

    //The player's collider, or that of a new object with the tag.
    public Collider ColliderTagged(string tag) {
        if (tag == player.tag) return player.GetComponent<Collider>();
        // Every other tag makes a new object, which stays live in the scene.
        return new GameObject(tag) { tag = tag }.AddComponent<Collider>();
    }

    public void Fire() {
        Input.releasedButton = "Fire1";
        Frame();
    }

    public static ParticleSystem.Particle[] Particles(Component c) {
        ParticleSystem.Particle[] particles = new ParticleSystem.Particle[c.particleSystem.particleCount];
        c.particleSystem.GetParticles(particles);
        return particles;
    }

    public static Rigidbody[] Pumpkins() {
        // Launched pumpkins are clones named with "(Clone)", so the template "Pumpkin" never
        // counts; destroyed clones are pruned by FindObjectsOfType.
        return Object.FindObjectsOfType<Rigidbody>().Where(r => r.gameObject.name == "Pumpkin(Clone)").ToArray();
    }

    //The scene as a renderer would see it, and the clips played since the last show.
    public string Show() {
        StringBuilder s = new StringBuilder();
        foreach (Activator gate in new[] { gateOn, gateOff }) {
            ParticleSystem.Particle[] p = Particles(gate);
            // The colour reported is that of the first particle only.
            s.AppendLine(gate.gameObject.name + ": " + p.Length + " particles, colour " + (p.Length > 0 ? p[0].color.ToString() : "none"));
        }
        ArcElectricHermite[] drawn = arcs.Where(a => a.renderer.enabled).ToArray();
        s.AppendLine("arcs drawn: " + drawn.Length + " of " + arcs.Length + (drawn.Length > 0 ? ", " + ((LineRenderer)drawn[0].renderer).positionCount + " points each" : ""));
        LineRenderer line = (LineRenderer)wall.renderer;
        s.AppendLine("wall arc: " + line.positionCount + " points, from " + line.GetPosition(0) + " to " + line.GetPosition(line.positionCount - 1));
        ParticleSystem.Particle[] r = Particles(ring);
        // The radius of the first particle, measured in the x-z plane with height ignored.
        s.AppendLine("ring: " + r.Length + " particles" + (r.Length > 0 ? ", radius " + Mathf.Sqrt(r[0].position.x * r[0].position.x + r[0].position.z * r[0].position.z).ToString("F2") : ""));
        s.AppendLine("buttons: " + string.Join(", ", new[] { enter, info, leave }.Select(b => b.guiTexture.texture.name)));
        s.AppendLine("info shown: " + infoTexture.enabled + ", presentation shown: " + presTexture.enabled);
        s.AppendLine("mouse look: " + player.GetComponent<MouseLook>().enabled + ", motor: " + player.GetComponent<CharacterMotor>().enabled);
        s.AppendLine("arm animation: " + arm.animation.enabled + ", arm audio: " + arm.audio.enabled);
        foreach (Rigidbody pumpkin in Pumpkins()) {
            s.AppendLine("pumpkin at " + pumpkin.transform.position + ", force " + pumpkin.force);
        }
        AudioSource[] sources = Object.FindObjectsOfType<AudioSource>();
        s.AppendLine("played: " + string.Join(", ", sources.SelectMany(a => a.played).Select(c => c.name)));
        foreach (AudioSource a in sources) {
            // Emptied after reading, so the next Show lists only clips played since.
            a.played.Clear();
        }
        return s.ToString();
    }
}
