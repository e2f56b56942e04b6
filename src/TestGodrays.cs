/*
 * Debug helper that switches the material of one active searchable object to a godrays shader.
 * Start passes the game object and the static created flag to ObjectUtils.MakePersistent. OnGUI
 * draws a button, and ApplyGodrays stores the chosen object, swaps its shader, sets the effect
 * parameters and raises modified. CorWait waits five seconds, clears modified, and gives the
 * stored object a vertex-colored sprite shader with a fixed color.
 */
using System.Collections;
using UnityEngine;

public class TestGodrays : MonoBehaviour {


    private bool modified = false;

    private SearchableObject currentObj;



	// Use this for initialization
    private static bool created = false;
	void Start () {
        if (ObjectUtils.MakePersistent(this.gameObject, ref created))
        {
            
        }
	}

    void OnGUI()
    {
        if (GUI.Button(new Rect(10, 10, 200, 50), "Test Godrays "))
        {
            var list = SceneUtils.FindObjectsOfType<SearchableObject>();
            foreach (var item in list)
            {
                // The break stops the loop at the first active object in list order, so each click
                // affects only one object.
                if (item.IsActive())
                {
                    ApplyGodrays(item);
                    break;
                }
            }
        }
    }

    private void ApplyGodrays(SearchableObject sObj)
    {
        currentObj = sObj;
        // The texture is read before the shader swap and written back afterwards, so the object
        // still shows the same image under the new shader.
        Texture tex = sObj.renderer.material.GetTexture("_MainTex");

        sObj.renderer.material.shader = Shader.Find("Custom/Godrays2");

        sObj.renderer.material.SetFloat("_Repeat", 1f);
        sObj.renderer.material.SetFloat("_FlipY", 0f);
        sObj.renderer.material.SetFloat("_DD", 4f);
        sObj.renderer.material.SetFloat("_BlurStart", 0.2f);
        sObj.renderer.material.SetFloat("_BlurWidth", 2.5f);
        sObj.renderer.material.SetFloat("_Intensity", 7f);
        sObj.renderer.material.SetFloat("_GlowGamma", 2f);
        sObj.renderer.material.SetTexture("_MainTex", tex);

        modified = true;
    }

	// Update is called once per frame
	void Update () {

        if (modified && currentObj && currentObj.gameObject)
        {

            
        }
	}

    private IEnumerator CorWait()
    {
        yield return new WaitForSeconds(5f);
        
        modified = false;

        if (currentObj && currentObj.gameObject)
        {
            currentObj.renderer.material.shader = Shader.Find("Sprite/Vertex Colored");
            currentObj.renderer.material.SetColor("_Color", new Color(0.58823529f,0.58823529f,0.58823529f));

            
        }
    }

	


}
