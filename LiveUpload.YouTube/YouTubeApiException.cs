/*
 * Exception whose message is user-facing text from the resource strings; PublishItem catches it
 * and writes that message into the failure log.
 */
using System;
using System.Runtime.Serialization;

namespace LiveUpload.YouTube {

  [Serializable]
  public class YouTubeApiException : Exception {
    public YouTubeApiException() : base() { }
    public YouTubeApiException(string message) : base(message) { }
    public YouTubeApiException(string message, Exception inner) : base(message, inner) { }
    public YouTubeApiException(SerializationInfo info, StreamingContext context) : base(info, context) { }
  }
}
