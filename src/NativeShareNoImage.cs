/*
 * Shares text only through the Android share sheet. The subject goes in EXTRA_SUBJECT, and the
 * message plus url goes in EXTRA_TEXT. The same one-at-a-time guard applies.
 */
using UnityEngine;
using System.Collections;

public class NativeShareNoImage : MonoBehaviour {

    public string subject;
    public string ShareMessage;
    public string url;

    private bool isProcessing = false;


    public void Share()
    {
        // A tap while a share is running is ignored.
        if (isProcessing == false)
            StartCoroutine(ShareScreenshot());
    }

    public IEnumerator ShareScreenshot()
    {
        isProcessing = true;
        yield return new WaitForEndOfFrame();
        // Skipped in the editor, where the Android Java classes are not available.
        if (!Application.isEditor)
        {
            //create intent
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
            intentObject.Call<AndroidJavaObject>("setType", "text/plain");
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);

            // For example, ShareMessage Try this and url U give Try this, then U on its own line.
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), ShareMessage + "\n" + url);

            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intentObject, "Share Via");
            currentActivity.Call("startActivity", chooser);



        }

        // Cleared on both paths so the next Share can start.
        isProcessing = false;
    }
}
