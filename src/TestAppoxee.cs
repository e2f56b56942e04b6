/*
 * Shows a top-left button that calls the XCODE singleton's ShowAppoxee. Start passes the object
 * and a static flag to ObjectUtils.MakePersistent.
 */
using UnityEngine;

[AddComponentMenu("Test/Show Appoxee")]
public class TestAppoxee : MonoBehaviour
{
    private static bool created = false;
    void Start()
    {
        if (ObjectUtils.MakePersistent(this.gameObject, ref created))
        {
            
        }
    }

    void OnGUI()
    {
        if (GUI.Button(new Rect(10,10,200,50),"Show Appoxie"))
        {
            XCODE.GetSingleton().ShowAppoxee();
        }
    }
}
