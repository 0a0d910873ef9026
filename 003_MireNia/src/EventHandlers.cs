/*
 * Declares the delegate types that the program's controls use for their video events. All but
 * CancelEventHandler take a sender and a VideoItemEventArgs, so a method with that signature fits
 * any of those eleven.
 */
namespace MireNia
{
    /// <summary>
    /// Cancellation passes only a string naming the kind of process being cancelled, not a video
    /// item.
    /// </summary>
    public delegate void CancelEventHandler(object sender, string processType);

    public delegate void DeleteFacebookVideoEventHandler(object sender, VideoItemEventArgs e);

    public delegate void DeleteLocalVideoEventHandler(object sender, VideoItemEventArgs e);

    public delegate void DeleteYouTubeVideoEventHandler(object sender, VideoItemEventArgs e);

    public delegate void PlayFacebookVideoEventHandler(object sender, VideoItemEventArgs e);

    public delegate void PlayVideoEventHandler(object sender, VideoItemEventArgs e);

    public delegate void PlayYouTubeVideoEventHandler(object sender, VideoItemEventArgs e);

    public delegate void RecordingCompleteEventHandler(object sender, VideoItemEventArgs e);

    public delegate void ShowVideoInfoEventHandler(object sender, VideoItemEventArgs e);

    public delegate void ShowYouTubeInfoEventHandler(object sender, VideoItemEventArgs e);

    public delegate void UploadVideoToFacebookEventHandler(object sender, VideoItemEventArgs e);

    public delegate void UploadVideoToYouTubeEventHandler(object sender, VideoItemEventArgs e);
}
