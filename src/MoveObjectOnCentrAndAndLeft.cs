/*
 * Creates a prefab at a start position. Info stores a Resources folder, prefab name, positions and
 * timings, and Run starts a coroutine that creates the object at startPosition, then waits
 * moveTime plus stopTime. Info must run first, since the path and position come from its fields.
 */
using UnityEngine;
using System.Collections;

public class MoveObjectOnCentrAndAndLeft : MonoBehaviour
{ 
    string prefabLocationFolderInResources;
    string prefabName;
    Vector3 startPosition;
    Vector3 stopPosition;
    Vector3 endPosition;  
    float moveTime;
    float stopTime; 
    GameObject obj;

    public void Info(string folderInResources, string prefab, Vector3 startPosition, Vector3 stopPosition,
        Vector3 endPosition, float time, float stopTime)
    {
        this.prefabLocationFolderInResources = folderInResources;
        this.prefabName = prefab;
        this.startPosition = startPosition;
        this.moveTime = time;
        this.endPosition = endPosition;
        this.stopTime = stopTime;
        this.stopPosition = stopPosition;
    }

    private GameObject LoadObgect()
    {
        GameObject go = Utils.CreateObject(prefabLocationFolderInResources + "/" + prefabName);
        go.transform.localPosition = startPosition;
        return go;
    }

    private IEnumerator LoadSpleshScreen()
    {
        obj = LoadObgect();
        // Nothing follows the wait, so the object stays at its start position.
        yield return new WaitForSeconds(moveTime + stopTime); 
    }

    private void Load()
    {
        StartCoroutine(LoadSpleshScreen());
    }

    public void Run()
    {
        Load();
    }
}
