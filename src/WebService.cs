using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WebService : MonoBehaviour
{
    public int TimeoutInMilliseconds = 1000;

    /// <summary>
    /// Executes a GET query at the given URL and waits for the reply
    /// </summary>
    /// <param name="url"></param>
    /// <returns></returns>
    public WWW GET(string url)
    {
        // Only spaces are escaped; other reserved characters go through unchanged.
        url = url.Replace(" ", "%20");
        WWW www = new WWW(url);
        StartCoroutine(WaitForRequest(www));
        return www;
    }

    /// <summary>
    /// Executes a POST query at the given URL but doesn't wait for the reply
    /// </summary>
    /// <param name="url"></param>
    /// <param name="post"></param>
    /// <returns></returns>
    public void POSTNoReply(string url, Dictionary<string, string> post)
    {
        // The request runs on its own once created; the WWW object is dropped and its reply and
        // errors are never read.
        _POST(url, post);
    }

    /// <summary>
    /// Executes a POST query at the given URL and waits for the reply
    /// </summary>
    /// <param name="url"></param>
    /// <param name="post"></param>
    /// <returns></returns>
    public WWW POST(string url, Dictionary<string, string> post)
    {
        WWW www = _POST(url, post);
        StartCoroutine(WaitForRequest(www));
        return www;
    }

    private WWW _POST(string url, Dictionary<string, string> post)
    {
        url = url.Replace(" ", "%20");
        WWWForm form = new WWWForm();
        foreach (KeyValuePair<string, string> post_arg in post)
        {
            form.AddField(post_arg.Key, post_arg.Value);
        }
        // Passing a form makes WWW send a POST with the fields form-encoded.
        WWW www = new WWW(url, form);

        

        return www;
    }

    private IEnumerator WaitForRequest(WWW www)
    {
        // Yielding a WWW resumes the coroutine once the request finishes.
        yield return www;
    }

    /// <summary>
    /// Checks if the WWW request is timed-out
    /// </summary>
    /// <param name="www"></param>
    /// <returns></returns>
    public bool RequestTimeout(WWW www)
    {
        // Returns true if the request is still not done after TimeoutInMilliseconds. It loops
        // without yielding, so the calling frame is held for up to that time.
        DateTime startTime = DateTime.Now;
        while (HasNotTimeout(startTime) && !www.isDone)
        {
            // Do nothing
        }

        return www.isDone == false;
    }

    private bool HasNotTimeout(DateTime startTime)
    {
        // Wall-clock time from DateTime.Now, not Unity game time.
        return MillisecondsTaken(startTime) < TimeoutInMilliseconds;
    }

    private double MillisecondsTaken(DateTime startTime)
    {
        return (DateTime.Now - startTime).TotalMilliseconds;
    }
}
