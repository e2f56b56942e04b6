/*
 * Handles two-finger zoom and one-finger panning of the PinchCamera once the game is initialized
 * and SceneUtils.IsMap() is false. Each frame it zooms or pans and, after a pinch, pushes the view
 * back inside a fixed world rectangle. It then recomputes whether pinching is allowed.
 * DisablePinch and EnablePinch set a lock, while open windows block pinching only as long as they
 * exist. A static flag keeps a single instance alive across scene loads.
 */
using UnityEngine;

public class PinchManager : Singleton<PinchManager>
{
    Vector3 LEFT_DOWN;
    Vector3 UPPER_RIGHT;
    /// <summary>
    /// These are orthographic sizes: 766 is fully zoomed out and 600 is the closest zoom.
    /// </summary>
    float MAX_CAMERA_SIZE = 768f - 2f;
    float MIN_CAMERA_SIZE = 765f - 165f;
    bool zoomed = false;
    bool moved = false;
    bool pinched = false;

    bool pinchEnabled = true;
    bool pinchLocked = false;
    
    static bool started = false;
    
    //=====================
    //INIT
    //=====================
    void Awake()
    {
        LEFT_DOWN = new Vector3(-1024f, -768f, 0);
        UPPER_RIGHT = new Vector3(1024f, 768f, 0);
        
        // The first instance survives scene loads, and any later instance is destroyed at once.
        if(!started){
            started = true;
            DontDestroyOnLoad(gameObject);
        }else{
            Destroy(gameObject);
            return;
        }
    }
    
    public void DisablePinch(){
        pinchEnabled = false;
        pinchLocked = true;
        // Locks pinching and returns the camera to full size at the origin. Only EnablePinch
        // clears the lock.
        Singleton<PinchCamera>.GetSingleton(false).camera.orthographicSize = MAX_CAMERA_SIZE;
        Singleton<PinchCamera>.GetSingleton(false).transform.position = new Vector3(0f,0f,-500f);
    }
    
    public void ResetPinchCamera() {
        Singleton<PinchCamera>.GetSingleton(false).camera.orthographicSize = MAX_CAMERA_SIZE;
        Singleton<PinchCamera>.GetSingleton(false).transform.position = new Vector3(0f,0f,-500f);
    }
    
    public void EnablePinch() {
        pinchEnabled = true;
        pinchLocked = false;
    }

    //=====================
    //UPDATE
    //=====================
    void Update(){
        //Do not perform if game is not loaded / initialized
        if(GameController.GetSingleton(false) && GameController.GetSingleton(false).GameInitialized
            && SceneManager.GetSingleton(false)
            && !SceneUtils.IsMap()) {
            
            // pinchEnabled here still holds the value decided at the end of the previous frame.
            if(pinchEnabled) {
                Zoom();
                if(pinched) {
                    Offset();
                }
            }
            
            // Sizes are rounded before comparing, so a size of 765.5 or more counts as not zoomed
            // and stops one-finger panning.
            if(Mathf.RoundToInt(Singleton<PinchCamera>.GetSingleton(false).camera.orthographicSize) < Mathf.RoundToInt(MAX_CAMERA_SIZE)){
                zoomed = true;
            }else{
                zoomed = false;
            }
            
            //do not allow pinch if windows are exist (questwindow shows declinebuttons)
            if(Game.GetWindowState().ExistWindows()) {
                pinchEnabled = false;
            }
            else {
                pinchEnabled = !pinchLocked;
            }
        }
    }
    
    

