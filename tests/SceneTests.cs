using System;
using UnityEngine;
using Xunit;

public class SceneTests {
    static float Distance(Vector3 a, Vector3 b) {
        Vector3 d = a - b;
        return Mathf.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
    }

    [Fact]
    public void HermiteBasisGivesHeadAtZeroAndTailAtOne() {
        Vector3 head = new Vector3(1f, 2f, 3f), headT = new Vector3(4f, -5f, 6f);
        Vector3 tail = new Vector3(-7f, 8f, 9f), tailT = new Vector3(-1f, 3f, -2f);
        foreach (Func<float, Vector3> curve in new Func<float, Vector3>[] {
                t => new ArcElectricHermite().CubicCoords(t, head, headT, tail, tailT),
                t => new HermitePrileTia().CubicCoords(t, head, headT, tail, tailT) }) {
            Assert.Equal(0f, Distance(head, curve(0f)));
            Assert.Equal(0f, Distance(tail, curve(1f)));
        }
    }
}
