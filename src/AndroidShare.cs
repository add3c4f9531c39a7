/*
 * Sends a captured texture to one destination chosen by the caller: the device gallery, or
 * WhatsApp, Instagram or Facebook Messenger through the AndroidGoodies share helpers. Each app
 * branch first checks that the target app is installed.
 */
using DeadMosquito.AndroidGoodies;
using EvvoVio;
using EvvoVio.Error;
using UnityEngine;

public class AndroidShare : MonoBehaviour {
    public static void ShareImageOn(Texture2D tex, SavePlace where) {
        ErrorPanel.WriteLine("START SAVING...");
        switch (where) {
            case SavePlace.GALLERY:
                ErrorPanel.WriteLine("SAVED ON GALLERY");
                // Random.Range with ints excludes the upper bound, so the suffix runs from 0 to 99
                // and two saves can get the same name.
                AGFileUtils.SaveImageToGallery(tex, "MyHealthPhoto" + Random.Range(0, 100), null, ImageFormat.PNG);
                break;

            case SavePlace.WHATSAPP:
                // When the app is missing, this case does nothing more; only the start line was
                // logged.
                if (AGShare.IsWhatsAppInstalled()) {
                    ErrorPanel.WriteLine("SAVED ON WAPP");
                    AGShare.SendWhatsAppImageMessage(tex);
                }
                break;

            case SavePlace.INSTAGRAM:
                if (AGShare.IsInstagramInstalled()) {
                    ErrorPanel.WriteLine("SAVED ON INSTAGRAM");
                    AGShare.ShareInstagramPhoto(tex);
                }
                break;

            case SavePlace.FACEBOOK:
                if (AGShare.IsFacebookMessengerInstalled()) {
                    ErrorPanel.WriteLine("SAVED ON FB MESSEGER");
                    AGShare.SendFacebookMessageImage(tex);
                }
                break;
        }
    }
}
