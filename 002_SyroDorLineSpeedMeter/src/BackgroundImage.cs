using System;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
using System.Drawing;
using System.Drawing.Imaging;
using System.Net;

using SyroDor.LineSpeedMeter.Store;

namespace SyroDor.LineSpeedMeter
{
    class BackgroundImage
    {
        static BackgroundImage instance;

        Thread getBackgroundImageOffServerThread;
        Uri downloadUri;

        // Constructor
        private BackgroundImage()
        {
        }

        /// <summary>
        /// Lazy singleton with no locking; two threads reaching it at once can each create an
        /// instance.
        /// </summary>
        internal static BackgroundImage Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new BackgroundImage();
                }
                return instance;
            }
        }

        /// <summary>
        /// Falls back to the default image when there is no stored file. A file that cannot be read
        /// is deleted, so the next call uses the default without failing again.
        /// </summary>
        internal Bitmap GetBackgroundImage()
        {
            Bitmap backgroundImage;
            try
            {
                backgroundImage = GetBackgroundFromDisk();
                if (backgroundImage != null)
                {
                    // Found the background locally
                    return backgroundImage;
                }
                else
                {
                    // Give the default background
                    backgroundImage = Background.Background.DefaultBackground;
                    return backgroundImage;
                }
            }
            catch
            {
                File.Delete(GetBackgroundFile());
                Bitmap defaultBackgroundImage = Background.Background.DefaultBackground;
                return defaultBackgroundImage;
            }
        }

        internal Bitmap GetDefaultBackgroundImage()
        {
            Bitmap defaultBackgroundImage = Background.Background.DefaultBackground;
            return defaultBackgroundImage;
        }

        /// <summary>
        /// A non-null hash means the server image must be used; null means go back to the default.
        /// Differing hashes on both sides trigger the change.
        /// </summary>
        internal void ServerMD5HashAvailable(byte[] serverMD5Hash, string uri)
        {
            if (serverMD5Hash != null)
            {
                // The serverMD5Hash has a value, it is therefore important
                // that we get hold of the image and start using it.

                // But first check if we already have to right image
                byte[] localImageMD5Hash = GetMd5HashOfBackgroundImage();
                // The local hash comes from re-encoding the loaded image, so this matches the
                // server hash only if that encoding matches the server's bytes.
                if (!AreBytesArraysTheSame(localImageMD5Hash, serverMD5Hash))
                {
                    // We have another image. We continue, download and use new image.
                    System.Diagnostics.Trace.WriteLine("Local and server MD5 hashes differ. Starting download of background");
                    
                    ThreadStart threadStart = new ThreadStart(ImageDownloadThread);
                    // At most one download runs at a time; a request arriving during a download is
                    // dropped, together with its URI.
                    if (getBackgroundImageOffServerThread == null || !getBackgroundImageOffServerThread.IsAlive)
                    {
                        downloadUri = new Uri(uri);
                        getBackgroundImageOffServerThread = new Thread(threadStart);
                        getBackgroundImageOffServerThread.Start();
                    }
                }
            }
            else
            {
                // No hash given, we are to use the original background.
                byte[] localImageMD5Hash = GetMd5HashOfBackgroundImage();
                byte[] backgroundImageMD5Hash = GetMd5HashOfDefaultBackgroundImage();

                if (!AreBytesArraysTheSame(localImageMD5Hash, backgroundImageMD5Hash))
                {
                    // Deleting the stored file makes GetBackgroundImage return the default from
                    // now on.
                    File.Delete(GetBackgroundFile());
                    TestingEngine.Instance.OnBackgroundImageChanged(EventArgs.Empty);
                }
            }
        }

        private Bitmap GetBackgroundFromDisk()
        {
            string backgroundFile = GetBackgroundFile();
            if (File.Exists(backgroundFile))
            {
                // The bitmap keeps its stream for its lifetime, so it decodes from a copy in memory
                // and the file is not held open while the bitmap is in use.
                MemoryStream stream = new MemoryStream(File.ReadAllBytes(backgroundFile));
                Bitmap backgroundImage = (Bitmap)Image.FromStream(stream);
                return backgroundImage;
            }
            else
            {
                return null;
            }
        }

        private string GetBackgroundFile()
        {
            string backgroundFile = Path.Combine(DiskStore.GetStorePath(), Constants.BackgroundImageFileName);
            return backgroundFile;
        }

        private string GetTempBackgroundFile()
        {
            string tempBackgroundFile = Path.Combine(DiskStore.GetStorePath(), Constants.TempBackgroundImageFileName);
            return tempBackgroundFile;
        }

        private byte[] GetMd5HashOfBackgroundImage()
        {
            // Generate MD5 hash for local image
            MD5 md5 = new MD5CryptoServiceProvider();
            // Returns the default image when no stored file exists, so with no stored file this
            // hash equals the default's.
            Image backgroundImage = GetBackgroundImage();
            byte[] image = ConvertImageToByteArray(backgroundImage);
            backgroundImage.Dispose();
            byte[] md5HashGenerated = md5.ComputeHash(image);
            return md5HashGenerated;
        }

        private byte[] GetMd5HashOfDefaultBackgroundImage()
        {
            // Generate MD5 hash for default image
            MD5 md5 = new MD5CryptoServiceProvider();
            Image backgroundImage = GetDefaultBackgroundImage();
            byte[] image = ConvertImageToByteArray(backgroundImage);
            backgroundImage.Dispose();
            byte[] md5HashGenerated = md5.ComputeHash(image);
            return md5HashGenerated;
        }

        private byte[] ConvertImageToByteArray(Image imageToConvert)
        {
            byte[] bytes;
            using (MemoryStream memoryStream = new MemoryStream())
            {
                // Saved in the image's own raw format so that the same source gives the same bytes
                // for hashing.
                imageToConvert.Save(memoryStream, imageToConvert.RawFormat);
                bytes = memoryStream.ToArray();
            }
            return bytes;
        }

        private void ImageDownloadThread()
        {
            try
            {
                TestingEngine.WaitForConnection();
                using (WebClient Client = new WebClient())
                {
                    // Need to write to a temp file otherwise we 
                    // lose the original one.
                    string backgroundTempFile = GetTempBackgroundFile();
                    // Downloading to a temp file keeps the current image intact if the download fails
                    // part way.
                    Client.DownloadFile(downloadUri, backgroundTempFile);
                }
                if (File.Exists(GetBackgroundFile()))
                {
                    File.Delete(GetBackgroundFile());
                }
                // A file at the target must be deleted first because File.Move does not overwrite.
                File.Move(GetTempBackgroundFile(), GetBackgroundFile());

                TestingEngine.Instance.OnBackgroundImageChanged(EventArgs.Empty);
            }
            catch (WebException)
            {
                // Don't get hurt just because there is no connection to the internet. 
                // We might be in a session and during testing we might not have
                // an internet connection. It is not a big deal.
            }
            catch (Exception e)
            {
                ExceptionLogging.Instance.Log(e);
            }
            finally
            {
                TestingEngine.FinishedWithConnection();
            }
        }

        /// <summary>
        /// Byte-by-byte equality; a length mismatch returns false at once. Both arguments must be
        /// non-null.
        /// </summary>
        private bool AreBytesArraysTheSame(byte[] a, byte[] b)
        {
            bool arraysAreTheSame = false;
            if (a.Length == b.Length)
            {
                int i = 0;
                while (i < a.Length && (a[i] == b[i])) i++;
                if (i == a.Length)
                {
                    arraysAreTheSame = true;
                }
            }
            return arraysAreTheSame;
        }

    }
}
