/*
 * Holds Facebook settings: an app id, a requested permission scope and a logged-in flag, alongside
 * Login and UploadVideo methods. Login has an empty body, and UploadVideo returns false for every
 * item.
 */
using System;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Forms;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Facebook;

using System.Windows;

namespace MireNia
{
    public class ZensavanFacebook
    {
        private const string appId = "{appid}";
        private Uri loggingInUri = null;
        private string requestedFbPermissions = "user_about_me";
        private bool loggedIn = false;

        public ZensavanFacebook()
        {
        }


        public void Login()
        {
   
        }

        public bool UploadVideo(VideoItem videoItem)
        {

            return false;
          
        }
   
    }
}
