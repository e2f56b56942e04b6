/*
 * Points this object along a direction and fades it out. StartStep rotates it about z to the angle
 * from the start point to the end point. It then starts a coroutine that builds a legacy animation
 * clip fading the material's alpha to zero over the given time.
 */
using UnityEngine;
using System.Collections;

public class Step : MonoBehaviour {
    
    //===============================
    //CO ROUTINES
    //===============================

    public void StartStep(Vector3 startPoint, Vector3 endPoint, float time){
        float angle2 = GetAngle(startPoint, endPoint);
        transform.localRotation = Quaternion.Euler(0f, 0f, (angle2) * Mathf.Rad2Deg);
        
        StartCoroutine(CorStartAnimation(time));
    }
    
    float curAngle = 0f; //in radian
    
    /// <summary>
    /// Returns the direction angle in radians, between 0 and 2π. Points level with or above the
    /// start use acos alone, and points below use 2π minus acos, so a vector pointing straight down
    /// gives 3π/2.
    /// </summary>
    float GetAngle(Vector3 startPoint, Vector3 endPoint){
        float vectorLength =  endPoint.x - startPoint.x;
        float vectorHeight =  endPoint.y - startPoint.y;
        
        //makeUnitVector;
        float len = Mathf.Sqrt((vectorLength * vectorLength) + (vectorHeight * vectorHeight) );
        float cosT = vectorLength / len;
        float sinT = vectorHeight / len;
        
        if(cosT >= 0 && sinT >= 0) {
            return Mathf.Acos(cosT);
        } else if(cosT < 0 && sinT >= 0){
            return Mathf.Acos(cosT);
        } else if(cosT < 0 && sinT < 0) {
            return (2f*Mathf.PI) - (Mathf.Abs(Mathf.Acos(cosT)));
        } else if(cosT >= 0 && sinT < 0) {
            return (2f*Mathf.PI) - (Mathf.Abs(Mathf.Acos(cosT)));
        }
        
        // Reached only when cosT or sinT is NaN, as happens when both points coincide and len is
        // zero.
        return Mathf.Acos(cosT);
    }
    
    IEnumerator CorStartAnimation(float time){
        if(!animation){
            gameObject.AddComponent<Animation>();
        }
        
        // Any earlier Step clip is removed so the new clip can be added under the same name.
        AnimationClip oldClip = animation.GetClip("Step");
        if(oldClip){
            animation.RemoveClip(oldClip);
        }
        
        Color startColor = renderer.material.GetColor("_Color");
        
        // Red, green and blue stay at their starting values while alpha runs linearly from its
        // start value to 0 over time seconds.
        AnimationCurve rc = AnimationCurve.Linear(0f, startColor.r, time, startColor.r);
        AnimationCurve gc = AnimationCurve.Linear(0f, startColor.g, time, startColor.g);
        AnimationCurve bc = AnimationCurve.Linear(0f, startColor.b, time, startColor.b);
        AnimationCurve ac = AnimationCurve.Linear(0f, startColor.a, time, 0f);
        
        AnimationClip clip = new AnimationClip();
        
        clip.SetCurves(typeof(Material), new [] {
            "_Color.r",
            "_Color.g",
            "_Color.b",
            "_Color.a",
        }, new[] {
            rc,
            gc,
            bc,
            ac
        });
        
        animation.AddClip(clip, "Step");
        animation.Play("Step");
                
        yield return new WaitForSeconds(time);
    }
}
