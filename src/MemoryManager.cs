/*
 * Keeps one persistent instance across scene loads and offers memory diagnostics and cleanup.
 * Awake keeps the first instance with DontDestroyOnLoad and destroys later ones. Coroutines log
 * loaded-object counts around Resources.UnloadUnusedAssets, repeat that unload on a timer, or
 * wait, force garbage collection and then unload; Unload is the public entry point for the last of
 * these. IMGUI helpers draw debug buttons in screen corners that report the asset count, read a
 * scene group name, or cycle the static group number.
 */
using System;
using System.Collections.Generic;
using System.Collections;


using UnityEngine;
using System.Diagnostics;
using Debug = UnityEngine.Debug;

public class MemoryManager : Singleton<MemoryManager>
{
    /// <summary>
    /// Text shown under the asset info button; it stays empty until the button is pressed.
    /// </summary>
    string assets_count = string.Empty;

    /// <summary>
    /// Kept in the range 0 to 9 by SwitchSearchGroupNumber and displayed as 1 to 10.
    /// </summary>
    public static int group_number = 0;
    string group_name = string.Empty;

    public MemoryManager()
    {}

        /// <summary>
        /// Static, so it is shared by all instances: the first Awake keeps its object alive, and
        /// any later copy, such as one placed in a reloaded scene, destroys itself.
        /// </summary>
        static bool started = false;
        void Awake()
        {
                if (!started)
            {
                        started = true;
                        DontDestroyOnLoad(gameObject);
                }
                else
                {
                        Destroy(gameObject);
            }
        }

        void OnEnable()
        {
        }

        void OnGUI() {
        }

        /// <summary>
        /// Yielding the AsyncOperation waits for the unload to finish, so the second set of counts
        /// shows what it freed.
        /// </summary>
        private IEnumerator UnloadDeadStuff()
        {
            UnityEngine.Debug.Log("Startunloading Count" + Resources.FindObjectsOfTypeAll(typeof(UnityEngine.Object)).Length);
            UnityEngine.Debug.Log("Textures " + Resources.FindObjectsOfTypeAll(typeof(UnityEngine.Texture)).Length);
            UnityEngine.Debug.Log("AudioClips " + Resources.FindObjectsOfTypeAll(typeof(UnityEngine.AudioClip)).Length);
            UnityEngine.Debug.Log("Meshes " + Resources.FindObjectsOfTypeAll(typeof(UnityEngine.Mesh)).Length);
            UnityEngine.Debug.Log("Materials " + Resources.FindObjectsOfTypeAll(typeof(UnityEngine.Material)).Length);
            UnityEngine.Debug.Log("GameObjects " + Resources.FindObjectsOfTypeAll(typeof(UnityEngine.GameObject)).Length);
            UnityEngine.Debug.Log("Components " + Resources.FindObjectsOfTypeAll(typeof(UnityEngine.Component)).Length);

            yield return Resources.UnloadUnusedAssets();

            UnityEngine.Debug.Log("stopunloading Count" + Resources.FindObjectsOfTypeAll(typeof(UnityEngine.Object)).Length);
            UnityEngine.Debug.Log("Textures " + Resources.FindObjectsOfTypeAll(typeof(UnityEngine.Texture)).Length);
            UnityEngine.Debug.Log("AudioClips " + Resources.FindObjectsOfTypeAll(typeof(UnityEngine.AudioClip)).Length);
            UnityEngine.Debug.Log("Meshes " + Resources.FindObjectsOfTypeAll(typeof(UnityEngine.Mesh)).Length);
            UnityEngine.Debug.Log("Materials " + Resources.FindObjectsOfTypeAll(typeof(UnityEngine.Material)).Length);
            UnityEngine.Debug.Log("GameObjects " + Resources.FindObjectsOfTypeAll(typeof(UnityEngine.GameObject)).Length);
            UnityEngine.Debug.Log("Components " + Resources.FindObjectsOfTypeAll(typeof(UnityEngine.Component)).Length);
            yield break;

        }

