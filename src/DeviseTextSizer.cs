/*
 * Sets the SpriteText character size on enable, using the fontAttribs entry whose device matches
 * Utils.device and falling back to size 20.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteText))]
public class DeviseTextSizer : MonoBehaviour {

    public FontAttrib[] fontAttribs;

    private void Start()
    {
        // Unity calls OnEnable before Start, so the size is applied twice on first activation.
        OnEnable();
    }

    void OnEnable()
    {
        FontAttrib attr = getAttribForDevice(Utils.device);
        print("Device : " + Utils.device);
        print("size: " + attr.size);
        GetComponent<SpriteText>().SetCharacterSize(attr.size);
    }

    FontAttrib getAttribForDevice(Device d)
    {
        for (int i = 0; i < fontAttribs.Length; ++i)
        {
            if (fontAttribs[i].device == d)
            {
                return fontAttribs[i];
            }
        }

        // No match yields size 20, with the other FontAttrib fields left at their defaults.
        return new FontAttrib { size = 20 };
    }

}
