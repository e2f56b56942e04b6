/*
 * Draws a quadratic Bezier curve through three on-screen GUI textures as editor gizmos, and keeps
 * copies of curves saved with a button. Update raises a flag once per second, and the next
 * OnDrawGizmos clears it and recomputes the points from the textures' viewport positions. The
 * curve therefore trails point movement by up to a second plus one gizmo pass. Start hands this
 * component to each point's helper component, and saved curves are drawn in red beside the current
 * one.
 */
using UnityEngine;
using System.Collections.Generic;

public class Bezier2EditorLine : MonoBehaviour
{
    private const int NUMBER_POINTS = 100;
    public GUITexture firstPoint;
    public GUITexture secondPoint;
    public GUITexture thirdPoint;
    public GUIText outText;

    private Vector3[] bezierPositions;
    private List<Vector3[]> savedCurves = new List<Vector3[]>();

    private bool needRedraw;
    private float redrawTimer;

    void Start()
    {
        firstPoint.GetComponent<BezieEditorPointGUITexture>().Init(this);
        secondPoint.GetComponent<BezieEditorPointGUITexture>().Init(this);
        thirdPoint.GetComponent<BezieEditorPointGUITexture>().Init(this);
    }

    void Update()
    {
        redrawTimer += Time.deltaTime;
        if (redrawTimer >= 1.0f)
        {
            needRedraw = true;
            redrawTimer = 0;
        }
    }

    void OnGUI()
    {
        // With 100 points, Screen.width - NUMBER_POINTS equals the 100 px button width, so the
        // button sits against the right edge.
        if (GUI.Button(new Rect(Screen.width - NUMBER_POINTS, 10, 100, 30), "Save current"))
        {
            // The array is stored by reference, but CalcualtePoints always allocates a new array,
            // so later recomputes leave saved curves unchanged.
            if (bezierPositions != null)
                savedCurves.Add(bezierPositions);
        }
    }

    void CalcualtePoints()
    {
        // A GUITexture's transform position is in viewport units, so it is mapped to world space,
        // and z is then forced to -100 so all three points share one plane.
        Vector3 p0 = Camera.main.ViewportToWorldPoint(firstPoint.transform.position);
        p0 = new Vector3(p0.x, p0.y, -100);
        Vector3 p1 = Camera.main.ViewportToWorldPoint(secondPoint.transform.position);
        p1 = new Vector3(p1.x, p1.y, -100);
        Vector3 p2 = Camera.main.ViewportToWorldPoint(thirdPoint.transform.position);
        p2 = new Vector3(p2.x, p2.y, -100);

        // Samples run from t = 0 to t = 0.99 in 0.01 steps, giving 100 points.
        float t = 0.0f;
        float dt = 0.01f;
        bezierPositions = new Vector3[NUMBER_POINTS];
        for (int c = 0; c < NUMBER_POINTS; c++)
        {
            // Quadratic Bezier form; at t = 0.5 it gives 0.25*p0 + 0.5*p1 + 0.25*p2.
            bezierPositions[c] = (1 - t) * (1 - t) * p0 + 2 * t * (1 - t) * p1 + t * t * p2;
            t += dt;
        }

        outText.text = "p0: " + p0.ToString() + ", p1: " + p1.ToString() + ", p2: " + p2.ToString();
    }
   

    public void OnPointPositionChanged()
    {
       
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;

        foreach (Vector3[] points in savedCurves)
        {
            for (int i = 0; i < points.Length - 1; i++)
                Gizmos.DrawLine(points[i], points[i + 1]);
        }
       
        if (bezierPositions != null)
            for (int i = 0; i < bezierPositions.Length - 1; i++)
                Gizmos.DrawLine(bezierPositions[i], bezierPositions[i + 1]);

        // The recompute runs after drawing, so new points appear on the following gizmo pass.
        if (needRedraw)
        {
            needRedraw = false;
            CalcualtePoints();
        }
    }
}