        private void ShowAssetInfoButton()
        {
            if (GUI.Button(new Rect(Screen.width - 100, 0, 100, 20), "Show Asset Info"))
            {
                assets_count = "Count " + Resources.FindObjectsOfTypeAll(typeof(UnityEngine.Object)).Length.ToString();       
            }

            GUI.TextArea(new Rect(Screen.width-100,20,100,20), assets_count);
        }

        private void ShowSearchGroupNumber() // Показать группу ARC из которой берутся ресурсы
        {
            if (GUI.Button(new Rect(Screen.width - 100, 0, 100, 40), "Show Group"))
            {
                SearchGroup sg = (SearchGroup)FindObjectOfType(typeof(SearchGroup));
                if (sg != null)
                {
                    // Takes four characters starting at index 13; a name shorter than 17
                    // characters throws ArgumentOutOfRangeException.
                    group_name = sg.name.Substring(13, 4);
                }
            }

            GUI.Box(new Rect(Screen.width-100,40,100,20), group_name);
        }

        private void SwitchSearchGroupNumber() // Переключить группу ARC из которой берутся ресурсы
        {
            if (GUI.Button(new Rect(Screen.width - 100, 0, 100, 40), "Switch Group"))
            {
                // Presses outside map or hallway scenes leave the number unchanged.
                if (SceneUtils.IsMap() || SceneUtils.IsHallway())
                {
                    group_number++;
                    // Wraps after ten groups: 9 becomes 10 and resets to 0, so the display goes
                    // from 10 back to 1.
                    if (group_number > 9) group_number = 0;
                }
            }

            GUI.TextArea(new Rect(Screen.width-50, 40, 50, 40), (group_number+1).ToString());
        }

        private void ShowDeadStuffButton()
        {
        
            if (GUI.Button(new Rect(0, 0, 100, 40), "Unload"))
            {
                StartCoroutine(UnloadDeadStuff());
                return;
            }
        }

        /// <summary>
        /// Every texture known to Resources is compared with those from SceneUtils, and each one
        /// with no match is logged and counted; no object is destroyed here.
        /// </summary>
        private void CleanMemory()
        {
            bool currentlyUsed;

            int deleted = 0;

            UnityEngine.Object[] list1 = Resources.FindObjectsOfTypeAll(typeof(Texture));
            UnityEngine.Object[] list2 = SceneUtils.FindObjectsOfType<Texture>();
             

            for (int aa = 0; aa < list1.Length; aa++)
            {

                currentlyUsed = false;
                for (int bb = 0; bb < list2.Length; bb++)
                {
                    // The inner loop keeps scanning after a match, so the cost is always the
                    // product of both list lengths.
                    if (list1[aa] == list2[bb]) currentlyUsed = true;
                }

                if (!currentlyUsed)
                {
                    UnityEngine.Debug.Log("DELETE " + list1[aa].ToString());
                    deleted++;

                }
            }

            UnityEngine.Debug.Log("list 1  " + list1.Length);
            UnityEngine.Debug.Log("list 2  " + list2.Length);
            UnityEngine.Debug.Log("Total Deleted " + deleted);

        }

        /// <summary>
        /// Loops without end, unloading about every 5.5 seconds until the coroutine is stopped or
        /// its object is destroyed.
        /// </summary>
        private IEnumerator ReloadResources()
        {
            while (true)
            {
                UnityEngine.Debug.Log("ReLOAD");
                yield return new WaitForSeconds(5);
                yield return Resources.UnloadUnusedAssets();
                yield return new WaitForSeconds(0.5f);
            }
        }

        private IEnumerator UnloadAssets()
        {
                    yield return new WaitForSeconds(1);
                    // Collecting first drops unreachable managed objects, so assets they held can
                    // count as unused in the next step.
                    GC.Collect();
                    yield return Resources.UnloadUnusedAssets();
        }

        /// <summary>
        /// Returns at once, and the work finishes over later frames; StartCoroutine needs the
        /// object to be active.
        /// </summary>
        public void Unload()
        {
            StartCoroutine(UnloadAssets());
        }
}
