using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Collections;

public class PreloadScene : UnityEngine.MonoBehaviour
{
    string picName = String.Empty;
    int curLvl;
    string path;
    string pathP;
    string pathPreFix;

    

    IEnumerator Start()
    {
        // The first image is requested 0.1 seconds after the scene starts, beginning at index 0.
        yield return new UnityEngine.WaitForSeconds(0.1f);
        curLvl = 0;
        pathPreFix = "file://";
        this.LoadNext();
    }

    private void LoadNext()
    {
        // The folder and file names are joined with a backslash, so the paths follow Windows
        // separator rules.
        path = CrSettings.TakePath() + "\\PreloadTexturesRef.xml";
        picName = TakeXML();
        pathP = CrSettings.TakePath() + "\\" + picName;
        
        // An empty name means no ref element exists for the current index, so the sequence ends by
        // loading LoaderScene.
        if (picName == String.Empty)
        {
            LoadLoader();
        }
        // Stretches the sprite to the screen resolution; LoadImages later sets the size to 1024 by
        // 768 once the image has arrived.
        gameObject.GetComponent<SpriteBase>().width = UnityEngine.Screen.currentResolution.width;
        gameObject.GetComponent<SpriteBase>().height = UnityEngine.Screen.currentResolution.height;
        
        StartCoroutine(UpdateImages());
    }

    private void Update()
    {
        // A click moves to the next index at once. Three-second timers started by earlier
        // UpdateImages calls keep running and advance the index again when they expire.
        if (UnityEngine.Input.GetMouseButtonUp(0))
        {
            curLvl++;
            LoadNext();
        }

    }

    /// <summary>
    /// Starts the image load without waiting for it, then advances to the next index after three
    /// seconds, so each call schedules the next one.
    /// </summary>
    IEnumerator UpdateImages()
    {
        StartCoroutine(LoadImages());
        
        yield return new UnityEngine.WaitForSeconds(3);
        curLvl++;
        LoadNext();
    }

    /// <summary>
    /// Reads the whole XML file and keeps the text of the last element whose name equals "ref" +
    /// curLvl; for example, curLvl 2 matches ref2. A missing file triggers LoaderScene and returns
    /// an empty string.
    /// </summary>
    private String TakeXML()
    {
        string nam = string.Empty;
        
        try
        {
            FileStream fsFile = new FileStream(path, FileMode.Open, FileAccess.Read);
            StreamReader srXml = new StreamReader(fsFile);
            XmlTextReader xmlFile = new XmlTextReader(srXml);
            // With no resolver set, the reader does not fetch external DTDs or entities referenced
            // in the file.
            xmlFile.XmlResolver = null;

            while (xmlFile.Read())
            {
                if (xmlFile.Name == "ref" + curLvl.ToString()) nam = xmlFile.ReadString();
            }
        }
        catch (FileNotFoundException)
        {
            LoadLoader();
        }
        return nam;
    }

    private void LoadLoader()
    {
        UnityEngine.Application.LoadLevel("LoaderScene");
    }

    IEnumerator LoadImages()
    {
        string pathTemp = pathPreFix + pathP;
        
        UnityEngine.WWW www = new UnityEngine.WWW(pathTemp);
        yield return www;
        // LoadImageIntoTexture replaces the 1024 by 1024 placeholder with the decoded image at
        // that image's own size.
        UnityEngine.Texture2D tempT = new UnityEngine.Texture2D(1024, 1024, UnityEngine.TextureFormat.RGBA32, false);

        www.LoadImageIntoTexture(tempT);
        gameObject.GetComponent<SpriteBase>().SetTex(tempT);
        gameObject.GetComponent<SpriteBase>().SetSize(1024, 768);
    }
}
