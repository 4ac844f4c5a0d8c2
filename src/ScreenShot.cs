/*
 * Saves a PNG of the whole screen each time the K key is pressed.
 */
using UnityEngine;
using System.Collections;
using System.IO;
public class ScreenShot : MonoBehaviour {
    private int count = 0;

    // Update is called once per frame
    void Update ()
    {

        if (Input.GetKeyDown("k"))
        {
            StartCoroutine(ScreenshotEncode());
        }
    }
    IEnumerator ScreenshotEncode()
    {
        // The capture waits for the end of the frame so that rendering is finished before
        // ReadPixels copies the back buffer.
        yield return new WaitForEndOfFrame();
        Texture2D texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        texture.Apply();
        yield return 0;
        byte[] bytes = texture.EncodeToPNG();
        // The file number starts at 0 for each component instance, so a new session writes
        // testscreen-0.png, testscreen-1.png and so on again, replacing files of the same name.
        File.WriteAllBytes(Application.dataPath + "/Desktop/testscreen-" + count + ".png", bytes); count++;
        DestroyObject(texture);
    }
}
