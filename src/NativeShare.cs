/*
 * Shares a bundled image through the Android share sheet. Share starts a coroutine only if none is
 * running. The coroutine copies the image bytes from Resources into a timestamped PNG in
 * persistent storage, waits a second, then builds an ACTION_SEND intent that points at that file
 * and opens the system chooser. In the editor only the file is written. isProcessing is the only
 * shared state and blocks overlapping shares until the coroutine ends.
 */
using UnityEngine;
using System.Collections;
using System.IO;

public class NativeShare : MonoBehaviour {

    /// <summary>
    /// Resources.Load only gives a TextAsset for text or .bytes assets, so the image must be stored
    /// that way under this name.
    /// </summary>
    public string imageName = "icon_192";

    public string subject;
    public string ShareMessage;
    public string url;

    private bool isProcessing = false;

    public void ShareScreenshotWithText() {
    }

    public void Share()
    {
        // A tap while a share is running is ignored.
        if (isProcessing == false)
            StartCoroutine(ShareScreenshot());
    }

    /*
        ///////////////////////////////////
        Screenshot & Text Sharing
        ///////////////////////////////////

            */
    public IEnumerator ShareScreenshot()
    {
        isProcessing = true;
        // Waits until the current frame has finished rendering before doing the file work.
        yield return new WaitForEndOfFrame();

        Texture2D screenTexture = new Texture2D(50, 50, TextureFormat.RGB24, true);
        screenTexture.Apply();
        Destroy(screenTexture);

        // Throws when no TextAsset by this name exists, because Load then returns null.
        byte[] dataToSave = Resources.Load<TextAsset>(imageName).bytes;
        // The file is named from the local time in yyyy-MM-dd-HHmmss form, so a second share
        // within the same second overwrites the first file.
        string destination = System.IO.Path.Combine(Application.persistentDataPath, System.DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");
        Debug.Log(destination);
        File.WriteAllBytes(destination, dataToSave);

        yield return new WaitForSeconds(1.0f);
        // Android Java classes are only available on a device, so the intent is skipped in the
        // editor.
        if (!Application.isEditor)
        {
            //create intent
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

            //create image URI to add it to the intent
            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + destination);

            //put image and string extra
            intentObject.Call<AndroidJavaObject>("setType", "text/plain");
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), ShareMessage + "\n" + url);
            // setType replaces the type set earlier, so the intent goes out as image/png.
            intentObject.Call<AndroidJavaObject>("setType", "image/png");
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);

            //create chooser
            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            // createChooser wraps the intent so the user picks the target app from a list.
            AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share Via");

            //show chooser
            currentActivity.Call("startActivity", chooser);



        }

        // Cleared on both paths so the next Share can start.
        isProcessing = false;
    }
}
