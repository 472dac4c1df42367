using UnityEngine;

/// <summary>
/// Fires pumpkin rigidbodies only while an Activator has armed it.
/// </summary>
public class PumpkinSeed : MonoBehaviour {
    public Rigidbody pumpkin;
    public AudioClip gunFire;    
    
    private int count = 0;
    private float power = 4000;
    private float nextFire = 0.0f;    
    private float fireRate = 0.5f; //fire every half-second.
    private bool fire = false; //A boolean to check on the status of the pumping gun.
    
    void Start () {

    }

    void Update () {
        // Fires on release of Fire1, at most once every 0.5 s, and only while armed.
        if (Input.GetButtonUp("Fire1") && Time.time > nextFire && fire) {
            audio.PlayOneShot(gunFire);
            nextFire = Time.time + fireRate;
            Vector3 startRot = new Vector3(0,0,Random.Range(0.0f,90.0f));
            // Rotates and re-drags the template's child, so every clone inherits it and the
            // rotation accumulates across shots.
            Transform pumpParaSail = pumpkin.transform.FindChild("Cucurb-ParaSail");
            pumpParaSail.Rotate(startRot);
            pumpParaSail.rigidbody.drag = Random.Range(1.5f, 3f);
            Rigidbody pumpInsta = Instantiate(pumpkin, transform.position, transform.rotation) as Rigidbody;
            // Local right, slightly upward, with a random forward component, scaled by 3200 to
            // 4800 force.
            Vector3 newdVector = transform.TransformDirection(Vector3.right + (0.25f * Vector3.up) + Random.Range(0.6f,0.8f)*Vector3.forward);
            pumpInsta.AddForce(newdVector*Random.Range(0.8f,1.2f)*power);
            count++;
            
            //Destroy gameobjects after timeout period.
            //Careful as the 'destroy object' does not destroy constituent parts - 
            //Single object entity is Destroy - but the constituent parts are not!
            Destroy(pumpInsta.gameObject, 120.0f);
            
            Debug.Log("Fired: " + count);
        }
    }
    
    //Turns gun on or off.
    public void gunArmed (bool status) {
        fire = status;
    }
}
