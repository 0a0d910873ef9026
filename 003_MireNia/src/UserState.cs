/*
 * Carries the state of one resumable upload between progress callbacks: the byte position reached,
 * the HTTP verb and resume URI reported by the uploader, a retry count and an error text. YouTube
 * passes one instance to InsertAsync and CancelAsync and refreshes its fields from each progress
 * event.
 */
using System;

namespace MireNia
{
    /// <summary>
    /// Encapsulate the retryCounter and error in one class and use it as UserState.
    /// </summary>
    class UserState
    {
        long currentPosition;
        string httpVerb;
        Uri resumeUri;
        int retryCounter;
        string errorText;

        /// <summary>
        /// Position and retry count start at zero; the verb, URI and error stay null until a
        /// progress event or caller sets them.
        /// </summary>
        internal UserState()
        {
            this.currentPosition = 0;
            this.retryCounter = 0;
        }

        /// <summary>
        /// Holds AsyncOperationProgressEventArgs.Position as copied in OnProgress, not a
        /// percentage.
        /// </summary>
        internal long CurrentPosition
        {
            get
            {
                return this.currentPosition;
            }
            set
            {
                this.currentPosition = value;
            }
        }

        internal string Error
        {
            get
            {
                return this.errorText;
            }
            set
            {
                this.errorText = value;
            }
        }

        internal int RetryCounter
        {
            get
            {
                return this.retryCounter;
            }
            set
            {
                this.retryCounter = value;
            }
        }

        internal string HttpVerb
        {
            get
            {
                return this.httpVerb;
            }
            set
            {
                this.httpVerb = value;
            }
        }

        internal Uri ResumeUri
        {
            get
            {
                return this.resumeUri;
            }
            set
            {
                this.resumeUri = value;
            }
        }
    }
}
