using System;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;

namespace DordeRa.Common
{
    /// <summary>
    /// One theme image: the name of its file in the SkypeImages folder.
    /// </summary>
    public class ZMSkypeImage
    {
        public string m_strSrc = "";

        public ZMSkypeImage()
        {
        }

        public ZMSkypeImage(string Src)
        {
            m_strSrc = Src;
        }
    }

    /// <summary>
    /// A colour as the settings file stores it.
    /// </summary>
    public class ZMColor
    {
        public int R;
        public int G;
        public int B;

        public ZMColor()
        {
        }

        public ZMColor(Color Color)
        {
            R = Color.R;
            G = Color.G;
            B = Color.B;
        }

        public Color toColor()
        {
            return Color.FromArgb(R, G, B);
        }
    }

    /// <summary>
    /// The theme settings, kept as XML in ZMSkypeImages.xml: the 27 image files in ImagesHandler's
    /// index order, and the header and background colours.
    /// </summary>
    public class ZMSkypeImages
    {
        public const string FileName = "ZMSkypeImages.xml";

        public ZMSkypeImage[] arrOfImages;
        public ZMColor HeaderColor = new ZMColor(Color.FromArgb(132, 192, 252));
        public ZMColor BackgroundColor = new ZMColor(SystemColors.Control);

        /// <summary>
        /// The defaults: the files named after ImagesHandler's properties, the designer's header
        /// colour and the system's control colour.
        /// </summary>
        public ZMSkypeImages()
        {
            string[] arrNames = { "AddUserActive", "AddUserInactive", "SearchActive", "SearchInactive",
                "ConferenceActive", "ConferenceInactive", "ChatActive", "ChatInactive", "FileTransferActive",
                "FileTransferInactive", "InfoActive", "InfoInactive", "SkypeActive", "SkypeInactive",
                "CallActive", "CallInactive", "HangupActive", "HangupInactive", "StatusLoggedOut",
                "StatusOffline", "StatusOnline", "StatusAway", "StatusNotAvailable", "StatusDoNotDisturb",
                "StatusInvisible", "StatusSkypeMe", "StatusUnknown" };
            arrOfImages = new ZMSkypeImage[arrNames.Length];
            for (int nIndex = 0; nIndex < arrNames.Length; nIndex++)
                arrOfImages[nIndex] = new ZMSkypeImage(arrNames[nIndex] + ".png");
        }

        /// <summary>
        /// Reads the settings file in the folder; throws when it is missing or unreadable.
        /// </summary>
        public static ZMSkypeImages DeserializeObject(string Folder)
        {
            using (FileStream Stream = File.OpenRead(Path.Combine(Folder, FileName)))
                return (ZMSkypeImages)new XmlSerializer(typeof(ZMSkypeImages)).Deserialize(Stream);
        }

        public static void SerializeObject(string Folder, ZMSkypeImages Images)
        {
            using (FileStream Stream = File.Create(Path.Combine(Folder, FileName)))
                new XmlSerializer(typeof(ZMSkypeImages)).Serialize(Stream, Images);
        }

        /// <summary>
        /// Lets go of the loaded image entries; LoadImages reads them again.
        /// </summary>
        public void UnloadImages()
        {
            arrOfImages = null;
        }
    }
}
