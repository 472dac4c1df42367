using UnityEngine;

/// <summary>
/// Draws one flat particle ring whose radius steps up and wraps around over time.
/// </summary>
public class Fabrica01 : MonoBehaviour {
	
    public int resRequire = 10; // desired 'resolution' (points along each circular ring).
	public float particleSize = 0.05f; // the size of each particle
	private int resCurrent; // current 'resolution' (points along each circular ring).
	private float ringRate = 0.2f; // time in values of fractions of a second (slower rate <-> 1.0).  
	private float ringNext; // when the next ring will generate.
	private float radiusInc = 0.05f; // increment of radius rate.
	private float radiusNow; // the present radius, henceforth.
	private float radiusMax = 0.5f; // the maximum radius of a shrunken ring.
	/// <summary>
	/// Starts at 0, so the first ring is built at a single point.
	/// </summary>
	private float radius1; // the scratchpaper location!
 
    private ParticleSystem.Particle[] points; // initial set of points.
    private ParticleSystem.Particle[] pointsHold; // a 'copy' of the points for adjustments.
	
	// Use this for initialization
	void Start () {
		CreatePoints ();
	}
	
	//a method to update points and maybe other stuff?
	void Update () {
		//Option to modify density.
        if (resCurrent != resRequire) {
            CreatePoints();            
        }
		
		//Every so often, draw another ring.				
		if (Time.time > ringNext) {
			// With a rate of 0.2 s and a step of 0.05, the radius climbs 0.05, 0.10, and so on,
			// and the modulo wraps it near 0.5.
			ringNext = Time.time + ringRate; // parameters for next ring
			radiusNow = radiusNow + radiusInc;
			radius1 = radiusNow % radiusMax;			
			radiusNow = radius1;	
			AdjustPoints();			
		}
		
		//Copy the particles.
		System.Array.Copy(points, pointsHold, points.Length);
		// Positions and colours are written back unchanged; only the size is actually applied.
		for (int s = 0; s < points.Length; s++) {
			Vector3 copyPoint = points[s].position;
			points[s].position = copyPoint;
			
			//Colour Control.
			Color copyColor = points[s].color;
			points[s].color = copyColor;
			
			//Density
			points[s].size = particleSize;
		}
		
		//Reassign to the ParticleSystem.
		particleSystem.SetParticles(points, points.Length);		
		
		//Re-insert the 'original points' - of sorts.
		System.Array.Copy(pointsHold, points, pointsHold.Length);
		
    }
	
	//Fabrica: 'the workshop' - to create points - which should roll up nice and pretty!
	private void CreatePoints() {
        if (resRequire < 2) {
            resRequire = 2; //Minimum of 2 resolution points - in equal segments.
        }
        resCurrent = resRequire; //Set the current resolution.
        // Only one ring exists at a time; AdjustPoints moves the same resRequire particles.
        points = new ParticleSystem.Particle[resRequire]; //Set the number of particles for the initial rings.
        pointsHold = new ParticleSystem.Particle[resRequire]; //Collate.
        AdjustPoints(); //Combine funtions.
    }
	
	private void AdjustPoints() {
		for (int r = 0; r < resRequire; r++) {
			float rOriginx = Mathf.Cos(((2f * Mathf.PI)/resRequire) * r) * radius1; //Radius of the first circle.
			float rOriginy = 0f;
			float rOriginz = Mathf.Sin(((2f * Mathf.PI)/resRequire) * r) * radius1; //Radius of the first circle.
			points[r].position = new Vector3(rOriginx, rOriginy, rOriginz);
			points[r].color = new Color(1.0f, Random.Range(0.8f, 1.0f), Random.Range(0.2f, 0.5f));  //Colour: Ring 1 & 2			
		}
	}
}
