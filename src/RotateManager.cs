/*
 * Keeps one persistent instance across scenes. It also holds a static flag, checkOrient, which
 * Freeze clears and the orientation coroutine clears and then restores.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Game/Objects/Rotate Manager")]
public class RotateManager : Singleton<RotateManager>
{
    static bool started = false;
    static bool checkOrient = true;
    
    /// <summary>
    /// The static started flag outlives each instance, so any instance created after the first
    /// destroys itself.
    /// </summary>
    void Awake(){
        if(!started){
            started = true;
            DontDestroyOnLoad(gameObject);
        }else{
            Destroy(gameObject);
        }
    }
    
    //------------------------------------------
    //EVENTS
    //------------------------------------------
    void Start(){
        
    }
    
    void Update(){
        if(checkOrient) {
        }
    }
    
    //------------------------------------------
    //OPERATIONS
    //------------------------------------------
    public void CheckOrientation(){
    }
    
    public void SwitchOrientation() {
    }

    public void Freeze() {
        checkOrient = false;
    }

    //-----------------------------------------------------
    //CO ROUTINES
    //-----------------------------------------------------
    IEnumerator _SwitchOrientation()
    {
        // Swaps landscape left and right, with checkOrient off for half a second around the
        // change. Other orientations are left as they are.
        checkOrient = false;
        
        if(Screen.orientation == ScreenOrientation.LandscapeLeft)
            Screen.orientation = ScreenOrientation.LandscapeRight;
        else if(Screen.orientation == ScreenOrientation.LandscapeRight)
            Screen.orientation = ScreenOrientation.LandscapeLeft;
        
        yield return new WaitForSeconds(0.5f);
        
        checkOrient = true;
    }
}
