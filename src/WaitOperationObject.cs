/*
 * Darkens the screen while an operation is pending. It ends in one of three ways: OnSuccess,
 * OnFail or a timeout in Update. Each way runs its callback, removes the backdrop and destroys the
 * object. Init must run first, since it creates the backdrop and starts the timer.
 */
using System;
using UnityEngine;

public class WaitOperationObject : MonoBehaviour
{
    DarkTextureManager dark;
    Action success;
    Action fail;
    Action timeout;
    float totalTime;
    float timer;
    bool started = false;
    
    public void Init(Action operationSuccess = null, Action operationFail = null, Action timeoutAction = null, float time = 10f){
        dark = new DarkTextureManager();
        dark.Create(new Vector3(0f, 0f, transform.position.z + 1f));
        this.success = operationSuccess;
        this.fail = operationFail;
        this.timeout = timeoutAction;
        this.totalTime = time;
        
        this.timer = 0f;
        this.started = true;
    }
    
    void Update(){
        if(started){
            timer += Time.deltaTime;
            
            // With the default 10 seconds, the timeout fires on the first frame where the summed
            // deltas reach 10. The timeout action runs before the backdrop and object are removed.
            if(timer >= totalTime) {
                started = false;
                if(timeout != null){
                    timeout();
                }
                dark.Destroy();
                Destroy(gameObject);
            }
        }
    }
    
    public void OnSuccess() {
        if(success != null){
            success();
        }
        dark.Destroy();
        if(gameObject){
            Destroy(gameObject);
        }
    }
    
    public void OnFail() {
        if(fail != null){
            fail();
        }
        dark.Destroy();
        Destroy(gameObject);
    }
    
    /// <summary>
    /// Drops the callbacks and unloads the prefab, whichever way the object was destroyed.
    /// </summary>
    private void OnDestroy() {
        Debug.Log("OnDestroy WaitOperationObject");
        dark = null;
        success = null;
        fail = null;
        timeout = null;
        PrefabsHolder.UnloadWaitOperationObjectPrefab();
    }
}
