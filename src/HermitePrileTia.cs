using UnityEngine;
using System.Collections.Generic;

//HermiteArch for a scan effect on the wall.

public class HermitePrileTia : MonoBehaviour {
    //Needs 4 Empty GameObjects as specific points to animate:
    public Transform head;   //Point Vector of the head
    public Transform midd1;  //Point Vector of the middle1
    public Transform midd2;  //Point Vector of the middle2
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

    private int loop = 1;

    //Generate segments between points.
    void Start () {
        pntsControl = new List<Transform>();
        pntsSegments = new List<Vector3>();
        
        pntsControl.Add(head);
        pntsControl.Add(midd1);
        pntsControl.Add(midd2);
        pntsControl.Add(tail);
         
        lineRenderer = GetComponent<LineRenderer>();
        // With 4 control points and 3 segments: 3*3+1 = 10 vertices, which must equal the points
        // plotted.
        lineRenderer.SetVertexCount((segments*(pntsControl.Count - 1)) + 1);
        Debug.Log("Verts overall -> Required: " + (segments*(pntsControl.Count - 1) + 1));
        
        lineRenderer.material = new Material(Shader.Find("Particles/Additive"));
        lineRenderer.SetColors(c1,c2);

        verts = segments = segments+1;
        Debug.Log("Verts per Point Pairs -> Required: "+ verts);
    }

    void Update () {
        //Rescale the Segments to match the position of Control Points per Frame    
        PlotHermite(pntsControl);
        
    }

    public void PlotHermite (List<Transform> pntsControl) {
        //Write any extra information.
        string logInfo = string.Empty;
        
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
                
                // Logs only on the first frame, since loop increases on every call.
                if (loop==1) {
                    logInfo = logInfo + "i: " + i + " -> j: " + j + "\tVerts: " + verts + "\n";
                }
            }		
        }
        
        // set/plot verts of the line renderer (expensive CPU-wise per frame)
        for (j = 0; j < pntsSegments.Count; j++) {
            //Edge cases for jitter.
            if (j==0 || j == pntsSegments.Count-1) {
                newJitter = Vector3.zero;
            } else {
                newJitter = Random.insideUnitSphere * jitter;
            }
            //According to segments + control points, set 'lines' to multiple points.
            lineRenderer.SetPosition(j,pntsSegments[j]+newJitter);
        }	
        
        //Annoying review.
        if (loop==1) {
            Debug.Log("Verts overall -> Check: " + pntsSegments.Count);
            Debug.Log(logInfo);
        }
        
        loop++;
            
    }

    //An equation to produce so called 'arc' points between two objects in screen space.
    public Vector3 CubicCoords (float t, Vector3 head, Vector3 headT, Vector3 tail, Vector3 tailT) {
        //Hermite Cubic Polynomial Function
        float s2 = (2*Mathf.Pow(t,3)) - (3*Mathf.Pow(t,2)) + 1;
        float s3 = (-(2*Mathf.Pow(t,3))) + 3*Mathf.Pow(t,2);
        float s4 = Mathf.Pow(t,3) - 2*Mathf.Pow(t,2) + t;
        float s5 = Mathf.Pow(t,3) - Mathf.Pow(t,2);
        return (s2*head) + (s3*tail) + (s4*headT) + (s5*tailT);
    }
}