    //-----------------------------------------------------
    //OPERATIONS
    //-----------------------------------------------------
    void Zoom(){
        if(Input.touchCount >= 2){
            Touch t0 = Input.GetTouch(0);
            Touch t1 = Input.GetTouch(1);
            
            Vector2 curDist = t0.position - t1.position;
            // Finger spacing now and one frame earlier both come from positions and this frame's
            // deltas. Spreading the fingers by 20 pixels lowers the size by 20, which zooms in.
            Vector2 prevDist = (t0.position - t0.deltaPosition) - (t1.position - t1.deltaPosition);
            
            float diff = curDist.magnitude - prevDist.magnitude;
            
            Singleton<PinchCamera>.GetSingleton(false).camera.orthographicSize -= diff;
            
            if(Singleton<PinchCamera>.GetSingleton(false).camera.orthographicSize < MIN_CAMERA_SIZE) {
                Singleton<PinchCamera>.GetSingleton(false).camera.orthographicSize = MIN_CAMERA_SIZE;
            }
            
            // Reaching the maximum snaps the camera back to the origin and clears pinched, so
            // Offset stops correcting until the next zoom-in.
            if(Singleton<PinchCamera>.GetSingleton(false).camera.orthographicSize >= MAX_CAMERA_SIZE){
                Singleton<PinchCamera>.GetSingleton(false).camera.orthographicSize = MAX_CAMERA_SIZE;
                //make camera to zero position
                Singleton<PinchCamera>.GetSingleton(false).transform.position = new Vector3(0f, 0f, -500f);
                
                pinched = false;
            }else{
                pinched = true;
            }
        }else{
            Move();
        }
    }
    
    //corners of current camerarect
    Vector3 CLD(){
        // Gives the world position of the view's lower-left corner. CUR gives the upper-right one.
        return Singleton<PinchCamera>.GetSingleton(false).camera.ViewportToWorldPoint(new Vector3 (0,0,0));
    }
    Vector3 CUR(){
        return Singleton<PinchCamera>.GetSingleton(false).camera.ViewportToWorldPoint(new Vector3 (1,1,0));
    }
    
    /// <summary>
    /// Pushes the camera back inside the LEFT_DOWN to UPPER_RIGHT rectangle one edge at a time. For
    /// example, if the left edge sits at x = -1050, the camera moves right by 26.
    /// </summary>
    void Offset(){
        Vector3 ld = CLD();
        Vector3 ur = CUR();
        
        PrintRect("SOURCE", LEFT_DOWN, UPPER_RIGHT);
        PrintRect("BEFORE", CLD(), CUR());
        
        if(ld.x < LEFT_DOWN.x){
            Singleton<PinchCamera>.GetSingleton(false).transform.position += (Vector3.right) *(Mathf.Abs(ld.x - LEFT_DOWN.x));
        }
        if(ur.x > UPPER_RIGHT.x){
            Singleton<PinchCamera>.GetSingleton(false).transform.position -= (Vector3.right) *(Mathf.Abs(ur.x - UPPER_RIGHT.x));
        }
        if(ld.y < LEFT_DOWN.y){
            Singleton<PinchCamera>.GetSingleton(false).transform.position += (Vector3.up) *(Mathf.Abs(ld.y - LEFT_DOWN.y));
        }
        if(ur.y > UPPER_RIGHT.y){
            Singleton<PinchCamera>.GetSingleton(false).transform.position -= (Vector3.up) *(Mathf.Abs(ur.y - UPPER_RIGHT.y));
        }
        
        PrintRect("AFTER", CLD(), CUR());
    }
    
    
    
    void PrintRect(string title, Vector3 ld, Vector3 ur){
        print(string.Format(title + " : [l, r, d, u] = [{0}, {1}, {2}, {3}]", ld.x, ur.x, ld.y, ur.y));
    }
    
    /// <summary>
    /// Pans only when zoomed with exactly one touch. The first qualifying frame just sets moved;
    /// after that, each began, moved or ended frame shifts the camera opposite to the finger's
    /// delta.
    /// </summary>
    void Move(){
        if(zoomed && (Input.touchCount == 1)){
            if(!moved){
                Touch t0 = Input.GetTouch(0);
                if(t0.phase == TouchPhase.Began || t0.phase == TouchPhase.Ended || t0.phase == TouchPhase.Moved){
                    moved = true;
                }
            }else{
                Touch t0 = Input.GetTouch(0);
                if(t0.phase == TouchPhase.Began || t0.phase == TouchPhase.Ended || t0.phase == TouchPhase.Moved){
                    Singleton<PinchCamera>.GetSingleton(false).transform.position += new Vector3(-t0.deltaPosition.x, -t0.deltaPosition.y, 0) * 1f;
                }
            }
        }
    }
}
