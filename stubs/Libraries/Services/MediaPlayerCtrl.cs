// Stand-in for the MediaPlayerCtrl video player plug-in: "plays" by reporting the video's end a frame after Play.
using UnityEngine;

public class MediaPlayerCtrl : MonoBehaviour
{
    public enum MEDIAPLAYER_ERROR
    {
        MEDIA_ERROR_UNKNOWN
    }

    public delegate void VideoEnd();

    public delegate void VideoError(MEDIAPLAYER_ERROR errorCode, MEDIAPLAYER_ERROR errorCodeExtra);

    public VideoEnd OnEnd;
    public VideoError OnVideoError;

    int _framesToEnd;

    public void Play()
    {
        _framesToEnd = 2;
    }

    public void Stop()
    {
        _framesToEnd = 0;
    }

    void Update()
    {
        if (_framesToEnd > 0 && --_framesToEnd == 0 && OnEnd != null)
        {
            OnEnd();
        }
    }
}
