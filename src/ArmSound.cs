/*
 * Holds an arm swing audio clip, set through its public field in the Inspector.
 */
using UnityEngine;

public class ArmSound : MonoBehaviour {
    public AudioClip armSwing;

    void Start () {
    }

    void Update () {
    }
}
