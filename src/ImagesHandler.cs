/*
 * Serves button images, status images and two colors from an image-set description, through one
 * shared instance. LoadImages must run before any property is read. It records the base folder,
 * points image lookups at a "SkypeImages" subfolder, and deserializes the set. If that fails, it
 * logs the message, builds a default set and serializes it back. Each image property joins the
 * subfolder with the source name stored at a fixed array index and reads that file again on every
 * access.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;
using System.IO;
using System.Xml.Serialization;
using System.Diagnostics;

namespace ZenleNix
{
    public class ImagesHandler
    {
        /// <summary>
        /// Returns the single object created when the type is initialized; the private constructor
        /// stops any other instance from being made.
        /// </summary>
        internal static ImagesHandler Instance
        {
            get
            {
                return instance;
            }
        }
        private static readonly ImagesHandler instance = new ImagesHandler();

        /// <summary>
        /// The base folder exactly as passed in; it is handed unchanged to both DeserializeObject
        /// and SerializeObject.
        /// </summary>
        private string imagePath;
        /// <summary>
        /// The folder image files are read from, for example "C:\App" becomes "C:\App\SkypeImages".
        /// </summary>
        private string actImagePath;
        /// <summary>
        /// Null until LoadImages runs, so reading any image or color property before then throws
        /// NullReferenceException.
        /// </summary>
        private DordeRa.Common.ZMSkypeImages images;

        private ImagesHandler()
        {
        }
        
        internal void LoadImages(string pathOfImages)
        {
            try
            {
                this.imagePath = pathOfImages;
                // Set before deserializing, so the subfolder is already in place when the fallback
                // path runs.
                this.actImagePath = Path.Combine(pathOfImages, @"SkypeImages");
                images = DordeRa.Common.ZMSkypeImages.DeserializeObject(imagePath);
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
                images = new DordeRa.Common.ZMSkypeImages();
                // This call sits inside the catch block, so if writing the default set fails, that
                // exception escapes LoadImages unhandled.
                DordeRa.Common.ZMSkypeImages.SerializeObject(imagePath, images);
            }
        }

        internal void UnloadImages()
        {
            try
            {
                // If called before LoadImages, images is null; the resulting exception is caught
                // and only traced.
                images.UnloadImages();
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// The index is the only link between this property and its entry, so the order of
        /// arrOfImages must match these properties one for one. A short array throws
        /// IndexOutOfRangeException, and a missing file throws FileNotFoundException. Every access
        /// returns a new Image holding its file open, so callers should dispose it.
        /// </summary>
        internal Image AddUserActive
        {
            get { return Image.FromFile(Path.Combine(actImagePath, images.arrOfImages[0].m_strSrc)); }
        }

        internal Image AddUserInactive
        {
            get { return Image.FromFile(Path.Combine(actImagePath, images.arrOfImages[1].m_strSrc)); }
        }

        internal Image SearchActive
        {
            get { return Image.FromFile(Path.Combine(actImagePath, images.arrOfImages[2].m_strSrc)); }
        }

        internal Image SearchInactive
        {
            get { return Image.FromFile(Path.Combine(actImagePath, images.arrOfImages[3].m_strSrc)); }
        }

        internal Image ConferenceActive
        {
            get { return Image.FromFile(Path.Combine(actImagePath, images.arrOfImages[4].m_strSrc)); }
        }

        internal Image ConferenceInactive
        {
            get { return Image.FromFile(Path.Combine(actImagePath, images.arrOfImages[5].m_strSrc)); }
        }

        internal Image ChatActive
        {
            get { return Image.FromFile(Path.Combine(actImagePath, images.arrOfImages[6].m_strSrc)); }
        }

        internal Image ChatInactive
        {
            get { return Image.FromFile(Path.Combine(actImagePath, images.arrOfImages[7].m_strSrc)); }
        }

        internal Image FileTransferActive
        {
            get { return Image.FromFile(Path.Combine(actImagePath, images.arrOfImages[8].m_strSrc)); }
        }

        internal Image FileTransferInactive
        {
            get { return Image.FromFile(Path.Combine(actImagePath, images.arrOfImages[9].m_strSrc)); }
        }

        internal Image InfoActive
        {
            get { return Image.FromFile(Path.Combine(actImagePath, images.arrOfImages[10].m_strSrc)); }
        }

        internal Image InfoInactive
        {
            get { return Image.FromFile(Path.Combine(actImagePath, images.arrOfImages[11].m_strSrc)); }
        }

        internal Image SkypeActive
        {
            get { return Image.FromFile(Path.Combine(actImagePath, images.arrOfImages[12].m_strSrc)); }
        }

        internal Image SkypeInactive
        {
            get { return Image.FromFile(Path.Combine(actImagePath, images.arrOfImages[13].m_strSrc)); }
        }

        internal Image CallActive
        {
            get { return Image.FromFile(Path.Combine(actImagePath, images.arrOfImages[14].m_strSrc)); }
        }

        internal Image CallInactive
        {
            get { return Image.FromFile(Path.Combine(actImagePath, images.arrOfImages[15].m_strSrc)); }
        }

        internal Image HangupActive
        {
            get { return Image.FromFile(Path.Combine(actImagePath, images.arrOfImages[16].m_strSrc)); }
        }

        internal Image HangupInactive
        {
            get { return Image.FromFile(Path.Combine(actImagePath, images.arrOfImages[17].m_strSrc)); }
        }

        /// <summary>
        /// Status images take indices 18 through 26, after the eighteen active and inactive button
        /// images at 0 through 17.
        /// </summary>
        internal Image StatusLoggedOut
        {
            get { return Image.FromFile(Path.Combine(actImagePath, images.arrOfImages[18].m_strSrc)); }
        }

        internal Image StatusOffline
        {
            get { return Image.FromFile(Path.Combine(actImagePath, images.arrOfImages[19].m_strSrc)); }
        }

        internal Image StatusOnline
        {
            get { return Image.FromFile(Path.Combine(actImagePath, images.arrOfImages[20].m_strSrc)); }
        }

        internal Image StatusAway
        {
            get { return Image.FromFile(Path.Combine(actImagePath, images.arrOfImages[21].m_strSrc)); }
        }

        internal Image StatusNotAvailable
        {
            get { return Image.FromFile(Path.Combine(actImagePath, images.arrOfImages[22].m_strSrc)); }
        }

        internal Image StatusDoNotDisturb
        {
            get { return Image.FromFile(Path.Combine(actImagePath, images.arrOfImages[23].m_strSrc)); }
        }

        internal Image StatusInvisible
        {
            get { return Image.FromFile(Path.Combine(actImagePath, images.arrOfImages[24].m_strSrc)); }
        }

        internal Image StatusSkypeMe
        {
            get { return Image.FromFile(Path.Combine(actImagePath, images.arrOfImages[25].m_strSrc)); }
        }

        internal Image StatusUnknown
        {
            get { return Image.FromFile(Path.Combine(actImagePath, images.arrOfImages[26].m_strSrc)); }
        }

        /// <summary>
        /// Converted from the stored value with toColor on every read, so changes to the loaded set
        /// show up at once.
        /// </summary>
        internal Color HeaderColor
        {
            get { return images.HeaderColor.toColor(); }
        }

        internal Color BackgroundColor
        {
            get { return images.BackgroundColor.toColor(); }
        }
    }
}
