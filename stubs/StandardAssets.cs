// Stand-ins for two Unity Standard Assets scripts on the player; src/ uses only their enabled flag.
using UnityEngine;

public class MouseLook : MonoBehaviour {
}

public class CharacterMotor : MonoBehaviour {
}
