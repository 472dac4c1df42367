using UnityEngine;

//A scan script can be activated on passage through the trigger (localized to the arm pumping gun).

public class Activator : MonoBehaviour {
    /// <summary>
    /// Armed on entry through an activeOnn gate and disarmed through an activeOff gate.
    /// </summary>
    public PumpkinSeed 	gunStatus; //A access to turn the pumping gun on and off.
    
    public float particleSize = 0.1f; //The size of each particle
	public float height1 = 1.8f; //The height of the base of the rings.
	/// <summary>
	/// Raising this above resCurrent makes Update rebuild the point cloud on the next frame.
	/// </summary>
	private int resRequire = 64; //Desired 'resolution' (points along each circular ring).
    private int resCurrent = 64; //Current 'resolution' (points along each circular ring).
    private int divRequire = 32; //Desired number of 'divisions' (rings along the upper height).
    private int divCurrent = 32; //Current number of 'divisions' (rings along the upper height).
	private int divOpposite = 16; //The number of divisions of the scanner when the arm exits - consistent throughout!
	private float radius1 = 0.45f; //Radius at the base of the rings.
	private float radius2 = 4.2f; //The Radius/width between the two rings.
	private float height2 = 1.25f; //The height of the gap between the two rings.
    
    //Arcs for when the scanner is activated.
    public ArcElectricHermite arcB1; //Arc #1 -> base.
    public ArcElectricHermite arcB2; //Arc #2 -> base.
	public ArcElectricHermite arcB3; //Arc #3 -> base.
	public ArcElectricHermite arcC1; //Arc #1 -> centre.
    public ArcElectricHermite arcC2; //Arc #2 -> centre.
	public ArcElectricHermite arcC3; //Arc #3 -> centre.
	public ArcElectricHermite arcC4; //Arc #4 -> centre.
	public ArcElectricHermite arcC5; //Arc #5 -> centre.
	public ArcElectricHermite arcC6; //Arc #6 -> centre.
	public ArcElectricHermite arcD1; //Arc #1 -> distal.
    public ArcElectricHermite arcD2; //Arc #2 -> distal.
	public ArcElectricHermite arcD3; //Arc #3 -> distal.
	public ArcElectricHermite arcD4; //Arc #4 -> distal.
	public ArcElectricHermite arcD5; //Arc #5 -> distal.
	public ArcElectricHermite arcD6; //Arc #6 -> distal.
	
    //Boolean checks, etc to enable these scanners to be turned on/off individually.
    public bool activeOnn; //Check to turn on individual scan.
    public bool activeOff; //Check to turn off individual scan.    
    
    //Additional objects/audio/whatever the heck.
    public Activator opposite; //The 'counterparty' to this particular activator (used to make brighter/yellower on entry.
    
    public AudioClip enterScan; //A sound to play.
    private GameObject arm; //A link to the arm gameObject to start the animation. 
    private ParticleSystem.Particle[] points; //Initial set of points.
    private ParticleSystem.Particle[] pointsHold; //A 'copy' of the points for adjustments.
    private bool inTrigger; //A boolean to check for activity.
    private bool pumpGun; //A boolean to check if the gun is active/on.
    private Color neutral; //A secondary blue colour.
    private Color active; //A primary yellow colour.
    private Color deactive; //A secondary red colour.
    private Color current; //A colour to be selected/changed (if need be).
    private Color baseCol; //To get original colour of the ring.
	
    #region Functions for Activation, Scanner, Colour, Density, etc.
    
    //Scanner Section: Start.
    void Start () {
        CreatePoints();  
        arm = GameObject.Find("Arm");//Get the link/reference.
        neutral = new Color( Random.Range(0.475f, 0.525f), Random.Range(0.575f, 0.625f), 1f);        
        active = new Color( Random.Range(0.9f, 1.0f), Random.Range(0.55f, 0.65f), 0f);
        deactive = new Color( Random.Range(0.80f, 1.0f), Random.Range(0.0f, 0.2f), Random.Range(0.2f, 0.4f));
        current = neutral;
    }
	
