/*
 * New lays out segments points on a LineRenderer. Type A has y linear and z quadratic in the
 * index; the other type is an arch peaking at index segments/2 with evenly spaced z.
 */
using UnityEngine;

[System.Serializable]
public class GenerateRainbow : MonoBehaviour
{
public int segments;
public float zSpacing;
public float ySpacing;
public bool curveTypeA;

public virtual void New () {

LineRenderer myLine = GetComponent<LineRenderer> ();
	
	myLine.SetVertexCount (segments);

	for (float i = 0; i < segments; i+=1) {
		if (curveTypeA)
			myLine.SetPosition ((int)i, new Vector3 (0, i * ySpacing, i * i * zSpacing));
		else
	    myLine.SetPosition ((int)i, new Vector3 (0, -i * (i - segments) / (3 * segments) * ySpacing, i * zSpacing));
	    }
	}
}
