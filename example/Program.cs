// The start: plays Unity's part for the scene. It builds the scene, then takes the player's input
// from standard input, one command a line, until the input ends or the game asks to quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

// Turns each line of standard input into one call on a Scene. Wait runs frames, and hover, unhover
// and click send a mouse message to a menu button. Enter and exit send a trigger message to a
// gate, fire releases Fire1 for one frame, and show prints the scene. The three dictionaries map
// typed words to buttons, message names and gates, and any other or malformed line prints the
// usage.
Scene scene = new Scene();
Dictionary<string, MainMenu> buttons = new Dictionary<string, MainMenu> { ["enter"] = scene.enter, ["info"] = scene.info, ["leave"] = scene.leave };
Dictionary<string, string> mouse = new Dictionary<string, string> { ["hover"] = "OnMouseEnter", ["unhover"] = "OnMouseExit", ["click"] = "OnMouseUp" };
Dictionary<string, Activator> gates = new Dictionary<string, Activator> { ["on"] = scene.gateOn, ["off"] = scene.gateOff };
string line;
while (!Application.quitRequested && (line = Console.ReadLine()) != null) {
    string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    string command = w.Length > 0 ? w[0] : "";
    // The invariant culture reads "0.1" the same in every locale, and Wait then rounds it to 5
    // frames.
    if (command == "wait" && w.Length == 2 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) {
        scene.Wait(seconds);
    } else if (mouse.ContainsKey(command) && w.Length == 2 && buttons.TryGetValue(w[1], out MainMenu button)) {
        scene.Send(button, mouse[command]);
    } else if (command == "enter" && (w.Length == 2 || w.Length == 3) && gates.TryGetValue(w[1], out Activator gate)) {
        // Without a tag the player's own collider enters, while "enter on Visitor" brings in a new
        // object tagged Visitor.
        scene.Send(gate, "OnTriggerEnter", scene.ColliderTagged(w.Length == 3 ? w[2] : scene.player.tag));
    } else if (command == "exit" && w.Length == 2 && gates.TryGetValue(w[1], out gate)) {
        scene.Send(gate, "OnTriggerExit");
    } else if (command == "fire" && w.Length == 1) {
        scene.Fire();
    } else if (command == "show" && w.Length == 1) {
        Console.Write(scene.Show());
    } else {
        Console.WriteLine("commands: wait S | hover B | unhover B | click B (B: enter, info, leave) | enter G [TAG] | exit G (G: on, off) | fire | show");
    }
}
Console.WriteLine(Application.quitRequested ? "The game asked to quit." : "End of input.");
