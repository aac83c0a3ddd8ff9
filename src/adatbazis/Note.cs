/*
 * Holds one user's note: name, date, comment, status flags and the path of a JPEG screenshot kept
 * on disk. Serialization stores only the fields, so the image travels as its path. Notes sort by
 * that path.
 */
using System;

using System.Drawing;
using System.Drawing.Imaging;


namespace adatbazis
{
    [Serializable]
    public class Note : IComparable
    {
        private string userName;

        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }

        private DateTime date;

        public DateTime Date
        {
            get { return date; }
            set { date = value; }
        }

        /// <summary>
        /// There is no backing field. The getter reads the file at ImagePath on every call, and the
        /// setter writes a JPEG there, so ImagePath must be set first.
        /// </summary>
        public Image ScreenShot
        {
            get { return Image.FromFile(ImagePath); }
            set { value.Save(ImagePath, ImageFormat.Jpeg); }
        }

        private string imagePath;

        public string ImagePath
        {
            get { return imagePath; }
            set { imagePath = value; }
        }

        private string comment;

        public string Comment
        {
            get { return comment; }
            set { comment = value; }
        }

        private bool request;

        public bool Request
        {
            get { return request; }
            set { request = value; }
        }

        private bool urgent;

        public bool Urgent
        {
            get { return urgent; }
            set { urgent = value; }
        }

        private bool fail;

        public bool Fail
        {
            get { return fail; }
            set { fail = value; }
        }

        private bool handeled;

        public bool Handeled
        {
            get { return handeled; }
            set { handeled = value; }
        }



        public int CompareTo(object obj)
        {
            // Casting throws if obj is not a Note, and a null ImagePath on this note throws too.
            // Ordering is a culture-sensitive string comparison.
            return this.ImagePath.CompareTo(((Note)obj).ImagePath);
        }


    }
}
