namespace winmo_hyves.Properties
{
    /// <summary>
    /// A strongly-typed resource class, for looking up the program's images (Resources.resx).
    /// </summary>
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new System.Resources.ResourceManager("winmo_hyves.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static System.Drawing.Bitmap pings_icon
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("pings_icon"); }
        }

        internal static System.Drawing.Bitmap scraps_icon
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("scraps_icon"); }
        }

        internal static System.Drawing.Bitmap buzz_icon
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("buzz_icon"); }
        }

        internal static System.Drawing.Bitmap albums_icon
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("albums_icon"); }
        }

        internal static System.Drawing.Bitmap hyves_icon
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("hyves_icon"); }
        }

        internal static System.Drawing.Bitmap www_icon
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("www_icon"); }
        }

        internal static System.Drawing.Bitmap profile_icon2
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("profile_icon2"); }
        }

        internal static System.Drawing.Bitmap friends_icon
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("friends_icon"); }
        }

        internal static System.Drawing.Bitmap create_new_www_icon
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("create_new_www_icon"); }
        }

        internal static System.Drawing.Bitmap upload_icon
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("upload_icon"); }
        }

        internal static System.Drawing.Bitmap album_icon
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("album_icon"); }
        }

        internal static System.Drawing.Bitmap error
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("error"); }
        }

        internal static System.Drawing.Bitmap header
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("header"); }
        }
    }
}