    //Collison detection with the activator box or entry.
    void OnTriggerEnter(Collider col) {
        //We're in here.
        inTrigger = true;
        
        //Let's get busy.
        if (activeOnn && col.gameObject.tag == "Player") {
            arm.animation.enabled = true;
            arm.audio.enabled = true;
            arm.audio.Play();
            pumpGun = true;
            gunStatus.gunArmed(pumpGun); //Enable pumping gun.                      
            audio.PlayOneShot(enterScan);            
            arcB1.arcSwitch(true);
            arcB2.arcSwitch(true);
			arcB3.arcSwitch(true);
            arcC1.arcSwitch(true);
            arcC2.arcSwitch(true);
			arcC3.arcSwitch(true);
			arcC4.arcSwitch(true);
			arcC5.arcSwitch(true);
			arcC6.arcSwitch(true);
			arcD1.arcSwitch(true);
            arcD2.arcSwitch(true);
			arcD3.arcSwitch(true);
			arcD4.arcSwitch(true);
			arcD5.arcSwitch(true);
			arcD6.arcSwitch(true);
			// Entry, whether on or off, densifies this gate from 64x32 to 84x42 points, so 3528
			// instead of 2048 particles.
			current = active; //Colour: Yellow.
            resRequire = 84; //More points around a circle.
            divRequire = 42; //More rings up the cone.
            // Resetting the opposite gate to 16 rings forces it to rebuild, which undoes its own
            // earlier 84x42 boost.
            opposite.setColour(neutral); // Change colour of 'opposite'
            opposite.setDensityH(64); //Reset the horizontal denisity to 64.
            opposite.setDensityV(divOpposite); //Reset the vertical denisity to 16.
        } else if (activeOff && col.gameObject.tag == "Player") {
            arm.animation.enabled = false; //Cease Arm Animations.
            arm.audio.enabled = false;
            pumpGun = false;
            gunStatus.gunArmed(pumpGun); //Cease pumping gun.            
            audio.PlayOneShot(enterScan);
            arcB1.arcSwitch(false);
            arcB2.arcSwitch(false);
			arcB3.arcSwitch(false);
            arcC1.arcSwitch(false);
            arcC2.arcSwitch(false);
			arcC3.arcSwitch(false);
			arcC4.arcSwitch(false);
			arcC5.arcSwitch(false);
			arcC6.arcSwitch(false);
			arcD1.arcSwitch(false);
            arcD2.arcSwitch(false);
			arcD3.arcSwitch(false);
			arcD4.arcSwitch(false);
			arcD5.arcSwitch(false);
			arcD6.arcSwitch(false);
			current = deactive; //Colour: Red.
            resRequire = 84; //More points around a circle.
            divRequire = 42; //More rings up the cone.
            opposite.setColour(neutral); //Change colour of 'oppoosite'.
            opposite.setDensityH(64); //Reset the horizontal denisity to 64.
            opposite.setDensityV(divOpposite); //Reset the vertical denisity to 16.
        }       
    }
    
    //Checking again if we're still in trigger area - Tracking 
    void OnTriggerExit() {
        inTrigger = false;
    }
    
