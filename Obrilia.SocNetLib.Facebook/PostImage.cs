/*
 * Uploads an image with a caption to the Graph API "/me/photos" endpoint on a BackgroundWorker.
 * PostToWall shrinks the image if needed, builds a multipart request and starts the worker. The
 * worker's result string decides LastUploadSuccess and LastErrorMessage, which are set just before
 * PostImageCompleted is raised. IsBusy allows only one upload at a time.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Obrilia.Basics;

namespace Obrilia.SocNetLib.Facebook
{
    public class PostImage
    {
        public event EventHandler PostImageCompleted;
        protected void OnPostImageCompleted (EventArgs args)
        {
            if (PostImageCompleted != null) PostImageCompleted (this, args);
        }

        public bool IsBusy { get; private set; }
        public bool LastUploadSuccess { get; private set; }
        public string LastErrorMessage { get; private set; }
        /// <summary>
        /// One worker is reused for every upload; IsBusy keeps RunWorkerAsync from being called
        /// while it is still running.
        /// </summary>
        private BackgroundWorker facebookWallPoster = new BackgroundWorker ();

        public PostImage ()
        {
            // Set up the facebook poster
            facebookWallPoster.DoWork += new DoWorkEventHandler (facebookWallPoster_DoWork);
            facebookWallPoster.RunWorkerCompleted += new RunWorkerCompletedEventHandler (facebookWallPoster_RunWorkerCompleted);
        }

        /// <summary>
        /// Runs on a thread-pool thread, so it only sends the request and touches no UI or state.
        /// </summary>
        private void facebookWallPoster_DoWork (object sender, DoWorkEventArgs e)
        {
            string response = ((WebPostRequest)e.Argument).getMultiPartResponse ();
            e.Result = response;
        }

        private void facebookWallPoster_RunWorkerCompleted (object sender, RunWorkerCompletedEventArgs e)
        {
            LastUploadSuccess = true;
            // An empty response string counts as success, and any other text is treated as the
            // error.
            if (e.Result.ToString () != "")
            {
                LastErrorMessage = "Sorry, the Facebook upload was unsucessful. " + e.Result.ToString ();
                LastUploadSuccess = false;
            }
            // Cleared before the event is raised, so a handler may start the next upload.
            IsBusy = false;
            OnPostImageCompleted (new EventArgs ());
        }

        public void PostToWall (string authToken, Image image, int largestResolution, string caption)
        {
            if (IsBusy) throw new ApplicationException ("Cannot upload two images to facebook at the same time");
            IsBusy = true;
            WebPostRequest fbPostRequest = new WebPostRequest (Properties.Settings.Default.GraphUrl + "/me/photos");
            fbPostRequest.Add ("access_token", authToken);
            // Zero means "no limit": the image's longest side becomes the limit, so the image is
            // sent unchanged.
            if (largestResolution == 0)
            {
                largestResolution = image.Height > image.Width ? image.Height : image.Width;
            }
            // need to resize the image to reduce upload time. Image will be resized to largestResolution pixels on the longest dimension.
            int newHeight = largestResolution;
            int newWidth = largestResolution;
            // Only images larger than the limit are resized. The longest side becomes
            // largestResolution and the other side is scaled in proportion, using integer division
            // after multiplying. For example, 4000x3000 with a limit of 1000 gives 1000x750.
            if (image.Width > largestResolution || image.Height > largestResolution)
            {
                if (image.Width > image.Height)
                {
                    newHeight = largestResolution * image.Height / image.Width;
                }
                else
                {
                    newWidth = largestResolution * image.Width / image.Height;
                }
                fbPostRequest.Add ("source", ImageUtils.Crop (image, newWidth, newHeight));
            }
            else
            {
                fbPostRequest.Add ("source", image);
            }
            fbPostRequest.Add ("message", caption);
            facebookWallPoster.RunWorkerAsync (fbPostRequest);
        }

    }
}
