using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Draws a jittering Hermite curve through the head, midd1 and tail transforms while it is switched
/// on.
/// </summary>
public class ArcElectricHermite : MonoBehaviour {
    public Transform head;   //Point Vector of the head
    public Transform midd1;  //Point Vector of the middle1
    public Transform tail;   //Point Vector of the tail

    private List<Transform> pntsControl;  //list of all control points.
    private List<Vector3> pntsSegments;   //list of all point segments.
    private int verts;        //Self calculated default verts per pair of points.

    private LineRenderer lineRenderer;
    public int segments = 3;    //Number of segments a line is broken into.
    public float jitter = 0.1f;  //Allow an amount of random displacement for segments.
    public float tangentStrength = 1f;

    public Color c1 = Color.yellow;
    public Color c2 = Color.red;
    private bool arcOn = false;

    private int loop = 1;

    //Generate segments between points.
    void Start () {
        pntsControl = new List<Transform>();
        pntsSegments = new List<Vector3>();
        
        pntsControl.Add(head);
        pntsControl.Add(midd1);
        pntsControl.Add(tail);

        lineRenderer = GetComponent<LineRenderer>();
        // Sized from the original segments before it is incremented below: 3*(3-1)+1 = 7 vertices.
        lineRenderer.SetVertexCount((segments*(pntsControl.Count - 1)) + 1);
        
        lineRenderer.material = new Material(Shader.Find("Particles/Additive"));
        lineRenderer.SetColors(c1,c2);

        // verts becomes 4 per pair; the first pair adds t indices 0 to 3 and the second adds 1 to
        // 3, since it shares the joint, which gives the 7 vertices above.
        verts = segments = segments+1;
    }

    void Update () {
        //Rescale the Segments to match the position of Control Points per Frame
        if (arcOn) {
              // Re-plotted every frame, so the curve follows moving control points and the jitter
              // flickers.
              PlotHermite(pntsControl);   
              lineRenderer.renderer.enabled = true;
        } else if (!arcOn) {
              lineRenderer.renderer.enabled = false;
        }
        
    }

    public void PlotHermite (List<Transform> pntsControl) {
        pntsSegments.Clear();
        
        Vector3 head;  //Two class of data to split this.
        Vector3 headT;
        Vector3 tail;
        Vector3 tailT;
        float pntNow;
        int i;
        int j; 
        int start;
        Vector3 newJitter;
        
        for (i = 0; i < pntsControl.Count -1; i++) {        // plot up to the last control point
            head = pntsControl[i].position;
            tail = pntsControl[i+1].position;
            
            if (i == 0) {            
                headT = tangentStrength * (tail - head);             // the start Tangent is from the control points
                // Reads pntsControl[i+2], so at least three control points are needed.
                tailT = tangentStrength * (pntsControl[i+2].position - head);
                start = 0;
            } else if (i == pntsControl.Count -2) {
                headT = tangentStrength* (tail-pntsControl[i-1].position);
                tailT = tangentStrength * (tail - head);
                start = 1;
            } else {            
                // use control point i-1 to calculate the tangent
                headT = tangentStrength* (tail-pntsControl[i-1].position);
                tailT = tangentStrength * (pntsControl[i+2].position - head);
                start = 1;
            }
            
            for (j = start; j < verts; j++) {            
                pntNow = (j*1f) / (verts-1f);      // get t in the [0..1] range                       
                pntsSegments.Add(CubicCoords(pntNow, head, headT, tail, tailT));
            }
        }
        
        for (j = 0; j < pntsSegments.Count; j++) {
            if (j==0 || j == pntsSegments.Count-1) {
                // The two end vertices get no jitter so the arc stays pinned to head and tail.
                newJitter = Vector3.zero;
            } else {
                newJitter = Random.insideUnitSphere * jitter;
            }
            lineRenderer.SetPosition(j,pntsSegments[j]+newJitter);
        }	
        
        loop++;
    }

    /// <summary>
    /// The Hermite basis gives head at t=0 and tail at t=1, with headT and tailT as the end
    /// tangents.
    /// </summary>
    public Vector3 CubicCoords (float t, Vector3 head, Vector3 headT, Vector3 tail, Vector3 tailT) {
        //Hermite Cubic Polynomial Function
        float s2 = (2*Mathf.Pow(t,3)) - (3*Mathf.Pow(t,2)) + 1;
        float s3 = (-(2*Mathf.Pow(t,3))) + 3*Mathf.Pow(t,2);
        float s4 = Mathf.Pow(t,3) - 2*Mathf.Pow(t,2) + t;
        float s5 = Mathf.Pow(t,3) - Mathf.Pow(t,2);
        return (s2*head) + (s3*tail) + (s4*headT) + (s5*tailT);
    }

    public void arcSwitch (bool status) {
        arcOn = status;
    }
}