    //Generate the point clouds again when needed, etc.
    void Update() {
        //Follow the changing resolution around the circle and number of points down the vertical.
        if (resCurrent != resRequire || divCurrent != divRequire) {
            CreatePoints();            
            // CreatePoints already set resCurrent; divCurrent is only synced here, so a rebuild
            // from anywhere else leaves it stale.
            resCurrent = resRequire;
            divCurrent = divRequire;
        }
        
        //Keep a snapshot of the original points.
        System.Array.Copy(points, pointsHold, points.Length);
        for (int s = 0; s < points.Length; s++) {
            //Horizontal position varies within 1% of the original.
            Vector3 posVert = points[s].position;
			posVert.x = posVert.x * Random.Range(0.99f,1.01f);
			// Vertical shimmer happens only while something is inside the trigger.
			if (inTrigger) {
				posVert.y = posVert.y + Random.Range(-0.025f,0.025f);
			}            
			posVert.z = posVert.z * Random.Range(0.99f,1.01f);
            //Return coordinates to the particles.
            points[s].position = posVert;
            
            //Colour Control.
            Color colHold = current;
            // Each channel is only ever darkened, by up to 10%, never brightened past current.
            colHold.r = colHold.r * Random.Range(0.9f,1.0f);
            colHold.g = colHold.g * Random.Range(0.9f,1.0f);
            colHold.b = colHold.b * Random.Range(0.9f,1.0f);
            colHold.a = 0.8f;
            //Return colour to the particles.
            points[s].color = colHold;            
            
            //Density/Size.
            //Random with bounds.
			points[s].size = particleSize * Random.Range(0.75f, 1.25f);
            
        }
        //Assign point set to the particle system.
        particleSystem.SetParticles(points, points.Length);
        
        //Return the 'original' points for future adjustment.
        System.Array.Copy(pointsHold, points, pointsHold.Length);
    }
    
    //This function generates the point clouds in the first instance & when the activator is triggered.
    void CreatePoints() {
        // Only the ring resolution is clamped; divRequire is used as it is.
        if (resRequire < 2) {
            resRequire = 2; //Minimum of 2 points around a circle - cause 1 is a no-pe!
        }
        resCurrent = resRequire; //Set the current resolution around the circle.

        points = new ParticleSystem.Particle[resRequire * divRequire]; //We want to divide our points.
        pointsHold = new ParticleSystem.Particle[resRequire * divRequire]; //The hold to match.
        
        for (int d = 0; d < divRequire; d++) {
            float height = (height1 / divRequire) * d; //height = height1 for the original. 
            float heightInv = (height1 / divRequire) * (divRequire - d); //Independent value for inverting the cone.            
            // This makes the ring radius 2*sqrt(radius1p*heightInv) =
            // radius1*sqrt(heightInv/height1), so the base ring has radius 0.45 and the rings
            // narrow like a paraboloid as they rise.
            float radius1p = (Mathf.Pow(radius1, 2)) / (4f * (height1)); //Place holder for the radius at height + n.
            for (int r = 0; r < resRequire; r++) {
                // At the top ring with 32 divisions, heightInv is 1.8/32, so the radius is
                // 0.45*sqrt(1/32), about 0.08.
                float rOriginx = Mathf.Cos(((2f * Mathf.PI)/resRequire) * r) * 2f * Mathf.Sqrt(radius1p * heightInv); //Radius of the first circle.
                float rOriginz = Mathf.Sin(((2f * Mathf.PI)/resRequire) * r) * 2f * Mathf.Sqrt(radius1p * heightInv); //Radius of the first circle.
                points[(d*resRequire)+r].position = new Vector3(rOriginx, height, rOriginz);
                
                if (d == 0 || d == 1) {
                    //Colour: Ring 1 & 2
                    points[(d*resRequire)+r].color = new Color(1.0f, Random.Range(0.8f, 1.0f), Random.Range(0.5f, 0.7f));
                } else {
                    //Colour: All Others.
                    points[(d*resRequire)+r].color = new Color(1.0f, 1.0f, 0f); 
                }
            }
        }
    }
	
    //Change colour.
    public void setColour(Color colNow){
        current = colNow;
    }
    
    /// <summary>
    /// Takes effect in Update on the next frame, not immediately.
    /// </summary>
    public void setDensityH(int resNow) {
        resRequire = resNow;
    }
    
    public void setDensityV(int divNow) {
        divRequire = divNow;
    }
    
    #endregion    
}
